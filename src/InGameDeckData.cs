using System.Collections.Generic;

/// <summary>
/// A player's deck in battle, built from the DeckSaveData of the world data: hero cards, unit cards,
/// tower codes, grade and the deck buffs to apply at the start.
/// </summary>
public class InGameDeckData
{
	public readonly ZALRANEXPlayerType ePlayerType;
	public readonly long m_lBlueTowerCode;
	public readonly long m_lRedTowerCode;
	public readonly int m_nGrade;
	public readonly long m_lAICode;
	public List<UnitCardData> m_listHero = new List<UnitCardData>();
	public List<UnitCardData> m_listUnit = new List<UnitCardData>();
	public long[] m_listInitDeckBuff;

	public InGameDeckData(DeckSaveData data)
	{
		ePlayerType = data.m_ePlayerType;
		m_lBlueTowerCode = data.m_lBlueTowerCode;
		m_lRedTowerCode = data.m_lRedTowerCode;
		m_nGrade = data.m_nGrade;
		m_lAICode = data.m_lAICode;

		if (data.m_listData != null)
		{
			for (int i = 0; i < data.m_listData.Count; i++)
			{
				UnitCardData card = new UnitCardData(data.m_ePlayerType, data.m_listData[i], data.m_lAICode);
				if (card.IsHeroCard())
					m_listHero.Add(card);
				else
					m_listUnit.Add(card);
			}
		}
		m_listInitDeckBuff = data.m_listDeckBuff != null ? data.m_listDeckBuff.ToArray() : new long[0];
	}

	public int GetAllDeckCount()
	{
		return m_listHero.Count + m_listUnit.Count;
	}

	public UnitCardData GetUnitCardDataByCode(long lCode)
	{
		for (int i = 0; i < m_listUnit.Count; i++)
		{
			if (m_listUnit[i].m_lCode == lCode)
				return m_listUnit[i];
		}
		return null;
	}

	public UnitCardData GetHeroCardDataByCode(long lCode)
	{
		for (int i = 0; i < m_listHero.Count; i++)
		{
			if (m_listHero[i].m_lCode == lCode)
				return m_listHero[i];
		}
		return null;
	}

	/// <summary>How many different races the unit cards have.</summary>
	public int GetUnitRaceCount()
	{
		HashSet<string> setRace = new HashSet<string>();
		for (int i = 0; i < m_listUnit.Count; i++)
		{
			setRace.Add(GameWorldUtil.GetRowString(EntityParameter.GetTableRow(m_listUnit[i].m_lCode), "race"));
		}
		return setRace.Count;
	}

	/// <summary>Type 0 clears every card's cool down; any other type also refills the counts to the deck's.</summary>
	public void ResetInGameDeckData(int nResetType)
	{
		for (int i = 0; i < m_listUnit.Count; i++)
		{
			m_listUnit[i].m_nCoolDown = 0;
			if (nResetType != 0 && m_listUnit[i].m_nCount <= 0)
				m_listUnit[i].m_nCount = 1;
		}
	}

	public void Update(int nDeltaMilliSec)
	{
		for (int i = 0; i < m_listUnit.Count; i++)
		{
			m_listUnit[i].Update(nDeltaMilliSec);
		}
		for (int i = 0; i < m_listHero.Count; i++)
		{
			m_listHero[i].Update(nDeltaMilliSec);
		}
	}
}
