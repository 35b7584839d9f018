using System.Collections.Generic;

/// <summary>
/// One deck as the client edits it: id, name, hero codes by slot (0 = empty) and unit slots. On
/// the wire (DeckInfo) us lists each unit code followed by its count.
/// </summary>
public class RecvDeckInfo
{
	public int m_nDeckID;
	public string m_DeckName;
	public List<long> m_ListHeroTableID;
	public List<DeckUnitInfo> m_ListUnitInfo;

	public RecvDeckInfo(DeckInfo info)
	{
		m_nDeckID = info.did;
		m_DeckName = info.name;
		m_ListHeroTableID = new List<long>();
		m_ListUnitInfo = new List<DeckUnitInfo>();
		SetHeroes(info.hs);
		SetUnits(info.us);
	}

	/// <summary>
	/// A copy that can be changed without touching the stored deck.
	/// </summary>
	public RecvDeckInfo(RecvDeckInfo info)
	{
		m_nDeckID = info.m_nDeckID;
		m_DeckName = info.m_DeckName;
		m_ListHeroTableID = new List<long>(info.m_ListHeroTableID);
		m_ListUnitInfo = new List<DeckUnitInfo>();
		for (int i = 0; i < info.m_ListUnitInfo.Count; ++i)
			m_ListUnitInfo.Add(new DeckUnitInfo(info.m_ListUnitInfo[i].unitCode, info.m_ListUnitInfo[i].unitCount));
	}

	public void SetHeroes(List<long> hs)
	{
		m_ListHeroTableID.Clear();
		if (hs != null)
			m_ListHeroTableID.AddRange(hs);
	}

	public void SetUnits(List<long> us)
	{
		m_ListUnitInfo.Clear();
		if (us == null)
			return;
		for (int i = 0; i + 1 < us.Count; i += 2)
			m_ListUnitInfo.Add(new DeckUnitInfo(us[i], (int)us[i + 1]));
	}

	public void SetChangeHeroTable(int slot, long heroCode)
	{
		if (slot >= 0 && slot < m_ListHeroTableID.Count)
			m_ListHeroTableID[slot] = heroCode;
	}

	public void SetDeckName(string name)
	{
		m_DeckName = name;
	}

	/// <summary>
	/// The wire form of this deck (unit code and count in turn in us).
	/// </summary>
	public DeckInfo ToDeckInfo()
	{
		DeckInfo info = new DeckInfo();
		info.did = m_nDeckID;
		info.name = m_DeckName;
		info.hs = new List<long>(m_ListHeroTableID);
		info.us = new List<long>();
		for (int i = 0; i < m_ListUnitInfo.Count; ++i)
		{
			info.us.Add(m_ListUnitInfo[i].unitCode);
			info.us.Add(m_ListUnitInfo[i].unitCount);
		}
		return info;
	}
}
