/// <summary>Table "skillConditionInfo" (Table/skillConditionInfo.json), rows by code; see InfoTable.</summary>
public class skillConditionInfoTable : InfoTable<skillConditionInfo>
{
	public skillConditionInfoTable() : base("skillConditionInfo")
	{
	}
}
