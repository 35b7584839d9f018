using System;

/// <summary>
/// Request of pvp/detailrank: the rank looked at.
/// The field names are the JSON keys the server reads; sid and seq come from SID_Request.
/// </summary>
[Serializable]
public class PVP_DetailRank : SID_Request
{
	public int r;

	public static PVP_DetailRank Create(int r)
	{
		PVP_DetailRank request = new PVP_DetailRank();
		request.SetSession();
		request.r = r;
		return request;
	}
}
