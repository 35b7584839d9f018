using System.Collections.Generic;

/// <summary>
/// A skill of an entity as it runs in the world: built from its skill row (skillInfo), it holds the
/// active, continuous and passive parts named by the row and runs them on a target.
/// Row fields read: activeSkill, contSkill, passiveSkill (code lists), targetType, targetRelation,
/// activeType, actionType (names of the enums below), cooldown, maxRange, areaRange, useTime,
/// useableInMez, icon, delayTime, actionTime.
/// </summary>
public class SkillInfo
{
	public enum ActiveTargetType
	{
		self = 0,			// cast on the caster itself
		point,
		pointArea,
		targeting,
		targetingUnit,
		enemyHero,
		savePoint,
		farthestInRange,
		nearestInRange,
	}

	public enum ActiveTargetRelation
	{
		self = 0,
		enemy,
		friend,
		enemyUnit,
		friendUnit,
		enemyHero,
		all,
	}

	public enum ActiveType
	{
		instant = 0,
		channeling,
		toggle,
		toggleChanneling,
		passive,
	}

	public const int DEFAULT_AREA_RANGE = 3000;

	public readonly long lCode;
	public readonly skillInfo dataSkillInfo;
	public GameWorldObject objCaster;
	public GameWorldObject objTarget;
	public ActiveSkillSlot SkillSlot;

	public readonly SkillBuffInfo.ACTION_TYPE eActionType;
	public readonly ActiveType eActiveType;
	public readonly ActiveTargetType eActiveTargetType;
	public readonly ActiveTargetRelation eActiveTargetRelation;
	public readonly int nCoolTime;
	public readonly int nMaxRange;
	public readonly int nAreaRange;
	public readonly int nUseTime;
	public readonly bool bUseableInMez;
	public readonly string strIconName;
	public readonly List<long> listActiveConditionCode = new List<long>();

	List<SkillExecutable> m_listActive = new List<SkillExecutable>();
	List<SkillExecutable> m_listContinuous = new List<SkillExecutable>();
	List<SkillExecutable> m_listPassive = new List<SkillExecutable>();

	public SkillInfo(long lCode, GameWorldObject objCaster, ActiveSkillSlot slot = null)
	{
		this.lCode = lCode;
		this.objCaster = objCaster;
		SkillSlot = slot;

		skillInfo data = null;
		if (TableManager.Get() != null && TableManager.Get().m_SkillInfoTable != null)
		{
			TableManager.Get().m_SkillInfoTable.GetData(lCode, out data);
		}
		dataSkillInfo = data;

		eActionType = ParseEnum(GameWorldUtil.GetRowString(data, "actionType"), SkillBuffInfo.ACTION_TYPE.NONE);
		eActiveType = ParseEnum(GameWorldUtil.GetRowString(data, "activeType"), ActiveType.instant);
		eActiveTargetType = ParseEnum(GameWorldUtil.GetRowString(data, "targetType"), ActiveTargetType.self);
		eActiveTargetRelation = ParseEnum(GameWorldUtil.GetRowString(data, "targetRelation"), ActiveTargetRelation.enemy);
		nCoolTime = (int)GameWorldUtil.GetRowLong(data, "cooldown");
		nMaxRange = (int)GameWorldUtil.GetRowLong(data, "maxRange");
		nAreaRange = (int)GameWorldUtil.GetRowLong(data, "areaRange", DEFAULT_AREA_RANGE);
		nUseTime = (int)GameWorldUtil.GetRowLong(data, "useTime");
		bUseableInMez = GameWorldUtil.GetRowLong(data, "useableInMez") != 0;
		strIconName = GameWorldUtil.GetRowString(data, "icon");

		List<long> listActive = GameWorldUtil.GetRowLongList(data, "activeSkill");
		for (int i = 0; i < listActive.Count; i++)
		{
			skillActiveInfo row;
			if (TableManager.Get().m_SkillActiveInfoTable.GetData(listActive[i], out row))
			{
				SkillActive active = new SkillActive(row, this);
				m_listActive.Add(active);
				if (active.m_nActiveConditionCode != null)
					listActiveConditionCode.AddRange(active.m_nActiveConditionCode);
			}
		}

		List<long> listCont = GameWorldUtil.GetRowLongList(data, "contSkill");
		for (int i = 0; i < listCont.Count; i++)
		{
			skillContInfo row;
			if (TableManager.Get().m_SkillContInfoTable.GetData(listCont[i], out row))
			{
				m_listContinuous.Add(new SkillContinuous(row, objCaster, objCaster, i, this));
			}
		}

		List<long> listPassive = GameWorldUtil.GetRowLongList(data, "passiveSkill");
		for (int i = 0; i < listPassive.Count; i++)
		{
			skillPassiveInfo row;
			if (TableManager.Get().m_SkillPassiveInfoTable.GetData(listPassive[i], out row))
			{
				m_listPassive.Add(new SkillPassive(row, this));
			}
		}
	}

