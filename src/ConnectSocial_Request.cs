using System;

/// <summary>
/// Request of game/connectsocial: the platform type, id and the choice made (status of trysocial).
/// The field names are the JSON keys the server reads; sid and seq come from SID_Request.
/// </summary>
[Serializable]
public class ConnectSocial_Request : SID_Request
{
	public int ptype;
	public string pid;
	public int status;

	public static ConnectSocial_Request Create(int ptype, string pid, int status)
	{
		ConnectSocial_Request request = new ConnectSocial_Request();
		request.SetSession();
		request.ptype = ptype;
		request.pid = pid;
		request.status = status;
		return request;
	}
}
