/// <summary>Table "uiInfo" (Table/uiInfo.json), rows by code; see InfoTable.</summary>
public class uiInfoTable : InfoTable<uiInfo>
{
	public uiInfoTable() : base("uiInfo")
	{
	}
}
