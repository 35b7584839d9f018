/// <summary>Table "eventInfo": no code reads its rows, so they stay plain JSON (and it ships no file); see InfoTable.</summary>
public class eventInfoTable : InfoTable<LitJson.JsonData>
{
	public eventInfoTable() : base("eventInfo")
	{
	}
}
