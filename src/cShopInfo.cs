using System.Collections.Generic;

/// <summary>Row of table "cShopInfo": Cash shop good (paid with real money through the store). The other shop tables have the same fields.</summary>
public class cShopInfo
{
	public long code;
	public string dd;
	public string iosProductID;
	public string gpProductID;
	public string paymentType;
	public long price;
	public List<longint> reward;
	public string durStart;
	public string durEnd;
	public int limit;
	public string limitReset;
	public List<long> condition;
	public bool showCondition;
	public string iconType;
	public string icon;
}
