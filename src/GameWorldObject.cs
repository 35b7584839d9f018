using System.Collections.Generic;

/// <summary>
/// Anything that lives in the battle world: an id, an owner, a position and components. The
/// GameWorldObjectManager updates every object once per 33 ms frame.
/// </summary>
public class GameWorldObject
{
	public enum Type
	{
		GameObject = 0,
		GameEntityObject,
		GameProjectileObject,
		GamePositionObject,
	}

	public enum COMPONENT
	{
		SKILL_CONTINUOUSE = 0,
		PHYSICS,
		MAX
	}

	public int nObjID;
	public GameWorldPosition Position = new GameWorldPosition();
	protected ZALRANEXPlayerType m_ePlayerType;

	/// <summary>Set when the object leaves the world; the manager drops it at the end of the frame.</summary>
	public bool bRemoved;

	Dictionary<COMPONENT, object> m_dicComponent = new Dictionary<COMPONENT, object>();

	public ZALRANEXPlayerType ePlayerType
	{
		get { return m_ePlayerType; }
		set { m_ePlayerType = value; }
	}

	public ZALRANEXPlayerType GetPlayerType()
	{
		return m_ePlayerType;
	}

	public virtual GameWorldObject.Type GetGameWorldObjectType()
	{
		return Type.GameObject;
	}

	public void AddComponent(PhysicsComponent component)
	{
		m_dicComponent[COMPONENT.PHYSICS] = component;
	}

	public void AddComponent(ContinuousSkillComponent component)
	{
		m_dicComponent[COMPONENT.SKILL_CONTINUOUSE] = component;
	}

	public object GetComponent(GameWorldObject.COMPONENT eComponent)
	{
		object component;
		m_dicComponent.TryGetValue(eComponent, out component);
		return component;
	}

	public object GetComponent(global::COMPONENT eComponent)
	{
		return GetComponent((GameWorldObject.COMPONENT)(int)eComponent);
	}

	/// <summary>Called once a frame by the object manager.</summary>
	public virtual void UpdateGameWorld(int nDeltaMilliSec)
	{
	}

	/// <summary>Called by the physics step when another object overlaps this one's collider.</summary>
	public virtual void CollisionEventListener(GameWorldObject objCollision)
	{
	}
}
