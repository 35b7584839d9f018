using System.Collections.Generic;

/// <summary>
/// The continuous skills (buffs and debuffs) an object holds; each is updated once per frame until
/// its duration ends.
/// </summary>
public class ContinuousSkillComponent
{
	readonly GameWorldObject m_objOwner;
	List<SkillContinuous> m_listContSkill = new List<SkillContinuous>();

	public ContinuousSkillComponent(GameWorldObject objOwner)
	{
		m_objOwner = objOwner;
	}

	public List<SkillContinuous> listContSkill
	{
		get { return m_listContSkill; }
	}

	public void AddContinuousSkill(SkillContinuous skillCont)
	{
		if (skillCont != null && !m_listContSkill.Contains(skillCont))
			m_listContSkill.Add(skillCont);
	}

	public void RemoveContinuousSkill(SkillContinuous skillCont)
	{
		m_listContSkill.Remove(skillCont);
	}

	/// <summary>Ends every continuous skill with the code.</summary>
	public void RemoveContinuousSkill(long lCode)
	{
		SkillContinuous[] arr = m_listContSkill.ToArray();
		for (int i = 0; i < arr.Length; i++)
		{
			if (arr[i].lCode == lCode)
				arr[i].DestroySkill();
		}
	}

	public SkillContinuous FindContinuousSkill(long lCode)
	{
		for (int i = 0; i < m_listContSkill.Count; i++)
		{
			if (m_listContSkill[i].lCode == lCode)
				return m_listContSkill[i];
		}
		return null;
	}

	public SkillContinuous GetSkillContinuousByCode(SkillContinuous.GROUP_TYPE eGroupType, long lCode)
	{
		for (int i = 0; i < m_listContSkill.Count; i++)
		{
			if (m_listContSkill[i].eGroupType == eGroupType && m_listContSkill[i].lCode == lCode)
				return m_listContSkill[i];
		}
		return null;
	}

	/// <summary>Debuffs held: continuous skills whose row says benefitType "debuff".</summary>
	public int CheckDebuffCnt()
	{
		int nCount = 0;
		for (int i = 0; i < m_listContSkill.Count; i++)
		{
			if (IsDebuff(m_listContSkill[i]))
				nCount++;
		}
		return nCount;
	}

	static bool IsDebuff(SkillContinuous skillCont)
	{
		return GameWorldUtil.GetRowString(skillCont.SkillData, "benefitType") == "debuff";
	}

	/// <summary>Ends up to nAmount dispellable continuous skills, oldest first.</summary>
	public void DispellContSkills(int nAmount)
	{
		SkillContinuous[] arr = m_listContSkill.ToArray();
		for (int i = 0; i < arr.Length && nAmount > 0; i++)
		{
			if (arr[i].bIsDispel)
			{
				arr[i].DestroySkill();
				nAmount--;
			}
		}
	}

	/// <summary>Ends every continuous skill that keeps the holder from moving.</summary>
	public void DispellMezMove()
	{
		SkillContinuous[] arr = m_listContSkill.ToArray();
		for (int i = 0; i < arr.Length; i++)
		{
			if (arr[i].FindPassiveMezMove())
				arr[i].DestroySkill();
		}
	}

	/// <summary>Ends up to nAmount dispellable continuous skills that carry a passive of the type.</summary>
	public void Dispellbuff(int nAmount, SkillPassive.PassiveType eType)
	{
		SkillContinuous[] arr = m_listContSkill.ToArray();
		for (int i = 0; i < arr.Length && nAmount > 0; i++)
		{
			if (arr[i].bIsDispel && arr[i].FindPassivebuffType(eType))
			{
				arr[i].DestroySkill();
				nAmount--;
			}
		}
	}

	/// <summary>Lengthens the continuous skill with the code by nAmount ms.</summary>
	public void IncreaseDuration(long lCode, int nAmount)
	{
		SkillContinuous skillCont = FindContinuousSkill(lCode);
		if (skillCont != null)
			skillCont.nSkillProcessTime -= nAmount;
	}

	/// <summary>Spends nAmount stacks of the continuous skill with the code; it ends at none.</summary>
	public void stackSpend(int nAmount, long lCode)
	{
		SkillContinuous skillCont = FindContinuousSkill(lCode);
		if (skillCont != null && skillCont.StackSpend(nAmount))
			skillCont.DestroySkill();
	}

	/// <summary>The shield left on the holder (barrier passives).</summary>
	public int GetBarrier()
	{
		int nBarrier = 0;
		for (int i = 0; i < m_listContSkill.Count; i++)
		{
			SkillPassive passive = m_listContSkill[i].FindPassiveType(SkillPassive.PassiveType.barrier);
			if (passive != null)
				nBarrier += passive.m_barrier;
		}
		return nBarrier;
	}

	/// <summary>Takes damage out of the barriers first; returns what is left for HP.</summary>
	public int AbsorbDamage(int nDamage)
	{
		for (int i = 0; i < m_listContSkill.Count && nDamage > 0; i++)
		{
			SkillPassive passive = m_listContSkill[i].FindPassiveType(SkillPassive.PassiveType.barrier);
			if (passive != null && passive.m_barrier > 0)
			{
				int nTake = System.Math.Min(passive.m_barrier, nDamage);
				passive.m_barrier -= nTake;
				nDamage -= nTake;
			}
		}
		return nDamage;
	}

	public void Update(int nDeltaMilliSec)
	{
		SkillContinuous[] arr = m_listContSkill.ToArray();
		for (int i = 0; i < arr.Length; i++)
		{
			arr[i].Update(nDeltaMilliSec, true);
		}
	}

	/// <summary>Ends every continuous skill (the holder died).</summary>
	public void Clear()
	{
		SkillContinuous[] arr = m_listContSkill.ToArray();
		for (int i = 0; i < arr.Length; i++)
		{
			arr[i].DestroySkill();
		}
		m_listContSkill.Clear();
	}
}
