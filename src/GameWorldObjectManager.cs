using System.Collections.Generic;

/// <summary>
/// Holds every object of the battle world in the order it was added and runs the steps of a world
/// frame over them (see GameWorld.GameWorldFrameUpdate). Also answers the target searches.
/// </summary>
public class GameWorldObjectManager : GameWorldManagerInterface
{
	public enum TargetSortType
	{
		NEAREST = 0,
		FURTHERMOST,
	}

	int m_nMaxPlayerNum;
	List<GameWorldObject> m_listObject = new List<GameWorldObject>();
	Dictionary<int, GameWorldObject> m_dicObject = new Dictionary<int, GameWorldObject>();
	List<GameWorldObject> m_listPlayObject = new List<GameWorldObject>();
	List<GameWorldObject>[] m_arrPlayerObject = new List<GameWorldObject>[0];
	int[] m_arrObjIDCounter = new int[0];

	public void Start(int nMaxPlayerNum)
	{
		StartManager(nMaxPlayerNum);
	}

	public void StartManager(int nMaxPlayer)
	{
		m_nMaxPlayerNum = nMaxPlayer;
		m_listObject.Clear();
		m_dicObject.Clear();
		m_listPlayObject.Clear();
		m_arrPlayerObject = new List<GameWorldObject>[nMaxPlayer];
		for (int i = 0; i < nMaxPlayer; i++)
		{
			m_arrPlayerObject[i] = new List<GameWorldObject>();
		}
		m_arrObjIDCounter = new int[nMaxPlayer];
	}

	/// <summary>
	/// A new id: (player + 1) * 10000000 + kind * 1000000 + count of the player's ids so far.
	/// Each client counts only the ids of the commands it issues, so ids never collide.
	/// </summary>
	public int GenerateObjID(GameWorldObject.Type eObjectType, ZALRANEXPlayerType ePlayerType)
	{
		int nPlayer = (int)ePlayerType;
		if (nPlayer < 0 || nPlayer >= m_arrObjIDCounter.Length)
		{
			System.Array.Resize(ref m_arrObjIDCounter, nPlayer + 1);
		}
		m_arrObjIDCounter[nPlayer]++;
		return (nPlayer + 1) * 10000000 + (int)eObjectType * 1000000 + m_arrObjIDCounter[nPlayer];
	}

	public void AddObject(GameWorldObject obj)
	{
		if (obj == null || m_listObject.Contains(obj))
			return;
		m_listObject.Add(obj);
	}

	public void RemoveObject(int nObjID)
	{
		GameWorldObject obj = GetObjectByID(nObjID);
		if (obj != null)
		{
			obj.bRemoved = true;
			RemoveNow(obj);
		}
	}

	void RemoveNow(GameWorldObject obj)
	{
		m_listObject.Remove(obj);
		m_dicObject.Remove(obj.nObjID);
		Entity ett = obj as Entity;
		if (ett != null && ett.objEntityController != null)
		{
			ett.objEntityController.OnEntityRemoved();
		}
	}

	public GameWorldObject GetObjectByID(int nObjID)
	{
		GameWorldObject obj;
		if (m_dicObject.TryGetValue(nObjID, out obj) && obj.nObjID == nObjID)
			return obj;

		// Ids may be set after an object is added, so the index is rebuilt on a miss.
		for (int i = 0; i < m_listObject.Count; i++)
		{
			if (m_listObject[i].nObjID == nObjID)
			{
				m_dicObject[nObjID] = m_listObject[i];
				return m_listObject[i];
			}
		}
		return null;
	}

	/// <summary>The living entities of the world (rebuilt each frame by makePlayerTypeObjectList).</summary>
	public List<GameWorldObject> GetAllGamePlayObjects()
	{
		return m_listPlayObject;
	}

	public List<GameWorldObject> GetGamePlayObjectsByPlayerType(ZALRANEXPlayerType ePlayerType)
	{
		int nPlayer = (int)ePlayerType;
		if (nPlayer < 0 || nPlayer >= m_arrPlayerObject.Length)
			return new List<GameWorldObject>();
		return m_arrPlayerObject[nPlayer];
	}

	/// <summary>Step BUFF_INIT: drops objects that left the world, clears last frame's passives.</summary>
	public void InitGameWorldObjcetData()
	{
		GameWorldObject[] arr = m_listObject.ToArray();
		for (int i = 0; i < arr.Length; i++)
		{
			if (arr[i].bRemoved)
			{
				RemoveNow(arr[i]);
				continue;
			}
			Entity ett = arr[i] as Entity;
			if (ett != null)
				ett.ClearPassive();
		}
	}

