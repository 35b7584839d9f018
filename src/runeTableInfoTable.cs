/// <summary>Table "runeTableInfo": no code reads its rows, so they stay plain JSON (and it ships no file); see InfoTable.</summary>
public class runeTableInfoTable : InfoTable<LitJson.JsonData>
{
	public runeTableInfoTable() : base("runeTableInfo")
	{
	}
}
