/// <summary>
/// A projectile flying from posStart to posEnd in nDuration ms; on arrival it runs the end action's
/// skill on the enemy nearest the landing point (or on the point itself).
/// </summary>
public class ProjectileObject : GameWorldObject
{
	/// <summary>
	/// Moves a projectile in a straight line from start to end over a fixed time and fires its
	/// end-action skill on landing. Each UpdateGameWorld adds the elapsed time and places the
	/// projectile at the same fraction of the path. Once the time is used up, it snaps to the end,
	/// marks itself removed, and hands the skill the enemy nearest the landing point within
	/// HIT_RADIUS, or a location object for the point when no enemy is near. The constructor
	/// registers it with the game world, so callers need not add it.
	/// </summary>
	public const int HIT_RADIUS = 1000;

	readonly Entity m_ettOwner;
	readonly GameWorldPosition m_posStart;
	readonly GameWorldPosition m_posEnd;
	readonly int m_nDuration;
	readonly ActiveSkillSlot m_SkillEndAction;
	public readonly bool bNormalAttack;
	public readonly bool bNeedContSkill;
	int m_nProcessTime;

	public ProjectileObject(Entity ettOwner, GameWorldPosition posStart, GameWorldPosition posEnd, int nDuration, ActiveSkillSlot skillEndAction, bool bNormalAttack, bool bNeedContSkill)
	{
		m_ettOwner = ettOwner;
		// With no owner it counts as Player1; such a projectile still flies but runs no skill on
		// landing.
		m_ePlayerType = ettOwner != null ? ettOwner.GetPlayerType() : ZALRANEXPlayerType.Player1;
		m_posStart = new GameWorldPosition(posStart);
		m_posEnd = new GameWorldPosition(posEnd);
		// A zero or negative duration becomes 1 ms, which keeps the division below from dividing
		// by zero and lands the projectile on the first update.
		m_nDuration = nDuration > 0 ? nDuration : 1;
		m_SkillEndAction = skillEndAction;
		this.bNormalAttack = bNormalAttack;
		this.bNeedContSkill = bNeedContSkill;
		Position = new GameWorldPosition(posStart);
		if (GameWorld.Get() != null)
			GameWorld.Get().AddGameWorldObject(this);
	}

	public override GameWorldObject.Type GetGameWorldObjectType()
	{
		return Type.GameProjectileObject;
	}

	public override void UpdateGameWorld(int nDeltaMilliSec)
	{
		if (bRemoved)
			return;

		m_nProcessTime += nDeltaMilliSec;
		if (m_nProcessTime < m_nDuration)
		{
			int nDist = GameWorldPosition.Distance(m_posStart, m_posEnd);
			// Example: 3000 units in 600 ms puts it 3000*200/600 = 1000 units along at 200 ms.
			Position = GameWorldPosition.MoveToward(m_posStart, m_posEnd, (int)((long)nDist * m_nProcessTime / m_nDuration), GameWorldPosition.UNIT);
			return;
		}

		Position = new GameWorldPosition(m_posEnd);
		// Removed is set before the skill runs, so the landing happens only once even if update is
		// called again.
		bRemoved = true;
		if (m_SkillEndAction == null || m_ettOwner == null)
			return;

		VirtualLocationObject point = GameWorld.Get().CreatePosition(m_posEnd, m_ePlayerType);
		Entity ettHit = null;
		int nBest = int.MaxValue;
		System.Collections.Generic.List<Entity> list = GameWorldObjectManager.GetEntitiesInArea(m_ettOwner, m_posEnd, HIT_RADIUS, SkillInfo.ActiveTargetRelation.enemy);
		for (int i = 0; i < list.Count; i++)
		{
			int nDist = GameWorldPosition.Distance(list[i].Position, m_posEnd);
			if (nDist < nBest)
			{
				nBest = nDist;
				ettHit = list[i];
			}
		}
		m_SkillEndAction.GetCurrentSkillData().Execute(m_ettOwner, ettHit != null ? (GameWorldObject)ettHit : point, point);
	}
}
