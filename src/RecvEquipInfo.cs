using System.Collections.Generic;

/// <summary>
/// One piece of equipment the account owns, with its table row. Stats grow with the level:
/// GetData_X is the table (original) value plus GameWorldUtil.GetEquipItemLevelStatus for the level.
/// m_nEquipHeroCode and m_nEquipSlot tell which hero wears it in which slot (0 = nobody); RecvHeroData
/// sets them from the heroes' slots.
/// </summary>
public class RecvEquipInfo
{
	public long m_nEquipID;
	public int m_nCode;
	public int m_nLevel;
	public int m_nExp;
	public long m_nBindHeroCode;
	public int m_Max_Level;
	public bool m_Is_New;

	public long m_nEquipHeroCode;
	public int m_nEquipSlot;

	public equipInfo m_TableData;

	public RecvEquipInfo(EquipInfo info)
	{
		m_nEquipID = info.q;
		m_nCode = info.c;
		m_nLevel = info.l;
		m_nExp = info.x;
		m_nBindHeroCode = info.b;
		LoadTable();
	}

	/// <summary>
	/// A copy (a snapshot before an upgrade); a null source gives an empty piece without a row.
	/// </summary>
	public RecvEquipInfo(RecvEquipInfo info)
	{
		if (info != null)
		{
			m_nEquipID = info.m_nEquipID;
			m_nCode = info.m_nCode;
			m_nLevel = info.m_nLevel;
			m_nExp = info.m_nExp;
			m_nBindHeroCode = info.m_nBindHeroCode;
			m_Is_New = info.m_Is_New;
			m_nEquipHeroCode = info.m_nEquipHeroCode;
			m_nEquipSlot = info.m_nEquipSlot;
		}
		LoadTable();
	}

	private void LoadTable()
	{
		m_TableData = null;
		TableManager.Get().m_EquipInfoTable.GetData(m_nCode, out m_TableData);
		m_Max_Level = m_TableData != null ? m_TableData.maxLevel : 0;
	}

	/// <summary>
	/// Takes the server's newer state of the same piece; who wears it stays as it was.
	/// </summary>
	public void SetData(EquipInfo info)
	{
		m_nCode = info.c;
		m_nLevel = info.l;
		m_nExp = info.x;
		m_nBindHeroCode = info.b;
		LoadTable();
	}

	public void SetEquipHero(long heroCode, int slot)
	{
		m_nEquipHeroCode = heroCode;
		m_nEquipSlot = slot;
	}

	public string GetData_Name()
	{
		return LocalizationManager.Instance.GetTextValue(m_nCode, LanguageDefine.Type.Item, LanguageDefine.StringType.name);
	}

	public string GetData_Desc()
	{
		return LocalizationManager.Instance.GetTextValue(m_nCode, LanguageDefine.Type.Item, LanguageDefine.StringType.desc);
	}

	public string GetData_Icon()
	{
		return m_TableData != null ? m_TableData.icon : string.Empty;
	}

	public int GetData_Grade()
	{
		return m_TableData != null ? m_TableData.grade : 0;
	}

	/// <summary>
	/// Item type name ("Sword", "Plate" ...), the same names a hero's enable lists hold.
	/// </summary>
	public string GetData_EquipType()
	{
		return m_TableData != null ? m_TableData.type : string.Empty;
	}

	/// <summary>
	/// 1 weapon, 2 defence, 3 accessory.
	/// </summary>
	public int GetData_Slot()
	{
		return m_TableData != null ? m_TableData.slot : 0;
	}

	public bool GetData_Weapon()
	{
		return GetData_Slot() == 1;
	}

	public bool GetData_Armor()
	{
		return GetData_Slot() == 2;
	}

	public bool GetData_Accessory()
	{
		return GetData_Slot() >= 3;
	}

	/// <summary>
	/// Whether a hero allowed these item types can wear this piece.
	/// </summary>
	public bool GeData_UseHero(List<string> enableTypes)
	{
		if (enableTypes == null)
			return false;
		return enableTypes.Contains(GetData_EquipType());
	}

