using System.Collections.Generic;

/// <summary>Row of table "attendanceRewardInfo": One day of an attendance event (baseEventCode) and its reward.</summary>
public class attendanceRewardInfo
{
	public long code;
	public long baseEventCode;
	public List<longint> reward;
}
