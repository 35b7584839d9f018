/// <summary>Table "scriptInfo": no code reads its rows, so they stay plain JSON (and it ships no file); see InfoTable.</summary>
public class scriptInfoTable : InfoTable<LitJson.JsonData>
{
	public scriptInfoTable() : base("scriptInfo")
	{
	}
}
