using System.Collections.Generic;

/// <summary>
/// One entry of a continuous skill's contOnEvent list: a skill code run while the continuous skill
/// lasts. A passive code is applied to the holder every frame; an active or continuous code runs when
/// the continuous skill starts and again every tick (row field tick, ms) if it has one. An entry may
/// be a plain code or a row with the fields code/skillCode and tick.
/// </summary>
public class SkillOnEvent
{
	readonly GameWorldObject m_objCaster;
	readonly GameWorldObject m_objTarget;
	readonly GameWorldObject m_objSelf;
	readonly int m_nID;
	readonly SkillInfo m_SkillInfo;
	readonly SkillContinuous m_Parent;

	readonly int m_nTick;
	int m_nTickTime;
	bool m_bDestroyed;

	List<SkillExecutable> m_listPassive = new List<SkillExecutable>();
	List<SkillExecutable> m_listAction = new List<SkillExecutable>();

	public SkillOnEvent(object onEvent, GameWorldObject objCaster, GameWorldObject objTarget, GameWorldObject objSelf, int nID, SkillInfo skillInfo, SkillContinuous parent)
	{
		m_objCaster = objCaster;
		m_objTarget = objTarget;
		m_objSelf = objSelf;
		m_nID = nID;
		m_SkillInfo = skillInfo;
		m_Parent = parent;

		long lCode;
		if (onEvent is long || onEvent is int || onEvent is short)
		{
			lCode = System.Convert.ToInt64(onEvent);
			m_nTick = 0;
		}
		else
		{
			lCode = GameWorldUtil.GetRowLong(onEvent, "code", GameWorldUtil.GetRowLong(onEvent, "skillCode"));
			m_nTick = (int)GameWorldUtil.GetRowLong(onEvent, "tick");
		}

		TableManager table = TableManager.Get();
		skillPassiveInfo rowPassive;
		skillActiveInfo rowActive;
		skillContInfo rowCont;
		if (table.m_SkillPassiveInfoTable.GetData(lCode, out rowPassive))
		{
			m_listPassive.Add(new SkillPassive(rowPassive, skillInfo));
		}
		else if (table.m_SkillActiveInfoTable.GetData(lCode, out rowActive))
		{
			m_listAction.Add(new SkillActive(rowActive, skillInfo));
		}
		else if (table.m_SkillContInfoTable.GetData(lCode, out rowCont))
		{
			m_listAction.Add(new SkillContinuous(rowCont, objCaster, objSelf, nID, skillInfo));
		}
	}

	public List<SkillExecutable> FindPassive()
	{
		return m_listPassive;
	}

	void ApplyPassive()
	{
		for (int i = 0; i < m_listPassive.Count; i++)
		{
			m_listPassive[i].Execute(m_objCaster, m_objSelf, m_objSelf, m_Parent.nStackCnt, null, m_Parent);
		}
	}

	void RunAction()
	{
		object[] listParam = new object[] { m_SkillInfo, null, null };
		for (int i = 0; i < m_listAction.Count; i++)
		{
			// Actions go through the parent, so an active part is queued and run after the
			// continuous-skill step of the frame.
			m_listAction[i].Execute(m_objCaster, m_objSelf, m_objSelf, m_Parent.nStackCnt, listParam, m_Parent);
		}
	}

	public void OnContinuousSkillEnter()
	{
		ApplyPassive();
		RunAction();
	}

	public void Update(int nDeltaMilliSec)
	{
		if (m_bDestroyed)
			return;

		ApplyPassive();

		if (m_nTick > 0)
		{
			m_nTickTime += nDeltaMilliSec;
			while (m_nTickTime >= m_nTick)
			{
				m_nTickTime -= m_nTick;
				RunAction();
			}
		}
	}

	public void OnDurationOver()
	{
	}

	public void OnContinuousSkillDone()
	{
	}

	public void Destroy()
	{
		m_bDestroyed = true;
		m_listPassive.Clear();
		m_listAction.Clear();
	}
}
