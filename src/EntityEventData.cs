/// <summary>
/// Payloads of Entity notifications (Entity.PostNotification).
/// </summary>
public class EntityEventData
{
	/// <summary>
	/// An effect to show for EFFECT_OCCURE: the effect names of the skill and where it plays: on the
	/// entity, at a position, as a projectile toward a target or point, or as a line.
	/// </summary>
	public class EFFECT_OCCURE_DATA
	{
		public enum KIND
		{
			NORMAL = 0,
			POSITION,
			PROJECTILE,
			LINE,
		}

		public string[] arrEffectName;
		public object objParam;
		public KIND eKind;
		public Entity LookTarget;
		public Entity ettTarget;
		public GameWorldPosition posTarget;
		public int nIndex;
		public bool bForward = true;

		public EFFECT_OCCURE_DATA(string[] arrEffectName, object objParam)
		{
			this.arrEffectName = arrEffectName;
			this.objParam = objParam;
			eKind = KIND.NORMAL;
		}

		public void SetProjectile(Entity ettTarget, int nIndex, bool bForward = true)
		{
			eKind = KIND.PROJECTILE;
			this.ettTarget = ettTarget;
			posTarget = ettTarget != null ? ettTarget.Position : null;
			this.nIndex = nIndex;
			this.bForward = bForward;
		}

		public void SetProjectile(GameWorldPosition pos, int nIndex)
		{
			eKind = KIND.PROJECTILE;
			ettTarget = null;
			posTarget = pos;
			this.nIndex = nIndex;
			bForward = true;
		}

		public void SetLine(Entity ettTarget, int nIndex)
		{
			eKind = KIND.LINE;
			this.ettTarget = ettTarget;
			posTarget = ettTarget != null ? ettTarget.Position : null;
			this.nIndex = nIndex;
		}

		public void SetPosition(GameWorldPosition pos)
		{
			eKind = KIND.POSITION;
			ettTarget = null;
			posTarget = pos;
		}
	}
}
