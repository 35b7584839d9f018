/// <summary>Table "soundRscInfo": no code reads its rows, so they stay plain JSON (and it ships no file); see InfoTable.</summary>
public class soundRscInfoTable : InfoTable<LitJson.JsonData>
{
	public soundRscInfoTable() : base("soundRscInfo")
	{
	}
}
