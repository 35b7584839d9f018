using System;

/// <summary>
/// Level and experience after the experience cheat; a negative value means "unchanged".
/// </summary>
[Serializable]
public struct User_LevelExp
{
	public int lv;
	public int exp;
}
