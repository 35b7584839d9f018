/// <summary>Table "equipExpInfo" (Table/equipExpInfo.json), rows by code; see InfoTable.</summary>
public class equipExpInfoTable : InfoTable<equipExpInfo>
{
	public equipExpInfoTable() : base("equipExpInfo")
	{
	}
}
