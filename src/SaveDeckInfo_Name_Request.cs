using System;

/// <summary>
/// Request of deck/setname: the deck id and its new name.
/// </summary>
[Serializable]
public class SaveDeckInfo_Name_Request : SID_Request
{
	public int did;
	public string name;

	public static SaveDeckInfo_Name_Request Create(RecvDeckInfo info)
	{
		SaveDeckInfo_Name_Request request = new SaveDeckInfo_Name_Request();
		request.SetSession();
		request.did = info.m_nDeckID;
		request.name = info.m_DeckName;
		return request;
	}
}
