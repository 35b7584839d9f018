/// <summary>Table "volumeInfo": no code reads its rows, so they stay plain JSON (and it ships no file); see InfoTable.</summary>
public class volumeInfoTable : InfoTable<LitJson.JsonData>
{
	public volumeInfoTable() : base("volumeInfo")
	{
	}
}
