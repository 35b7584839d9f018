/// <summary>Table "pvpInfo" (Table/pvpInfo.json), rows by code; see InfoTable.</summary>
public class pvpInfoTable : InfoTable<pvpInfo>
{
	public pvpInfoTable() : base("pvpInfo")
	{
	}
}
