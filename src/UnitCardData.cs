/// <summary>
/// One card of a player's deck in battle: the hero or unit it makes, its stats, its cost (with the
/// unit-cost deck buffs of its player) and the cool down before it can be used again.
/// </summary>
public class UnitCardData
{
	public readonly long m_lCode;
	public readonly EntityParameter m_Parameter;
	public readonly ZALRANEXPlayerType ePlayerType;
	public readonly int nLevel;
	public readonly bool m_bHeroCard;
	public readonly long m_lAICode;

	public int m_nCount;
	public int m_nCoolDown;
	public int nInitCoolDown;

	public UnitCardData(ZALRANEXPlayerType ePlayerType, UnitCardSaveData data, long lAICode)
	{
		this.ePlayerType = ePlayerType;
		m_lCode = data.m_lCode;
		m_Parameter = data.parameter != null ? data.parameter : new EntityParameter(data.m_lCode);
		nLevel = data.m_nLevel;
		m_bHeroCard = data.m_bHeroCard;
		m_lAICode = lAICode;
		m_nCount = data.m_nInitCount;
		nInitCoolDown = (int)m_Parameter.GetData(EntityParameter.NAME.DeployTime);
		m_nCoolDown = 0;
	}

	public bool IsHeroCard()
	{
		return m_bHeroCard;
	}

	/// <summary>How many entities the card puts on the field.</summary>
	public int nQuantity
	{
		get
		{
			int n = (int)m_Parameter.GetData(EntityParameter.NAME.Quantity);
			return n > 0 ? n : 1;
		}
	}

	/// <summary>The card's cost with its player's unit-cost deck buffs (never below 0).</summary>
	public int nCost
	{
		get
		{
			int nBase = (int)m_Parameter.GetData(EntityParameter.NAME.Cost);
			InGamePlayerManager manager = GameWorld.Get() != null && GameWorld.Get().GetGameManager() != null
				? GetPlayerManager() : null;
			if (manager != null)
			{
				GameManager.DECK_BUFF_DATA buff = manager.GetDeckBuffData(GameManager.DECK_BUFF_TYPE.UNIT_COST);
				// Deck buffs lower the cost by their amount; debuffs (negative) raise it.
				nBase -= buff.nAmount;
				string strAtkType = GameWorldUtil.GetRowString(EntityParameter.GetTableRow(m_lCode), "atkType");
				if (strAtkType == "magical" || strAtkType == "magic")
				{
					GameManager.DECK_BUFF_DATA buffMagic = manager.GetDeckBuffData(GameManager.DECK_BUFF_TYPE.UNIT_COST_MAGIC_TYPE);
					nBase -= buffMagic.nAmount;
				}
			}
			return nBase < 0 ? 0 : nBase;
		}
	}

	InGamePlayerManager GetPlayerManager()
	{
		return GameWorld.Get().GetGameManager().GetInGamePlayerManager(ePlayerType);
	}

	public bool CheckUseCard()
	{
		return m_nCount > 0 && m_nCoolDown <= 0;
	}

	/// <summary>The card was played: it cools down before the next use.</summary>
	public void UseCard()
	{
		m_nCoolDown = nInitCoolDown;
	}

	public void Update(int nDeltaMilliSec)
	{
		if (m_nCoolDown > 0)
		{
			m_nCoolDown -= nDeltaMilliSec;
			if (m_nCoolDown < 0)
				m_nCoolDown = 0;
		}
	}
}
