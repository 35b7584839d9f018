/// <summary>
/// The mana (unit cost) of one player: one mana comes back every nRegenTime ms up to nManaMax
/// (in PVE only for CR_TYPE). The mana-regen deck buff shortens the regen time
/// by its amount in percent. In PVE the current mana is set per step and given back when a
/// unit dies.
/// </summary>
public class GameManaSystem
{
	public enum MANA_SYSTEM_TYPE
	{
		ORIGINAL_TYPE = 0,
		CR_TYPE,
	}

	public const int DEFAULT_REGEN_TIME = 1000;

	public readonly ZALRANEXPlayerType ePlayerType;
	readonly InGamePlayerManager m_PlayerManager;

	public MANA_SYSTEM_TYPE eType = MANA_SYSTEM_TYPE.ORIGINAL_TYPE;
	public int nManaCur;
	public int nRegenTime = DEFAULT_REGEN_TIME;
	int m_nManaMax;
	int m_nRegenProcessTime;

	public GameManaSystem(ZALRANEXPlayerType ePlayerType, InGamePlayerManager playerManager)
	{
		this.ePlayerType = ePlayerType;
		m_PlayerManager = playerManager;
	}

	public int nManaMax
	{
		get { return m_nManaMax; }
		set
		{
			m_nManaMax = value;
			if (nManaCur > m_nManaMax)
				nManaCur = m_nManaMax;
			GameWorldEventManager.Get().PostNotification(WORLD_EVENT_TYPE.GAME_MANA_SYSTEM_DATA_CHANGE, this);
		}
	}

	/// <summary>Whole mana plus the part regained toward the next one, as a share of the maximum.</summary>
	public float fGaugeRatio
	{
		get
		{
			if (m_nManaMax <= 0)
				return 0f;
			float fPart = 0f;
			int nTime = GetRegenTime();
			if (nManaCur < m_nManaMax && nTime > 0)
				fPart = (float)m_nRegenProcessTime / nTime;
			float fRatio = (nManaCur + fPart) / m_nManaMax;
			return fRatio > 1f ? 1f : fRatio;
		}
	}

	public void InitManaSystem(int nMax, MANA_SYSTEM_TYPE eType, int nInitMana, int nRegenTime)
	{
		this.eType = eType;
		m_nManaMax = nMax;
		nManaCur = System.Math.Min(nInitMana, nMax);
		this.nRegenTime = nRegenTime > 0 ? nRegenTime : DEFAULT_REGEN_TIME;
		m_nRegenProcessTime = 0;
		GameWorldEventManager.Get().PostNotification(WORLD_EVENT_TYPE.GAME_MANA_SYSTEM_DATA_CHANGE, this);
	}

	/// <summary>The regen time with the mana-regen deck buff applied.</summary>
	int GetRegenTime()
	{
		int nTime = nRegenTime;
		if (m_PlayerManager != null)
		{
			GameManager.DECK_BUFF_DATA buff = m_PlayerManager.GetDeckBuffData(GameManager.DECK_BUFF_TYPE.MANA_REGEN_TIME);
			// The amount is a percent: a buff (positive) shortens the time, a debuff lengthens it.
			if (buff.nAmount != 0)
				nTime = (int)((long)nTime * (100 - buff.nAmount) / 100);
		}
		return nTime < 100 ? 100 : nTime;
	}

	public void Update(int nDeltaMilliSec)
	{
		// PVE mana is the stage's cost and never regains by itself.
		if (eType != MANA_SYSTEM_TYPE.CR_TYPE && (GameWorld.Get() == null || GameWorld.Get().m_eGameMode != ZALRANEXGameMode.GamePVP))
			return;
		if (GameWorld.Get() != null && GameWorld.Get().GetCurrentGameState() != GameManager.GameState.PLAY
			&& GameWorld.Get().GetCurrentGameState() != GameManager.GameState.PVP_UNIT_DEPLOY)
			return;

		if (nManaCur >= m_nManaMax)
		{
			m_nRegenProcessTime = 0;
			return;
		}

		m_nRegenProcessTime += nDeltaMilliSec;
		int nTime = GetRegenTime();
		while (m_nRegenProcessTime >= nTime && nManaCur < m_nManaMax)
		{
			m_nRegenProcessTime -= nTime;
			AddMana(1);
		}
	}

	public bool CheckMana(int nCost)
	{
		return nManaCur >= nCost;
	}

	public bool UseMana(int nCost)
	{
		if (!CheckMana(nCost))
			return false;
		nManaCur -= nCost;
		GameWorldEventManager.Get().PostNotification(WORLD_EVENT_TYPE.GAME_MANA_SYSTEM_USED, this, nCost);
		return true;
	}

	public void AddMana(int nAmount)
	{
		nManaCur += nAmount;
		if (nManaCur > m_nManaMax)
			nManaCur = m_nManaMax;
		if (nManaCur < 0)
			nManaCur = 0;
		GameWorldEventManager.Get().PostNotification(WORLD_EVENT_TYPE.GAME_MANA_SYSTEM_ADDED, this, nAmount);
	}

	/// <summary>PVE: the step's mana to start with.</summary>
	public void PveCurrentSetting(int nCost)
	{
		nManaCur = nCost;
	}

	/// <summary>PVE: a dead unit gives its share of cost back.</summary>
	public void PveCurrentManaFix(int nCost)
	{
		nManaCur += nCost;
		if (m_nManaMax > 0 && nManaCur > m_nManaMax)
			nManaCur = m_nManaMax;
	}
}
