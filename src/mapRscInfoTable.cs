/// <summary>Table "mapRscInfo": no code reads its rows, so they stay plain JSON (and it ships no file); see InfoTable.</summary>
public class mapRscInfoTable : InfoTable<LitJson.JsonData>
{
	public mapRscInfoTable() : base("mapRscInfo")
	{
	}
}
