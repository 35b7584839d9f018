/// <summary>Table "stepInfo" (Table/stepInfo.json): its rows stay plain JSON, read by field name (PVEInfoManager); see InfoTable.</summary>
public class stepInfoTable : InfoTable<LitJson.JsonData>
{
	public stepInfoTable() : base("stepInfo")
	{
	}
}
