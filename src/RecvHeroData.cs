using System.Collections.Generic;

/// <summary>
/// The heroes of the account, and the heroes not owned yet (m_Is_Have false). Setting a hero also tells
/// RecvEquipData who wears which piece.
/// </summary>
public class RecvHeroData
{
	public List<RecvHeroInfo> m_ListRecvHeroInfo;

	public RecvHeroData()
	{
		m_ListRecvHeroInfo = new List<RecvHeroInfo>();
	}

	/// <summary>
	/// Replaces every hero.
	/// </summary>
	public void SetData(List<HeroInfo> heroes)
	{
		m_ListRecvHeroInfo.Clear();
		List<RecvEquipInfo> equips = DataManager.Instance.m_RecvEquipData.GetRecvEquipInfo_Total();
		for (int i = 0; i < equips.Count; ++i)
			equips[i].SetEquipHero(0, 0);
		if (heroes == null)
			return;
		for (int i = 0; i < heroes.Count; ++i)
			SetData(heroes[i]);
		// The heroes not owned are listed too (m_Is_Have false), one a line at its first enchant:
		// the lists show them after the owned ones, and UITooltip_HeroInfo makes them from tokens.
		foreach (heroInfo row in TableManager.Get().m_HeroInfoTable.dataMap.Values)
		{
			if (row.enhanced <= 1 && GetRecvHeroInfo_PrtCode(row.prtHeroCode) == null)
				m_ListRecvHeroInfo.Add(new RecvHeroInfo(row.code, false));
		}
	}

	/// <summary>
	/// Adds the hero or takes its new state; a hero of code 0 (a reply without one) is ignored.
	/// Returns the stored hero.
	/// </summary>
	public RecvHeroInfo SetData(HeroInfo hero)
	{
		if (hero.c == 0)
			return null;

		RecvHeroInfo info = GetRecvHeroInfo(hero.c);
		if (info != null)
		{
			info.SetData(hero);
			info.m_Is_Have = true;
		}
		else
		{
			info = new RecvHeroInfo(hero);
			m_ListRecvHeroInfo.Add(info);
		}
		DataManager.Instance.m_RecvEquipData.SetEquipHero(info.m_nCode, info.GetListEquipID());
		return info;
	}

	/// <summary>
	/// An enchanted hero comes back under its new code: the stored hero of the same first-level code
	/// takes it, and so does the equipment it wears. Returns the stored hero.
	/// </summary>
	public RecvHeroInfo RefreshData(HeroInfo hero)
	{
		RecvHeroInfo newInfo = new RecvHeroInfo(hero);
		for (int i = 0; i < m_ListRecvHeroInfo.Count; ++i)
		{
			RecvHeroInfo info = m_ListRecvHeroInfo[i];
			if (info.m_nCode == hero.c || info.GetData_PrtCode() == newInfo.GetData_PrtCode())
			{
				long oldCode = info.m_nCode;
				info.SetData(hero);
				DataManager.Instance.m_RecvEquipData.SetChangeEquipHero(oldCode, info.m_nCode);
				DataManager.Instance.m_RecvEquipData.SetEquipHero(info.m_nCode, info.GetListEquipID());
				return info;
			}
		}
		return SetData(hero);
	}

	public RecvHeroInfo GetRecvHeroInfo(long code)
	{
		for (int i = 0; i < m_ListRecvHeroInfo.Count; ++i)
		{
			if (m_ListRecvHeroInfo[i].m_nCode == code)
				return m_ListRecvHeroInfo[i];
		}
		return null;
	}

	/// <summary>
	/// The owned hero known by this base code, whatever its enchant; null when not owned.
	/// </summary>
	public RecvHeroInfo GetRecvHeroInfo_PrtCode(long prtCode)
	{
		for (int i = 0; i < m_ListRecvHeroInfo.Count; ++i)
		{
			if (m_ListRecvHeroInfo[i].m_Is_Have && m_ListRecvHeroInfo[i].GetData_PrtCode() == prtCode)
				return m_ListRecvHeroInfo[i];
		}
		return null;
	}

	public RecvHeroInfo GetListRecvHeroInfo(int index)
	{
		if (index >= 0 && index < m_ListRecvHeroInfo.Count)
			return m_ListRecvHeroInfo[index];
		return null;
	}

	public int GetListRecvHeroInfoCount()
	{
		return m_ListRecvHeroInfo.Count;
	}

	/// <summary>
	/// The hero before this one in list order, wrapping to the last; null when the list is empty.
	/// </summary>
	public RecvHeroInfo GetListRecvHeroInfo_Prev(long code)
	{
		if (m_ListRecvHeroInfo.Count == 0)
			return null;
		int index = m_ListRecvHeroInfo.FindIndex(x => x.m_nCode == code);
		index = (index <= 0) ? m_ListRecvHeroInfo.Count - 1 : index - 1;
		return m_ListRecvHeroInfo[index];
	}

	/// <summary>
	/// The hero after this one in list order, wrapping to the first; null when the list is empty.
	/// </summary>
	public RecvHeroInfo GetListRecvHeroInfo_Next(long code)
	{
		if (m_ListRecvHeroInfo.Count == 0)
			return null;
		int index = m_ListRecvHeroInfo.FindIndex(x => x.m_nCode == code);
		index = (index < 0 || index + 1 >= m_ListRecvHeroInfo.Count) ? 0 : index + 1;
		return m_ListRecvHeroInfo[index];
	}

	/// <summary>
	/// Marks the heroes in the deck the user plays with.
	/// </summary>
	public void CheckIsUse()
	{
		RecvDeckInfo deck = DataManager.Instance.m_RecvDeckData.GetRecvDeckInfo(DataManager.Instance.m_RecvUserData.m_nUsedDeck);
		for (int i = 0; i < m_ListRecvHeroInfo.Count; ++i)
			m_ListRecvHeroInfo[i].m_Is_Use = deck != null && deck.m_ListHeroTableID.Contains(m_ListRecvHeroInfo[i].m_nCode);
	}

	public void SetSort_Enchant(bool up, bool manager)
	{
		m_ListRecvHeroInfo.Sort(new Sort.Sort_Hero(Sort.Type.Enchant, up, manager));
	}

	public void SetSort_Type(bool up, bool manager)
	{
		m_ListRecvHeroInfo.Sort(new Sort.Sort_Hero(Sort.Type.AttackType, up, manager));
	}

	public void SetSort_Race(bool up, bool manager)
	{
		m_ListRecvHeroInfo.Sort(new Sort.Sort_Hero(Sort.Type.Race, up, manager));
	}

	/// <summary>
	/// Tutorial steps 0 and 1 play with the selectable heroes (the heroes of the tutorial deck);
	/// other steps change nothing.
	/// </summary>
	public void SetTutorialData(int step)
	{
		if (step != 0 && step != 1)
			return;

		m_ListRecvHeroInfo.Clear();
		for (int i = 0; i < CommonDefine.UI.SelectCharterCode.Length; ++i)
			m_ListRecvHeroInfo.Add(new RecvHeroInfo(CommonDefine.UI.SelectCharterCode[i], true));
	}
}
