/// <summary>Table "shopConditionInfo" (Table/shopConditionInfo.json), rows by code; see InfoTable.</summary>
public class shopConditionInfoTable : InfoTable<shopConditionInfo>
{
	public shopConditionInfoTable() : base("shopConditionInfo")
	{
	}
}
