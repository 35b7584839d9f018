/// <summary>Table "structureInfo" (Table/structureInfo.json), rows by code; see InfoTable.</summary>
public class structureInfoTable : InfoTable<structureInfo>
{
	public structureInfoTable() : base("structureInfo")
	{
	}
}
