using System.Collections.Generic;

/// <summary>
/// One skill button of an entity (or its normal attack): the skill, its state (ready, in use,
/// toggled on, cooling down) and the times the skill icons show.
/// </summary>
public class ActiveSkillSlot
{
	public enum SKILL_SLOT_STATE
	{
		STANDBY = 0,
		USE_TIME,
		TOGGLE,
		COOL_TIME,
	}

	public readonly long m_lCode;
	public readonly Entity ettCaster;
	public SKILL_SLOT_STATE eState = SKILL_SLOT_STATE.STANDBY;
	public bool m_toggleState;
	public bool m_useableInMez;
	public int nRemainCoolTime;
	public int nRemainUseTime;
	public int nTotalTime;

	SkillInfo m_SkillInfo;

	public ActiveSkillSlot(long lSkillCode, Entity ettCaster)
	{
		m_lCode = lSkillCode;
		this.ettCaster = ettCaster;
		m_SkillInfo = new SkillInfo(lSkillCode, ettCaster, this);
		m_useableInMez = m_SkillInfo.bUseableInMez;
	}

	public SkillInfo GetCurrentSkillData()
	{
		return m_SkillInfo;
	}

	public List<long> GetActiveConditionCode()
	{
		return m_SkillInfo.listActiveConditionCode;
	}

	public SkillInfo.ActiveTargetType GetActiveTargetType()
	{
		return m_SkillInfo.eActiveTargetType;
	}

	public SkillInfo.ActiveTargetRelation GetActiveTargetRelation()
	{
		return m_SkillInfo.eActiveTargetRelation;
	}

	/// <summary>Whether the caster meets the skill's conditions now.</summary>
	public bool GetSkillActivation()
	{
		List<long> listCondition = GetActiveConditionCode();
		for (int i = 0; i < listCondition.Count; i++)
		{
			if (!SkillCondition.CheckCondition(listCondition[i], ettCaster, ettCaster, ettCaster, null))
				return false;
		}
		return true;
	}

	public void SetState(SKILL_SLOT_STATE eNewState, int nTime)
	{
		eState = eNewState;
		switch (eNewState)
		{
			case SKILL_SLOT_STATE.COOL_TIME:
				nRemainCoolTime = nTime;
				nTotalTime = nTime;
				if (nTime <= 0)
					eState = SKILL_SLOT_STATE.STANDBY;
				break;
			case SKILL_SLOT_STATE.USE_TIME:
				nRemainUseTime = nTime;
				nTotalTime = nTime;
				break;
			case SKILL_SLOT_STATE.STANDBY:
				nRemainCoolTime = 0;
				nRemainUseTime = 0;
				break;
		}
	}

	public void ReduceSkillCoolTime(int nAmount)
	{
		if (eState != SKILL_SLOT_STATE.COOL_TIME)
			return;
		nRemainCoolTime -= nAmount;
		if (nRemainCoolTime <= 0)
			SetState(SKILL_SLOT_STATE.STANDBY, 0);
	}

	public bool IsReady()
	{
		return eState == SKILL_SLOT_STATE.STANDBY || eState == SKILL_SLOT_STATE.TOGGLE;
	}

	/// <summary>
	/// Runs the skill on the criterion (an entity, or a point for area skills) and starts its use
	/// or cool time. A toggle skill switches on, and off again on the next use.
	/// </summary>
	public bool UseSkill(GameWorldObject objCriterion)
	{
		if (eState == SKILL_SLOT_STATE.COOL_TIME || eState == SKILL_SLOT_STATE.USE_TIME)
			return false;
		// A passive (the talent slot) is never used by hand.
		if (m_SkillInfo.eActiveType == SkillInfo.ActiveType.passive || !m_SkillInfo.bValid)
			return false;

		if (m_SkillInfo.eActiveType == SkillInfo.ActiveType.toggle || m_SkillInfo.eActiveType == SkillInfo.ActiveType.toggleChanneling)
		{
			if (m_toggleState)
			{
				m_toggleState = false;
				SetState(SKILL_SLOT_STATE.COOL_TIME, m_SkillInfo.nCoolTime);
				return true;
			}
			m_toggleState = true;
			eState = SKILL_SLOT_STATE.TOGGLE;
			ExecuteOnCriterion(objCriterion);
			return true;
		}

		ExecuteOnCriterion(objCriterion);

		if (m_SkillInfo.nUseTime > 0)
			SetState(SKILL_SLOT_STATE.USE_TIME, m_SkillInfo.nUseTime);
		else
			SetState(SKILL_SLOT_STATE.COOL_TIME, m_SkillInfo.nCoolTime);
		return true;
	}

	/// <summary>Another skill's code runs at once on the target (effect triggerSkill).</summary>
	public void TriggerSkill(long lSkillCode, GameWorldObject objTarget)
	{
		SkillInfo info = new SkillInfo(lSkillCode, ettCaster, this);
		info.Execute(ettCaster, objTarget, objTarget);
	}

	void ExecuteOnCriterion(GameWorldObject objCriterion)
	{
		switch (m_SkillInfo.eActiveTargetType)
		{
			case SkillInfo.ActiveTargetType.point:
			case SkillInfo.ActiveTargetType.pointArea:
			case SkillInfo.ActiveTargetType.savePoint:
				{
					// Every entity of the skill's relation within the area around the point.
					GameWorldPosition posCenter = objCriterion != null ? objCriterion.Position : ettCaster.Position;
					List<Entity> listTarget = GameWorldObjectManager.GetEntitiesInArea(ettCaster, posCenter, m_SkillInfo.nAreaRange, m_SkillInfo.eActiveTargetRelation);
					if (listTarget.Count == 0)
					{
						m_SkillInfo.Execute(ettCaster, objCriterion, objCriterion);
					}
					for (int i = 0; i < listTarget.Count; i++)
					{
						m_SkillInfo.Execute(ettCaster, listTarget[i], objCriterion);
					}
				}
				break;
			case SkillInfo.ActiveTargetType.self:
				m_SkillInfo.Execute(ettCaster, objCriterion != null ? objCriterion : ettCaster, objCriterion);
				break;
			default:
				m_SkillInfo.Execute(ettCaster, objCriterion, objCriterion);
				break;
		}
	}

	/// <summary>Counts down the use and cool times.</summary>
	public void Update(int nDeltaMilliSec)
	{
		switch (eState)
		{
			case SKILL_SLOT_STATE.USE_TIME:
				nRemainUseTime -= nDeltaMilliSec;
				if (nRemainUseTime <= 0)
					SetState(SKILL_SLOT_STATE.COOL_TIME, m_SkillInfo.nCoolTime);
				break;
			case SKILL_SLOT_STATE.COOL_TIME:
				nRemainCoolTime -= nDeltaMilliSec;
				if (nRemainCoolTime <= 0)
					SetState(SKILL_SLOT_STATE.STANDBY, 0);
				break;
		}
	}
}
