/// <summary>Table "aiInfo" (Table/aiInfo.json), rows by code; see InfoTable.</summary>
public class aiInfoTable : InfoTable<aiInfo>
{
	public aiInfoTable() : base("aiInfo")
	{
	}
}
