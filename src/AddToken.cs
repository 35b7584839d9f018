using System;

/// <summary>
/// Request of debug/usermod (cheat): adds all-purpose hero tokens to the account.
/// The field names are the JSON keys the server reads; sid and seq come from SID_Request.
/// </summary>
[Serializable]
public class AddToken : SID_Request
{
	public int token;

	public static AddToken Create(int tokenCount)
	{
		AddToken request = new AddToken();
		request.SetSession();
		request.token = tokenCount;
		return request;
	}
}
