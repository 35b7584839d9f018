/// <summary>Table "cinemaInfo": no code reads its rows, so they stay plain JSON (and it ships no file); see InfoTable.</summary>
public class cinemaInfoTable : InfoTable<LitJson.JsonData>
{
	public cinemaInfoTable() : base("cinemaInfo")
	{
	}
}