	/// <summary>Step CONTSKILL: own passives, continuous skills, then the actives they queued.</summary>
	public void UpdateGameWorldContSkill(int nDeltaMilliSec)
	{
		GameWorldObject[] arr = m_listObject.ToArray();
		for (int i = 0; i < arr.Length; i++)
		{
			Entity ett = arr[i] as Entity;
			if (ett != null)
				ett.ApplyOwnPassive();
		}
		for (int i = 0; i < arr.Length; i++)
		{
			ContinuousSkillComponent component = arr[i].GetComponent(GameWorldObject.COMPONENT.SKILL_CONTINUOUSE) as ContinuousSkillComponent;
			if (component != null)
				component.Update(nDeltaMilliSec);
		}

		List<SkillActive.ExecuteData> listFromCont = GameWorld.Get().m_listFromCont;
		if (listFromCont.Count > 0)
		{
			SkillActive.ExecuteData[] arrExecute = listFromCont.ToArray();
			listFromCont.Clear();
			for (int i = 0; i < arrExecute.Length; i++)
			{
				arrExecute[i].execute();
			}
		}
	}

	/// <summary>Step PLAYEROBJECT_LIST_MAKE.</summary>
	public void makePlayerTypeObjectList()
	{
		m_listPlayObject.Clear();
		for (int i = 0; i < m_arrPlayerObject.Length; i++)
		{
			m_arrPlayerObject[i].Clear();
		}
		for (int i = 0; i < m_listObject.Count; i++)
		{
			Entity ett = m_listObject[i] as Entity;
			if (ett == null || !ett.IsAlive())
				continue;
			m_listPlayObject.Add(ett);
			int nPlayer = (int)ett.GetPlayerType();
			if (nPlayer >= 0 && nPlayer < m_arrPlayerObject.Length)
				m_arrPlayerObject[nPlayer].Add(ett);
		}
	}

	public void UpdateGameWorldObjectMove(int nDeltaMilliSec)
	{
		for (int i = 0; i < m_listPlayObject.Count; i++)
		{
			((Entity)m_listPlayObject[i]).UpdateMove(nDeltaMilliSec);
		}
	}

	/// <summary>
	/// Step PHYSICS: overlapping bodies push each other apart (structures never move) and
	/// colliders report what entered them.
	/// </summary>
	public void UpdateGameWorldPhysicsObject(int nDeltaMilliSec)
	{
		int nCount = m_listPlayObject.Count;
		for (int i = 0; i < nCount; i++)
		{
			Entity a = (Entity)m_listPlayObject[i];
			for (int j = i + 1; j < nCount; j++)
			{
				Entity b = (Entity)m_listPlayObject[j];
				int nMin = a.nCollisionSize + b.nCollisionSize;
				long dx = b.Position.nX - a.Position.nX;
				long dy = b.Position.nY - a.Position.nY;
				long lDistSq = dx * dx + dy * dy;
				if (lDistSq >= (long)nMin * nMin)
					continue;

				bool bMoveA = a.eEntityType != ENTITY_TYPE.STRUCTURE_TOWER;
				bool bMoveB = b.eEntityType != ENTITY_TYPE.STRUCTURE_TOWER;
				if (!bMoveA && !bMoveB)
					continue;

				int nDist = (int)System.Math.Sqrt((double)lDistSq);
				int nOverlap = nMin - nDist;
				GameWorldPosition dir;
				if (nDist == 0)
					dir = new GameWorldPosition(0, a.nObjID < b.nObjID ? GameWorldPosition.UNIT : -GameWorldPosition.UNIT);
				else
					dir = new GameWorldPosition((int)(dx * GameWorldPosition.UNIT / nDist), (int)(dy * GameWorldPosition.UNIT / nDist));

				int nPushA = bMoveA && bMoveB ? nOverlap / 2 : (bMoveA ? nOverlap : 0);
				int nPushB = nOverlap - nPushA;
				GameWorldMap map = GameWorld.Get().GetGameWorldMap();
				if (nPushA > 0)
				{
					a.Position = a.Position - dir * nPushA / GameWorldPosition.UNIT;
					if (map != null) a.Position = map.Clamp(a.Position);
				}
				if (nPushB > 0)
				{
					b.Position = b.Position + dir * nPushB / GameWorldPosition.UNIT;
					if (map != null) b.Position = map.Clamp(b.Position);
				}
			}
		}

		GameWorldObject[] arr = m_listObject.ToArray();
		for (int i = 0; i < arr.Length; i++)
		{
			PhysicsComponent physics = arr[i].GetComponent(GameWorldObject.COMPONENT.PHYSICS) as PhysicsComponent;
			if (physics != null)
				physics.Update(m_listPlayObject);
		}
	}

	/// <summary>Drops attack targets that died since the last frame.</summary>
	public void AnalysisGameWorldObject()
	{
		for (int i = 0; i < m_listPlayObject.Count; i++)
		{
			Entity ett = (Entity)m_listPlayObject[i];
			if (ett.nAttackTargetEntityID >= 0 && ett.GetAttackTarget() == null)
				ett.nAttackTargetEntityID = -1;
		}
	}

	public void UpdateGameWorldSkillAI(int nDeltaMilliSec)
	{
		GameWorldObject[] arr = m_listPlayObject.ToArray();
		for (int i = 0; i < arr.Length; i++)
		{
			((Entity)arr[i]).UpdateSkillAI(nDeltaMilliSec);
		}
	}

