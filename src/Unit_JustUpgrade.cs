using System;
using System.Collections.Generic;

/// <summary>
/// Request of unit/completeupgrade paid at once: the unit code and the fee.
/// The field names are the JSON keys the server reads; sid and seq come from SID_Request.
/// </summary>
[Serializable]
public class Unit_JustUpgrade : SID_Request
{
	public long code;
	public List<Fee> fee;

	public static Unit_JustUpgrade Create(long code, List<Fee> fee)
	{
		Unit_JustUpgrade request = new Unit_JustUpgrade();
		request.SetSession();
		request.code = code;
		request.fee = fee;
		return request;
	}
}
