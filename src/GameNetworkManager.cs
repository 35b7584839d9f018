using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;

/// <summary>
/// Match and relay client of PVP over one TCP connection to the address that pvp/lobby gives
/// (DataManager.m_RecvPvpServer). A reader thread cuts the stream into packets (PacketHeader: ushort
/// id, ushort size including the 4-byte header, little-endian); Update hands them to the game on the
/// main thread. The object lives across scene loads (DontDestroyOnLoad).
///
/// Packets (PacketID), C = this client, S = server:
///   C 100 Register (PacketRegister)             S 101 RegisterOK -> Room_Wait, lobby MatchConnectAfter
///   C 103 Cancel (header)                       S 104 CancelOK -> disconnect, matching panel SearchingCancel
///   S 102 Complete: int length + UTF-8 JSON Recv_RoomComplete of the opponent (side = this client's
///         side, 0 Player1 / 1 Player2; seed shared) -> Game_Ready, matching panel SetMatching
///   S 107 Othercancel -> matching panel SearchingCancel
///   after Complete: C 121 Data_Check (PacketRelayDataCheck)  S 126 Data_Check_OK, or 10000 Error
///         (int length + UTF-8 text); C 105 Enter (header)  S 106 EnterOK
///   C 108 Ready (PacketGameReady) once the PVP world exists       S 109 Start (PacketGameStart) -> Game_Playing
///   C/S 110 Relay_Ready: ushort playerType, int turn, long value, int frameCnt, int cmdLength, cmd bytes
///         (the server forwards it to both players; a client skips its own)
///   C 115 Relay_Ping: int turn, long sent ticks (ms)   S 116 Relay_PingOK: the same back
///   C 122 Request_Turn (PacketRelayRequestTurn)  S 125 Response_Turn_Range (PacketRelayResponseTurnRange),
///         its command stream = the Relay_Ready bodies the server kept for turns [start, end)
///   C 118 Re_Enter (PacketReEnter)              S 119 Re_EnterOK (PacketReEnterOK)
///   C 124 Request_Turn_Range (PacketRelayRequestTurnRange)  S 125 as above
///   S 112 Otherout (PacketGameOtherOut), S 120 Other_Connect
///   C 113 Gameover: int result (1 win, 0 lose, 2 draw), int enemy heroes dead, int my heroes dead,
///         byte AI game                          S 114 GameoverOK (PacketGameOverOK)
///   S 1 Ping (PacketPing) is answered with the same packet.
/// </summary>
public class GameNetworkManager : MonoBehaviour
{
	public enum GameNetworkState
	{
		NotConnected,
		Connecting,
		Connected,
		Room_Wait,
		Game_Ready,
		Game_Playing,
	}

	static GameNetworkManager m_Instance = null;

	public GameNetworkState eGameNetworkState = GameNetworkState.NotConnected;
	public bool bIsConnected = false;
	public bool bRecieveGameOver = false;

	public int m_nTravelTime = 66;
	public int m_nStartTick = 0;

	const int MaxPacketSize = 65535;

	TcpClient m_Client = null;
	NetworkStream m_Stream = null;
	Thread m_ReadThread = null;
	readonly object m_Lock = new object();
	readonly Queue<byte[]> m_RecvQueue = new Queue<byte[]>();
	readonly List<byte[]> m_listDeferred = new List<byte[]>();
	int m_nConnectResult = 0;       // 1 connected, -1 failed (set by the connect thread)
	int m_nConnectionId = 0;
	bool m_bClosedByPeer = false;
	EventDelegate m_ConnectCallBack = null;

	GameWorld m_OldWorld = null;
	bool m_bReadySent = false;

	public static GameNetworkManager Get()
	{
		if (m_Instance == null)
		{
			GameObject obj = new GameObject("GameNetworkManager");
			DontDestroyOnLoad(obj);
			m_Instance = obj.AddComponent<GameNetworkManager>();
		}
		return m_Instance;
	}

