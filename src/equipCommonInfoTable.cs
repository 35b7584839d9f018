/// <summary>Table "equipCommonInfo" (Table/equipCommonInfo.json), rows by code; see InfoTable.</summary>
public class equipCommonInfoTable : InfoTable<equipCommonInfo>
{
	public equipCommonInfoTable() : base("equipCommonInfo")
	{
	}
}
