/// <summary>Table "objectRscInfo": no code reads its rows, so they stay plain JSON (and it ships no file); see InfoTable.</summary>
public class objectRscInfoTable : InfoTable<LitJson.JsonData>
{
	public objectRscInfoTable() : base("objectRscInfo")
	{
	}
}
