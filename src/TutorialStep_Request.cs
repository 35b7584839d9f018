using System;

/// <summary>
/// Request of game/tutorial: the step reached.
/// The field names are the JSON keys the server reads; sid and seq come from SID_Request.
/// </summary>
[Serializable]
public class TutorialStep_Request : SID_Request
{
	public int step;

	public static TutorialStep_Request Create(int step)
	{
		TutorialStep_Request request = new TutorialStep_Request();
		request.SetSession();
		request.step = step;
		return request;
	}
}
