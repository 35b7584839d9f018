using System;
using System.Collections.Generic;

/// <summary>
/// Request of shop/buy: the shop type, the goods code and the fee.
/// The field names are the JSON keys the server reads; sid and seq come from SID_Request.
/// </summary>
[Serializable]
public class Shop_Buy : SID_Request
{
	public int shopType;
	public long sCode;
	public List<Fee> fee;

	public static Shop_Buy Create(int shopType, long sCode, List<Fee> fee)
	{
		Shop_Buy request = new Shop_Buy();
		request.SetSession();
		request.shopType = shopType;
		request.sCode = sCode;
		request.fee = fee;
		return request;
	}
}
