using System;

/// <summary>
/// Request of game/metainfo: the client's platform and version.
/// The field names are the JSON keys the server reads; sid and seq come from SID_Request.
/// </summary>
[Serializable]
public class MetaInfo : SID_Request
{
	public string type;
	public string ver;

	public static MetaInfo Create(string type, string ver)
	{
		MetaInfo request = new MetaInfo();
		request.SetSession();
		request.type = type;
		request.ver = ver;
		return request;
	}
}
