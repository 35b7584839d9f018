using System.Collections.Generic;

/// <summary>
/// A collider of a world object: a box of half-size nWidth x nHeight (world units of
/// GameWorldPosition) on a category, colliding with the categories in its layer mask.
/// </summary>
public class PhysicsComponent
{
	[System.Flags]
	public enum CATEGORY
	{
		NONE = 0,
		MAP_OBJECT = 0x01,
		PLAYER1_GROUND = 0x02,
		PLAYER2_GROUND = 0x04,
	}

	public enum TYPE
	{
		COLLIDER = 0,
	}

	public readonly GameWorldObject objOwner;
	public readonly int nWidth;
	public readonly int nHeight;
	public readonly TYPE eType;
	public CATEGORY eCategory;
	public CATEGORY eLayer;

	/// <summary>Objects overlapping last frame, so an enter is reported once.</summary>
	HashSet<int> m_setOverlap = new HashSet<int>();

	PhysicsComponent(GameWorldObject obj, int nWidth, int nHeight, TYPE eType)
	{
		objOwner = obj;
		this.nWidth = nWidth;
		this.nHeight = nHeight;
		this.eType = eType;
	}

	public static PhysicsComponent CreateEntityPhysicsComponent(GameWorldObject obj, int nWidth, int nHeight, TYPE eType)
	{
		return new PhysicsComponent(obj, nWidth, nHeight, eType);
	}

	public void SetCategory(CATEGORY eCategory)
	{
		this.eCategory = eCategory;
	}

	public void AddLayer(CATEGORY eLayer)
	{
		this.eLayer |= eLayer;
	}

	/// <summary>The category of an entity's body on the ground of its side.</summary>
	public static CATEGORY GetGroundCategory(ZALRANEXPlayerType ePlayerType)
	{
		return ePlayerType == ZALRANEXPlayerType.Player1 ? CATEGORY.PLAYER1_GROUND : CATEGORY.PLAYER2_GROUND;
	}

	/// <summary>
	/// Reports to the owner each object of a layer category that entered the box this frame.
	/// </summary>
	public void Update(List<GameWorldObject> listObjects)
	{
		HashSet<int> setNow = new HashSet<int>();
		for (int i = 0; i < listObjects.Count; i++)
		{
			Entity ett = listObjects[i] as Entity;
			if (ett == null || ett == objOwner || ett.bRemoved || ett.GetCurrentState() == Entity.STATE.DEATH)
				continue;
			if ((GetGroundCategory(ett.GetPlayerType()) & eLayer) == 0)
				continue;

			int nSize = ett.nCollisionSize;
			if (System.Math.Abs(ett.Position.nX - objOwner.Position.nX) > nWidth + nSize)
				continue;
			if (System.Math.Abs(ett.Position.nY - objOwner.Position.nY) > nHeight + nSize)
				continue;

			setNow.Add(ett.nObjID);
			if (!m_setOverlap.Contains(ett.nObjID))
			{
				objOwner.CollisionEventListener(ett);
			}
		}
		m_setOverlap = setNow;
	}
}
