using System;

/// <summary>
/// Request of stage/exit and stage/spexit: the stage sequence id of the enter reply and how it ended.
/// The field names are the JSON keys the server reads; sid and seq come from SID_Request.
/// </summary>
[Serializable]
public class StageExit : SID_Request
{
	public long suqID;
	public int exitCode;

	public static StageExit Create(long suqID, int exitCode)
	{
		StageExit request = new StageExit();
		request.SetSession();
		request.suqID = suqID;
		request.exitCode = exitCode;
		return request;
	}
}
