/// <summary>Table "mapInfo" (Table/mapInfo.json): its rows stay plain JSON, read by field name (PVEInfoManager); see InfoTable.</summary>
public class mapInfoTable : InfoTable<LitJson.JsonData>
{
	public mapInfoTable() : base("mapInfo")
	{
	}
}
