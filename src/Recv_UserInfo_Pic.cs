using System;

/// <summary>
/// Reply of user/setprofile.
/// </summary>
[Serializable]
public struct Recv_UserInfo_Pic
{
	public ResultCode rs;
	public RecvSystemInfo sys;
	public UserInfo_Pic user;
}
