using System;

/// <summary>
/// Request of user/setprofile: portrait and nation (the reply's pic and na).
/// The field names are the JSON keys the server reads; sid and seq come from SID_Request.
/// </summary>
[Serializable]
public class SaveUser_Pic_Request : SID_Request
{
	public int pic;
	public int na;

	public static SaveUser_Pic_Request Create(int pic, int na)
	{
		SaveUser_Pic_Request request = new SaveUser_Pic_Request();
		request.SetSession();
		request.pic = pic;
		request.na = na;
		return request;
	}
}
