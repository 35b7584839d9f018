/// <summary>Table "commonInfo" (Table/commonInfo.json), rows by code; see InfoTable.</summary>
public class commonInfoTable : InfoTable<commonInfo>
{
	public commonInfoTable() : base("commonInfo")
	{
	}
}