	public int GetData_MaxEnchant()
	{
		return m_TableData != null ? m_TableData.maxEnchant : 0;
	}

	/// <summary>
	/// Experience this piece gives when used as a material.
	/// </summary>
	public int GetData_MaterialExp()
	{
		return m_TableData != null ? m_TableData.materialExp : 0;
	}

	/// <summary>
	/// Total experience needed to leave the given level (0 for level 0 or a level without a row).
	/// </summary>
	public long GetData_MaxExp(int level)
	{
		if (level <= 0)
			return 0;
		equipExpInfo info = null;
		if (TableManager.Get().m_EquipExpInfoTable.GetData(level, out info) && info != null)
			return info.exp;
		return 0;
	}

	/// <summary>
	/// 1 when the piece binds to the first hero who wears it.
	/// </summary>
	public int GetData_BindPickUP()
	{
		return m_TableData != null ? m_TableData.bindPickUp : 0;
	}

	/// <summary>
	/// The hero the table binds this piece to (0 for any hero).
	/// </summary>
	public long GetData_BindHero_Code()
	{
		return m_TableData != null ? m_TableData.bindHeroCode : 0;
	}

	public string GetData_BindHero_Name()
	{
		return LocalizationManager.Instance.GetTextValue(GetData_BindHero_Code(), LanguageDefine.Type.Hero, LanguageDefine.StringType.name);
	}

	/// <summary>
	/// Name of the hero this piece became bound to when worn.
	/// </summary>
	public string GetData_BindHeroCode_Name()
	{
		return LocalizationManager.Instance.GetTextValue(m_nBindHeroCode, LanguageDefine.Type.Hero, LanguageDefine.StringType.name);
	}

	public int GetData_OriginalAttack() { return m_TableData != null ? m_TableData.atk : 0; }
	public int GetData_OriginalAttackPercent() { return m_TableData != null ? m_TableData.atkPer : 0; }
	public int GetData_OriginalAttackSpeed() { return m_TableData != null ? m_TableData.atkSpd : 0; }
	public int GetData_OriginalCriticalChance() { return m_TableData != null ? m_TableData.critChance : 0; }
	public int GetData_OriginalCriticalMod() { return m_TableData != null ? m_TableData.critMod : 0; }
	public int GetData_OriginalDefense() { return m_TableData != null ? m_TableData.def : 0; }
	public int GetData_OriginalHP() { return m_TableData != null ? m_TableData.hp : 0; }
	public int GetData_OriginalHPPercent() { return m_TableData != null ? m_TableData.hpPer : 0; }
	public int GetData_OriginalMoveSpeed() { return m_TableData != null ? m_TableData.moveSpd : 0; }

	private int AtLevel(int original)
	{
		return original + GameWorldUtil.GetEquipItemLevelStatus(original, m_nLevel);
	}

	public int GetData_Attack() { return AtLevel(GetData_OriginalAttack()); }
	public int GetData_AttackPercent() { return AtLevel(GetData_OriginalAttackPercent()); }
	public int GetData_AttackSpeed() { return AtLevel(GetData_OriginalAttackSpeed()); }
	public int GetData_CriticalChance() { return AtLevel(GetData_OriginalCriticalChance()); }
	public int GetData_Defense() { return AtLevel(GetData_OriginalDefense()); }
	public int GetData_HP() { return AtLevel(GetData_OriginalHP()); }
	public int GetData_HPPercent() { return AtLevel(GetData_OriginalHPPercent()); }
	public int GetData_MoveSpeed() { return AtLevel(GetData_OriginalMoveSpeed()); }

	/// <summary>
	/// Critical damage at this level plus addLevel levels.
	/// </summary>
	public int GetData_CriticalMod(int addLevel)
	{
		int original = GetData_OriginalCriticalMod();
		return original + GameWorldUtil.GetEquipItemLevelStatus(original, m_nLevel + addLevel);
	}
}
