/// <summary>Table "moveSpeedInfo" (Table/moveSpeedInfo.json), rows by code; see InfoTable.</summary>
public class moveSpeedInfoTable : InfoTable<moveSpeedInfo>
{
	public moveSpeedInfoTable() : base("moveSpeedInfo")
	{
	}
}
