/// <summary>Table "modelInfo" (Table/modelInfo.json), rows by code; see InfoTable.</summary>
public class modelInfoTable : InfoTable<modelInfo>
{
	public modelInfoTable() : base("modelInfo")
	{
	}
}
