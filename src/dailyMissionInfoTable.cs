/// <summary>Table "dailyMissionInfo" (Table/dailyMissionInfo.json), rows by code; see InfoTable.</summary>
public class dailyMissionInfoTable : InfoTable<dailyMissionInfo>
{
	public dailyMissionInfoTable() : base("dailyMissionInfo")
	{
	}
}
