using System;

/// <summary>
/// Request of mission/addevent (cheat): mission event type and amount.
/// The field names are the JSON keys the server reads; sid and seq come from SID_Request.
/// </summary>
[Serializable]
public class Mission_AddEvent : SID_Request
{
	public int type;
	public int add;

	public static Mission_AddEvent Create(int type, int add)
	{
		Mission_AddEvent request = new Mission_AddEvent();
		request.SetSession();
		request.type = type;
		request.add = add;
		return request;
	}
}
