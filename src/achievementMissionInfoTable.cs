/// <summary>Table "achievementMissionInfo" (Table/achievementMissionInfo.json), rows by code; see InfoTable.</summary>
public class achievementMissionInfoTable : InfoTable<achievementMissionInfo>
{
	public achievementMissionInfoTable() : base("achievementMissionInfo")
	{
	}
}
