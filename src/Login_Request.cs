using System;

/// <summary>
/// Request of game/login (the old login): login type, "id,password" and a token.
/// The field names are the JSON keys the server reads; sid and seq come from SID_Request.
/// </summary>
[Serializable]
public class Login_Request : SID_Request
{
	public int ptype;
	public string pid;
	public string token;

	public static Login_Request Create(int ptype, string pid, string token)
	{
		Login_Request request = new Login_Request();
		request.SetSession();
		request.ptype = ptype;
		request.pid = pid;
		request.token = token;
		return request;
	}
}
