/// <summary>Table "monsterInfo" (Table/monsterInfo.json), rows by code; see InfoTable.</summary>
public class monsterInfoTable : InfoTable<monsterInfo>
{
	public monsterInfoTable() : base("monsterInfo")
	{
	}
}
