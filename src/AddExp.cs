using System;

/// <summary>
/// Request of debug/usermod (cheat): adds exp to the account.
/// The field names are the JSON keys the server reads; sid and seq come from SID_Request.
/// </summary>
[Serializable]
public class AddExp : SID_Request
{
	public int exp;

	public static AddExp Create(int addExp)
	{
		AddExp request = new AddExp();
		request.SetSession();
		request.exp = addExp;
		return request;
	}
}
