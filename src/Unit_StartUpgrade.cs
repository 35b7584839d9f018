using System;

/// <summary>
/// Request of unit/startupgrade: the unit code and the code it becomes.
/// The field names are the JSON keys the server reads; sid and seq come from SID_Request.
/// </summary>
[Serializable]
public class Unit_StartUpgrade : SID_Request
{
	public long code;
	public long next;

	public static Unit_StartUpgrade Create(long code, long next)
	{
		Unit_StartUpgrade request = new Unit_StartUpgrade();
		request.SetSession();
		request.code = code;
		request.next = next;
		return request;
	}
}
