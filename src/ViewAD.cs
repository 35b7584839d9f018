using System;

/// <summary>
/// Request of game/viewad: which ad reward was watched.
/// The field names are the JSON keys the server reads; sid and seq come from SID_Request.
/// </summary>
[Serializable]
public class ViewAD : SID_Request
{
	public int adType;

	public static ViewAD Create(int adType)
	{
		ViewAD request = new ViewAD();
		request.SetSession();
		request.adType = adType;
		return request;
	}
}
