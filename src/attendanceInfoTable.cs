/// <summary>Table "attendanceInfo" (Table/attendanceInfo.json), rows by code; see InfoTable.</summary>
public class attendanceInfoTable : InfoTable<attendanceInfo>
{
	public attendanceInfoTable() : base("attendanceInfo")
	{
	}
}
