/// <summary>Table "heroInfo" (Table/heroInfo.json), rows by code; see InfoTable.</summary>
public class heroInfoTable : InfoTable<heroInfo>
{
	public heroInfoTable() : base("heroInfo")
	{
	}
}
