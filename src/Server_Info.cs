using System;

/// <summary>
/// One game server of the server list: its name, the CDN address and the game address that
/// requests are sent to.
/// </summary>
[Serializable]
public class Server_Info
{
	public string name;
	public string cdn;
	public string game;
}
