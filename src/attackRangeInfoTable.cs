/// <summary>Table "attackRangeInfo" (Table/attackRangeInfo.json), rows by code; see InfoTable.</summary>
public class attackRangeInfoTable : InfoTable<attackRangeInfo>
{
	public attackRangeInfoTable() : base("attackRangeInfo")
	{
	}
}
