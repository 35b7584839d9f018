/// <summary>Row of table "attendanceInfo": Attendance event: text codes, days and sort order.</summary>
public class attendanceInfo
{
	public long code;
	public long langCode1;
	public long langCode2;
	public int count;
	public int order;
}
