/// <summary>Table "skillFeatureInfo" (Table/skillFeatureInfo.json), rows by code; see InfoTable.</summary>
public class skillFeatureInfoTable : InfoTable<skillFeatureInfo>
{
	public skillFeatureInfoTable() : base("skillFeatureInfo")
	{
	}
}