	/// <summary>
	/// One manager lives across scenes; a copy in the battle scene's layout (its last object, so the
	/// scene's other objects are awake and listening) gives way to it after starting the battle.
	/// </summary>
	void Awake()
	{
		GameNetworkManager instance = m_Instance;
		if (instance == null || instance == this)
		{
			m_Instance = this;
			DontDestroyOnLoad(gameObject);
			instance = this;
		}
		instance.StartBattleWorld();
		if (instance != this)
			Destroy(gameObject);
	}

	/// <summary>
	/// The battle scene's world: the matched game over the relay, or else the local game the scene
	/// plays by itself.
	/// </summary>
	void StartBattleWorld()
	{
		GameWorldInterface worldInterface = GameWorldInterface.Get();
		if (worldInterface == null || worldInterface.World != null || worldInterface.m_eMultiType != GameWorldInterface.GameMultiType.PVP)
			return;
		if (eGameNetworkState == GameNetworkState.Game_Ready || eGameNetworkState == GameNetworkState.Game_Playing)
			StartNetworkWorld(worldInterface);
		else
			worldInterface.StartPVPWorld();
	}

	void OnDestroy()
	{
		CloseSocket();
		if (m_Instance == this)
			m_Instance = null;
	}

	void OnApplicationQuit()
	{
		CloseSocket();
	}

	//---------------------------------------------------------------------------------------
	// connection
	//---------------------------------------------------------------------------------------

	/// <summary>
	/// Connects to the match server without blocking; the callback runs on the main thread once
	/// connected. A failure shows a message and closes the indicator the lobby opened.
	/// </summary>
	public void StartMatchServerConnect(EventDelegate callback)
	{
		CloseSocket();
		m_ConnectCallBack = callback;
		bRecieveGameOver = false;
		eGameNetworkState = GameNetworkState.Connecting;

		string address = DataManager.Instance.m_RecvPvpServer.m_Address;
		int port = DataManager.Instance.m_RecvPvpServer.m_Port;
		int id = ++m_nConnectionId;
		m_nConnectResult = 0;

		Thread thread = new Thread(() =>
		{
			bool ok = OpenSocket(address, port);
			lock (m_Lock)
			{
				if (id == m_nConnectionId)
					m_nConnectResult = ok ? 1 : -1;
			}
		});
		thread.IsBackground = true;
		thread.Start();
	}

	/// <summary>
	/// Connects to the server at once if not connected (used to report a result again).
	/// </summary>
	public bool Send_ConnectServer()
	{
		if (bIsConnected)
			return true;

		++m_nConnectionId;
		string address = DataManager.Instance.m_RecvPvpServer.m_Address;
		int port = DataManager.Instance.m_RecvPvpServer.m_Port;
		if (!OpenSocket(address, port))
			return false;
		StartReader();
		return true;
	}

	public void Disconnect()
	{
		CloseSocket();
		eGameNetworkState = GameNetworkState.NotConnected;
	}

	/// <summary>
	/// The connection dropped during a battle: connect again and ask to rejoin the room.
	/// </summary>
	public void DoRelayReconnectPlaying()
	{
		if (bIsConnected)
			return;
		if (!Send_ConnectServer())
			return;

		PacketReEnter packet = new PacketReEnter();
		packet.sessionid = DataManager.Instance.m_RecvLoginData.m_strSessionID;
		byte[] buffer = new byte[4 + Encoding.UTF8.GetByteCount(packet.sessionid)];
		packet.Serialize(buffer);
		SendBuffer(buffer, packet.packet_size);
	}

	bool OpenSocket(string address, int port)
	{
		try
		{
			TcpClient client = new TcpClient();
			client.NoDelay = true;
			client.Connect(address, port);
			lock (m_Lock)
			{
				m_Client = client;
				m_Stream = client.GetStream();
				bIsConnected = true;
				m_bClosedByPeer = false;
			}
			return true;
		}
		catch (Exception e)
		{
			Debug.Log("GameNetworkManager connect failed : " + e.Message);
			return false;
		}
	}

