using System;
using System.Collections.Generic;

/// <summary>
/// Request of deck/setunits: the deck id and its units (code and count in turn).
/// </summary>
[Serializable]
public class SaveDeckInfo_Units_Request : SID_Request
{
	public int did;
	public List<long> us;

	public static SaveDeckInfo_Units_Request Create(RecvDeckInfo info)
	{
		SaveDeckInfo_Units_Request request = new SaveDeckInfo_Units_Request();
		request.SetSession();
		DeckInfo deck = info.ToDeckInfo();
		request.did = deck.did;
		request.us = deck.us;
		return request;
	}
}
