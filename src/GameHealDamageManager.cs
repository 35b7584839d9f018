using System.Collections.Generic;

/// <summary>
/// Damage and heal of one frame are queued here and applied together after every object has
/// updated (step DAMAGE_PROCESS), so the order of updates within a frame does not change results.
/// </summary>
public class GameHealDamageManager
{
	public enum Type
	{
		DAMAGE = 0,
		HEAL,
		DO_NOT_CALCULATE,		// applied as given: no attack mod, defence or critical roll
	}

	/// <summary>Default critical damage, as a ratio (150%).</summary>
	public const int DEFAULT_CRITICAL_MOD = 150000;

	public class GameHealDamageData
	{
		public readonly Type eType;
		public int m_nTargetID;
		public int m_nSrcObjID;
		public SkillActive m_AttackSkillInfo;
		public bool m_bNormalAttack;
		public bool m_bCriticalDamage;
		public readonly bool bUseCritical;
		public readonly bool bUseDefence;
		public readonly long lAtkMod;

		int m_nResultAmount;
		int m_nResultViewAmount;
		bool m_bCalculated;

		public GameHealDamageData(Type eType, int nAmount, int nTargetID, int nSrcObjID, SkillActive attackSkill,
			bool bNormalAttack, bool bUseCritical, bool bUseDefence, long lAtkMod = 0)
		{
			this.eType = eType;
			m_nTargetID = nTargetID;
			m_nSrcObjID = nSrcObjID;
			m_AttackSkillInfo = attackSkill;
			m_bNormalAttack = bNormalAttack;
			this.bUseCritical = bUseCritical;
			this.bUseDefence = bUseDefence;
			this.lAtkMod = lAtkMod;
			m_nResultAmount = nAmount;
			m_nResultViewAmount = nAmount;
			m_bCalculated = (eType == Type.DO_NOT_CALCULATE);
		}

		public int GetResultAmount() { return m_nResultAmount; }
		public int GetResultViewAmount() { return m_nResultViewAmount; }
		public bool GetCriticalDamage() { return m_bCriticalDamage; }

		public void SetResultAmount(int nAmount) { m_nResultAmount = nAmount; }
		public void SetResultAmountView(int nAmount) { m_nResultViewAmount = nAmount; }
		public void SetCriticalDamage(bool bCritical) { m_bCriticalDamage = bCritical; }

		/// <summary>
		/// Critical roll (seeded random), then the target's defence for damage; done once.
		/// </summary>
		public void Calculate(Entity ettSrc, Entity ettTarget)
		{
			if (m_bCalculated)
				return;
			m_bCalculated = true;

			long lAmount = m_nResultAmount;
			if (bUseCritical && ettSrc != null)
			{
				long lChance = ettSrc.GetParameterDataWithBuff(EntityParameter.NAME.CriticalChance);
				if (lChance > 0 && GameWorldUtil.Get().GetRandom(GameWorldUtil.RATIO_BASE) < lChance)
				{
					long lMod = ettSrc.GetParameterDataWithBuff(EntityParameter.NAME.CriticalMod);
					if (lMod <= 0)
						lMod = DEFAULT_CRITICAL_MOD;
					lAmount = GameWorldUtil.GetMultipleRatio(lAmount, lMod);
					m_bCriticalDamage = true;
				}
			}

			if (eType == Type.DAMAGE && bUseDefence && ettTarget != null)
			{
				// Each point of defence takes away 1% of the remaining damage share: 100 / (100 + def).
				long lDef = ettTarget.GetParameterDataWithBuff(EntityParameter.NAME.Defence);
				if (lDef > 0)
					lAmount = lAmount * 100 / (100 + lDef);
			}

			if (lAmount < 0)
				lAmount = 0;
			if (eType == Type.DAMAGE && lAmount == 0 && m_nResultAmount > 0)
				lAmount = 1;

			m_nResultAmount = (int)lAmount;
			m_nResultViewAmount = (int)lAmount;
		}
	}

	List<GameHealDamageData> m_listDamage = new List<GameHealDamageData>();
	List<GameHealDamageData> m_listHeal = new List<GameHealDamageData>();

	public void AddGameDamage(GameHealDamageData data)
	{
		if (data != null)
			m_listDamage.Add(data);
	}

	public void AddGameHeal(GameHealDamageData data)
	{
		if (data != null)
			m_listHeal.Add(data);
	}

	/// <summary>Heals first, then damage, each in the order queued.</summary>
	public void Process(int nDeltaMilliSec)
	{
		GameHealDamageData[] heals = m_listHeal.ToArray();
		m_listHeal.Clear();
		for (int i = 0; i < heals.Length; i++)
		{
			Entity ettTarget = GameWorld.Get().GetGameWorldObjectByID(heals[i].m_nTargetID) as Entity;
			if (ettTarget == null)
				continue;
			Entity ettSrc = GameWorld.Get().GetGameWorldObjectByID(heals[i].m_nSrcObjID) as Entity;
			heals[i].Calculate(ettSrc, ettTarget);
			ettTarget.ApplyHeal(heals[i]);
		}

		GameHealDamageData[] damages = m_listDamage.ToArray();
		m_listDamage.Clear();
		for (int i = 0; i < damages.Length; i++)
		{
			Entity ettTarget = GameWorld.Get().GetGameWorldObjectByID(damages[i].m_nTargetID) as Entity;
			if (ettTarget == null)
				continue;
			Entity ettSrc = GameWorld.Get().GetGameWorldObjectByID(damages[i].m_nSrcObjID) as Entity;
			damages[i].Calculate(ettSrc, ettTarget);
			ettTarget.ApplyDamage(damages[i], ettSrc);
		}
	}
}
