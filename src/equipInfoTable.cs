/// <summary>Table "equipInfo" (Table/equipInfo.json), rows by code; see InfoTable.</summary>
public class equipInfoTable : InfoTable<equipInfo>
{
	public equipInfoTable() : base("equipInfo")
	{
	}
}
