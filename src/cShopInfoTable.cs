/// <summary>Table "cShopInfo" (Table/cShopInfo.json), rows by code; see InfoTable.</summary>
public class cShopInfoTable : InfoTable<cShopInfo>
{
	public cShopInfoTable() : base("cShopInfo")
	{
	}
}
