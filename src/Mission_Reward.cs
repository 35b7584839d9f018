using System;

/// <summary>
/// Request of mission/reward: mission type and code.
/// The field names are the JSON keys the server reads; sid and seq come from SID_Request.
/// </summary>
[Serializable]
public class Mission_Reward : SID_Request
{
	public int type;
	public int code;

	public static Mission_Reward Create(int type, int code)
	{
		Mission_Reward request = new Mission_Reward();
		request.SetSession();
		request.type = type;
		request.code = code;
		return request;
	}
}
