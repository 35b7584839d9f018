/// <summary>Table "makingInfo" (Table/makingInfo.json), rows by code; see InfoTable.</summary>
public class makingInfoTable : InfoTable<makingInfo>
{
	public makingInfoTable() : base("makingInfo")
	{
	}
}
