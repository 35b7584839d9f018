using System;

/// <summary>
/// Request of shop/buyinapp: the goods code, the store product id and the store receipt.
/// The field names are the JSON keys the server reads; sid and seq come from SID_Request.
/// </summary>
[Serializable]
public class Shop_BuyInApp : SID_Request
{
	public long scode;
	public string pid;
	public string receipt;

	public static Shop_BuyInApp Create(long scode, string pid, string receipt)
	{
		Shop_BuyInApp request = new Shop_BuyInApp();
		request.SetSession();
		request.scode = scode;
		request.pid = pid;
		request.receipt = receipt;
		return request;
	}
}
