using System;
using System.Collections.Generic;

/// <summary>
/// Request of deck/setheroes: the deck id and its hero codes by slot.
/// </summary>
[Serializable]
public class SaveDeckInfo_Heroes_Request : SID_Request
{
	public int did;
	public List<long> hs;

	public static SaveDeckInfo_Heroes_Request Create(RecvDeckInfo info)
	{
		SaveDeckInfo_Heroes_Request request = new SaveDeckInfo_Heroes_Request();
		request.SetSession();
		DeckInfo deck = info.ToDeckInfo();
		request.did = deck.did;
		request.hs = deck.hs;
		return request;
	}
}
