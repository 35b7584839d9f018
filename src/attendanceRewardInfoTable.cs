/// <summary>Table "attendanceRewardInfo" (Table/attendanceRewardInfo.json), rows by code; see InfoTable.</summary>
public class attendanceRewardInfoTable : InfoTable<attendanceRewardInfo>
{
	public attendanceRewardInfoTable() : base("attendanceRewardInfo")
	{
	}
}
