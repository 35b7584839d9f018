/// <summary>Table "countryInfo" (Table/countryInfo.json), rows by code; see InfoTable.</summary>
public class countryInfoTable : InfoTable<countryInfo>
{
	public countryInfoTable() : base("countryInfo")
	{
	}
}
