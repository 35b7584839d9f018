/// <summary>Table "profileInfo" (Table/profileInfo.json): only its row count is read (one portrait a row), so rows stay plain JSON; see InfoTable.</summary>
public class profileInfoTable : InfoTable<LitJson.JsonData>
{
	public profileInfoTable() : base("profileInfo")
	{
	}
}
