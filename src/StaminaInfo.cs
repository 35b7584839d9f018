using System;

/// <summary>
/// Stamina and the Unix time it was last counted; a negative value means "unchanged".
/// </summary>
[Serializable]
public struct StaminaInfo
{
	public int st;
	public long sttk;
}
