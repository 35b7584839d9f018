/// <summary>Table "chapterInfo" (Table/chapterInfo.json), rows by code; see InfoTable.</summary>
public class chapterInfoTable : InfoTable<chapterInfo>
{
	public chapterInfoTable() : base("chapterInfo")
	{
	}
}
