// Stand-in for the game's PVP match and relay server: pairs registered players and relays their lock-step turns over TCP on 127.0.0.1.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;

namespace GameServer
{
	/// <summary>
	/// One TCP server per GameServerHost, speaking the packets of src/PacketPool.cs as
	/// GameNetworkManager documents them: Register queues a player (by its session) and two queued
	/// players make a room (Complete to both, each with the other's deck, a shared seed and its own
	/// side); Data_Check, Enter and Ready are answered, Start goes out once both are ready; each
	/// Relay_Ready is kept and sent to both; pings and turn requests are answered; the first Gameover
	/// writes the result to both accounts and each is answered with GameoverOK; a player who leaves is
	/// reported to the other.
	/// </summary>
	public sealed class MatchServer
	{
		static readonly ConditionalWeakTable<AccountStore, MatchServer> s_ByStore = new ConditionalWeakTable<AccountStore, MatchServer>();

		sealed class Player
		{
			public TcpClient Client;
			public NetworkStream Stream;
			public Account Account;
			public int DeckId;
			public Room Room;
			public int Side;
			public bool Ready;
			public string DataTime;
			public bool GameOver;
			public int LastReadyTurn = -1;
			public int LastCommandTurn = -1;
			/// <summary>This player's relay records (Relay_Ready bodies) by turn.</summary>
			public SortedDictionary<int, byte[]> Turns = new SortedDictionary<int, byte[]>();
		}

		sealed class Room
		{
			public Player[] Players = new Player[2];
			public int Seed;
			public bool Started;
		}

		readonly AccountStore m_Accounts;
		readonly TcpListener m_Listener;
		readonly object m_Lock = new object();
		readonly List<Player> m_Queue = new List<Player>();
		readonly List<Room> m_Rooms = new List<Room>();
		readonly Random m_Random = new Random();

		readonly Action<string> m_Log;

		public int Port { get; private set; }

		MatchServer(AccountStore accounts, int port, Action<string> log)
		{
			m_Accounts = accounts;
			m_Log = log;
			m_Listener = new TcpListener(IPAddress.Loopback, port);
		}

		/// <summary>Listens on 127.0.0.1:port (0 takes a free port) for the accounts of one server.</summary>
		public static MatchServer Start(AccountStore accounts, int port, Action<string> log)
		{
			MatchServer server = new MatchServer(accounts, port, log);
			server.m_Listener.Start();
			server.Port = ((IPEndPoint)server.m_Listener.LocalEndpoint).Port;
			s_ByStore.AddOrUpdate(accounts, server);
			Thread thread = new Thread(server.AcceptLoop) { IsBackground = true, Name = "MatchServer" };
			thread.Start();
			return server;
		}

		/// <summary>The match server of the accounts a route serves (pvp/lobby gives its address).</summary>
		public static MatchServer For(AccountStore accounts)
		{
			MatchServer server;
			return accounts != null && s_ByStore.TryGetValue(accounts, out server) ? server : null;
		}

		public void Stop()
		{
			try { m_Listener.Stop(); } catch (Exception) { }
		}

		void AcceptLoop()
		{
			while (true)
			{
				TcpClient client;
				try
				{
					client = m_Listener.AcceptTcpClient();
				}
				catch (Exception)
				{
					return;
				}
				client.NoDelay = true;
				Player player = new Player { Client = client, Stream = client.GetStream() };
				Thread thread = new Thread(() => ReadLoop(player)) { IsBackground = true, Name = "MatchPlayer" };
				thread.Start();
			}
		}

		void ReadLoop(Player player)
		{
			byte[] header = new byte[PacketHeader.HeaderSize];
			try
			{
				while (ReadFull(player.Stream, header, header.Length))
				{
					int size = BitConverter.ToUInt16(header, 2);
					if (size < PacketHeader.HeaderSize)
						break;
					byte[] packet = new byte[size];
					Buffer.BlockCopy(header, 0, packet, 0, header.Length);
					if (!ReadFull(player.Stream, packet, size - header.Length, header.Length))
						break;
					lock (m_Lock)
						OnPacket(player, packet);
				}
			}
			catch (Exception)
			{
				// the connection dropped
			}
			lock (m_Lock)
				OnLeave(player);
			player.Client.Close();
		}

		static bool ReadFull(NetworkStream stream, byte[] buffer, int count, int offset = 0)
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

		//---------------------------------------------------------------------------------------
		// packets from a player (under m_Lock)
		//---------------------------------------------------------------------------------------

