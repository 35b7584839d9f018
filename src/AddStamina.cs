using System;

/// <summary>
/// Request of debug/usermod (cheat): adds stamina to the account.
/// The field names are the JSON keys the server reads; sid and seq come from SID_Request.
/// </summary>
[Serializable]
public class AddStamina : SID_Request
{
	public int st;

	public static AddStamina Create(int addStamina)
	{
		AddStamina request = new AddStamina();
		request.SetSession();
		request.st = addStamina;
		return request;
	}
}
