using System;

/// <summary>
/// Request of hero/settalent: hero code and talent code.
/// The field names are the JSON keys the server reads; sid and seq come from SID_Request.
/// </summary>
[Serializable]
public class Hero_SetTalent : SID_Request
{
	public long code;
	public long tCode;

	public static Hero_SetTalent Create(long code, long tCode)
	{
		Hero_SetTalent request = new Hero_SetTalent();
		request.SetSession();
		request.code = code;
		request.tCode = tCode;
		return request;
	}
}
