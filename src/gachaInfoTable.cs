/// <summary>Table "gachaInfo" (Table/gachaInfo.json), rows by code; see InfoTable.</summary>
public class gachaInfoTable : InfoTable<gachaInfo>
{
	public gachaInfoTable() : base("gachaInfo")
	{
	}
}