		void OnPacket(Player player, byte[] packet)
		{
			switch ((PacketID)BitConverter.ToUInt16(packet, 0))
			{
				case PacketID.Pack_Register:
					OnRegister(player, packet);
					break;
				case PacketID.Pack_Cancel:
					m_Log?.Invoke("pvp cancel " + (player.Account != null ? player.Account.Pid : "?"));
					m_Queue.Remove(player);
					if (player.Room != null && !player.Room.Started)
					{
						Player other = Other(player);
						m_Rooms.Remove(player.Room);
						player.Room = null;
						if (other != null)
						{
							other.Room = null;
							Send(other, PacketID.Pack_Othercancel, null);
						}
					}
					Send(player, PacketID.Pack_CancelOK, null);
					break;
				case PacketID.Pack_Data_Check:
					{
						PacketRelayDataCheck check = new PacketRelayDataCheck();
						check.Deserialize(packet, 0);
						player.DataTime = check.strDataTime;
						Player other = Other(player);
						if (other != null && other.DataTime != null && other.DataTime != player.DataTime)
						{
							SendError(player, "data mismatch");
							SendError(other, "data mismatch");
						}
						else
						{
							Send(player, PacketID.Pack_Data_Check_OK, null);
						}
					}
					break;
				case PacketID.Pack_Enter:
					Send(player, PacketID.Pack_EnterOK, null);
					break;
				case PacketID.Pack_Ready:
					OnReady(player, BitConverter.ToInt32(packet, 4));
					break;
				case PacketID.Pack_Relay_Ready:
					OnRelayReady(player, packet);
					break;
				case PacketID.Pack_Relay_Ping:
					Buffer.BlockCopy(BitConverter.GetBytes((ushort)PacketID.Pack_Relay_PingOK), 0, packet, 0, 2);
					SendRaw(player, packet);
					break;
				case PacketID.Pack_Request_Turn:
					{
						PacketRelayRequestTurn request = new PacketRelayRequestTurn();
						request.Deserialize(packet, 0);
						SendTurnRange(player, request.nRequestTurn, request.nRequestTurn + 1);
					}
					break;
				case PacketID.Pack_Request_Turn_Range:
					{
						PacketRelayRequestTurnRange request = new PacketRelayRequestTurnRange();
						request.Deserialize(packet, 0);
						SendTurnRange(player, request.nStartIndex, request.nEndIndex);
					}
					break;
				case PacketID.Pack_Re_Enter:
					OnReEnter(player, Encoding.UTF8.GetString(packet, 4, packet.Length - 4));
					break;
				case PacketID.Pack_Gameover:
					OnGameOver(player, BitConverter.ToInt32(packet, 4));
					break;
			}
		}

		/// <summary>
		/// PacketRegister: deck_id, the session id as raw UTF-8, hottime (the last 4 bytes).
		/// </summary>
		void OnRegister(Player player, byte[] packet)
		{
			string sid = Encoding.UTF8.GetString(packet, 8, packet.Length - 12);
			player.Account = m_Accounts.FindBySession(sid);
			if (player.Account == null)
			{
				SendError(player, "unknown session");
				return;
			}
			player.DeckId = BitConverter.ToInt32(packet, 4);
			m_Queue.Remove(player);
			m_Queue.RemoveAll(p => p.Account == player.Account);
			m_Queue.Add(player);
			Send(player, PacketID.Pack_RegisterOK, null);

			if (m_Queue.Count < 2)
				return;
			Room room = new Room { Seed = m_Random.Next(0, 10000) };
			m_Rooms.Add(room);
			m_Log?.Invoke("pvp match " + m_Queue[0].Account.Pid + " vs " + m_Queue[1].Account.Pid + " seed " + room.Seed);
			for (int side = 0; side < 2; side++)
			{
				room.Players[side] = m_Queue[0];
				m_Queue.RemoveAt(0);
				room.Players[side].Room = room;
				room.Players[side].Side = side;
			}
			for (int side = 0; side < 2; side++)
			{
				Player p = room.Players[side];
				byte[] json = Encoding.UTF8.GetBytes(Reply.ToJson(RoomComplete(room.Players[1 - side], side, room.Seed)));
				Send(p, PacketID.Pack_Complete, Concat(BitConverter.GetBytes(json.Length), json));
			}
		}

		/// <summary>What a player learns of its opponent: the opponent's deck and rank, its own side, the seed.</summary>
		static Recv_RoomComplete RoomComplete(Player other, int side, int seed)
		{
			Account a = other.Account;
			DeckInfo deck = a.Decks.Find(d => d.did == other.DeckId);
			if (deck.hs == null && a.Decks.Count > 0)
				deck = a.Decks[0];
			Recv_RoomComplete info = new Recv_RoomComplete
			{
				code = 0,
				stick = Environment.TickCount,
				act = string.Empty,
				rank = a.Pvp.rk,
				usertype = 0,
				heroes = new List<EnemyHeroInfo>(),
				units = new List<int>(),
				crest = 0,
				side = side,
				seed = seed,
				name = a.User.name,
				pvpid = a.User.uid,
				owp = a.Pvp.wp,
				grade = a.Pvp.grd,
				na = a.User.na,
				pic = a.User.pic,
			};
			if (deck.hs != null)
			{
				foreach (long code in deck.hs)
				{
					HeroInfo hero = a.Heroes.Find(h => h.c == code);
					info.heroes.Add(new EnemyHeroInfo
					{
						c = (int)code,
						e1 = EnemyEquip(a, hero.e1),
						e2 = EnemyEquip(a, hero.e2),
						e3 = EnemyEquip(a, hero.e3),
						e4 = EnemyEquip(a, hero.e4),
						t = hero.t,
					});
				}
			}
			if (deck.us != null)
			{
				foreach (long value in deck.us)
					info.units.Add((int)value);
			}
			return info;
		}

