using System.Collections.Generic;

/// <summary>
/// The heroes of one player: one at a time is on the field. A hero that dies stays dead; the others
/// wait the hero deploy time of the game mode (GameManager.GetHeroDepolyTime) before the next can
/// come. When every hero is dead the world hears GAME_HERO_SYSTEM_ALL_DIE.
/// Heroes that can be called are STANDBY for a player who calls them from the PVP hero icons, and
/// READY for the AI and in PVE.
/// </summary>
public class HeroManageSystem
{
	public enum HERO_STATE
	{
		READY = 0,
		STANDBY,
		COMMAND_WAIT,
		USING,
		COOLTIME,
		DIE,
	}

	public class HeroInfo
	{
		public long lHeroCode;
		public int nLevel;
		public UnitCardData cardData;
		public HERO_STATE eState;
		public Entity ettHeroData;
		public int nCoolTime;
		public int nRemainCoolTime;
	}

	/// <summary>Time before a hero can come again after it was recalled or lost (ms).</summary>
	public const int RECALL_COOL_TIME = 5000;

	public readonly ZALRANEXPlayerType ePlayerType;
	public List<HeroInfo> listPlayerHeroInfo = new List<HeroInfo>();
	public int nRemainRecallCoolTime;

	readonly HERO_STATE m_eAvailableState;
	readonly GameWorld m_World;

	public HeroManageSystem(ZALRANEXPlayerType ePlayerType, List<UnitCardData> listHero)
	{
		this.ePlayerType = ePlayerType;
		m_World = GameWorld.Get();

		bool bAI = listHero != null && listHero.Count > 0 && listHero[0].m_lAICode != 0;
		bool bPVP = GameWorld.Get() != null && GameWorld.Get().m_eGameMode == ZALRANEXGameMode.GamePVP;
		m_eAvailableState = (bPVP && !bAI) ? HERO_STATE.STANDBY : HERO_STATE.READY;

		if (listHero != null)
		{
			for (int i = 0; i < listHero.Count; i++)
			{
				HeroInfo info = new HeroInfo();
				info.lHeroCode = listHero[i].m_lCode;
				info.nLevel = listHero[i].nLevel;
				info.cardData = listHero[i];
				info.eState = m_eAvailableState;
				listPlayerHeroInfo.Add(info);
			}
		}

		GameWorldEventManager.Get().AddListener(WORLD_EVENT_TYPE.HERO_CREATE_COMMAND, WorldEventListener);
		GameWorldEventManager.Get().AddListener(WORLD_EVENT_TYPE.HERO_CREATE, WorldEventListener);
		GameWorldEventManager.Get().AddListener(WORLD_EVENT_TYPE.HERO_DIE, WorldEventListener);
	}

	HeroInfo GetInfo(long lCode)
	{
		for (int i = 0; i < listPlayerHeroInfo.Count; i++)
		{
			if (listPlayerHeroInfo[i].lHeroCode == lCode)
				return listPlayerHeroInfo[i];
		}
		return null;
	}

	public Entity GetCurrentHero()
	{
		for (int i = 0; i < listPlayerHeroInfo.Count; i++)
		{
			HeroInfo info = listPlayerHeroInfo[i];
			if (info.eState == HERO_STATE.USING && info.ettHeroData != null && info.ettHeroData.IsAlive())
				return info.ettHeroData;
		}
		return null;
	}

	public Entity GetHeroByCode(long lCode)
	{
		HeroInfo info = GetInfo(lCode);
		return info != null ? info.ettHeroData : null;
	}

	/// <summary>A hero is on the field or on its way (its create command is waiting).</summary>
	public bool CheckHeroUsing()
	{
		for (int i = 0; i < listPlayerHeroInfo.Count; i++)
		{
			if (listPlayerHeroInfo[i].eState == HERO_STATE.USING || listPlayerHeroInfo[i].eState == HERO_STATE.COMMAND_WAIT)
				return true;
		}
		return false;
	}

	public bool CheckHeroInField()
	{
		return GetCurrentHero() != null;
	}

	public int CheckCntHeroDie()
	{
		int nCount = 0;
		for (int i = 0; i < listPlayerHeroInfo.Count; i++)
		{
			if (listPlayerHeroInfo[i].eState == HERO_STATE.DIE)
				nCount++;
		}
		return nCount;
	}

	public bool CheckAllHeroDie()
	{
		return listPlayerHeroInfo.Count > 0 && CheckCntHeroDie() == listPlayerHeroInfo.Count;
	}

	public void Update(int nDeltaMilliSec)
	{
		if (nRemainRecallCoolTime > 0)
			nRemainRecallCoolTime -= nDeltaMilliSec;

		for (int i = 0; i < listPlayerHeroInfo.Count; i++)
		{
			HeroInfo info = listPlayerHeroInfo[i];
			if (info.eState == HERO_STATE.COOLTIME)
			{
				info.nRemainCoolTime -= nDeltaMilliSec;
				if (info.nRemainCoolTime <= 0)
				{
					info.nRemainCoolTime = 0;
					info.eState = m_eAvailableState;
				}
			}
		}
	}

	public void WorldEventListener(WORLD_EVENT_TYPE eEventType, object param1, object param2)
	{
		// Events of a later world are not this system's.
		if (GameWorld.Get() != m_World)
			return;

		switch (eEventType)
		{
			case WORLD_EVENT_TYPE.HERO_CREATE_COMMAND:
				{
					if ((ZALRANEXPlayerType)param1 != ePlayerType)
						return;
					HeroInfo info = GetInfo((long)param2);
					if (info != null && info.eState != HERO_STATE.DIE)
						info.eState = HERO_STATE.COMMAND_WAIT;
				}
				break;
			case WORLD_EVENT_TYPE.HERO_CREATE:
				{
					Entity ett = param1 as Entity;
					if (ett == null || ett.GetPlayerType() != ePlayerType)
						return;
					HeroInfo info = GetInfo(ett.lEntityCode);
					if (info != null)
					{
						info.eState = HERO_STATE.USING;
						info.ettHeroData = ett;
					}
				}
				break;
			case WORLD_EVENT_TYPE.HERO_DIE:
				{
					Entity ett = param1 as Entity;
					if (ett == null || ett.GetPlayerType() != ePlayerType)
						return;
					HeroInfo info = GetInfo(ett.lEntityCode);
					if (info == null)
						return;
					info.eState = HERO_STATE.DIE;

					if (CheckAllHeroDie())
					{
						GameWorldEventManager.Get().PostNotification(WORLD_EVENT_TYPE.GAME_HERO_SYSTEM_ALL_DIE, ePlayerType, ett);
						return;
					}

					// The others wait the deploy time of the mode before the next hero may come.
					int nCoolTime = 0;
					if (GameWorld.Get() != null && GameWorld.Get().GetGameManager() != null)
						nCoolTime = GameWorld.Get().GetGameManager().GetHeroDepolyTime(ePlayerType);
					if (nCoolTime <= 0)
						nCoolTime = RECALL_COOL_TIME;
					nRemainRecallCoolTime = nCoolTime;
					for (int i = 0; i < listPlayerHeroInfo.Count; i++)
					{
						HeroInfo other = listPlayerHeroInfo[i];
						if (other.eState == HERO_STATE.DIE || other.eState == HERO_STATE.USING || other.eState == HERO_STATE.COMMAND_WAIT)
							continue;
						other.eState = HERO_STATE.COOLTIME;
						other.nCoolTime = nCoolTime;
						other.nRemainCoolTime = nCoolTime;
					}
				}
				break;
		}
	}
}
