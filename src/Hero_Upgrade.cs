using System;

/// <summary>
/// Request of hero/upgrade: hero code and the tokens and essence spent.
/// The field names are the JSON keys the server reads; sid and seq come from SID_Request.
/// </summary>
[Serializable]
public class Hero_Upgrade : SID_Request
{
	public long code;
	public int token;
	public int essence;

	public static Hero_Upgrade Create(long code, int token, int essence)
	{
		Hero_Upgrade request = new Hero_Upgrade();
		request.SetSession();
		request.code = code;
		request.token = token;
		request.essence = essence;
		return request;
	}
}
