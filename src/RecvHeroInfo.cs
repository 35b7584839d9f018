using System.Collections.Generic;

/// <summary>
/// One hero with its table row. Each enchant level is its own row (code), so an enchant changes
/// the code. The four equipment slots hold equipment ids
/// of the account (RecvEquipData), or, for an enemy's hero, pieces made from their codes.
/// prtHeroCode (the first level's code) names the hero whatever its enchant.
/// </summary>
public class RecvHeroInfo
{
	public long m_nCode;
	public long m_TalentCode;
	public bool m_Is_Have;
	public bool m_Is_Use;

	public heroInfo m_TableData;

	private List<long> m_ListEquipID = new List<long>() { 0, 0, 0, 0 };
	private List<RecvEquipInfo> m_ListEnemyEquip = null;

	private List<skillInfo> m_ListActiveSkill = new List<skillInfo>();
	private List<skillInfo> m_ListPassiveSkill = new List<skillInfo>();

	public RecvHeroInfo(HeroInfo info)
	{
		m_Is_Have = true;
		SetData(info);
	}

	/// <summary>
	/// A hero by code alone (not owned when isHave is false), with empty slots.
	/// </summary>
	public RecvHeroInfo(long code, bool isHave)
	{
		m_nCode = code;
		m_Is_Have = isHave;
		LoadTable();
	}

	/// <summary>
	/// An opponent's hero: its equipment is made from the codes and levels it comes with.
	/// </summary>
	public RecvHeroInfo(EnemyHeroInfo info)
	{
		m_nCode = info.c;
		m_TalentCode = info.t;
		m_Is_Have = true;
		m_ListEnemyEquip = new List<RecvEquipInfo>();
		EnemyEquipInfo[] equips = { info.e1, info.e2, info.e3, info.e4 };
		for (int i = 0; i < equips.Length; ++i)
		{
			if (equips[i].c == 0)
			{
				m_ListEnemyEquip.Add(null);
				continue;
			}
			EquipInfo equip = new EquipInfo();
			equip.c = equips[i].c;
			equip.l = equips[i].a;
			m_ListEnemyEquip.Add(new RecvEquipInfo(equip));
		}
		LoadTable();
	}

	/// <summary>
	/// Takes the server's state of this hero (code, slots, talent).
	/// </summary>
	public void SetData(HeroInfo info)
	{
		m_nCode = info.c;
		m_TalentCode = info.t;
		m_ListEquipID[0] = info.e1;
		m_ListEquipID[1] = info.e2;
		m_ListEquipID[2] = info.e3;
		m_ListEquipID[3] = info.e4;
		LoadTable();
	}

	public List<long> GetListEquipID()
	{
		return m_ListEquipID;
	}

	private void LoadTable()
	{
		m_TableData = null;
		TableManager.Get().m_HeroInfoTable.GetData(m_nCode, out m_TableData);

		m_ListActiveSkill.Clear();
		m_ListPassiveSkill.Clear();
		if (m_TableData == null)
			return;

		for (int i = 0; i < m_TableData.activeSkill.Count; ++i)
		{
			skillInfo info = null;
			TableManager.Get().m_SkillInfoTable.GetData(m_TableData.activeSkill[i], out info);
			m_ListActiveSkill.Add(info);
		}
		for (int i = 0; i < m_TableData.passiveSkill.Count; ++i)
		{
			skillInfo info = null;
			TableManager.Get().m_SkillInfoTable.GetData(m_TableData.passiveSkill[i], out info);
			m_ListPassiveSkill.Add(info);
		}
	}

	#region skills
	public List<skillInfo> GetListActiveSkill()
	{
		return m_ListActiveSkill;
	}

	public skillInfo GetActiveSkill(int index)
	{
		return (index >= 0 && index < m_ListActiveSkill.Count) ? m_ListActiveSkill[index] : null;
	}

	/// <summary>
	/// The talents the hero can take (one of them is m_TalentCode).
	/// </summary>
	public List<skillInfo> GetListPassiveSkill()
	{
		return m_ListPassiveSkill;
	}

