using System;
using System.Collections.Generic;

/// <summary>
/// Request of mailbox/recvall: the mail ids claimed.
/// The field names are the JSON keys the server reads; sid and seq come from SID_Request.
/// </summary>
[Serializable]
public class Mail_RecvAll : SID_Request
{
	public List<int> ids;

	public static Mail_RecvAll Create(List<int> ids)
	{
		Mail_RecvAll request = new Mail_RecvAll();
		request.SetSession();
		request.ids = ids;
		return request;
	}
}
