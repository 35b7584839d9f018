/// <summary>Table "skillActiveInfo" (Table/skillActiveInfo.json), rows by code; see InfoTable.</summary>
public class skillActiveInfoTable : InfoTable<skillActiveInfo>
{
	public skillActiveInfoTable() : base("skillActiveInfo")
	{
	}
}
