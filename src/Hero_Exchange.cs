using System;

/// <summary>
/// Request of hero/exchange: hero tokens given for essence.
/// The field names are the JSON keys the server reads; sid and seq come from SID_Request.
/// </summary>
[Serializable]
public class Hero_Exchange : SID_Request
{
	public long tokenCode;
	public int tokenCount;

	public static Hero_Exchange Create(long tokenCode, int tokenCount)
	{
		Hero_Exchange request = new Hero_Exchange();
		request.SetSession();
		request.tokenCode = tokenCode;
		request.tokenCount = tokenCount;
		return request;
	}
}
