using System.IO;

/// <summary>
/// Uses a skill of an entity, aimed at another object (its id) or at a point of the field.
/// </summary>
public class UseHeroSkillCommand : GameCommand
{
	public int nCasterID;
	public int nSkillIndex;
	public int nCriterionID;
	public bool bPosition;
	public int nX;
	public int nY;

	public UseHeroSkillCommand(int nCasterID, int nSkillIndex, int nCriterionID, int nLockStepTurn, ZALRANEXPlayerType ePlayerType)
		: base(COMMAND_TYPE.USE_HERO_SKILL, nLockStepTurn, ePlayerType)
	{
		this.nCasterID = nCasterID;
		this.nSkillIndex = nSkillIndex;
		this.nCriterionID = nCriterionID;
		bPosition = false;
	}

	public UseHeroSkillCommand(int nCasterID, int nSkillIndex, int nX, int nY, int nLockStepTurn, ZALRANEXPlayerType ePlayerType)
		: base(COMMAND_TYPE.USE_HERO_SKILL, nLockStepTurn, ePlayerType)
	{
		this.nCasterID = nCasterID;
		this.nSkillIndex = nSkillIndex;
		this.nX = nX;
		this.nY = nY;
		bPosition = true;
	}

	public override void Execute()
	{
		Entity ettCaster = GameWorld.Get().GetGameWorldObjectByID(nCasterID) as Entity;
		if (ettCaster == null || ettCaster.GetPlayerType() != ePlayerType)
			return;

		if (bPosition)
			GameWorld.Get().ExecuteActiveSkill(ettCaster, nSkillIndex, nX, nY, ePlayerType);
		else
			GameWorld.Get().ExecuteActiveSkill(ettCaster, nCriterionID, nSkillIndex);
	}

	protected override void WriteBody(BinaryWriter bw)
	{
		bw.Write(nCasterID);
		bw.Write(nSkillIndex);
		bw.Write(nCriterionID);
		bw.Write(bPosition);
		bw.Write(nX);
		bw.Write(nY);
	}

	protected override void ReadBody(BinaryReader br)
	{
		nCasterID = br.ReadInt32();
		nSkillIndex = br.ReadInt32();
		nCriterionID = br.ReadInt32();
		bPosition = br.ReadBoolean();
		nX = br.ReadInt32();
		nY = br.ReadInt32();
	}
}
