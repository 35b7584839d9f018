/// <summary>Row of table "hShopInfo": Honor shop good.</summary>
public class hShopInfo : cShopInfo
{
}
