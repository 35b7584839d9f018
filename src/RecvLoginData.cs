using System.Collections.Generic;

/// <summary>
/// What the login reply gives: the session id every later request carries, the user id, the game
/// address and the platforms this account is linked with.
/// </summary>
public class RecvLoginData
{
	public string m_strSessionID;
	public int m_nUserID;
	public string m_strGameAddr;
	public List<int> m_nPlatformTypes;

	public RecvLoginData()
	{
		m_strSessionID = string.Empty;
		m_strGameAddr = string.Empty;
		m_nPlatformTypes = new List<int>();
	}

	public void SetData(Recv_Login data)
	{
		m_strSessionID = data.sid;
		m_nUserID = data.uid;
		m_strGameAddr = data.gameaddr;
		m_nPlatformTypes = data.ptypes != null ? data.ptypes : new List<int>();
	}
}