	static T ParseEnum<T>(string strValue, T def) where T : struct
	{
		T result;
		if (!string.IsNullOrEmpty(strValue) && System.Enum.TryParse<T>(strValue, out result))
			return result;
		return def;
	}

	/// <summary>True when the row was found and gives the skill something to run.</summary>
	public bool bValid
	{
		get { return m_listActive.Count > 0 || m_listContinuous.Count > 0 || m_listPassive.Count > 0; }
	}

	public bool HasPassiveOnly
	{
		get { return m_listActive.Count == 0 && m_listContinuous.Count == 0 && m_listPassive.Count > 0; }
	}

	/// <summary>Whether the active part with this code belongs to this skill.</summary>
	public bool FindSkillCode(long lActiveCode)
	{
		for (int i = 0; i < m_listActive.Count; i++)
		{
			if (m_listActive[i].lCode == lActiveCode)
				return true;
		}
		return false;
	}

	/// <summary>
	/// Runs the skill from caster on one target: its active parts, then its continuous parts and
	/// passives. listParam[0] is this skill (reduceCDButTheSkill reads it).
	/// </summary>
	public void Execute(GameWorldObject objCaster, GameWorldObject objTarget, GameWorldObject objCriterion)
	{
		this.objCaster = objCaster;
		this.objTarget = objTarget;
		object[] listParam = new object[] { this, null, null };

		for (int i = 0; i < m_listActive.Count; i++)
		{
			m_listActive[i].Execute(objCaster, objTarget, objCriterion, 1, listParam, null);
		}
		for (int i = 0; i < m_listContinuous.Count; i++)
		{
			if (objTarget != null)
				m_listContinuous[i].Execute(objCaster, objTarget, objCriterion, 1, listParam, null);
		}
		for (int i = 0; i < m_listPassive.Count; i++)
		{
			if (objTarget is Entity)
				m_listPassive[i].Execute(objCaster, objTarget, objCriterion, 1, listParam, null);
		}
	}

	/// <summary>Applies only the passive parts (an entity's own passive skills, each frame).</summary>
	public void ApplyPassive(Entity ettTarget)
	{
		for (int i = 0; i < m_listPassive.Count; i++)
		{
			m_listPassive[i].Execute(objCaster, ettTarget, ettTarget, 1, null, null);
		}
	}

	/// <summary>
	/// A deck buff: its active parts change the deck of the player (unit cost, mana regen ...)
	/// for the whole game.
	/// </summary>
	public static void ExecuteSystemBuff(ZALRANEXPlayerType ePlayerType, skillInfo data, InGamePlayerManager manager)
	{
		List<long> listActive = GameWorldUtil.GetRowLongList(data, "activeSkill");
		for (int i = 0; i < listActive.Count; i++)
		{
			SkillActive.ExecuteSystemBuff(ePlayerType, listActive[i]);
		}
		if (manager != null)
		{
			manager.AddDeckBuff(GameWorldUtil.GetRowLong(data, "code"));
		}
	}

	static SkillActive m_NormalAttack = null;

	/// <summary>
	/// The plain attack of entities whose attack skill has no parts: a damage skill with normal
	/// font and no conditions, so damage text and conditions can read it.
	/// </summary>
	public static SkillActive GetNormalAttack()
	{
		if (m_NormalAttack == null)
		{
			skillActiveInfo row = new skillActiveInfo();
			foreach (System.Reflection.FieldInfo field in typeof(skillActiveInfo).GetFields())
			{
				if (field.IsInitOnly || field.IsLiteral)
					continue;
				if (field.FieldType == typeof(string))
				{
					string strValue = field.Name == "effectType" ? "damage" : (field.Name == "atkType" || field.Name == "fontType") ? "normal" : "";
					field.SetValue(row, strValue);
				}
				else if (field.GetValue(row) == null && !field.FieldType.IsAbstract && field.FieldType.GetConstructor(System.Type.EmptyTypes) != null)
				{
					field.SetValue(row, System.Activator.CreateInstance(field.FieldType));
				}
			}
			m_NormalAttack = new SkillActive(row, new SkillInfo(0, null));
		}
		return m_NormalAttack;
	}
}