		static EnemyEquipInfo EnemyEquip(Account a, long id)
		{
			if (id == 0)
				return new EnemyEquipInfo();
			EquipInfo equip = a.Equips.Find(e => e.q == id);
			return new EnemyEquipInfo { c = (int)equip.c, a = (int)equip.l, b = (int)equip.b };
		}

		void OnReady(Player player, int travelTime)
		{
			Room room = player.Room;
			if (room == null)
				return;
			player.Ready = true;
			if (room.Started || !room.Players[0].Ready || !room.Players[1].Ready)
				return;
			room.Started = true;
			m_Log?.Invoke("pvp start, travel time " + travelTime);
			byte[] body = Concat(BitConverter.GetBytes(Environment.TickCount), BitConverter.GetBytes(travelTime));
			foreach (Player p in room.Players)
				Send(p, PacketID.Pack_Start, body);
		}

		/// <summary>
		/// A Relay_Ready body: ushort playerType, int turn, long value, int frameCnt, int cmdLength, cmd.
		/// </summary>
		void OnRelayReady(Player player, byte[] packet)
		{
			if (player.Room == null || packet.Length < PacketHeader.HeaderSize + 22)
				return;
			int turn = BitConverter.ToInt32(packet, 6);
			int cmdLength = BitConverter.ToInt32(packet, 22);
			byte[] record = new byte[packet.Length - PacketHeader.HeaderSize];
			Buffer.BlockCopy(packet, PacketHeader.HeaderSize, record, 0, record.Length);
			player.Turns[turn] = record;
			player.LastReadyTurn = Math.Max(player.LastReadyTurn, turn);
			// the commands start with their count (GameCommandManager.GetCommandData)
			if (cmdLength >= 4 && BitConverter.ToInt32(packet, 26) > 0)
			{
				player.LastCommandTurn = Math.Max(player.LastCommandTurn, turn);
				m_Log?.Invoke("pvp turn " + turn + ": " + player.Account.Pid + " sends " + BitConverter.ToInt32(packet, 26) + " command(s)");
			}
			Player other = Other(player);
			byte[] otherRecord;
			if (other != null && other.Turns.TryGetValue(turn, out otherRecord) && BitConverter.ToInt64(otherRecord, 6) != BitConverter.ToInt64(record, 6))
				m_Log?.Invoke("pvp turn " + turn + ": check values differ (" + BitConverter.ToInt64(otherRecord, 6) + " / " + BitConverter.ToInt64(record, 6) + ")");
			foreach (Player p in player.Room.Players)
				SendRaw(p, packet);
		}

		/// <summary>Response_Turn_Range: both players' relay records of the turns [start, end).</summary>
		void SendTurnRange(Player player, int start, int end)
		{
			if (player.Room == null)
				return;
			MemoryStream records = new MemoryStream();
			for (int turn = start; turn < end; turn++)
			{
				foreach (Player p in player.Room.Players)
				{
					byte[] record;
					if (p.Turns.TryGetValue(turn, out record))
						records.Write(record, 0, record.Length);
				}
			}
			PacketRelayResponseTurnRange response = new PacketRelayResponseTurnRange();
			response.nStartIndex = start;
			response.nEndIndex = end;
			response.nCommandDataLength = (int)records.Length;
			response.commandStream = records;
			byte[] buffer = new byte[16 + records.Length];
			response.Serialize(buffer);
			SendRaw(player, buffer);
		}

