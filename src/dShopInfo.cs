/// <summary>Row of table "dShopInfo": Diamond shop good.</summary>
public class dShopInfo : cShopInfo
{
}