	void StartReader()
	{
		NetworkStream stream = m_Stream;
		int id = m_nConnectionId;
		m_ReadThread = new Thread(() => ReadLoop(stream, id));
		m_ReadThread.IsBackground = true;
		m_ReadThread.Start();
	}

	void CloseSocket()
	{
		lock (m_Lock)
		{
			++m_nConnectionId;
			bIsConnected = false;
			try
			{
				if (m_Stream != null) m_Stream.Close();
				if (m_Client != null) m_Client.Close();
			}
			catch (Exception) { }
			m_Stream = null;
			m_Client = null;
			m_RecvQueue.Clear();
			m_nConnectResult = 0;
		}
	}

	/// <summary>
	/// Reader thread: one whole packet at a time into the queue.
	/// </summary>
	void ReadLoop(NetworkStream stream, int id)
	{
		byte[] header = new byte[PacketHeader.HeaderSize];
		try
		{
			while (true)
			{
				if (!ReadFull(stream, header, 0, header.Length))
					break;
				int size = BitConverter.ToUInt16(header, 2);
				if (size < PacketHeader.HeaderSize)
					break;
				byte[] packet = new byte[size];
				Buffer.BlockCopy(header, 0, packet, 0, header.Length);
				if (!ReadFull(stream, packet, header.Length, size - header.Length))
					break;
				lock (m_Lock)
				{
					if (id != m_nConnectionId)
						return;
					m_RecvQueue.Enqueue(packet);
				}
			}
		}
		catch (Exception) { }

		lock (m_Lock)
		{
			if (id == m_nConnectionId)
			{
				bIsConnected = false;
				m_bClosedByPeer = true;
			}
		}
	}

	static bool ReadFull(NetworkStream stream, byte[] buffer, int offset, int count)
	{
		while (count > 0)
		{
			int n = stream.Read(buffer, offset, count);
			if (n <= 0)
				return false;
			offset += n;
			count -= n;
		}
		return true;
	}

	void SendBuffer(byte[] buffer, int length)
	{
		NetworkStream stream;
		lock (m_Lock)
		{
			stream = m_Stream;
		}
		if (stream == null)
			return;
		try
		{
			stream.Write(buffer, 0, length);
		}
		catch (Exception e)
		{
			Debug.Log("GameNetworkManager send failed : " + e.Message);
			lock (m_Lock)
			{
				bIsConnected = false;
			}
		}
	}

	/// <summary>
	/// Writes the header (id, size) in front of body and sends it.
	/// </summary>
	void SendPacket(PacketID id, byte[] body)
	{
		int size = PacketHeader.HeaderSize + (body != null ? body.Length : 0);
		byte[] buffer = new byte[size];
		Buffer.BlockCopy(BitConverter.GetBytes((ushort)id), 0, buffer, 0, 2);
		Buffer.BlockCopy(BitConverter.GetBytes((ushort)size), 0, buffer, 2, 2);
		if (body != null)
			Buffer.BlockCopy(body, 0, buffer, PacketHeader.HeaderSize, body.Length);
		SendBuffer(buffer, size);
	}

	//---------------------------------------------------------------------------------------
	// match server
	//---------------------------------------------------------------------------------------

	public void SendRegister()
	{
		PacketRegister packet = new PacketRegister();
		packet.deck_id = DataManager.Instance.m_RecvUserData.m_nUsedDeck;
		packet.sessionid = DataManager.Instance.m_RecvLoginData.m_strSessionID ?? string.Empty;
		packet.hottime = DataManager.Instance.m_RecvPvpInfo != null ? DataManager.Instance.m_RecvPvpInfo.m_nHotTime : 0;
		byte[] buffer = new byte[12 + Encoding.UTF8.GetByteCount(packet.sessionid)];
		packet.Serialize(buffer);
		SendBuffer(buffer, packet.packet_size);
	}

