/// <summary>Table "talentInfo" (Table/talentInfo.json), rows by code; see InfoTable.</summary>
public class talentInfoTable : InfoTable<talentInfo>
{
	public talentInfoTable() : base("talentInfo")
	{
	}
}
