using System;
using System.Collections.Generic;

/// <summary>
/// Request of deck/add: the new deck page (a copy of the page shown, with its new name) and the fee.
/// </summary>
[Serializable]
public class SaveDeckInfo_Add_Request : SID_Request
{
	public int did;
	public string name;
	public List<long> hs;
	public List<long> us;
	public List<Fee> fee;

	public static SaveDeckInfo_Add_Request Create(RecvDeckInfo info, List<Fee> fee)
	{
		SaveDeckInfo_Add_Request request = new SaveDeckInfo_Add_Request();
		request.SetSession();
		DeckInfo deck = info.ToDeckInfo();
		request.did = deck.did;
		request.name = deck.name;
		request.hs = deck.hs;
		request.us = deck.us;
		request.fee = fee;
		return request;
	}
}
