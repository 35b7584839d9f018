/// <summary>Table "helpInfo": no code reads its rows, so they stay plain JSON (and it ships no file); see InfoTable.</summary>
public class helpInfoTable : InfoTable<LitJson.JsonData>
{
	public helpInfoTable() : base("helpInfo")
	{
	}
}
