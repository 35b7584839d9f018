/// <summary>Table "seasonMissionInfo" (Table/seasonMissionInfo.json), rows by code; see InfoTable.</summary>
public class seasonMissionInfoTable : InfoTable<seasonMissionInfo>
{
	public seasonMissionInfoTable() : base("seasonMissionInfo")
	{
	}
}
