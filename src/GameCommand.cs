using System.IO;

/// <summary>
/// An order to the world (move, attack, create a unit, use a skill) stamped with the lock-step turn
/// it runs on. Every client runs the same commands on the same turn; commands are written to and
/// read from streams for the relay and for replays.
/// </summary>
public abstract class GameCommand
{
	public COMMAND_TYPE eCommandType;
	public int nLockStepTurn;
	public ZALRANEXPlayerType ePlayerType;
	public int nCommandID;

	protected GameCommand(COMMAND_TYPE eCommandType, int nLockStepTurn, ZALRANEXPlayerType ePlayerType)
	{
		this.eCommandType = eCommandType;
		this.nLockStepTurn = nLockStepTurn;
		this.ePlayerType = ePlayerType;
		if (GameWorld.Get() != null && GameWorld.Get().GetGameCommandManager() != null)
			nCommandID = GameWorld.Get().GenerateCommandID(ePlayerType);
	}

	/// <summary>Runs the command on the world (its turn has come).</summary>
	public abstract void Execute();

	protected abstract void WriteBody(BinaryWriter bw);
	protected abstract void ReadBody(BinaryReader br);

	/// <summary>Type, turn, player, id, then the command's own fields.</summary>
	public void Write(BinaryWriter bw)
	{
		bw.Write((byte)eCommandType);
		bw.Write(nLockStepTurn);
		bw.Write((byte)ePlayerType);
		bw.Write(nCommandID);
		WriteBody(bw);
	}

	/// <summary>Reads one command written by Write; null for an unknown type.</summary>
	public static GameCommand Read(BinaryReader br)
	{
		COMMAND_TYPE eType = (COMMAND_TYPE)br.ReadByte();
		int nTurn = br.ReadInt32();
		ZALRANEXPlayerType ePlayer = (ZALRANEXPlayerType)br.ReadByte();
		int nID = br.ReadInt32();

		GameCommand cmd = null;
		switch (eType)
		{
			case COMMAND_TYPE.MOVE:
				cmd = new MoveCommand(0, 0, false, 0, nTurn, ePlayer);
				break;
			case COMMAND_TYPE.ATTACK:
				cmd = new AttackCommand(0, 0, nTurn, ePlayer);
				break;
			case COMMAND_TYPE.CREATE_UNIT:
			case COMMAND_TYPE.CREATE_SUMMONED_CREATURE:
			case COMMAND_TYPE.CREATE_UNIT_ORIGIN_SUMMONPOSITION:
				cmd = new CreateUnitCommand(0, 0, nTurn, 0, ePlayer, 0);
				break;
			case COMMAND_TYPE.USE_HERO_SKILL:
				cmd = new UseHeroSkillCommand(0, 0, 0, nTurn, ePlayer);
				break;
		}
		if (cmd == null)
			return null;
		cmd.eCommandType = eType;
		cmd.nCommandID = nID;
		cmd.ReadBody(br);
		return cmd;
	}
}
