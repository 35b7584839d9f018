using System;

/// <summary>
/// Request of game/trysocial: the platform type and the platform id to link.
/// The field names are the JSON keys the server reads; sid and seq come from SID_Request.
/// </summary>
[Serializable]
public class TrySocial_Request : SID_Request
{
	public int ptype;
	public string pid;

	public static TrySocial_Request Create(int ptype, string pid)
	{
		TrySocial_Request request = new TrySocial_Request();
		request.SetSession();
		request.ptype = ptype;
		request.pid = pid;
		return request;
	}
}
