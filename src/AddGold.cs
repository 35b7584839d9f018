using System;

/// <summary>
/// Request of debug/usermod (cheat): adds gold to the account.
/// The field names are the JSON keys the server reads; sid and seq come from SID_Request.
/// </summary>
[Serializable]
public class AddGold : SID_Request
{
	public int gold;

	public static AddGold Create(int addGold)
	{
		AddGold request = new AddGold();
		request.SetSession();
		request.gold = addGold;
		return request;
	}
}
