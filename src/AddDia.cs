using System;

/// <summary>
/// Request of debug/usermod (cheat): adds dia to the account.
/// The field names are the JSON keys the server reads; sid and seq come from SID_Request.
/// </summary>
[Serializable]
public class AddDia : SID_Request
{
	public int dia;

	public static AddDia Create(int addDia)
	{
		AddDia request = new AddDia();
		request.SetSession();
		request.dia = addDia;
		return request;
	}
}
