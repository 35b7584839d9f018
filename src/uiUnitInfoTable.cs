/// <summary>Table "uiUnitInfo" (Table/uiUnitInfo.json), rows by code; see InfoTable.</summary>
public class uiUnitInfoTable : InfoTable<uiUnitInfo>
{
	public uiUnitInfoTable() : base("uiUnitInfo")
	{
	}
}
