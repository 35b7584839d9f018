/*
 * A lock-step command that moves one entity to a world point, serialised as nX, nY, bForce,
 * nObjID. Execute looks the entity up by ID and does nothing if it is gone or owned by a player
 * other than the command's.
 */
using System.IO;

/// <summary>Moves an entity to a point; bForce walks past enemies instead of fighting them.</summary>
public class MoveCommand : GameCommand
{
	public int nX;
	public int nY;
	public bool bForce;
	public int nObjID;

	public MoveCommand(int nX, int nY, bool bForce, int nObjID, int nLockStepTurn, ZALRANEXPlayerType ePlayerType)
		: base(COMMAND_TYPE.MOVE, nLockStepTurn, ePlayerType)
	{
		this.nX = nX;
		this.nY = nY;
		this.bForce = bForce;
		this.nObjID = nObjID;
	}

	public override void Execute()
	{
		Entity ett = GameWorld.Get().GetGameWorldObjectByID(nObjID) as Entity;
		if (ett != null && ett.GetPlayerType() == ePlayerType)
		{
			ett.MoveCommand(new GameWorldPosition(nX, nY), bForce);
		}
	}

	protected override void WriteBody(BinaryWriter bw)
	{
		// The field order must match ReadBody exactly, since the stream carries no field tags.
		bw.Write(nX);
		bw.Write(nY);
		bw.Write(bForce);
		bw.Write(nObjID);
	}

	protected override void ReadBody(BinaryReader br)
	{
		nX = br.ReadInt32();
		nY = br.ReadInt32();
		bForce = br.ReadBoolean();
		nObjID = br.ReadInt32();
	}
}
