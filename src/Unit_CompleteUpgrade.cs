using System;

/// <summary>
/// Request of unit/completeupgrade when the time is over: the unit code.
/// The field names are the JSON keys the server reads; sid and seq come from SID_Request.
/// </summary>
[Serializable]
public class Unit_CompleteUpgrade : SID_Request
{
	public long code;

	public static Unit_CompleteUpgrade Create(long code)
	{
		Unit_CompleteUpgrade request = new Unit_CompleteUpgrade();
		request.SetSession();
		request.code = code;
		return request;
	}
}
