/*
 * Turns an attack order into a lockstep command. WriteBody and ReadBody move the two object ids in
 * the same order. On its turn, Execute looks both up in the world and passes the target to the
 * attacker only when the attacker belongs to the issuing player.
 */
using System.IO;

/// <summary>Orders an entity to attack one target until it dies.</summary>
public class AttackCommand : GameCommand
{
	public int nObjID;
	public int nTargetObjID;

	public AttackCommand(int nObjID, int nTargetObjID, int nLockStepTurn, ZALRANEXPlayerType ePlayerType)
		: base(COMMAND_TYPE.ATTACK, nLockStepTurn, ePlayerType)
	{
		this.nObjID = nObjID;
		this.nTargetObjID = nTargetObjID;
	}

	public override void Execute()
	{
		Entity ett = GameWorld.Get().GetGameWorldObjectByID(nObjID) as Entity;
		Entity ettTarget = GameWorld.Get().GetGameWorldObjectByID(nTargetObjID) as Entity;
		// A missing or non-Entity target arrives here as null, and Entity.AttackCommand ignores
		// it.
		if (ett != null && ett.GetPlayerType() == ePlayerType)
		{
			ett.AttackCommand(ettTarget);
		}
	}

	protected override void WriteBody(BinaryWriter bw)
	{
		bw.Write(nObjID);
		bw.Write(nTargetObjID);
	}

	protected override void ReadBody(BinaryReader br)
	{
		nObjID = br.ReadInt32();
		nTargetObjID = br.ReadInt32();
	}
}
