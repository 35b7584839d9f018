using System;

/// <summary>
/// Request of deck/setrtid: the deck whose crest is saved. The client keeps no crest per deck
/// (RecvDeckInfo has none), so only the deck id goes with it.
/// </summary>
[Serializable]
public class SaveDeckInfo_Crest_Request : SID_Request
{
	public int did;

	public static SaveDeckInfo_Crest_Request Create(RecvDeckInfo info)
	{
		SaveDeckInfo_Crest_Request request = new SaveDeckInfo_Crest_Request();
		request.SetSession();
		request.did = info.m_nDeckID;
		return request;
	}
}
