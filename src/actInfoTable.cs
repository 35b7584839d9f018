/// <summary>Table "actInfo" (Table/actInfo.json), rows by code; see InfoTable.</summary>
public class actInfoTable : InfoTable<actInfo>
{
	public actInfoTable() : base("actInfo")
	{
	}
}
