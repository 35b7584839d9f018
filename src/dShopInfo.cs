using System.Collections.Generic;

/// <summary>Row of table "dShopInfo": Diamond shop good.</summary>
public class dShopInfo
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
