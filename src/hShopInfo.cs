using System.Collections.Generic;

/// <summary>Row of table "hShopInfo": Honor shop good.</summary>
public class hShopInfo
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
