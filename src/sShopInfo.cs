/// <summary>Row of table "sShopInfo": Event / start shop good (categoryInfo = categoryConditioninfo code).</summary>
public class sShopInfo : cShopInfo
{
	public long categoryInfo;
	public int dailyDue;
}
