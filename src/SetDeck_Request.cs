using System;
using System.Collections.Generic;

/// <summary>
/// Request of deck/setdeck: the whole deck (id, name, hero codes, unit code and count in turn).
/// </summary>
[Serializable]
public class SetDeck_Request : SID_Request
{
	public int did;
	public string name;
	public List<long> hs;
	public List<long> us;

	public static SetDeck_Request Create(RecvDeckInfo info)
	{
		SetDeck_Request request = new SetDeck_Request();
		request.SetSession();
		DeckInfo deck = info.ToDeckInfo();
		request.did = deck.did;
		request.name = deck.name;
		request.hs = deck.hs;
		request.us = deck.us;
		return request;
	}
}
