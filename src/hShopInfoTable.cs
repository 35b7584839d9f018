/// <summary>Table "hShopInfo" (Table/hShopInfo.json), rows by code; see InfoTable.</summary>
public class hShopInfoTable : InfoTable<hShopInfo>
{
	public hShopInfoTable() : base("hShopInfo")
	{
	}
}
