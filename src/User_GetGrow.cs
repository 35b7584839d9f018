using System;

/// <summary>
/// Request of user/getgrow: which stored income to take (gold or elixir).
/// The field names are the JSON keys the server reads; sid and seq come from SID_Request.
/// </summary>
[Serializable]
public class User_GetGrow : SID_Request
{
	public int type;

	public static User_GetGrow Create(int type)
	{
		User_GetGrow request = new User_GetGrow();
		request.SetSession();
		request.type = type;
		return request;
	}
}
