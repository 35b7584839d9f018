/// <summary>Table "tipInfo": no code reads its rows, so they stay plain JSON (and it ships no file); see InfoTable.</summary>
public class tipInfoTable : InfoTable<LitJson.JsonData>
{
	public tipInfoTable() : base("tipInfo")
	{
	}
}
