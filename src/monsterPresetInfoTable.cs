/// <summary>Table "monsterPresetInfo": no code reads its rows, so they stay plain JSON (and it ships no file); see InfoTable.</summary>
public class monsterPresetInfoTable : InfoTable<LitJson.JsonData>
{
	public monsterPresetInfoTable() : base("monsterPresetInfo")
	{
	}
}
