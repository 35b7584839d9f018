/// <summary>Table "attackSpeedInfo" (Table/attackSpeedInfo.json), rows by code; see InfoTable.</summary>
public class attackSpeedInfoTable : InfoTable<attackSpeedInfo>
{
	public attackSpeedInfoTable() : base("attackSpeedInfo")
	{
	}
}