		/// <summary>A player whose connection dropped comes back: it takes its place in its room again.</summary>
		void OnReEnter(Player player, string sid)
		{
			Account account = m_Accounts.FindBySession(sid);
			Room room = null;
			Player old = null;
			foreach (Room r in m_Rooms)
			{
				foreach (Player p in r.Players)
				{
					if (account != null && p.Account == account && !p.GameOver)
					{
						room = r;
						old = p;
					}
				}
			}
			if (room == null)
			{
				SendError(player, "no room");
				return;
			}
			player.Account = account;
			player.DeckId = old.DeckId;
			player.Room = room;
			player.Side = old.Side;
			player.Ready = old.Ready;
			player.DataTime = old.DataTime;
			player.Turns = old.Turns;
			player.LastReadyTurn = old.LastReadyTurn;
			player.LastCommandTurn = old.LastCommandTurn;
			room.Players[old.Side] = player;
			old.Room = null;
			old.Client.Close();

			Player other = Other(player);
			byte[] body = Concat(BitConverter.GetBytes(player.LastReadyTurn), BitConverter.GetBytes(player.LastCommandTurn),
				BitConverter.GetBytes(other.LastReadyTurn), BitConverter.GetBytes(other.LastCommandTurn));
			Send(player, PacketID.Pack_Re_EnterOK, body);
			Send(other, PacketID.Pack_Other_Connect, null);
		}


		/// <summary>
		/// Gameover: int result (1 win, 0 lose, 2 draw), heroes lost on each side, AI flag. The first
		/// Gameover of a room writes the result to both accounts' PVP records (the other's the opposite);
		/// GameoverOK returns the player's record with the other's old and new points (oow, onw).
		/// </summary>
		void OnGameOver(Player player, int result)
		{
			if (player.Account == null)
				return;
			Player other = Other(player);
			if (!player.GameOver)
			{
				lock (player.Account)
					PvpRecord.Apply(player.Account, result, other != null ? other.Account.Pvp.grd : 0);
				player.GameOver = true;
				if (other != null && !other.GameOver)
				{
					lock (other.Account)
						PvpRecord.Apply(other.Account, result == 2 ? 2 : 1 - result, player.Account.Pvp.ogr);
					other.GameOver = true;
				}
			}
			PvpInfo info;
			lock (player.Account)
			{
				if (other != null)
				{
					player.Account.Pvp.oow = other.Account.Pvp.owp;
					player.Account.Pvp.onw = other.Account.Pvp.wp;
				}
				info = player.Account.Pvp;
			}
			m_Log?.Invoke("pvp gameover " + player.Account.Pid + " result " + result + " at turn " + player.LastReadyTurn + ", points " + info.owp + " -> " + info.wp + ", other's " + info.oow + " -> " + info.onw);
			byte[] json = Encoding.UTF8.GetBytes(Reply.ToJson(info));
			Send(player, PacketID.Pack_GameoverOK, Concat(BitConverter.GetBytes(json.Length), json));
		}

		/// <summary>A connection closed: out of the queue; its room's other player hears of it.</summary>
		void OnLeave(Player player)
		{
			if (player.Account != null)
				m_Log?.Invoke("pvp " + player.Account.Pid + " left");
			m_Queue.Remove(player);
			Room room = player.Room;
			if (room == null)
				return;
			Player other = Other(player);
			player.Room = null;
			if (other == null || other.Room != room)
			{
				m_Rooms.Remove(room);
				return;
			}
			if (!room.Started)
			{
				other.Room = null;
				m_Rooms.Remove(room);
				Send(other, PacketID.Pack_Othercancel, null);
			}
			else if (!player.GameOver && !other.GameOver)
			{
				Send(other, PacketID.Pack_Otherout, Concat(BitConverter.GetBytes(player.LastReadyTurn), BitConverter.GetBytes(player.LastCommandTurn)));
			}
		}

		static Player Other(Player player)
		{
			if (player.Room == null)
				return null;
			return player.Room.Players[1 - player.Side];
		}

		//---------------------------------------------------------------------------------------
		// sending
		//---------------------------------------------------------------------------------------

		static byte[] Concat(params byte[][] parts)
		{
			MemoryStream ms = new MemoryStream();
			foreach (byte[] part in parts)
				ms.Write(part, 0, part.Length);
			return ms.ToArray();
		}

		void SendError(Player player, string message)
		{
			byte[] text = Encoding.UTF8.GetBytes(message);
			Send(player, PacketID.Pack_Error, Concat(BitConverter.GetBytes(text.Length), text));
		}

		/// <summary>Header (id, size including the header) and body.</summary>
		static void Send(Player player, PacketID id, byte[] body)
		{
			int size = PacketHeader.HeaderSize + (body != null ? body.Length : 0);
			byte[] packet = new byte[size];
			Buffer.BlockCopy(BitConverter.GetBytes((ushort)id), 0, packet, 0, 2);
			Buffer.BlockCopy(BitConverter.GetBytes((ushort)size), 0, packet, 2, 2);
			if (body != null)
				Buffer.BlockCopy(body, 0, packet, PacketHeader.HeaderSize, body.Length);
			SendRaw(player, packet);
		}

		static void SendRaw(Player player, byte[] packet)
		{
			try
			{
				player.Stream.Write(packet, 0, packet.Length);
			}
			catch (Exception)
			{
				// its reader sees the drop
			}
		}
	}
}
