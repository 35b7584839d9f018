/// <summary>
/// What the metainfo reply gives: the resource (table) version and the CDN address of the patches.
/// </summary>
public class RecvMetaInfo
{
	public int m_Resource_Version;
	public string m_cdn;

	public RecvMetaInfo()
	{
		m_cdn = string.Empty;
	}

	public void SetData(Recv_MetaInfo data)
	{
		m_Resource_Version = data.resver;
		m_cdn = data.cdn;
		// Patcher.CheckServerStart made the server entry before this reply came; the patches read its cdn.
		DataManager dm = DataManager.Instance;
		if (dm.m_Select_Server >= 0 && dm.m_Select_Server < dm.m_Server_List.servers.Count)
			dm.m_Server_List.servers[dm.m_Select_Server].cdn = data.cdn;
	}
}
