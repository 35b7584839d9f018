/*
 * Carries the creation of a unit for lockstep play and replays it through the world on its turn.
 * The constructor used decides the command type, and Execute switches on that type to pick the
 * world creation call. WriteBody and ReadBody must keep the same field order and widths: four
 * 32-bit ints and one 64-bit unit code.
 */
using System.IO;

/// <summary>
/// Creates a unit or hero (CREATE_UNIT), a creature summoned by another entity
/// (CREATE_SUMMONED_CREATURE) or a unit from a summon position it then frees
/// (CREATE_UNIT_ORIGIN_SUMMONPOSITION). The object id is chosen when the command is issued.
/// </summary>
public class CreateUnitCommand : GameCommand
{
	public int nX;
	public int nY;
	public int nObjID;
	public long lUnitCode;
	public int nObjSummonerID;
	/// <summary>
	/// Used only by the CREATE_UNIT_ORIGIN_SUMMONPOSITION branch of Execute.
	/// </summary>
	public SummonPositionManager.SummonPosition summonPosition;

	public CreateUnitCommand(int nX, int nY, int nLockStepTurn, int nObjID, ZALRANEXPlayerType ePlayerType, long lUnitCode)
		: base(COMMAND_TYPE.CREATE_UNIT, nLockStepTurn, ePlayerType)
	{
		this.nX = nX;
		this.nY = nY;
		this.nObjID = nObjID;
		this.lUnitCode = lUnitCode;
	}

	public CreateUnitCommand(int nX, int nY, int nLockStepTurn, int nObjID, ZALRANEXPlayerType ePlayerType, long lUnitCode, int nObjSummonerID)
		: this(nX, nY, nLockStepTurn, nObjID, ePlayerType, lUnitCode)
	{
		// Runs after the chained constructor has stamped CREATE_UNIT, so this overwrite decides
		// which branch Execute takes.
		eCommandType = COMMAND_TYPE.CREATE_SUMMONED_CREATURE;
		this.nObjSummonerID = nObjSummonerID;
	}

	public CreateUnitCommand(int nX, int nY, int nLockStepTurn, int nObjID, ZALRANEXPlayerType ePlayerType, long lUnitCode, SummonPositionManager.SummonPosition summonPosition)
		: this(nX, nY, nLockStepTurn, nObjID, ePlayerType, lUnitCode)
	{
		// Overwrites the CREATE_UNIT type set by the chained constructor, for the same reason as
		// the summoner constructor.
		eCommandType = COMMAND_TYPE.CREATE_UNIT_ORIGIN_SUMMONPOSITION;
		this.summonPosition = summonPosition;
	}

	public override void Execute()
	{
		switch (eCommandType)
		{
			case COMMAND_TYPE.CREATE_SUMMONED_CREATURE:
				GameWorld.Get().CreateSummonedCreature(new GameWorldPosition(nX, nY), nObjID, nObjSummonerID, ePlayerType, lUnitCode);
				break;
			case COMMAND_TYPE.CREATE_UNIT_ORIGIN_SUMMONPOSITION:
				GameWorld.Get().CreateUnit(nX, nY, nObjID, ePlayerType, lUnitCode, null, summonPosition);
				break;
			// Plain CREATE_UNIT, and any other type, creates the unit with no summoner and no
			// summon position.
			default:
				GameWorld.Get().CreateUnit(nX, nY, nObjID, ePlayerType, lUnitCode);
				break;
		}
	}

	protected override void WriteBody(BinaryWriter bw)
	{
		bw.Write(nX);
		bw.Write(nY);
		bw.Write(nObjID);
		bw.Write(lUnitCode);
		// Written for every command type. It stays 0 unless the summoned-creature constructor set
		// it, so a reader always consumes the same number of bytes.
		bw.Write(nObjSummonerID);
	}

	protected override void ReadBody(BinaryReader br)
	{
		nX = br.ReadInt32();
		nY = br.ReadInt32();
		nObjID = br.ReadInt32();
		lUnitCode = br.ReadInt64();
		nObjSummonerID = br.ReadInt32();
	}
}
