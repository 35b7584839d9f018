/// <summary>Table "stageInfo" (Table/stageInfo.json), rows by code; see InfoTable.</summary>
public class stageInfoTable : InfoTable<stageInfo>
{
	public stageInfoTable() : base("stageInfo")
	{
	}
}
