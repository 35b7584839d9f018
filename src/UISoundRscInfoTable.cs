/// <summary>Table "UISoundRscInfo": no code reads its rows, so they stay plain JSON (and it ships no file); see InfoTable.</summary>
public class UISoundRscInfoTable : InfoTable<LitJson.JsonData>
{
	public UISoundRscInfoTable() : base("UISoundRscInfo")
	{
	}
}