	public void SendCancel()
	{
		SendPacket(PacketID.Pack_Cancel, null);
	}

	void SendDataCheck()
	{
		PacketRelayDataCheck packet = new PacketRelayDataCheck();
		packet.strDataTime = DataManager.Instance.m_LatestPatchDataTime ?? string.Empty;
		byte[] buffer = new byte[6 + Encoding.UTF8.GetByteCount(packet.strDataTime)];
		packet.Serialize(buffer);
		SendBuffer(buffer, packet.packet_size);
	}

	void SendReady()
	{
		PacketGameReady packet = new PacketGameReady();
		packet.nTravelTime = m_nTravelTime;
		byte[] buffer = new byte[8];
		packet.Serialize(buffer);
		SendBuffer(buffer, packet.packet_size);
	}

	//---------------------------------------------------------------------------------------
	// relay
	//---------------------------------------------------------------------------------------

	/// <summary>
	/// Reports this player ready for a lock-step turn with its check value (total HP) and the
	/// commands it gave for that turn.
	/// </summary>
	public void SendRelay(ZALRANEXPlayerType ePlayerType, int nLockStepTurn, long lValue)
	{
		int nFrameCnt = GameWorld.Get() != null ? GameWorld.Get().GetFrameCnt(nLockStepTurn) : -1;
		byte[] cmd = WriteTurnCommands(ePlayerType, nLockStepTurn);
		SendPacket(PacketID.Pack_Relay_Ready, MakeRelayRecord(ePlayerType, nLockStepTurn, lValue, nFrameCnt, cmd));
	}

	static byte[] MakeRelayRecord(ZALRANEXPlayerType ePlayerType, int nLockStepTurn, long lValue, int nFrameCnt, byte[] cmd)
	{
		MemoryStream ms = new MemoryStream();
		BinaryWriter bw = new BinaryWriter(ms);
		bw.Write((ushort)ePlayerType);
		bw.Write(nLockStepTurn);
		bw.Write(lValue);
		bw.Write(nFrameCnt);
		bw.Write(cmd != null ? cmd.Length : 0);
		if (cmd != null)
			bw.Write(cmd);
		bw.Flush();
		return ms.ToArray();
	}

	public void SendRelayPing(int nLockStepTurn)
	{
		MemoryStream ms = new MemoryStream();
		BinaryWriter bw = new BinaryWriter(ms);
		bw.Write(nLockStepTurn);
		bw.Write(DateTime.UtcNow.Ticks / TimeSpan.TicksPerMillisecond);
		bw.Flush();
		SendPacket(PacketID.Pack_Relay_Ping, ms.ToArray());
	}

	/// <summary>
	/// The lock step waits on a turn: ask the server for what it holds of that turn.
	/// </summary>
	public void SendRelayRequestCommand(int nLockStepTurn)
	{
		PacketRelayRequestTurn packet = new PacketRelayRequestTurn();
		packet.nRequestTurn = nLockStepTurn;
		byte[] buffer = new byte[8];
		packet.Serialize(buffer);
		SendBuffer(buffer, packet.packet_size);
	}

	void SendRequestTurnRange(int nStart, int nEnd)
	{
		PacketRelayRequestTurnRange packet = new PacketRelayRequestTurnRange();
		packet.nStartIndex = nStart;
		packet.nEndIndex = nEnd;
		byte[] buffer = new byte[12];
		packet.Serialize(buffer);
		SendBuffer(buffer, packet.packet_size);
	}

	/// <summary>
	/// Reports the end of the battle: result 1 win, 0 lose, 2 draw, with the heroes each side lost.
	/// </summary>
	public void SendGameOverPack(int nResult, int nEnemyHeroDie, int nMyHeroDie, bool bAIGame)
	{
		MemoryStream ms = new MemoryStream();
		BinaryWriter bw = new BinaryWriter(ms);
		bw.Write(nResult);
		bw.Write(nEnemyHeroDie);
		bw.Write(nMyHeroDie);
		bw.Write((byte)(bAIGame ? 1 : 0));
		bw.Flush();
		SendPacket(PacketID.Pack_Gameover, ms.ToArray());
	}

