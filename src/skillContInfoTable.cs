/// <summary>Table "skillContInfo" (Table/skillContInfo.json), rows by code; see InfoTable.</summary>
public class skillContInfoTable : InfoTable<skillContInfo>
{
	public skillContInfoTable() : base("skillContInfo")
	{
	}
}
