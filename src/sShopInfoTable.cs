/// <summary>Table "sShopInfo" (Table/sShopInfo.json), rows by code; see InfoTable.</summary>
public class sShopInfoTable : InfoTable<sShopInfo>
{
	public sShopInfoTable() : base("sShopInfo")
	{
	}
}
