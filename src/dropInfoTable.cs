/// <summary>Table "dropInfo": no code reads its rows, so they stay plain JSON (and it ships no file); see InfoTable.</summary>
public class dropInfoTable : InfoTable<LitJson.JsonData>
{
	public dropInfoTable() : base("dropInfo")
	{
	}
}