	public skillInfo GetPassiveSkill(int index)
	{
		return (index >= 0 && index < m_ListPassiveSkill.Count) ? m_ListPassiveSkill[index] : null;
	}

	/// <summary>
	/// Points the hero has in a talent: the server keeps one talent per hero (HeroInfo.t), so the
	/// talent taken has 1 and every other 0.
	/// </summary>
	public int GetTalentLevel(long talentCode)
	{
		return (m_TalentCode != 0 && m_TalentCode == talentCode) ? 1 : 0;
	}

	/// <summary>
	/// Skill ids the hero gives its whole deck.
	/// </summary>
	public List<long> GetDeckBuffSkill()
	{
		return m_TableData != null ? m_TableData.deckSkill : new List<long>();
	}
	#endregion

	#region table values
	public string GetData_FullName()
	{
		return LocalizationManager.Instance.GetTextValue(m_nCode, LanguageDefine.Type.Hero, LanguageDefine.StringType.name);
	}

	public long GetData_BaseCode()
	{
		return m_TableData != null ? m_TableData.baseHeroCode : m_nCode;
	}

	/// <summary>
	/// The code of the hero's first enchant level, the same whatever its enchant: equipment bound
	/// to a hero and the main menu's hero list name it.
	/// </summary>
	public long GetData_PrtCode()
	{
		return m_TableData != null ? m_TableData.prtHeroCode : m_nCode;
	}

	public int GetData_Enchant()
	{
		return m_TableData != null ? m_TableData.enhanced : 0;
	}

	public int GetData_Level()
	{
		return GetData_Enchant();
	}

	public string GetData_ModelCodeName()
	{
		modelInfo info = null;
		if (m_TableData != null && TableManager.Get().m_ModelInfoTable.GetData(m_TableData.modelCode, out info))
			return info.modelCodeName;
		return string.Empty;
	}

	public string GetData_Type() { return m_TableData != null ? m_TableData.type : string.Empty; }
	public string GetData_Race() { return m_TableData != null ? m_TableData.race : string.Empty; }
	public string GetData_AtkType() { return m_TableData != null ? m_TableData.atkType : string.Empty; }
	public string GetData_DefType() { return m_TableData != null ? m_TableData.defType : string.Empty; }

	public int GetData_HP() { return m_TableData != null ? m_TableData.hp : 0; }
	public int GetData_Attack() { return m_TableData != null ? m_TableData.atk : 0; }
	public int GetData_Defence() { return m_TableData != null ? m_TableData.def : 0; }
	public int GetData_AttackSpeed() { return m_TableData != null ? m_TableData.atkSpd : 0; }
	public int GetData_MoveSpeed() { return m_TableData != null ? m_TableData.moveSpd : 0; }
	public int GetData_CritialChance() { return m_TableData != null ? m_TableData.critChance : 0; }
	public int GetData_CritialMod() { return m_TableData != null ? m_TableData.critMod : 0; }
	public int GetData_DodgeChance() { return m_TableData != null ? m_TableData.dodgeChance : 0; }
	public int GetData_MultiAttackChance() { return m_TableData != null ? m_TableData.multiAtkChance : 0; }
	public int GetData_DeployTime() { return m_TableData != null ? m_TableData.deployTime : 0; }
	public int GetData_MinAttackRange() { return m_TableData != null ? m_TableData.minAtkRange : 0; }
	public int GetData_MaxAttackRange() { return m_TableData != null ? m_TableData.maxAtkRange : 0; }

	/// <summary>
	/// The hero token item of this hero.
	/// </summary>
	public long GetData_TokenCode() { return m_TableData != null ? m_TableData.tokenCode : 0; }

	/// <summary>
	/// Tokens the next enchant takes.
	/// </summary>
	public int GetData_TokenAmount() { return m_TableData != null ? m_TableData.tokenAmount : 0; }

	/// <summary>
	/// Tokens that make the hero when it is not owned.
	/// </summary>
	public int GetData_MakeTokenAmount() { return m_TableData != null ? m_TableData.makeTokenAmount : 0; }

