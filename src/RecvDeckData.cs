using System.Collections.Generic;

/// <summary>
/// The account's decks in page order. Deck ids count from 1 (the user's used deck is an id);
/// GetListRecvDeckInfo takes a 0-based page index.
/// </summary>
public class RecvDeckData
{
	public List<RecvDeckInfo> m_ListRecvDeckInfo;

	public RecvDeckData()
	{
		m_ListRecvDeckInfo = new List<RecvDeckInfo>();
	}

	/// <summary>
	/// Replaces every deck.
	/// </summary>
	public void SetData(List<DeckInfo> decks)
	{
		m_ListRecvDeckInfo.Clear();
		if (decks == null)
			return;
		for (int i = 0; i < decks.Count; ++i)
			m_ListRecvDeckInfo.Add(new RecvDeckInfo(decks[i]));
		m_ListRecvDeckInfo.Sort(new Sort.Sort_DeckInfo(true));
	}

	/// <summary>
	/// Adds a deck (deck/add); a deck already held takes the new name, heroes and units.
	/// </summary>
	public void SetData(DeckInfo deck)
	{
		RecvDeckInfo info = GetRecvDeckInfo(deck.did);
		if (info != null)
		{
			info.SetDeckName(deck.name);
			info.SetHeroes(deck.hs);
			info.SetUnits(deck.us);
			return;
		}
		m_ListRecvDeckInfo.Add(new RecvDeckInfo(deck));
		m_ListRecvDeckInfo.Sort(new Sort.Sort_DeckInfo(true));
	}

	public RecvDeckInfo GetListRecvDeckInfo(int index)
	{
		if (index >= 0 && index < m_ListRecvDeckInfo.Count)
			return m_ListRecvDeckInfo[index];
		return null;
	}

	public int GetListRecvDeckInfoCount()
	{
		return m_ListRecvDeckInfo.Count;
	}

	/// <summary>
	/// The deck with this id, or null.
	/// </summary>
	public RecvDeckInfo GetRecvDeckInfo(int deckID)
	{
		for (int i = 0; i < m_ListRecvDeckInfo.Count; ++i)
		{
			if (m_ListRecvDeckInfo[i].m_nDeckID == deckID)
				return m_ListRecvDeckInfo[i];
		}
		return null;
	}

	public void SetChangeDeckHero(int deckID, List<long> hs)
	{
		RecvDeckInfo info = GetRecvDeckInfo(deckID);
		if (info != null)
			info.SetHeroes(hs);
	}

	public void SetChangeDeckUnit(int deckID, List<long> us)
	{
		RecvDeckInfo info = GetRecvDeckInfo(deckID);
		if (info != null)
			info.SetUnits(us);
	}

	public void SetChangeDeckName(int deckID, string name)
	{
		RecvDeckInfo info = GetRecvDeckInfo(deckID);
		if (info != null)
			info.SetDeckName(name);
	}

	/// <summary>
	/// Applies the decks a reply sends back changed (a hero's code changes with its enchant);
	/// decks not in the list stay as they are.
	/// </summary>
	public void SetChangeDeckInfo(List<DeckInfo> decks)
	{
		if (decks == null)
			return;
		for (int i = 0; i < decks.Count; ++i)
			SetData(decks[i]);
	}

	/// <summary>
	/// An upgraded unit takes its new code in every deck.
	/// </summary>
	public void SetChangeDeckUnitCode(long oldUnit, long newUnit)
	{
		for (int i = 0; i < m_ListRecvDeckInfo.Count; ++i)
		{
			List<DeckUnitInfo> units = m_ListRecvDeckInfo[i].m_ListUnitInfo;
			for (int j = 0; j < units.Count; ++j)
			{
				if (units[j].unitCode == oldUnit)
					units[j].SetData(newUnit, units[j].unitCount);
			}
		}
	}

	/// <summary>
	/// The deck with this id becomes the PVE battle deck.
	/// </summary>
	public void SetPVEDeckInfo(int deckID)
	{
		RecvDeckInfo info = GetRecvDeckInfo(deckID);
		if (info != null)
			DataManager.Instance.m_PVE_DeckData.SetUseDeck(info);
	}

	/// <summary>
	/// The deck with this id becomes the PVP battle deck.
	/// </summary>
	public void SetPVPDeckInfo(int deckID)
	{
		RecvDeckInfo info = GetRecvDeckInfo(deckID);
		if (info != null)
			DataManager.Instance.m_PVP_DeckData.SetUseDeck(info);
	}

	/// <summary>
	/// Tutorial steps 0 and 1 play with one deck of the selectable heroes and the tutorial units
	/// (the same units RecvUnitData.SetTutorialData gives); other steps change nothing.
	/// </summary>
	public void SetTutorialData(int step)
	{
		if (step != 0 && step != 1)
			return;

		DeckInfo deck = new DeckInfo();
		deck.did = 1;
		deck.name = string.Format(LocalizationManager.Instance.GetTextValue(10011, LanguageDefine.Type.Common, LanguageDefine.StringType.name), 1);
		deck.hs = new List<long>();
		for (int i = 0; i < CommonDefine.UI.SelectCharterCode.Length; ++i)
			deck.hs.Add(CommonDefine.UI.SelectCharterCode[i]);
		deck.us = new List<long>() { 2001101, 1, 2002101, 1 };
		if (step == 1)
		{
			deck.us.AddRange(new long[] { 2015101, 1, 2007101, 1 });
		}

		m_ListRecvDeckInfo.Clear();
		m_ListRecvDeckInfo.Add(new RecvDeckInfo(deck));
	}
}
