using System;

/// <summary>
/// Request of debug/usermod (cheat): adds elixir to the account.
/// The field names are the JSON keys the server reads; sid and seq come from SID_Request.
/// </summary>
[Serializable]
public class AddElixir : SID_Request
{
	public int elx;

	public static AddElixir Create(int addElixir)
	{
		AddElixir request = new AddElixir();
		request.SetSession();
		request.elx = addElixir;
		return request;
	}
}
