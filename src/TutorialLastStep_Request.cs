using System;

/// <summary>
/// Request of game/tutorial for the last step: the step, the chosen name and hero.
/// The field names are the JSON keys the server reads; sid and seq come from SID_Request.
/// </summary>
[Serializable]
public class TutorialLastStep_Request : SID_Request
{
	public int step;
	public string nickName;
	public long heroCode;

	public static TutorialLastStep_Request Create(int step, string nickName, long heroCode)
	{
		TutorialLastStep_Request request = new TutorialLastStep_Request();
		request.SetSession();
		request.step = step;
		request.nickName = nickName;
		request.heroCode = heroCode;
		return request;
	}
}
