using System;

/// <summary>
/// Reply of user/get, user/setname and user/setdeck.
/// </summary>
[Serializable]
public struct Recv_UserInfo
{
	public ResultCode rs;
	public RecvSystemInfo sys;
	public UserInfo user;
	public GrowInfo grow;
	public int alertmission;
}
