using System;

/// <summary>
/// Level, experience and gold after a stage; a negative value means "unchanged".
/// </summary>
[Serializable]
public struct User_ExpGold
{
	public int lv;
	public int exp;
	public int gold;
}