	public void UpdateGameWorldObject(int nDeltaMilliSec)
	{
		GameWorldObject[] arr = m_listObject.ToArray();
		for (int i = 0; i < arr.Length; i++)
		{
			arr[i].UpdateGameWorld(nDeltaMilliSec);
		}
	}

	/// <summary>
	/// The nearest (or furthest) living entity of the kind, of the criterion's side (bAlly) or the
	/// other, whose edge lies between the two ranges. Ties go to the lower id.
	/// </summary>
	public bool GetAutoSuitableTarget(out Entity result, Entity ettCriterion, int nMinRangeRadius, int nMaxRangeRadius,
		bool bAlly, ENTITY_TYPE eEntityType, TargetSortType eType, object param)
	{
		result = null;
		if (ettCriterion == null)
			return false;

		long lBest = 0;
		for (int i = 0; i < m_listPlayObject.Count; i++)
		{
			Entity ett = (Entity)m_listPlayObject[i];
			if (!IsCandidate(ett, ettCriterion, bAlly, eEntityType))
				continue;
			if (!GameWorldUtil.CheckMaxRange(ettCriterion.Position, ett, nMaxRangeRadius))
				continue;
			if (nMinRangeRadius > 0 && GameWorldUtil.CheckMaxRange(ettCriterion.Position, ett, nMinRangeRadius))
				continue;

			long dx = ett.Position.nX - ettCriterion.Position.nX;
			long dy = ett.Position.nY - ettCriterion.Position.nY;
			long lDist = dx * dx + dy * dy;
			bool bBetter = result == null
				|| (eType == TargetSortType.NEAREST ? lDist < lBest : lDist > lBest)
				|| (lDist == lBest && ett.nObjID < result.nObjID);
			if (bBetter)
			{
				result = ett;
				lBest = lDist;
			}
		}
		return result != null;
	}

	// A living entity other than the criterion, on the asked side, of the asked type.
	static bool IsCandidate(Entity ett, Entity ettCriterion, bool bAlly, ENTITY_TYPE eType)
	{
		return ett != ettCriterion && ett.IsAlive()
			&& (ett.GetPlayerType() == ettCriterion.GetPlayerType()) == bAlly
			&& (ett.eEntityType & eType) != 0;
	}

	public int GetEntityCountInArea(Entity ettCriterion, bool bAlly, ENTITY_TYPE eTargetType, int nRadius)
	{
		int nCount = 0;
		for (int i = 0; i < m_listPlayObject.Count; i++)
		{
			Entity ett = (Entity)m_listPlayObject[i];
			if (!IsCandidate(ett, ettCriterion, bAlly, eTargetType))
				continue;
			if (GameWorldUtil.CheckMaxRange(ettCriterion.Position, ett, nRadius))
				nCount++;
		}
		return nCount;
	}

	/// <summary>The entities of the relation to the caster within nRadius of pos.</summary>
	public static List<Entity> GetEntitiesInArea(Entity ettCaster, GameWorldPosition pos, int nRadius, SkillInfo.ActiveTargetRelation eRelation)
	{
		List<Entity> result = new List<Entity>();
		if (GameWorld.Get() == null)
			return result;
		List<GameWorldObject> list = GameWorld.Get().GetAllGamePlayObjects();
		for (int i = 0; i < list.Count; i++)
		{
			Entity ett = list[i] as Entity;
			if (ett == null || !ett.IsAlive())
				continue;
			bool bAlly = ettCaster != null && ett.GetPlayerType() == ettCaster.GetPlayerType();
			bool bPass;
			switch (eRelation)
			{
				case SkillInfo.ActiveTargetRelation.self: bPass = ett == ettCaster; break;
				case SkillInfo.ActiveTargetRelation.friend: bPass = bAlly; break;
				case SkillInfo.ActiveTargetRelation.friendUnit: bPass = bAlly && (ett.eEntityType & ENTITY_TYPE.COMMON_UNIT) != 0; break;
				case SkillInfo.ActiveTargetRelation.enemyUnit: bPass = !bAlly && (ett.eEntityType & ENTITY_TYPE.COMMON_UNIT) != 0; break;
				case SkillInfo.ActiveTargetRelation.enemyHero: bPass = !bAlly && ett.eEntityType == ENTITY_TYPE.HERO; break;
				case SkillInfo.ActiveTargetRelation.all: bPass = true; break;
				default: bPass = !bAlly; break;
			}
			if (bPass && GameWorldUtil.CheckMaxRange(pos, ett, nRadius))
				result.Add(ett);
		}
		return result;
	}

	/// <summary>Sum of the HP of every entity: the check value both clients compare each turn.</summary>
	public long GetEntityTotalHp()
	{
		long lTotal = 0;
		for (int i = 0; i < m_listObject.Count; i++)
		{
			Entity ett = m_listObject[i] as Entity;
			if (ett != null && !ett.bRemoved)
				lTotal += ett.nCurHP;
		}
		return lTotal;
	}
}
