using System;

/// <summary>
/// Request of game/newlogin: platform type, platform id, UTC offset, language, OS and device text.
/// The field names are the JSON keys the server reads; sid and seq come from SID_Request.
/// </summary>
[Serializable]
public class NewLogin_Request : SID_Request
{
	public int ptype;
	public string pid;
	public int utc;
	public string lang;
	public string os;
	public string devinfo;

	public static NewLogin_Request Create(int ptype, string pid, int utc, string lang, string os, string devinfo)
	{
		NewLogin_Request request = new NewLogin_Request();
		request.SetSession();
		request.ptype = ptype;
		request.pid = pid;
		request.utc = utc;
		request.lang = lang;
		request.os = os;
		request.devinfo = devinfo;
		return request;
	}
}
