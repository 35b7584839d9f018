/// <summary>Table "skillPassiveInfo" (Table/skillPassiveInfo.json), rows by code; see InfoTable.</summary>
public class skillPassiveInfoTable : InfoTable<skillPassiveInfo>
{
	public skillPassiveInfoTable() : base("skillPassiveInfo")
	{
	}
}
