using System;

/// <summary>
/// Request of hero/makehero: hero tokens spent to make the hero.
/// The field names are the JSON keys the server reads; sid and seq come from SID_Request.
/// </summary>
[Serializable]
public class Hero_Make : SID_Request
{
	public long tokenCode;
	public int tokenCount;

	public static Hero_Make Create(long tokenCode, int tokenCount)
	{
		Hero_Make request = new Hero_Make();
		request.SetSession();
		request.tokenCode = tokenCode;
		request.tokenCount = tokenCount;
		return request;
	}
}
