/// <summary>Table "talentSetInfo": no code reads its rows, so they stay plain JSON (and it ships no file); see InfoTable.</summary>
public class talentSetInfoTable : InfoTable<LitJson.JsonData>
{
	public talentSetInfoTable() : base("talentSetInfo")
	{
	}
}
