/// <summary>Table "aiDeckInfo" (Table/aiDeckInfo.json), rows by code; see InfoTable.</summary>
public class aiDeckInfoTable : InfoTable<aiDeckInfo>
{
	public aiDeckInfoTable() : base("aiDeckInfo")
	{
	}
}