	//---------------------------------------------------------------------------------------
	// main thread
	//---------------------------------------------------------------------------------------

	void Update()
	{
		int nConnect;
		bool bClosed;
		List<byte[]> packets = new List<byte[]>();
		lock (m_Lock)
		{
			nConnect = m_nConnectResult;
			m_nConnectResult = 0;
			bClosed = m_bClosedByPeer;
			m_bClosedByPeer = false;
			while (m_RecvQueue.Count > 0)
				packets.Add(m_RecvQueue.Dequeue());
		}

		if (nConnect == 1)
		{
			eGameNetworkState = GameNetworkState.Connected;
			StartReader();
			if (m_ConnectCallBack != null)
				m_ConnectCallBack.Execute();
		}
		else if (nConnect == -1)
		{
			eGameNetworkState = GameNetworkState.NotConnected;
			UI.CloseIndicator();
			UI.OpenMessageBox(10001, 19999, true);
		}

		for (int i = 0; i < packets.Count; i++)
		{
			OnPacket(packets[i]);
		}

		// Relay data wait until this battle's world exists.
		if (m_listDeferred.Count > 0 && IsBattleWorldReady())
		{
			List<byte[]> deferred = new List<byte[]>(m_listDeferred);
			m_listDeferred.Clear();
			for (int i = 0; i < deferred.Count; i++)
				OnPacket(deferred[i]);
		}

		StartBattleWorld();

		if (eGameNetworkState == GameNetworkState.Game_Ready && !m_bReadySent && IsBattleWorldReady())
		{
			m_bReadySent = true;
			SendReady();
		}

		if (bClosed && eGameNetworkState == GameNetworkState.Room_Wait)
		{
			eGameNetworkState = GameNetworkState.NotConnected;
		}
	}

	/// <summary>
	/// Both clients build the same world: the same seed, Player1 and Player2 as the server's sides
	/// (Recv_RoomComplete.side is this client's side), each side's deck.
	/// </summary>
	void StartNetworkWorld(GameWorldInterface worldInterface)
	{
		RecvPVPEnemyInfo enemy = DataManager.Instance.m_PVPEnemyInfo;
		ZALRANEXPlayerType eUser = enemy.m_Side == 1 ? ZALRANEXPlayerType.Player2 : ZALRANEXPlayerType.Player1;
		int nMyGrade = Math.Max(1, DataManager.Instance.m_RecvPvpInfo.m_nGrade);
		int nEnemyGrade = Math.Max(1, enemy.m_Grade);

		GameWorld world = new GameWorld(ZALRANEXGameMode.GamePVP);
		GameWorldData data = new GameWorldData(DataManager.Instance.m_PVP_DeckData, nMyGrade, DataManager.Instance.m_PVP_Enemy_DeckData, nEnemyGrade, 2, enemy.m_Seed, eUser);
		worldInterface.StartGameWorld(world, data, ZALRANEXNetworkGamePlayType.Multi, ZALRANEXGameMode.GamePVP, m_nTravelTime);
	}

	bool IsBattleWorldReady()
	{
		GameWorld world = GameWorld.Get();
		return world != null && world != m_OldWorld && world.m_eMultiType == ZALRANEXNetworkGamePlayType.Multi;
	}

