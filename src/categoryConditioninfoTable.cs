/// <summary>Table "categoryConditioninfo" (Table/categoryConditioninfo.json), rows by code; see InfoTable.</summary>
public class categoryConditioninfoTable : InfoTable<categoryConditioninfo>
{
	public categoryConditioninfoTable() : base("categoryConditioninfo")
	{
	}
}
