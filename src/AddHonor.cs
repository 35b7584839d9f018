using System;

/// <summary>
/// Request of debug/usermod (cheat): adds honour points to the account.
/// The field names are the JSON keys the server reads; sid and seq come from SID_Request.
/// </summary>
[Serializable]
public class AddHonor : SID_Request
{
	public int hnr;

	public static AddHonor Create(int honorPoint)
	{
		AddHonor request = new AddHonor();
		request.SetSession();
		request.hnr = honorPoint;
		return request;
	}
}