	/// <summary>
	/// Handles one received packet on the main thread.
	/// </summary>
	void OnPacket(byte[] packet)
	{
		PacketID id = (PacketID)BitConverter.ToUInt16(packet, 0);
		switch (id)
		{
			case PacketID.Pack_Ping:
				SendBuffer(packet, packet.Length);
				break;
			case PacketID.Pack_RegisterOK:
				{
					eGameNetworkState = GameNetworkState.Room_Wait;
					UI.GetPanel<UIPanel_PVPBattleLobby>(delegate (UIPanel_PVPBattleLobby panel)
					{
						if (panel != null)
							panel.MatchConnectAfter();
					});
				}
				break;
			case PacketID.Pack_CancelOK:
			case PacketID.Pack_Othercancel:
				{
					Disconnect();
					UI.GetPanel<UIPanel_PVPBattleMatching>(delegate (UIPanel_PVPBattleMatching panel)
					{
						if (panel != null && panel.IsVisible())
							panel.SearchingCancel();
					});
				}
				break;
			case PacketID.Pack_Complete:
				OnRoomComplete(packet);
				break;
			case PacketID.Pack_EnterOK:
			case PacketID.Pack_Data_Check_OK:
				break;
			case PacketID.Pack_Start:
				{
					PacketGameStart start = new PacketGameStart();
					start.Deserialize(packet, 0);
					m_nStartTick = start.current_time_tick;
					m_nTravelTime = start.nTravelTime;
					eGameNetworkState = GameNetworkState.Game_Playing;
				}
				break;
			case PacketID.Pack_Relay_Ready:
				if (!IsBattleWorldReady())
				{
					m_listDeferred.Add(packet);
					break;
				}
				ApplyRelayRecords(packet, PacketHeader.HeaderSize, packet.Length);
				break;
			case PacketID.Pack_Response_Turn_Range:
				{
					if (!IsBattleWorldReady())
					{
						m_listDeferred.Add(packet);
						break;
					}
					PacketRelayResponseTurnRange response = new PacketRelayResponseTurnRange();
					response.Deserialize(packet, 0);
					if (response.nCommandDataLength > 0 && response.commandStream != null)
					{
						byte[] records = response.commandStream.ToArray();
						ApplyRelayRecords(records, 0, records.Length);
					}
				}
				break;
			case PacketID.Pack_Relay_PingOK:
				{
					if (packet.Length >= 16 && GameWorld.Get() != null)
					{
						int turn = BitConverter.ToInt32(packet, 4);
						long sent = BitConverter.ToInt64(packet, 8);
						GameWorld.Get().RecieveCheckPingOK(turn, DateTime.UtcNow.Ticks / TimeSpan.TicksPerMillisecond - sent);
					}
				}
				break;
			case PacketID.Pack_Otherout:
				{
					PacketGameOtherOut otherOut = new PacketGameOtherOut();
					otherOut.Deserialize(packet, 0);
					GameWorldEventManager.Get().PostNotification(WORLD_EVENT_TYPE.GAME_PVP_NETWORK_OTHER_OUT, otherOut.otherLastReadyTurn, otherOut.otherLastCommandTurn);
				}
				break;
			case PacketID.Pack_Other_Connect:
				GameWorldEventManager.Get().PostNotification(WORLD_EVENT_TYPE.GAME_PVP_NETWORK_OTHER_RECONNECT);
				break;
			case PacketID.Pack_Re_EnterOK:
				{
					PacketReEnterOK reEnter = new PacketReEnterOK();
					reEnter.Deserialize(packet, 0);
					if (GameWorld.Get() != null && reEnter.otherLastRelayTurn >= GameWorld.Get().nCurrentLockStepTurn)
						SendRequestTurnRange(GameWorld.Get().nCurrentLockStepTurn, reEnter.otherLastRelayTurn + 1);
				}
				break;
			case PacketID.Pack_GameoverOK:
				{
					PacketGameOverOK gameOver = new PacketGameOverOK();
					gameOver.Deserialize(packet, 0);
					bRecieveGameOver = true;
					if (gameOver.dataSize > 0)
						DataManager.Instance.m_RecvPvpInfo.SetData(gameOver.resultInfo);
					DataManager.Instance.m_GameResultData.m_PVP_Result = true;
					Disconnect();
				}
				break;
			case PacketID.Pack_Error:
				{
					string message = string.Empty;
					if (packet.Length >= 8)
					{
						int len = BitConverter.ToInt32(packet, 4);
						if (len > 0 && len <= packet.Length - 8)
							message = Encoding.UTF8.GetString(packet, 8, len);
					}
					Debug.Log("GameNetworkManager error : " + message);
					DataManager.Instance.m_GameResultData.m_PVP_Matching_Error = true;
					Disconnect();
					UI.CloseIndicator();
					UI.OpenMessageBox(10001, string.IsNullOrEmpty(message) ? LocalizationManager.Instance.GetTextValue(19999) : message, true, false, false, null);
				}
				break;
		}
	}

