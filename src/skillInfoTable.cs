/// <summary>Table "skillInfo" (Table/skillInfo.json), rows by code; see InfoTable.</summary>
public class skillInfoTable : InfoTable<skillInfo>
{
	public skillInfoTable() : base("skillInfo")
	{
	}
}
