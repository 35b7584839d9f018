using System;

/// <summary>
/// Short account summary of the trysocial reply (current and other account): nickname, gold,
/// hero count, last access (Unix seconds) and PVP grade.
/// </summary>
[Serializable]
public struct UserSumup
{
	public string nn;
	public int gc;
	public int hd;
	public long la;
	public int gd;
}
