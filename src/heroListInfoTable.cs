/// <summary>Table "heroListInfo" (Table/heroListInfo.json), rows by code; see InfoTable.</summary>
public class heroListInfoTable : InfoTable<heroListInfo>
{
	public heroListInfoTable() : base("heroListInfo")
	{
	}
}
