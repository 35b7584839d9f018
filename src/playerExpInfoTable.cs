/// <summary>Table "playerExpInfo" (Table/playerExpInfo.json), rows by code; see InfoTable.</summary>
public class playerExpInfoTable : InfoTable<playerExpInfo>
{
	public playerExpInfoTable() : base("playerExpInfo")
	{
	}
}
