using System;

/// <summary>
/// Request of mailbox/recv: the mail id claimed.
/// The field names are the JSON keys the server reads; sid and seq come from SID_Request.
/// </summary>
[Serializable]
public class Mail_Recv : SID_Request
{
	public int id;

	public static Mail_Recv Create(int id)
	{
		Mail_Recv request = new Mail_Recv();
		request.SetSession();
		request.id = id;
		return request;
	}
}
