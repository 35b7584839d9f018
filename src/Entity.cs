/*
 * Runs one fighting entity through a state machine driven by the world each frame. The
 * constructors fix its table parameters, and Init sets up identity, HP and skill slots and
 * registers the entity with the world and the view. The entity only enters its first real state on
 * its first UpdateSkillAI. UpdateSkillAI ticks timers and slots and decides the state. UpdateMove
 * walks toward the goal that the state sets, through a cached map path. UpdateGameWorld removes a
 * dead entity after a delay. Passives received each frame through RecievePassive feed buffed
 * stats, mez and immunity checks. Damage and heal go through ApplyDamage and ApplyHeal, which may
 * end in Die.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A hero, unit, monster or tower on the field. Its stats come from its table row (EntityParameter);
/// each frame it deploys, looks for enemies, walks on the GameWorldMap, attacks with its attack skill
/// every attack delay, takes damage and dies. Passives held this frame change its stats
/// (GetParameterDataWithBuff) and block moving or skills (mez).
/// </summary>
public class Entity : GameWorldObject
{
	public enum ENTITY_EVENT
	{
		STATE_CHANGED = 0,				// (STATE before, STATE now)
		DAMAGE,							// (GameHealDamageManager.GameHealDamageData, int amount)
		EFFECT_OCCURE,					// (EntityEventData.EFFECT_OCCURE_DATA)
		SKILL_AREA_EFFECT_ON,			// (int range)
		SKILL_AREA_EFFECT_MSG_ON,		// (int range)
		SKILL_AREA_EFFECT_OFF,
	}

	public enum STATE
	{
		NONE = 0,
		/// <summary>
		/// Waits here until the game reaches PLAY, then moves on to DEPLOY.
		/// </summary>
		INIT_DEPOLY,
		DEPLOY,
		IDLE,
		PATROL,
		MOVE,
		ATTACK,
		SKILL_USE,
		CHANNELING_SKILL_USE,
		TOGGLECHANNELING_SKILL_USE,
		CHANGE_UNIT,
		RECALL,
		DEATH,
	}

	public enum IMMUNE
	{
		KNOCKBACK = 0,
		MEZ,
	}

	public enum MEZ
	{
		STUN = 0,
		SILENCE,
		UNABLE_MOVE,
		KNOCKBACK,
	}

	/// <summary>
	/// Listener signature for PostNotification; what param1 and param2 hold depends on the event,
	/// as noted on ENTITY_EVENT.
	/// </summary>
	public delegate void NotifyEventCallback(ENTITY_EVENT eEventName, object param1, object param2);

	/// <summary>How far an idle entity sees an enemy (world units).</summary>
	public const int SIGHT_RANGE = 12000;
	/// <summary>Time a unit takes to deploy when its row gives none (ms).</summary>
	public const int DEFAULT_DEPLOY_TIME = 1000;
	/// <summary>Time a dead entity stays on the field before it leaves the world (ms).</summary>
	public const int DEATH_REMOVE_TIME = 1000;

	// identity
	public ENTITY_TYPE eEntityType;
	public ENTITY_CLASS_TYPE eClassType;
	public ENTITY_RACE eRace;
	public long lEntityCode;
	/// <summary>
	/// The row's baseUnitCode, or the entity's own code when the row gives none.
	/// </summary>
	public long lEntityBaseCode;
	public int nLevel = 1;
	/// <summary>
	/// Set only for MONSTER entities, from the table row; it is null when that row is not a
	/// monsterInfo.
	/// </summary>
	public monsterInfo MonsterInfoData;
	/// <summary>
	/// For heroes, the first passive code of the row; Init also puts it in the third skill slot.
	/// </summary>
	public long m_talentSkillID;
	public int GateNum;
	/// <summary>
	/// Set only through the summoner constructor; null for entities built any other way.
	/// </summary>
	public Entity ettSummoner;

	// state
	public long nCurHP;
	public GameWorldPosition LookPosition = new GameWorldPosition();
	public bool m_bMakeBarrier;
	/// <summary>
	/// -1 means no target. GetAttackTarget resolves this id on every call, so a dead or removed
	/// target reads as none.
	/// </summary>
	public int nAttackTargetEntityID = -1;
	/// <summary>
	/// Id of a target ordered by AttackCommand. While it matches the current target, UpdateAttack
	/// keeps chasing that target instead of switching to a nearer enemy. Entering IDLE and
	/// MoveCommand both reset it to -1.
	/// </summary>
	public int nForceAttackTarget = -1;
	public UnitController objEntityController;
	public ActiveSkillSlot m_AttackSkillSlot;

	readonly EntityParameter m_Parameter;
	readonly UnitCardData m_CardData;
	readonly long[] m_arrDeckBuff;

	STATE m_eState = STATE.NONE;
	/// <summary>
	/// The state to enter from NONE on the first AI update; it is cleared as soon as it is used.
	/// </summary>
	STATE m_eInitState = STATE.NONE;
	/// <summary>
	/// Milliseconds spent in the current state. ChangeState resets it and UpdateSkillAI adds each
	/// frame's delta; in DEATH, UpdateGameWorld also adds to it.
	/// </summary>
	int m_nStateTime;
	object m_StateData;
	/// <summary>
	/// Goal of MOVE and PATROL. A null goal ends MOVE, and makes PATROL ask the world for its next
	/// stretch.
	/// </summary>
	GameWorldPosition m_posDestination;
	/// <summary>
	/// When true, MOVE ignores enemies within attack range.
	/// </summary>
	bool m_bForceMove;
	/// <summary>
	/// Milliseconds left before the next normal attack. It may go below zero, which counts as
	/// ready.
	/// </summary>
	int m_nAttackTimer;
	int m_nDeployTime;

	List<ActiveSkillSlot> m_listSkillSlot = new List<ActiveSkillSlot>();
	List<SkillInfo> m_listPassiveSkill = new List<SkillInfo>();
	/// <summary>
	/// Passives received this frame, each paired with the object that gave it. The list is rebuilt
	/// every frame through ClearPassive and RecievePassive.
	/// </summary>
	List<KeyValuePair<SkillPassive, GameWorldObject>> m_listPassive = new List<KeyValuePair<SkillPassive, GameWorldObject>>();
	/// <summary>
	/// Holds one saved damage per code; GetSaveDamage removes the entry, so each one is read once.
	/// </summary>
	Dictionary<long, GameHealDamageManager.GameHealDamageData> m_dicSaveDamage = new Dictionary<long, GameHealDamageManager.GameHealDamageData>();
	GameWorldPosition m_posSaved;
	/// <summary>
	/// Path cache of GetNextWaypoint: the nodes, the index of the next node to reach, and the goal
	/// the path was searched for.
	/// </summary>
	List<GameWorldMapNode> m_listPath;
	int m_nPathIndex;
	GameWorldPosition m_posPathGoal;
	/// <summary>
	/// An active skill move. While m_posSkillMove is set, UpdateMove only follows it and
	/// CheckMez(KNOCKBACK) reports true.
	/// </summary>
	int m_nSkillMoveSpeed;
	GameWorldPosition m_posSkillMove;

	event NotifyEventCallback m_NotifyEvent;

	#region constructors
	/// <summary>
	/// A table-driven entity with no deck buffs and no summoner.
	/// </summary>
	public Entity(GameWorldPosition pos, ZALRANEXPlayerType ePlayerType, long lCode, int nObjID, STATE eState)
		: this(pos, ePlayerType, lCode, nObjID, null, eState, null)
	{
	}

	public Entity(GameWorldPosition pos, ZALRANEXPlayerType ePlayerType, long lCode, int nObjID, long[] arrDeckBuff, STATE eState, Entity ettSummoner)
	{
		m_Parameter = new EntityParameter(lCode);
		m_arrDeckBuff = arrDeckBuff;
		this.ettSummoner = ettSummoner;
		Init(pos, ePlayerType, lCode, nObjID, eState);
	}

	public Entity(GameWorldPosition pos, ZALRANEXPlayerType ePlayerType, UnitCardData cardData, int nObjID, long[] arrDeckBuff, STATE eState)
	{
		m_CardData = cardData;
		// The card's own parameter is used when it has one; otherwise the stats come from the card
		// code's table row.
		m_Parameter = cardData.m_Parameter != null ? cardData.m_Parameter : new EntityParameter(cardData.m_lCode);
		m_arrDeckBuff = arrDeckBuff;
		// Set before Init, so Init's level check keeps a card level above 1 and replaces only a
		// level of 1 or less.
		nLevel = cardData.nLevel;
		Init(pos, ePlayerType, cardData.m_lCode, nObjID, eState);
	}

	/// <summary>
	/// Shared setup for all constructors. It sets position, ids and table identity, then HP and
	/// skill slots, then the pending first state and deploy time, and finally registers the entity
	/// with the world and the view.
	/// </summary>
	void Init(GameWorldPosition pos, ZALRANEXPlayerType ePlayerType, long lCode, int nObjID, STATE eState)
	{
		Position = new GameWorldPosition(pos);
		m_ePlayerType = ePlayerType;
		this.nObjID = nObjID;
		lEntityCode = lCode;
		eEntityType = GameWorldUtil.GetUnitTypeByCode(lCode);
		// Faces 1000 units toward the enemy side. For example, Player1 at (5000, 0) looks at
		// (6000, 0), and the other player at the same spot looks at (4000, 0).
		LookPosition = new GameWorldPosition(Position.nX + (ePlayerType == ZALRANEXPlayerType.Player1 ? 1000 : -1000), Position.nY);

		object row = EntityParameter.GetTableRow(lCode);
		lEntityBaseCode = GameWorldUtil.GetRowLong(row, "baseUnitCode", lCode);
		eRace = ParseEnum(GameWorldUtil.GetRowString(row, "race"), ENTITY_RACE.other);
		// A missing or unparsable type string falls back to structure for towers and to melee for
		// everything else.
		eClassType = ParseEnum(GameWorldUtil.GetRowString(row, "type"),
			eEntityType == ENTITY_TYPE.STRUCTURE_TOWER ? ENTITY_CLASS_TYPE.structure : ENTITY_CLASS_TYPE.melee);
		if (eEntityType == ENTITY_TYPE.MONSTER)
		{
			MonsterInfoData = row as monsterInfo;
		}
		// The row's level replaces only the default level of 1 or less.
		if (nLevel <= 1 && m_Parameter.nLevel > 1)
			nLevel = m_Parameter.nLevel;

		// Starts at the unbuffed max HP; the NONE state raises it to the buffed max on the first
		// update.
		nCurHP = m_Parameter.GetData(EntityParameter.NAME.MaxHealthPoint);

		// skills: the attack skill, the active skills of a hero, and passives
		long lAttackSkill = GameWorldUtil.GetRowLong(row, "attackSkill");
		// Built for whatever code the row gives; Attack checks the slot's skill data for bValid
		// before using it.
		m_AttackSkillSlot = new ActiveSkillSlot(lAttackSkill, this);
		List<long> listActive = GameWorldUtil.GetRowLongList(row, "activeSkill");
		for (int i = 0; i < listActive.Count; i++)
		{
			m_listSkillSlot.Add(new ActiveSkillSlot(listActive[i], this));
		}
		List<long> listPassive = GameWorldUtil.GetRowLongList(row, "passiveSkill");
		for (int i = 0; i < listPassive.Count; i++)
		{
			m_listPassiveSkill.Add(new SkillInfo(listPassive[i], this));
		}
		if (eEntityType == ENTITY_TYPE.HERO && listPassive.Count > 0)
		{
			m_talentSkillID = listPassive[0];
		}
		// A hero shows two active skills and its talent in the skill bar.
		while (eEntityType == ENTITY_TYPE.HERO && m_listSkillSlot.Count < 3)
		{
			long lCodeSlot = m_listSkillSlot.Count == 2 ? m_talentSkillID : 0;
			m_listSkillSlot.Add(new ActiveSkillSlot(lCodeSlot, this));
		}

		// ApplyDamage uses this component to absorb damage, and Die clears it.
		AddComponent(new ContinuousSkillComponent(this));

		// The entity enters its first state on its first update, so listeners added after it was
		// created (summon positions, HP bars) hear it.
		m_eState = STATE.NONE;
		m_eInitState = eState;
		m_nStateTime = 0;
		m_nDeployTime = (int)m_Parameter.GetData(EntityParameter.NAME.DeployTime);
		// A deploy time of 0 or less means the row gives none. Heroes then deploy at once, and
		// others take DEFAULT_DEPLOY_TIME.
		if (m_nDeployTime <= 0)
			m_nDeployTime = eEntityType == ENTITY_TYPE.HERO ? 0 : DEFAULT_DEPLOY_TIME;

		// World registration and controller creation each happen only when their singleton exists,
		// so an entity can be built with neither.
		if (GameWorld.Get() != null)
		{
			GameWorld.Get().AddGameWorldObject(this);
		}
		if (GameWorldInterface.Get() != null)
		{
			objEntityController = GameWorldInterface.Get().CreateEntityController(this);
		}
	}

	/// <summary>
	/// Parses with Enum.TryParse, which is case-sensitive here. A null, empty or unknown name gives
	/// def; a numeric string parses as that number.
	/// </summary>
	static T ParseEnum<T>(string strValue, T def) where T : struct
	{
		T result;
		if (!string.IsNullOrEmpty(strValue) && System.Enum.TryParse<T>(strValue, out result))
			return result;
		return def;
	}
	#endregion

	public override GameWorldObject.Type GetGameWorldObjectType()
	{
		return Type.GameEntityObject;
	}

	public EntityParameter Parameter
	{
		get { return m_Parameter; }
	}

	public UnitCardData CardData
	{
		get { return m_CardData; }
	}

	public int nCollisionSize
	{
		// Buffed, so collision-size passives also shift attack range, front and behind points, and
		// stopping distance.
		get { return (int)GetParameterDataWithBuff(EntityParameter.NAME.CollisionSize); }
	}

	public bool IsAlive()
	{
		// An entity flagged removed, in DEATH, or at 0 HP counts as dead.
		return !bRemoved && m_eState != STATE.DEATH && nCurHP > 0;
	}

	#region parameters
	public long GetParameterData(EntityParameter.NAME eName)
	{
		return m_Parameter.GetData(eName);
	}

	/// <summary>The stat with the stat passives of this frame added.</summary>
	public long GetParameterDataWithBuff(EntityParameter.NAME eName)
	{
		// Adds every stat or model passive whose action matches this stat. A stat that
		// GetStatAction does not map, such as AttackDelay, comes back unbuffed. The sum is floored
		// at 0.
		long lValue = m_Parameter.GetData(eName);
		SkillPassive.ActionType eAction;
		if (!GetStatAction(eName, out eAction))
			return lValue;

		for (int i = 0; i < m_listPassive.Count; i++)
		{
			SkillPassive passive = m_listPassive[i].Key;
			if ((passive.m_ePassiveType == SkillPassive.PassiveType.stat || passive.m_ePassiveType == SkillPassive.PassiveType.model)
				&& passive.m_eActionType == eAction)
			{
				long lResult;
				if (passive.GetPassiveSkillResult(out lResult, this))
				{
					// Attack speed passives give a percent of the base speed.
					if (eName == EntityParameter.NAME.AttackSpeed && passive.m_eCalcultateType != SkillPassive.CalculateType.absolute)
						lResult = GameWorldUtil.GetMultipleRatio(m_Parameter.GetData(eName), lResult);
					lValue += lResult;
				}
			}
		}
		if (lValue < 0)
			lValue = 0;
		return lValue;
	}

	/// <summary>
	/// Maps a stat to the passive action that changes it, and returns false for a stat with no such
	/// action.
	/// </summary>
	static bool GetStatAction(EntityParameter.NAME eName, out SkillPassive.ActionType eAction)
	{
		eAction = SkillPassive.ActionType.attack;
		switch (eName)
		{
			case EntityParameter.NAME.Attack: eAction = SkillPassive.ActionType.attack; return true;
			case EntityParameter.NAME.AttackSpeed: eAction = SkillPassive.ActionType.attackSpeed; return true;
			case EntityParameter.NAME.MoveSpeed: eAction = SkillPassive.ActionType.moveSpeed; return true;
			case EntityParameter.NAME.CriticalChance: eAction = SkillPassive.ActionType.criticalChance; return true;
			case EntityParameter.NAME.CriticalMod: eAction = SkillPassive.ActionType.criticalMod; return true;
			case EntityParameter.NAME.MaxHealthPoint: eAction = SkillPassive.ActionType.maxHP; return true;
			case EntityParameter.NAME.CollisionSize: eAction = SkillPassive.ActionType.collisionSize; return true;
			case EntityParameter.NAME.MaxAttackRange: eAction = SkillPassive.ActionType.attackRange; return true;
		}
		return false;
	}

	/// <summary>The attack delay shortened by attack speed (100000 = normal speed).</summary>
	public int GetAttackDelay()
	{
		long lDelay = GetParameterDataWithBuff(EntityParameter.NAME.AttackDelay);
		long lSpeed = GetParameterDataWithBuff(EntityParameter.NAME.AttackSpeed);
		if (lSpeed <= 0)
			lSpeed = GameWorldUtil.RATIO_BASE;
		return (int)System.Math.Max(100, lDelay * GameWorldUtil.RATIO_BASE / lSpeed);
	}
	#endregion

	#region passives
	/// <summary>Passives are held for one frame; the world clears them before continuous skills run.</summary>
	public void ClearPassive()
	{
		m_listPassive.Clear();
	}

	/// <summary>
	/// A null passive is ignored. Every other passive is kept until the next ClearPassive, and
	/// duplicates add up.
	/// </summary>
	public void RecievePassive(SkillPassive passive, GameWorldObject objDelegate)
	{
		if (passive == null)
			return;
		if (passive.m_ePassiveType == SkillPassive.PassiveType.barrier && passive.m_barrier > 0)
			m_bMakeBarrier = true;
		m_listPassive.Add(new KeyValuePair<SkillPassive, GameWorldObject>(passive, objDelegate));

		// Taunt and mind control turn the holder onto the delegate.
		if ((passive.m_eActionType == SkillPassive.ActionType.taunt) && objDelegate is Entity && IsAlive())
		{
			Entity ettTaunt = objDelegate as Entity;
			if (ettTaunt.IsAlive() && ettTaunt.GetPlayerType() != GetPlayerType())
				nAttackTargetEntityID = ettTaunt.nObjID;
		}
	}

	/// <summary>Applies the entity's own passive skills for this frame.</summary>
	public void ApplyOwnPassive()
	{
		if (!IsAlive())
			return;
		for (int i = 0; i < m_listPassiveSkill.Count; i++)
		{
			m_listPassiveSkill[i].ApplyPassive(this);
		}
	}

	/// <summary>
	/// Checks presence only; it does not evaluate the passive's result.
	/// </summary>
	bool FindPassive(SkillPassive.PassiveType eType, SkillPassive.ActionType eAction)
	{
		for (int i = 0; i < m_listPassive.Count; i++)
		{
			if (m_listPassive[i].Key.m_ePassiveType == eType && m_listPassive[i].Key.m_eActionType == eAction)
				return true;
		}
		return false;
	}

	/// <summary>Sum of the passives of the type and action, for skills with lSkillCode (0 = any).</summary>
	public bool GetPassiveData(out long lResult, SkillPassive.PassiveType eType, SkillPassive.ActionType eAction, long lSkillCode = 0)
	{
		return SumPassive(out lResult, eType, eAction, null, lSkillCode, null, null);
	}

	public bool GetPassiveData(out long lResult, SkillPassive.PassiveType eType, SkillPassive.ActionType eAction, SkillPassive.CalculateType eCalc, long lSkillCode)
	{
		return SumPassive(out lResult, eType, eAction, eCalc, lSkillCode, null, null);
	}

	public bool GetPassiveData(out long lResult, SkillPassive.PassiveType eType, SkillPassive.ActionType eAction, Entity ettTarget, GameHealDamageManager.GameHealDamageData data)
	{
		return SumPassive(out lResult, eType, eAction, null, 0, ettTarget, data);
	}

	/// <summary>
	/// Filters by type, action, optional calculate type and optional skill code, then sums the
	/// passives whose result call succeeds. For example, two matches returning 10 and 5 give 15 and
	/// true. With none it returns 0 and false. When data is given, the target-aware result call is
	/// used.
	/// </summary>
	bool SumPassive(out long lResult, SkillPassive.PassiveType eType, SkillPassive.ActionType eAction, SkillPassive.CalculateType? eCalc,
		long lSkillCode, Entity ettTarget, GameHealDamageManager.GameHealDamageData data)
	{
		lResult = 0;
		bool bFound = false;
		for (int i = 0; i < m_listPassive.Count; i++)
		{
			SkillPassive passive = m_listPassive[i].Key;
			if (passive.m_ePassiveType != eType || passive.m_eActionType != eAction)
				continue;
			if (eCalc.HasValue && passive.m_eCalcultateType != eCalc.Value)
				continue;
			// Passives aimed at one skill name its code in param3.
			if (lSkillCode != 0 && passive.m_lParam3 != 0 && passive.m_lParam3 != lSkillCode)
				continue;

			long lValue;
			bool bOk = data != null
				? passive.GetPassiveSkillResult(out lValue, this, ettTarget, data)
				: passive.GetPassiveSkillResult(out lValue, this, lSkillCode);
			if (bOk)
			{
				lResult += lValue;
				bFound = true;
			}
		}
		return bFound;
	}

	public bool CheckMez(MEZ eMez)
	{
		switch (eMez)
		{
			case MEZ.STUN: return FindPassive(SkillPassive.PassiveType.mez, SkillPassive.ActionType.stun);
			case MEZ.SILENCE: return FindPassive(SkillPassive.PassiveType.mez, SkillPassive.ActionType.silence);
			case MEZ.UNABLE_MOVE: return FindPassive(SkillPassive.PassiveType.mez, SkillPassive.ActionType.unableMove);
			// A pending skill move also counts as knockback, so a pushed entity can neither move
			// by itself nor use skills.
			case MEZ.KNOCKBACK: return FindPassive(SkillPassive.PassiveType.mez, SkillPassive.ActionType.knockBack) || m_posSkillMove != null;
		}
		return false;
	}

	public bool CheckImmune(IMMUNE eImmune)
	{
		switch (eImmune)
		{
			case IMMUNE.KNOCKBACK:
				// Towers are always immune to both knockback and mez.
				return FindPassive(SkillPassive.PassiveType.immune, SkillPassive.ActionType.knockBack) || eEntityType == ENTITY_TYPE.STRUCTURE_TOWER;
			case IMMUNE.MEZ:
				return FindPassive(SkillPassive.PassiveType.immune, SkillPassive.ActionType.mez) || eEntityType == ENTITY_TYPE.STRUCTURE_TOWER;
		}
		return false;
	}

	/// <summary>Whether a continuous skill of the group (name of SkillContinuous.GROUP_TYPE) is blocked.</summary>
	public bool CheckImmuneGroupType(string strGroupType)
	{
		// Towers block every group except the one named "none".
		if (eEntityType == ENTITY_TYPE.STRUCTURE_TOWER && strGroupType != "none")
			return true;
		for (int i = 0; i < m_listPassive.Count; i++)
		{
			SkillPassive passive = m_listPassive[i].Key;
			// Any mez immunity blocks every group; otherwise only an immunity whose param0 names
			// the group does.
			if (passive.m_ePassiveType == SkillPassive.PassiveType.immune
				&& (passive.m_eActionType == SkillPassive.ActionType.mez || passive.m_skillData.param0 == strGroupType))
				return true;
		}
		return false;
	}

	public bool CheckMezMoveable()
	{
		return !CheckMez(MEZ.STUN) && !CheckMez(MEZ.UNABLE_MOVE) && !CheckMez(MEZ.KNOCKBACK);
	}

	public bool CheckMezUseSkill()
	{
		return !CheckMez(MEZ.STUN) && !CheckMez(MEZ.SILENCE) && !CheckMez(MEZ.KNOCKBACK);
	}

	/// <summary>Alive, on the field and (unless the skill may be used under mez) not stunned.</summary>
	public bool CheckActionable(bool bUseableInMez)
	{
		switch (m_eState)
		{
			case STATE.DEATH:
			case STATE.DEPLOY:
			case STATE.INIT_DEPOLY:
			case STATE.RECALL:
			case STATE.CHANGE_UNIT:
				return false;
		}
		if (bRemoved)
			return false;
		if (!bUseableInMez && CheckMez(MEZ.STUN))
			return false;
		return true;
	}
	#endregion

	#region skills
	public ActiveSkillSlot GetSkillInformation(int nIndex)
	{
		// An out-of-range index gives null rather than throwing.
		if (nIndex < 0 || nIndex >= m_listSkillSlot.Count)
			return null;
		return m_listSkillSlot[nIndex];
	}

	public int GetActiveSkillCnt()
	{
		return m_listSkillSlot.Count;
	}

	public ActiveSkillSlot GetActiveSkillSlot(int nIndex)
	{
		return GetSkillInformation(nIndex);
	}

	public ActiveSkillSlot GetActiveSkillSlot(long lSkillCode)
	{
		// Returns the first slot holding the code, or null when none does.
		for (int i = 0; i < m_listSkillSlot.Count; i++)
		{
			if (m_listSkillSlot[i].m_lCode == lSkillCode)
				return m_listSkillSlot[i];
		}
		return null;
	}

	/// <summary>Uses the skill of the slot on the criterion (the command's turn has come).</summary>
	public void UseSkill(int nSkillIdx, GameWorldObject criterion)
	{
		// The checks run in order: the slot exists and the entity lives, the state is actionable,
		// and unless the slot is usable under mez, no stun, silence or knockback. On a successful
		// use the state follows the skill type. Toggle on leads to TOGGLECHANNELING and toggle off
		// to IDLE, channeling to CHANNELING_SKILL_USE, and a use time above 0 to SKILL_USE.
		// Otherwise the state stays as it is.
		ActiveSkillSlot slot = GetSkillInformation(nSkillIdx);
		if (slot == null || !IsAlive())
			return;
		if (!CheckActionable(slot.m_useableInMez))
			return;
		if (!slot.m_useableInMez && !CheckMezUseSkill())
			return;

		// Faces the criterion, but not when the skill targets the entity itself.
		if (criterion != null && criterion != this)
			LookPosition = new GameWorldPosition(criterion.Position);

		if (slot.UseSkill(criterion))
		{
			SkillInfo info = slot.GetCurrentSkillData();
			if (info.eActiveType == SkillInfo.ActiveType.toggleChanneling)
				ChangeState(slot.m_toggleState ? STATE.TOGGLECHANNELING_SKILL_USE : STATE.IDLE);
			else if (info.eActiveType == SkillInfo.ActiveType.channeling)
				ChangeState(STATE.CHANNELING_SKILL_USE);
			else if (info.nUseTime > 0)
				ChangeState(STATE.SKILL_USE);
		}
	}

	public void AddSaveDamage(long lCode, GameHealDamageManager.GameHealDamageData damage)
	{
		// A second save under the same code replaces the first.
		m_dicSaveDamage[lCode] = damage;
	}

	/// <summary>The damage saved under the code (an empty one when nothing was saved).</summary>
	public GameHealDamageManager.GameHealDamageData GetSaveDamage(long lCode)
	{
		GameHealDamageManager.GameHealDamageData data;
		if (m_dicSaveDamage.TryGetValue(lCode, out data))
		{
			m_dicSaveDamage.Remove(lCode);
			return data;
		}
		// Following Attack's argument order, this is amount 0 and target 0, with this entity as
		// the source.
		return new GameHealDamageManager.GameHealDamageData(GameHealDamageManager.Type.DO_NOT_CALCULATE, 0, 0, nObjID, null, false, false, false);
	}

	public void SetStateEffectAuto(long lStateEffectCode)
	{
		if (objEntityController != null)
			objEntityController.SetStateEffect(lStateEffectCode);
	}
	#endregion

	#region positions
	public void SavePosition(int nAmount)
	{
		// Snapshot for GetSavedPosition; nAmount does not change it.
		m_posSaved = new GameWorldPosition(Position);
	}

	public GameWorldPosition GetSavedPosition()
	{
		// Falls back to the current position when nothing was saved.
		return m_posSaved != null ? new GameWorldPosition(m_posSaved) : new GameWorldPosition(Position);
	}

	GameWorldPosition GetLookDirection()
	{
		// When LookPosition equals Position, the direction falls back to a UNIT-long step toward
		// the enemy side.
		GameWorldPosition dir = (LookPosition - Position).normalized;
		if (dir.nX == 0 && dir.nY == 0)
			dir = new GameWorldPosition(m_ePlayerType == ZALRANEXPlayerType.Player1 ? GameWorldPosition.UNIT : -GameWorldPosition.UNIT, 0);
		return dir;
	}

	/// <summary>The point just in front of the entity, along the way it looks.</summary>
	public GameWorldPosition GetFrontPosition()
	{
		GameWorldPosition dir = GetLookDirection();
		// The distance is twice the buffed collision size; size 300, for example, gives a point
		// 600 units ahead.
		int nDist = nCollisionSize * 2;
		return Position + dir * nDist / GameWorldPosition.UNIT;
	}

	public GameWorldPosition GetBehindPosition()
	{
		GameWorldPosition dir = GetLookDirection();
		int nDist = nCollisionSize * 2;
		return Position - dir * nDist / GameWorldPosition.UNIT;
	}

	/// <summary>The point on the line from ett to this entity, just short of this entity.</summary>
	public GameWorldPosition GetStraightLinePosition(Entity ett)
	{
		// Example: ett at x=0, this entity at x=1000, collision sizes 100 and 200. nDist = 1000 -
		// 300 = 700, so the point lies 700 from ett and the two outlines touch. When they already
		// overlap, ett's own position is returned.
		int nDist = GameWorldPosition.Distance(ett.Position, Position) - (nCollisionSize + ett.nCollisionSize);
		if (nDist <= 0)
			return new GameWorldPosition(ett.Position);
		return GameWorldPosition.MoveToward(ett.Position, Position, nDist, GameWorldPosition.UNIT);
	}

	public GameWorldPosition GetNearestWalkablePosition(GameWorldPosition pos)
	{
		// Searches for the ground-walkable point nearest to pos, relative to the entity's own
		// position.
		return GameWorld.Get().GetNearestWalkablePosition(pos, Position, GameWorldMap.PATH_TYPE.GROUND);
	}
	#endregion

	#region skill moves
	/// <summary>Moved by a skill toward pos at nSpeed (world units per second), not controllable meanwhile.</summary>
	public void SkillMove(GameWorldPosition pos, int nSpeed, Entity ettLook = null)
	{
		if (!IsAlive() || pos == null)
			return;
		// The target is clamped to the map. A speed of 0 or less becomes 10000. A new call
		// replaces any skill move in progress.
		m_posSkillMove = ClampToMap(pos);
		m_nSkillMoveSpeed = nSpeed > 0 ? nSpeed : 10000;
		if (ettLook != null)
			LookPosition = new GameWorldPosition(ettLook.Position);
	}

	public void SkillMoveFixed(GameWorldPosition pos, int nSpeed, Entity ettLook)
	{
		SkillMove(pos, nSpeed, ettLook);
	}

	/// <summary>Steps back from pos by nDistance.</summary>
	public void SkillBackMove(GameWorldPosition pos, int nDistance)
	{
		// Example: pos due west and a distance of 500 give a target 500 units due east, reached at
		// the fixed speed 10000.
		GameWorldPosition dir = (Position - pos).normalized;
		SkillMove(Position + dir * nDistance / GameWorldPosition.UNIT, 10000);
	}

	/// <summary>Knocked back from posFrom to posTo.</summary>
	public void Pushed(GameWorldPosition posFrom, GameWorldPosition posTo, int nSpeed)
	{
		// Towers are never pushed; everything else simply skill-moves to posTo.
		if (eEntityType == ENTITY_TYPE.STRUCTURE_TOWER)
			return;
		SkillMove(posTo, nSpeed);
	}

	public void SKillWarp(GameWorldPosition pos, long lDelayTime, long lActionTime)
	{
		if (!IsAlive() || pos == null)
			return;
		// Instant: the entity snaps to the nearest walkable point, clamped to the map, and the
		// cached path is dropped because it no longer starts here.
		Position = ClampToMap(GetNearestWalkablePosition(pos));
		m_listPath = null;
	}

	static GameWorldPosition ClampToMap(GameWorldPosition pos)
	{
		// With no world or no map, returns an unclamped GameWorldPosition built from pos.
		GameWorldMap map = GameWorld.Get() != null ? GameWorld.Get().GetGameWorldMap() : null;
		if (map == null)
			return new GameWorldPosition(pos);
		return map.Clamp(pos);
	}
	#endregion

	#region notification
	public void RegisterNotifyEventCallback(NotifyEventCallback callback)
	{
		// Removing first keeps one callback from being registered twice.
		m_NotifyEvent -= callback;
		m_NotifyEvent += callback;
	}

	public void UnRegisterNotifyEventCallback(NotifyEventCallback callback)
	{
		m_NotifyEvent -= callback;
	}

	public void PostNotification(ENTITY_EVENT eEvent, object param1 = null, object param2 = null)
	{
		// Listeners run synchronously, in registration order, inside this call.
		if (m_NotifyEvent != null)
			m_NotifyEvent(eEvent, param1, param2);
	}
	#endregion

	#region state
	public STATE GetCurrentState()
	{
		return m_eState;
	}

	public int nStateTime
	{
		get { return m_nStateTime; }
	}

	public void ChangeState(STATE eState)
	{
		ChangeState(eState, null, true);
	}

	public void ChangeState(STATE eState, object data)
	{
		ChangeState(eState, data, true);
	}

	/// <summary>
	/// bForce false keeps the current state when it is busier (attacking, using a skill).
	/// A dead entity changes state no more.
	/// </summary>
	public void ChangeState(STATE eState, object data, bool bForce)
	{
		if (m_eState == STATE.DEATH)
			return;
		if (!bForce && (m_eState == STATE.ATTACK || m_eState == STATE.SKILL_USE || m_eState == STATE.CHANNELING_SKILL_USE))
			return;

		// Every change resets the state time, stores the data and drops the cached path.
		// STATE_CHANGED is posted with the old and new state even when the two are equal.
		STATE ePre = m_eState;
		m_eState = eState;
		m_nStateTime = 0;
		m_StateData = data;
		m_listPath = null;

		switch (eState)
		{
			case STATE.PATROL:
				{
					State_PATROL.StateData patrol = data as State_PATROL.StateData;
					// Takes its destination from the patrol data and clears the force flag, so a
					// patrol always stops for enemies.
					m_posDestination = patrol != null ? patrol.posDestination : null;
					m_bForceMove = false;
				}
				break;
			case STATE.MOVE:
				// Data that is not a GameWorldPosition leaves the goal null, and the next AI
				// update then turns MOVE into IDLE.
				m_posDestination = data as GameWorldPosition;
				break;
			case STATE.ATTACK:
				// Only Entity data sets the target; any other data keeps the previous id.
				if (data is Entity)
					nAttackTargetEntityID = ((Entity)data).nObjID;
				break;
			case STATE.IDLE:
				// Clears the forced target, so later attacks may switch to a nearer enemy again.
				nForceAttackTarget = -1;
				break;
			case STATE.CHANGE_UNIT:
				{
					State_CHANGE_UNIT.StateData change = data as State_CHANGE_UNIT.StateData;
					if (change != null && change.lUnitCode != 0)
					{
						// The entity becomes another unit: it leaves and the new one takes its place.
						GameWorld.Get().CreateSummonedCreature(new GameWorldPosition(Position), nObjID, m_ePlayerType, change.lUnitCode);
						// The entity is marked dead and removed here without calling Die, so no
						// death world event is posted. The STATE_CHANGED below reports DEATH, and
						// the new creature is given this entity's object id.
						nCurHP = 0;
						m_eState = STATE.DEATH;
						bRemoved = true;
					}
				}
				break;
		}

		PostNotification(ENTITY_EVENT.STATE_CHANGED, ePre, m_eState);
	}

	/// <summary>A user move: bForce ignores enemies on the way.</summary>
	public void MoveCommand(GameWorldPosition pos, bool bForce)
	{
		// Ignored while the entity is not actionable, which includes being stunned.
		if (!CheckActionable(false))
			return;
		ChangeState(STATE.MOVE, ClampToMap(pos));
		m_bForceMove = bForce;
		nForceAttackTarget = -1;
	}

	public void AttackCommand(Entity ettTarget)
	{
		// Ignored for a missing or dead target. Marking the target as forced keeps UpdateAttack
		// from swapping it for a nearer enemy.
		if (!CheckActionable(false) || ettTarget == null || !ettTarget.IsAlive())
			return;
		nForceAttackTarget = ettTarget.nObjID;
		ChangeState(STATE.ATTACK, ettTarget);
	}
	#endregion

	#region update
	/// <summary>Step MOVE: walks toward the goal of its state.</summary>
	public void UpdateMove(int nDeltaMilliSec)
	{
		if (bRemoved || m_eState == STATE.DEATH)
			return;

		// A skill move overrides everything else, including mez and the tower check. Example:
		// speed 10000 over 50 ms gives 500 units this frame. The long product keeps large speeds
		// from overflowing.
		if (m_posSkillMove != null)
		{
			int nStep = (int)((long)m_nSkillMoveSpeed * nDeltaMilliSec / 1000);
			if (GameWorldPosition.Distance(Position, m_posSkillMove) <= nStep)
			{
				Position = m_posSkillMove;
				m_posSkillMove = null;
			}
			else
			{
				Position = GameWorldPosition.MoveToward(Position, m_posSkillMove, nStep, GameWorldPosition.UNIT);
			}
			return;
		}

		// Apart from skill moves, towers never walk, and stunned, rooted or knocked entities stand
		// still.
		if (eEntityType == ENTITY_TYPE.STRUCTURE_TOWER || !CheckMezMoveable())
			return;

		GameWorldPosition goal = null;
		int nStopDistance = 0;
		switch (m_eState)
		{
			case STATE.MOVE:
			case STATE.PATROL:
				goal = m_posDestination;
				break;
			case STATE.ATTACK:
				{
					Entity ettTarget = GetAttackTarget();
					if (ettTarget != null && !IsInAttackRange(ettTarget))
					{
						// A target already in range sets no goal, so the attacker stands and
						// swings.
						goal = ettTarget.Position;
						// Distance rounds down: stop only strictly inside the range IsInAttackRange checks.
						nStopDistance = GetAttackRange() + ettTarget.nCollisionSize - 1;
					}
				}
				break;
		}
		if (goal == null)
			return;

		int nSpeed = (int)GetParameterDataWithBuff(EntityParameter.NAME.MoveSpeed);
		int nStepMove = (int)((long)nSpeed * nDeltaMilliSec / 1000);
		// A zero speed or a tiny delta means no movement this frame.
		if (nStepMove <= 0)
			return;

		int nDist = GameWorldPosition.Distance(Position, goal);
		// For MOVE and PATROL the stop distance is 0, so only the exact goal point ends the walk
		// here.
		if (nDist <= nStopDistance)
			return;

		// A patrol marches on past its waypoint: the destination only gives the way to go.
		if (m_eState == STATE.PATROL && nDist < nStepMove && nDist > 0)
		{
			// Example: goal 200 away with a step of 500. The goal is pushed to 500 ahead along the
			// same line, so the full step is taken.
			goal = Position + (goal - Position).normalized * nStepMove / GameWorldPosition.UNIT;
			nDist = nStepMove;
		}

		GameWorldPosition next = GetNextWaypoint(goal);
		LookPosition = new GameWorldPosition(next);
		int nDistNext = GameWorldPosition.Distance(Position, next);
		// Reaching a path node advances the index; otherwise the entity moves one step toward the
		// node.
		if (nDistNext <= nStepMove)
		{
			Position = ClampToMap(next);
			if (m_listPath != null)
				m_nPathIndex++;
		}
		else
		{
			Position = ClampToMap(GameWorldPosition.MoveToward(Position, next, nStepMove, GameWorldPosition.UNIT));
		}
	}

	/// <summary>
	/// The next point to walk to: the goal itself when the way is free, else the next node of
	/// a path found on the map.
	/// </summary>
	GameWorldPosition GetNextWaypoint(GameWorldPosition goal)
	{
		GameWorldMap map = GameWorld.Get().GetGameWorldMap();
		if (map == null || map.IsStraightWalkable(Position, goal, GameWorldMap.PATH_TYPE.GROUND))
		{
			m_listPath = null;
			return goal;
		}

		// A new path is searched when there is none, when the goal has moved more than 1000 units
		// since the last search, or when the path is used up.
		if (m_listPath == null || m_posPathGoal == null || GameWorldPosition.Distance(m_posPathGoal, goal) > 1000 || m_nPathIndex >= m_listPath.Count)
		{
			m_listPath = map.FindPath(Position, goal, GameWorldMap.PATH_TYPE.GROUND);
			m_nPathIndex = 0;
			m_posPathGoal = new GameWorldPosition(goal);
		}
		// When no path is found, the entity heads straight for the goal.
		if (m_listPath == null || m_nPathIndex >= m_listPath.Count)
			return goal;
		return m_listPath[m_nPathIndex].vecWorldPos;
	}

	public int GetAttackRange()
	{
		// Buffed max range plus the entity's own collision size. IsInAttackRange hands this to
		// CheckMaxRange together with the target.
		return (int)GetParameterDataWithBuff(EntityParameter.NAME.MaxAttackRange) + nCollisionSize;
	}

	public bool IsInAttackRange(Entity ettTarget)
	{
		return GameWorldUtil.CheckMaxRange(Position, ettTarget, GetAttackRange());
	}

	public Entity GetAttackTarget()
	{
		// Returns null for -1, a missing object or a dead target; the stored id itself is not
		// cleared.
		if (nAttackTargetEntityID < 0)
			return null;
		Entity ett = GameWorld.Get().GetGameWorldObjectByID(nAttackTargetEntityID) as Entity;
		if (ett == null || !ett.IsAlive())
			return null;
		return ett;
	}

	Entity FindEnemy(int nRange)
	{
		Entity ettTarget;
		ENTITY_TYPE eType = ENTITY_TYPE.COMMON_ALL;
		// Asks the world for the nearest suitable target of any common type within nRange, or
		// returns null.
		if (GameWorld.Get().GetAutoSuitableTarget(out ettTarget, this, 0, nRange, false, eType, GameWorldObjectManager.TargetSortType.NEAREST, null))
			return ettTarget;
		return null;
	}

	/// <summary>Step SKILL_AI: chooses what to do (deploy, look for enemies, chase, attack).</summary>
	public void UpdateSkillAI(int nDeltaMilliSec)
	{
		if (bRemoved)
			return;

		// State time, attack timer and every skill slot advance before the state is handled.
		m_nStateTime += nDeltaMilliSec;
		m_AttackSkillSlot.Update(nDeltaMilliSec);
		for (int i = 0; i < m_listSkillSlot.Count; i++)
		{
			m_listSkillSlot[i].Update(nDeltaMilliSec);
		}
		if (m_nAttackTimer > 0)
			m_nAttackTimer -= nDeltaMilliSec;

		GameManager manager = GameWorld.Get().GetGameManager();
		switch (m_eState)
		{
			case STATE.NONE:
				{
					// Its own passives hold from this frame on, so it starts with the buffed full HP.
					if (nCurHP == m_Parameter.GetData(EntityParameter.NAME.MaxHealthPoint))
						nCurHP = GetParameterDataWithBuff(EntityParameter.NAME.MaxHealthPoint);
					// The state given at creation, or IDLE when none was given.
					STATE eNext = m_eInitState != STATE.NONE ? m_eInitState : STATE.IDLE;
					m_eInitState = STATE.NONE;
					ChangeState(eNext);
				}
				break;
			case STATE.INIT_DEPOLY:
				if (manager.eGameState == GameManager.GameState.PLAY)
					ChangeState(STATE.DEPLOY);
				break;
			case STATE.DEPLOY:
				// The deploy time counts from entering DEPLOY. For heroes it is 0, so they leave
				// on the next update.
				if (m_nStateTime >= m_nDeployTime)
					ChangeState(STATE.IDLE);
				break;
			case STATE.IDLE:
				UpdateIdle();
				break;
			case STATE.PATROL:
				{
					// An enemy in sight interrupts the patrol. Within 100 units of the waypoint
					// the world gives the next stretch, and no stretch or a zero-length one ends
					// in IDLE.
					Entity ettEnemy = FindEnemy(SIGHT_RANGE);
					if (ettEnemy != null)
					{
						ChangeState(STATE.ATTACK, ettEnemy);
					}
					else if (m_posDestination == null || GameWorldPosition.Distance(Position, m_posDestination) <= 100)
					{
						// The next stretch of the march.
						GameWorldPosition posNext = GameWorld.Get().GetUltimateDestination(this);
						if (posNext == null || GameWorldPosition.Distance(Position, posNext) == 0)
							ChangeState(STATE.IDLE);
						else
							m_posDestination = posNext;
					}
				}
				break;
			case STATE.MOVE:
				{
					// An unforced move stops to fight only enemies within attack range, not within
					// sight range.
					if (!m_bForceMove)
					{
						Entity ettEnemy = FindEnemy(GetAttackRange());
						if (ettEnemy != null)
						{
							ChangeState(STATE.ATTACK, ettEnemy);
							break;
						}
					}
					if (m_posDestination == null || GameWorldPosition.Distance(Position, m_posDestination) <= 100)
						ChangeState(STATE.IDLE);
				}
				break;
			case STATE.ATTACK:
				UpdateAttack();
				break;
			case STATE.SKILL_USE:
				// A fixed 500 ms, whatever the skill's own use time.
				if (m_nStateTime >= 500)
					ChangeState(STATE.IDLE);
				break;
			case STATE.CHANNELING_SKILL_USE:
				{
					bool bUsing = false;
					// Stays channeling while any slot is still in USE_TIME.
					for (int i = 0; i < m_listSkillSlot.Count; i++)
					{
						if (m_listSkillSlot[i].eState == ActiveSkillSlot.SKILL_SLOT_STATE.USE_TIME)
							bUsing = true;
					}
					if (!bUsing)
						ChangeState(STATE.IDLE);
				}
				break;
			case STATE.TOGGLECHANNELING_SKILL_USE:
				// Left only when another state change arrives, such as UseSkill toggling the skill
				// off.
				break;
		}
	}

	void UpdateIdle()
	{
		// Towers scan only their attack range and never patrol.
		if (eEntityType == ENTITY_TYPE.STRUCTURE_TOWER)
		{
			Entity ettTower = FindEnemy(GetAttackRange());
			if (ettTower != null)
				ChangeState(STATE.ATTACK, ettTower);
			return;
		}

		Entity ettEnemy = FindEnemy(SIGHT_RANGE);
		if (ettEnemy != null)
		{
			ChangeState(STATE.ATTACK, ettEnemy);
			return;
		}

		// Units march on by themselves; heroes wait for their player (or the AI) to move them.
		if (eEntityType != ENTITY_TYPE.HERO)
		{
			// The destination may be null. PATROL then asks the world again on its next update and
			// falls back to IDLE if there is still none.
			ChangeState(STATE.PATROL, new State_PATROL.StateData(GameWorld.Get().GetUltimateDestination(this)));
		}
	}

	void UpdateAttack()
	{
		// The order is: a lost target leads to IDLE. An unforced target out of range is swapped
		// for the nearest enemy in range, or a tower with none goes IDLE. A target still out of
		// range leaves UpdateMove to chase it. A target in range is faced and hit once the timer
		// runs out and no stun or attack-disable passive holds.
		Entity ettTarget = GetAttackTarget();
		if (ettTarget == null)
		{
			nAttackTargetEntityID = -1;
			ChangeState(STATE.IDLE);
			return;
		}

		// A target chosen by the AI (not forced) is dropped for a nearer enemy in range.
		if (nForceAttackTarget != ettTarget.nObjID && !IsInAttackRange(ettTarget))
		{
			Entity ettNear = FindEnemy(GetAttackRange());
			if (ettNear != null)
			{
				nAttackTargetEntityID = ettNear.nObjID;
				ettTarget = ettNear;
			}
			else if (eEntityType == ENTITY_TYPE.STRUCTURE_TOWER)
			{
				ChangeState(STATE.IDLE);
				return;
			}
		}

		if (!IsInAttackRange(ettTarget))
			return;

		LookPosition = new GameWorldPosition(ettTarget.Position);
		if (m_nAttackTimer > 0 || CheckMez(MEZ.STUN) || FindPassive(SkillPassive.PassiveType.mez, SkillPassive.ActionType.disableAttack))
			return;

		// The timer is set before the hit, and any negative leftover is discarded, so the attack
		// rate does not drift.
		m_nAttackTimer = GetAttackDelay();
		Attack(ettTarget);
	}

	/// <summary>One normal attack: the attack skill when it has parts, else the entity's attack as damage.</summary>
	void Attack(Entity ettTarget)
	{
		SkillInfo info = m_AttackSkillSlot.GetCurrentSkillData();
		if (info.bValid)
		{
			info.Execute(this, ettTarget, ettTarget);
			return;
		}

		// Without a valid attack skill, the buffed Attack stat, truncated to int, is sent as
		// damage from this entity to the target.
		int nDamage = (int)GetParameterDataWithBuff(EntityParameter.NAME.Attack);
		GameHealDamageManager.GameHealDamageData data = new GameHealDamageManager.GameHealDamageData(
			GameHealDamageManager.Type.DAMAGE, nDamage, ettTarget.nObjID, nObjID, SkillInfo.GetNormalAttack(), true, true, true);
		GameWorld.Get().AddGameDamage(data);
	}

	public override void UpdateGameWorld(int nDeltaMilliSec)
	{
		// Acts only in DEATH: after DEATH_REMOVE_TIME ms the entity is flagged removed.
		if (m_eState == STATE.DEATH)
		{
			m_nStateTime += nDeltaMilliSec;
			if (m_nStateTime >= DEATH_REMOVE_TIME)
				bRemoved = true;
		}
	}
	#endregion

	#region damage
	public void ApplyHeal(GameHealDamageManager.GameHealDamageData data)
	{
		if (!IsAlive())
			return;
		// A dead entity is not healed, and a heal is capped at the buffed max HP. Example: max
		// 1000, HP 900, heal 300 ends at 1000.
		long lMax = GetParameterDataWithBuff(EntityParameter.NAME.MaxHealthPoint);
		nCurHP += data.GetResultAmount();
		if (nCurHP > lMax)
			nCurHP = lMax;
		GameWorldEventManager.Get().PostNotification(WORLD_EVENT_TYPE.OBJECT_HEAL_OCCURE, data, data.GetResultViewAmount());
	}

	public void ApplyDamage(GameHealDamageManager.GameHealDamageData data, Entity ettSrc)
	{
		if (!IsAlive())
			return;

		// Continuous skills may absorb part of the damage first, and HP is floored at 0. Example:
		// HP 300, damage 500, 100 absorbed: HP 300 - 400 falls below 0, ends at 0, and Die
		// follows.
		int nDamage = data.GetResultAmount();
		ContinuousSkillComponent component = GetComponent(COMPONENT.SKILL_CONTINUOUSE) as ContinuousSkillComponent;
		if (component != null)
			nDamage = component.AbsorbDamage(nDamage);

		nCurHP -= nDamage;
		if (nCurHP < 0)
			nCurHP = 0;

		// Being hit makes an idle or marching entity fight back.
		if (ettSrc != null && ettSrc.IsAlive() && ettSrc.GetPlayerType() != GetPlayerType()
			&& (m_eState == STATE.IDLE || m_eState == STATE.PATROL))
		{
			ChangeState(STATE.ATTACK, ettSrc);
		}

		// Both events are posted before Die, so listeners see the final hit ahead of the death
		// notices.
		PostNotification(ENTITY_EVENT.DAMAGE, data, data.GetResultViewAmount());
		GameWorldEventManager.Get().PostNotification(WORLD_EVENT_TYPE.OBJECT_DAMAGE_OCCURE, data, data.GetResultViewAmount());

		if (nCurHP <= 0)
		{
			Die();
		}
	}

	/// <summary>Death: the entity stops, its continuous skills end and the world is told.</summary>
	public void Die()
	{
		// The guard turns repeated calls into no-ops, so each death is reported once.
		if (m_eState == STATE.DEATH)
			return;
		nCurHP = 0;
		// ChangeState posts STATE_CHANGED before the world event below.
		ChangeState(STATE.DEATH);
		ContinuousSkillComponent component = GetComponent(COMPONENT.SKILL_CONTINUOUSE) as ContinuousSkillComponent;
		if (component != null)
			component.Clear();

		// Exactly one world event is posted, chosen by entity type.
		switch (eEntityType)
		{
			case ENTITY_TYPE.HERO:
				GameWorldEventManager.Get().PostNotification(WORLD_EVENT_TYPE.HERO_DIE, this);
				break;
			case ENTITY_TYPE.STRUCTURE_TOWER:
				GameWorldEventManager.Get().PostNotification(WORLD_EVENT_TYPE.TOWER_DESTROY, this);
				break;
			default:
				GameWorldEventManager.Get().PostNotification(WORLD_EVENT_TYPE.UNIT_DIE, this);
				break;
		}
	}
	#endregion
}
