/// <summary>Table "rewardInfo" (Table/rewardInfo.json), rows by code; see InfoTable.</summary>
public class rewardInfoTable : InfoTable<rewardInfo>
{
	public rewardInfoTable() : base("rewardInfo")
	{
	}
}
