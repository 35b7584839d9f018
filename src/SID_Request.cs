using System;

/// <summary>
/// The plainest request: the session id of the login reply and the next call sequence number.
/// Every other request derives from it, so each one carries sid and seq as well.
/// </summary>
[Serializable]
public class SID_Request
{
	public string sid;
	public int seq;

	public static SID_Request Create()
	{
		SID_Request request = new SID_Request();
		request.SetSession();
		return request;
	}

	protected void SetSession()
	{
		sid = DataManager.Instance.m_RecvLoginData.m_strSessionID;
		seq = DataManager.Instance.m_RecvSystemData.GetServerCallSeqID();
	}
}
