/// <summary>Table "unitInfo" (Table/unitInfo.json), rows by code; see InfoTable.</summary>
public class unitInfoTable : InfoTable<unitInfo>
{
	public unitInfoTable() : base("unitInfo")
	{
	}
}
