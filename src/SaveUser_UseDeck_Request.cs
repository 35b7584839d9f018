using System;

/// <summary>
/// Request of user/setdeck: the deck id used (the reply's deck).
/// The field names are the JSON keys the server reads; sid and seq come from SID_Request.
/// </summary>
[Serializable]
public class SaveUser_UseDeck_Request : SID_Request
{
	public int deck;

	public static SaveUser_UseDeck_Request Create(int deck)
	{
		SaveUser_UseDeck_Request request = new SaveUser_UseDeck_Request();
		request.SetSession();
		request.deck = deck;
		return request;
	}
}
