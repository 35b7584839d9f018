/// <summary>Table "effectRscInfo": no code reads its rows, so they stay plain JSON (and it ships no file); see InfoTable.</summary>
public class effectRscInfoTable : InfoTable<LitJson.JsonData>
{
	public effectRscInfoTable() : base("effectRscInfo")
	{
	}
}
