using System;
using System.Collections.Generic;

/// <summary>
/// Request of shop/gacha: the draw code and the fee.
/// The field names are the JSON keys the server reads; sid and seq come from SID_Request.
/// </summary>
[Serializable]
public class Gacha_Info : SID_Request
{
	public long code;
	public List<Fee> fee;

	public static Gacha_Info Create(long code, List<Fee> fee)
	{
		Gacha_Info request = new Gacha_Info();
		request.SetSession();
		request.code = code;
		request.fee = fee;
		return request;
	}
}
