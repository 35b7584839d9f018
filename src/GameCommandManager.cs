using System.Collections.Generic;
using System.IO;

/// <summary>
/// Keeps the commands of every player until their lock-step turn and runs them on it, in the same
/// order on every client (player, then command id). Executed commands are kept for the replay file.
/// </summary>
public class GameCommandManager : GameWorldManagerInterface
{
	int m_nMaxPlayerNum;
	int[] m_arrCommandID = new int[0];
	List<GameCommand> m_listPending = new List<GameCommand>();
	List<GameCommand> m_listExecuted = new List<GameCommand>();

	public void Start(int nMaxPlayerNum)
	{
		StartManager(nMaxPlayerNum);
	}

	public void StartManager(int nMaxPlayer)
	{
		m_nMaxPlayerNum = nMaxPlayer;
		m_arrCommandID = new int[nMaxPlayer];
		m_listPending.Clear();
		m_listExecuted.Clear();
	}

	public int GenerateCommandID(ZALRANEXPlayerType ePlayerType)
	{
		int nPlayer = (int)ePlayerType;
		if (nPlayer >= m_arrCommandID.Length)
			System.Array.Resize(ref m_arrCommandID, nPlayer + 1);
		return ++m_arrCommandID[nPlayer];
	}

	public void AddCommand(GameCommand cmd)
	{
		if (cmd != null)
			m_listPending.Add(cmd);
	}

	/// <summary>Commands still waiting for their turn.</summary>
	public List<GameCommand> GetPendingCommands()
	{
		return m_listPending;
	}

	/// <summary>Runs every command stamped with nLockStepTurn (or an earlier turn that was missed).</summary>
	public void ProcessCommand(int nLockStepTurn, int nFrameTurn)
	{
		List<GameCommand> listRun = new List<GameCommand>();
		for (int i = 0; i < m_listPending.Count; i++)
		{
			if (m_listPending[i].nLockStepTurn <= nLockStepTurn)
				listRun.Add(m_listPending[i]);
		}
		if (listRun.Count == 0)
			return;

		listRun.Sort(CompareCommand);
		for (int i = 0; i < listRun.Count; i++)
		{
			m_listPending.Remove(listRun[i]);
			m_listExecuted.Add(listRun[i]);
			listRun[i].Execute();
		}
	}

	/// <summary>Runs the commands due by the given turn.</summary>
	public void ProcessCommand(int nFrameTurn)
	{
		ProcessCommand(nFrameTurn, nFrameTurn);
	}

	static int CompareCommand(GameCommand a, GameCommand b)
	{
		int nCompare = a.nLockStepTurn.CompareTo(b.nLockStepTurn);
		if (nCompare == 0)
			nCompare = ((int)a.ePlayerType).CompareTo((int)b.ePlayerType);
		if (nCompare == 0)
			nCompare = a.nCommandID.CompareTo(b.nCommandID);
		return nCompare;
	}

	/// <summary>The player's commands for the turn as bytes (count, then each command), for the relay.</summary>
	public byte[] GetCommandData(ZALRANEXPlayerType ePlayerType, int nLockStepTurn)
	{
		List<GameCommand> list = new List<GameCommand>();
		for (int i = 0; i < m_listPending.Count; i++)
		{
			if (m_listPending[i].ePlayerType == ePlayerType && m_listPending[i].nLockStepTurn == nLockStepTurn)
				list.Add(m_listPending[i]);
		}
		using (MemoryStream ms = new MemoryStream())
		{
			BinaryWriter bw = new BinaryWriter(ms);
			WriteCommands(bw, list);
			bw.Flush();
			return ms.ToArray();
		}
	}

	/// <summary>Adds the commands of bytes made by GetCommandData (another player's turn).</summary>
	public void AddCommandData(Stream stream)
	{
		if (stream == null || stream.Length == 0)
			return;
		BinaryReader br = new BinaryReader(stream);
		m_listPending.AddRange(ReadCommands(br));
	}

	public void WriteFileCommand(BinaryWriter bw)
	{
		List<GameCommand> list = new List<GameCommand>(m_listExecuted);
		list.AddRange(m_listPending);
		WriteCommands(bw, list);
	}

	/// <summary>Loads a replay's commands; they run again on their turns.</summary>
	public void ReadFileCommand(BinaryReader br)
	{
		m_listPending.Clear();
		m_listExecuted.Clear();
		m_listPending.AddRange(ReadCommands(br));
	}

	static void WriteCommands(BinaryWriter bw, List<GameCommand> list)
	{
		bw.Write(list.Count);
		for (int i = 0; i < list.Count; i++)
		{
			list[i].Write(bw);
		}
	}

	static List<GameCommand> ReadCommands(BinaryReader br)
	{
		List<GameCommand> list = new List<GameCommand>();
		int nCount = br.ReadInt32();
		for (int i = 0; i < nCount; i++)
		{
			GameCommand cmd = GameCommand.Read(br);
			if (cmd == null)
				break;
			list.Add(cmd);
		}
		return list;
	}
}
