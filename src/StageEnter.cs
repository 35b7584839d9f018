using System;

/// <summary>
/// Request of stage/enter and stage/spenter: the stage code and the deck used.
/// The field names are the JSON keys the server reads; sid and seq come from SID_Request.
/// </summary>
[Serializable]
public class StageEnter : SID_Request
{
	public int stageCode;
	public int useDeckID;

	public static StageEnter Create(int stageCode, int useDeckID)
	{
		StageEnter request = new StageEnter();
		request.SetSession();
		request.stageCode = stageCode;
		request.useDeckID = useDeckID;
		return request;
	}
}
