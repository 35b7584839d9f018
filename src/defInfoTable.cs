/// <summary>Table "defInfo": no code reads its rows, so they stay plain JSON (and it ships no file); see InfoTable.</summary>
public class defInfoTable : InfoTable<LitJson.JsonData>
{
	public defInfoTable() : base("defInfo")
	{
	}
}