	/// <summary>
	/// Weapon types the hero can wear.
	/// </summary>
	public List<string> GetData_EnableWeapon()
	{
		return m_TableData != null ? m_TableData.enableWeapon : new List<string>();
	}

	/// <summary>
	/// Armour types the hero can wear.
	/// </summary>
	public List<string> GetData_EnableArmor()
	{
		return m_TableData != null ? m_TableData.enableArmor : new List<string>();
	}

	public string GetData_EnableWeapon_String()
	{
		List<string> list = GetData_EnableWeapon();
		return list.Count > 0 ? list[0] : string.Empty;
	}

	public string GetData_EnableArmor_String()
	{
		List<string> list = GetData_EnableArmor();
		return list.Count > 0 ? list[0] : string.Empty;
	}
	#endregion

	#region equipment
	/// <summary>
	/// Equipment id in slot 1 to 4 (0 when empty).
	/// </summary>
	public long GetItemEquipCode(int slot)
	{
		if (slot < 1 || slot > m_ListEquipID.Count)
			return 0;
		return m_ListEquipID[slot - 1];
	}

	public bool GetEquipCheck(long equipID)
	{
		return equipID != 0 && m_ListEquipID.Contains(equipID);
	}

	/// <summary>
	/// The four slots in order; an empty slot is null.
	/// </summary>
	public List<RecvEquipInfo> GetListEquip()
	{
		if (m_ListEnemyEquip != null)
			return m_ListEnemyEquip;

		List<RecvEquipInfo> list = new List<RecvEquipInfo>();
		for (int i = 0; i < m_ListEquipID.Count; ++i)
		{
			RecvEquipInfo info = null;
			if (m_ListEquipID[i] != 0)
				info = DataManager.Instance.m_RecvEquipData.GetRecvEquipInfo(m_ListEquipID[i]);
			list.Add(info);
		}
		return list;
	}

	public RecvEquipInfo GetEquip(int index)
	{
		List<RecvEquipInfo> list = GetListEquip();
		return (index >= 0 && index < list.Count) ? list[index] : null;
	}

	private int EquipTotal(System.Func<RecvEquipInfo, int> value)
	{
		int total = 0;
		List<RecvEquipInfo> list = GetListEquip();
		for (int i = 0; i < list.Count; ++i)
		{
			if (list[i] != null)
				total += value(list[i]);
		}
		return total;
	}

	public int GetEquipTotal_HP() { return EquipTotal(x => x.GetData_HP()); }
	/// <summary>
	/// HP / attack points the equipment's percentages (1000 = 1%) add to the hero's own value.
	/// </summary>
	public int GetEquipTotal_HPPercent() { return GameWorldUtil.GetMultipleRatio(GetData_HP(), EquipTotal(x => x.GetData_HPPercent())); }
	public int GetEquipTotal_Attack() { return EquipTotal(x => x.GetData_Attack()); }
	public int GetEquipTotal_AttackPercent() { return GameWorldUtil.GetMultipleRatio(GetData_Attack(), EquipTotal(x => x.GetData_AttackPercent())); }
	public int GetEquipTotal_Defence() { return EquipTotal(x => x.GetData_Defense()); }
	public int GetEquipTotal_AtkSpeed() { return EquipTotal(x => x.GetData_AttackSpeed()); }
	public int GetEquipTotal_MoveSpeed() { return EquipTotal(x => x.GetData_MoveSpeed()); }
	public int GetEquipTotal_CriChance() { return EquipTotal(x => x.GetData_CriticalChance()); }
	public int GetEquipTotal_CriMod() { return EquipTotal(x => x.GetData_CriticalMod(0)); }

	/// <summary>
	/// Equipment carries no dodge, multi-attack or deploy-time stat, so these totals are 0.
	/// </summary>
	public int GetEquipTotal_DodgeChance() { return 0; }
	public int GetEquipTotal_MultiAtkChance() { return 0; }
	public int GetEquipTotal_DeployTime() { return 0; }
	#endregion
}
