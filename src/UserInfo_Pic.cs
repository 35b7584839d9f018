using System;

/// <summary>
/// The user part of the user/setprofile reply: portrait and nation.
/// </summary>
[Serializable]
public struct UserInfo_Pic
{
	public int pic;
	public int na;
}
