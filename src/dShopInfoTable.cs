/// <summary>Table "dShopInfo" (Table/dShopInfo.json), rows by code; see InfoTable.</summary>
public class dShopInfoTable : InfoTable<dShopInfo>
{
	public dShopInfoTable() : base("dShopInfo")
	{
	}
}
