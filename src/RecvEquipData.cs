using System.Collections.Generic;

/// <summary>
/// The account's equipment in three groups by slot kind: 1 weapon, 2 defence, 3 accessory (the
/// group numbers the callers pass).
/// </summary>
public class RecvEquipData
{
	public List<RecvEquipInfo> m_ListRecvEquipInfo_Weapon;
	public List<RecvEquipInfo> m_ListRecvEquipInfo_Defense;
	public List<RecvEquipInfo> m_ListRecvEquipInfo_Accessory;

	public RecvEquipData()
	{
		m_ListRecvEquipInfo_Weapon = new List<RecvEquipInfo>();
		m_ListRecvEquipInfo_Defense = new List<RecvEquipInfo>();
		m_ListRecvEquipInfo_Accessory = new List<RecvEquipInfo>();
	}

	/// <summary>
	/// The group list for 1 weapon, 2 defence, 3 or more accessory; null for any other number.
	/// </summary>
	private List<RecvEquipInfo> GetGroup(int group)
	{
		if (group == 1)
			return m_ListRecvEquipInfo_Weapon;
		if (group == 2)
			return m_ListRecvEquipInfo_Defense;
		if (group >= 3)
			return m_ListRecvEquipInfo_Accessory;
		return null;
	}

	/// <summary>
	/// Adds the pieces the account did not have (marked new when isNew) and updates the others.
	/// </summary>
	public void SetData(List<EquipInfo> equips, bool isNew)
	{
		if (equips == null)
			return;
		for (int i = 0; i < equips.Count; ++i)
		{
			RecvEquipInfo info = GetRecvEquipInfo(equips[i].q);
			if (info != null)
			{
				info.SetData(equips[i]);
			}
			else
			{
				info = new RecvEquipInfo(equips[i]);
				info.m_Is_New = isNew;
				List<RecvEquipInfo> list = GetGroup(info.GetData_Slot());
				if (list == null)
					list = m_ListRecvEquipInfo_Accessory;
				list.Add(info);
			}
		}
	}

	/// <summary>
	/// The new state of pieces the account already has (an upgrade).
	/// </summary>
	public void AddData(List<EquipInfo> equips)
	{
		SetData(equips, false);
	}

	public void SetRemoveEquipItem(List<int> removed)
	{
		if (removed == null)
			return;
		for (int i = 0; i < removed.Count; ++i)
		{
			m_ListRecvEquipInfo_Weapon.RemoveAll(x => x.m_nEquipID == removed[i]);
			m_ListRecvEquipInfo_Defense.RemoveAll(x => x.m_nEquipID == removed[i]);
			m_ListRecvEquipInfo_Accessory.RemoveAll(x => x.m_nEquipID == removed[i]);
		}
	}

	/// <summary>
	/// The piece with this id in the given group, or null.
	/// </summary>
	public RecvEquipInfo GetRecvEquipInfo_EquipID(int group, long equipID)
	{
		List<RecvEquipInfo> list = GetGroup(group);
		if (list == null)
			return null;
		for (int i = 0; i < list.Count; ++i)
		{
			if (list[i].m_nEquipID == equipID)
				return list[i];
		}
		return null;
	}

	/// <summary>
	/// The piece with this id in any group, or null.
	/// </summary>
	public RecvEquipInfo GetRecvEquipInfo(long equipID)
	{
		for (int group = 1; group <= 3; ++group)
		{
			RecvEquipInfo info = GetRecvEquipInfo_EquipID(group, equipID);
			if (info != null)
				return info;
		}
		return null;
	}

	public RecvEquipInfo GetRecvEquipInfo_Index(int group, int index)
	{
		List<RecvEquipInfo> list = GetGroup(group);
		if (list == null || index < 0 || index >= list.Count)
			return null;
		return list[index];
	}

	public int GetListRecvEquipInfoCount(int group)
	{
		List<RecvEquipInfo> list = GetGroup(group);
		return list != null ? list.Count : 0;
	}

	/// <summary>
	/// Every piece in one new list (weapons, then defence, then accessories).
	/// </summary>
	public List<RecvEquipInfo> GetRecvEquipInfo_Total()
	{
		List<RecvEquipInfo> list = new List<RecvEquipInfo>();
		list.AddRange(m_ListRecvEquipInfo_Weapon);
		list.AddRange(m_ListRecvEquipInfo_Defense);
		list.AddRange(m_ListRecvEquipInfo_Accessory);
		return list;
	}

	public void ClearNewMark()
	{
		List<RecvEquipInfo> list = GetRecvEquipInfo_Total();
		for (int i = 0; i < list.Count; ++i)
			list[i].m_Is_New = false;
	}

	/// <summary>
	/// Marks who wears what from a hero's four slots: pieces in the slots get the hero, pieces the
	/// hero wore before and no longer does get nobody.
	/// </summary>
	public void SetEquipHero(long heroCode, List<long> equipIDs)
	{
		List<RecvEquipInfo> list = GetRecvEquipInfo_Total();
		for (int i = 0; i < list.Count; ++i)
		{
			int slot = equipIDs.IndexOf(list[i].m_nEquipID) + 1;
			if (slot > 0 && list[i].m_nEquipID != 0)
				list[i].SetEquipHero(heroCode, slot);
			else if (list[i].m_nEquipHeroCode == heroCode)
				list[i].SetEquipHero(0, 0);
		}
	}

	/// <summary>
	/// A hero whose code changed (enchant) keeps wearing its pieces.
	/// </summary>
	public void SetChangeEquipHero(long oldCode, long newCode)
	{
		List<RecvEquipInfo> list = GetRecvEquipInfo_Total();
		for (int i = 0; i < list.Count; ++i)
		{
			if (list[i].m_nEquipHeroCode == oldCode)
				list[i].SetEquipHero(newCode, list[i].m_nEquipSlot);
		}
	}

	private void Sort(int group, int sortType, bool up, RecvHeroInfo hero)
	{
		List<RecvEquipInfo> list = GetGroup(group);
		if (list != null)
			list.Sort(new global::Sort.Sort_Equip(sortType, up, hero));
	}

	public void SetSort_Type(int group, bool up, RecvHeroInfo hero)
	{
		Sort(group, global::Sort.Type.AttackType, up, hero);
	}

	public void SetSort_Attack(int group, bool up, RecvHeroInfo hero)
	{
		Sort(group, global::Sort.Type.Attack, up, hero);
	}

	public void SetSort_Enchant(int group, bool up, RecvHeroInfo hero)
	{
		Sort(group, global::Sort.Type.Level, up, hero);
	}

	public void SetSort_Class(int group, bool up, RecvHeroInfo hero)
	{
		Sort(group, global::Sort.Type.Class, up, hero);
	}
}
