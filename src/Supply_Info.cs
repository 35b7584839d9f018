using System;
using System.Collections.Generic;

/// <summary>
/// Request of supply/request, supply/complete and supply/extend: the slot and the fee.
/// The field names are the JSON keys the server reads; sid and seq come from SID_Request.
/// </summary>
[Serializable]
public class Supply_Info : SID_Request
{
	public int slot;
	public List<Fee> fee;

	public static Supply_Info Create(int slot, List<Fee> fee)
	{
		Supply_Info request = new Supply_Info();
		request.SetSession();
		request.slot = slot;
		request.fee = fee;
		return request;
	}
}
