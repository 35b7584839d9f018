/// <summary>Row of table "categoryConditioninfo": Event-shop category; the key is the category code (sShopInfo.categoryInfo).</summary>
public class categoryConditioninfo
{
	public long code;
}
