using System;

/// <summary>
/// Request of pvp/toprank: the first and last rank wanted.
/// The field names are the JSON keys the server reads; sid and seq come from SID_Request.
/// </summary>
[Serializable]
public class PVP_TopRank : SID_Request
{
	public int start;
	public int end;

	public static PVP_TopRank Create(int start, int end)
	{
		PVP_TopRank request = new PVP_TopRank();
		request.SetSession();
		request.start = start;
		request.end = end;
		return request;
	}
}