	void OnRoomComplete(byte[] packet)
	{
		if (packet.Length < 8)
			return;
		int len = BitConverter.ToInt32(packet, 4);
		if (len <= 0 || len > packet.Length - 8)
			return;

		Recv_RoomComplete info = JsonHelper.Deserialize<Recv_RoomComplete>(Encoding.UTF8.GetString(packet, 8, len));
		DataManager.Instance.m_PVPEnemyInfo.SetData(info);
		DataManager.Instance.m_PVP_Enemy_DeckData.SetEnemyData(info);
		DataManager.Instance.m_GameResultData.m_PVP_Result = false;
		DataManager.Instance.m_GameResultData.m_PVP_Result_User_Win = false;

		m_OldWorld = GameWorld.Get();
		m_bReadySent = false;
		m_listDeferred.Clear();
		bRecieveGameOver = false;
		eGameNetworkState = GameNetworkState.Game_Ready;

		SendDataCheck();
		SendPacket(PacketID.Pack_Enter, null);

		UI.GetPanel<UIPanel_PVPBattleMatching>(delegate (UIPanel_PVPBattleMatching panel)
		{
			if (panel != null)
				panel.SetMatching();
		});
	}

	/// <summary>
	/// Applies relay records (see MakeRelayRecord) of the other player: its commands first, then its
	/// ready state for the turn.
	/// </summary>
	void ApplyRelayRecords(byte[] data, int offset, int end)
	{
		GameWorld world = GameWorld.Get();
		while (offset + 22 <= end)
		{
			ZALRANEXPlayerType ePlayerType = (ZALRANEXPlayerType)BitConverter.ToUInt16(data, offset);
			int turn = BitConverter.ToInt32(data, offset + 2);
			long value = BitConverter.ToInt64(data, offset + 6);
			int frameCnt = BitConverter.ToInt32(data, offset + 14);
			int cmdLen = BitConverter.ToInt32(data, offset + 18);
			offset += 22;
			if (cmdLen < 0 || cmdLen > end - offset)
				return;

			bool bKnown = world.eUserPlayerType == ePlayerType || world.GetReadyData(turn) != null && world.GetReadyData(turn).CheckUserReady(ePlayerType);
			if (!bKnown)
			{
				if (cmdLen > 0)
					ReadTurnCommands(data, offset, cmdLen);
				world.SetReadyLockStepTurn(ePlayerType, turn, value, frameCnt);
			}
			offset += cmdLen;
		}
	}

	/// <summary>
	/// The commands this player gave for the turn, as bytes.
	/// </summary>
	byte[] WriteTurnCommands(ZALRANEXPlayerType ePlayerType, int nLockStepTurn)
	{
		if (GameWorld.Get() == null || GameWorld.Get().GetGameCommandManager() == null)
			return new byte[0];
		return GameWorld.Get().GetGameCommandManager().GetCommandData(ePlayerType, nLockStepTurn);
	}

	/// <summary>
	/// Adds the other player's commands (bytes from WriteTurnCommands) to the world.
	/// </summary>
	void ReadTurnCommands(byte[] data, int offset, int length)
	{
		if (GameWorld.Get() == null || GameWorld.Get().GetGameCommandManager() == null)
			return;
		GameWorld.Get().GetGameCommandManager().AddCommandData(new MemoryStream(data, offset, length, false));
	}
}
