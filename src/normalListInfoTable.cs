/// <summary>Table "normalListInfo" (Table/normalListInfo.json), rows by code; see InfoTable.</summary>
public class normalListInfoTable : InfoTable<normalListInfo>
{
	public normalListInfoTable() : base("normalListInfo")
	{
	}
}
