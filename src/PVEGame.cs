using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs a PVE stage in ScenePVE, step by step (StepAction): each step sets the mana, spawns its
/// monsters (Player2), shows the step notice and lets the player fight; a cleared step offers the
/// next one (PVEStageNext), the last cleared step wins, the death of every hero (or a monster at a
/// defended object) loses. The end sends stage/exit (spexit for the special stage); its reply
/// (WebPacketManager) calls PVEProcessDo, which shows the result on PVEInGameUI.
/// </summary>
public class PVEGame : MonoBehaviour
{
	static PVEGame m_Instance = null;

	public PVEInGameUI m_InGameUI;
	public PVEStageNext m_StageNext;

	public StepAction STEPACTION = StepAction.NONE;
	public PVEEND pveResultValue = PVEEND.NONE;

	bool m_bResultSent = false;
	bool m_bUserHero = false;
	bool m_bUserMana = false;
	int m_nSpawnPending = 0;
	HashSet<int> m_setMonster = new HashSet<int>();

	public static PVEGame Get()
	{
		return m_Instance;
	}

	void Awake()
	{
		m_Instance = this;
		STEPACTION = StepAction.NONE;
		pveResultValue = PVEEND.NONE;

		GameWorldEventManager.Get().AddListener(WORLD_EVENT_TYPE.PVE_STAGEINFOSETTING, WorldEventListener);
		GameWorldEventManager.Get().AddListener(WORLD_EVENT_TYPE.GAME_HERO_SYSTEM_INIT, WorldEventListener);
		GameWorldEventManager.Get().AddListener(WORLD_EVENT_TYPE.GAME_MANA_SYSTEM_INIT, WorldEventListener);
		GameWorldEventManager.Get().AddListener(WORLD_EVENT_TYPE.GAME_HERO_SYSTEM_ALL_DIE, WorldEventListener);
		GameWorldEventManager.Get().AddListener(WORLD_EVENT_TYPE.UNIT_CREATE, WorldEventListener);
		GameWorldEventManager.Get().AddListener(WORLD_EVENT_TYPE.HERO_CREATE, WorldEventListener);
		GameWorldEventManager.Get().AddListener(WORLD_EVENT_TYPE.UNIT_DIE, WorldEventListener);
		GameWorldEventManager.Get().AddListener(WORLD_EVENT_TYPE.HERO_DIE, WorldEventListener);
		GameWorldEventManager.Get().AddListener(WORLD_EVENT_TYPE.PVE_DEFENCEOBJECT_COLLIDER_ENTER, WorldEventListener);
	}

	void OnDestroy()
	{
		GameWorldEventManager.Get().RemoveListener(WORLD_EVENT_TYPE.PVE_STAGEINFOSETTING, WorldEventListener);
		GameWorldEventManager.Get().RemoveListener(WORLD_EVENT_TYPE.GAME_HERO_SYSTEM_INIT, WorldEventListener);
		GameWorldEventManager.Get().RemoveListener(WORLD_EVENT_TYPE.GAME_MANA_SYSTEM_INIT, WorldEventListener);
		GameWorldEventManager.Get().RemoveListener(WORLD_EVENT_TYPE.GAME_HERO_SYSTEM_ALL_DIE, WorldEventListener);
		GameWorldEventManager.Get().RemoveListener(WORLD_EVENT_TYPE.UNIT_CREATE, WorldEventListener);
		GameWorldEventManager.Get().RemoveListener(WORLD_EVENT_TYPE.HERO_CREATE, WorldEventListener);
		GameWorldEventManager.Get().RemoveListener(WORLD_EVENT_TYPE.UNIT_DIE, WorldEventListener);
		GameWorldEventManager.Get().RemoveListener(WORLD_EVENT_TYPE.HERO_DIE, WorldEventListener);
		GameWorldEventManager.Get().RemoveListener(WORLD_EVENT_TYPE.PVE_DEFENCEOBJECT_COLLIDER_ENTER, WorldEventListener);
		Time.timeScale = 1f;
		if (m_Instance == this)
			m_Instance = null;
	}

	/// <summary>
	/// Builds the stage's world: the player's PVE deck (Player1) against an empty side (Player2)
	/// whose monsters the steps spawn, played alone.
	/// </summary>
	void Start()
	{
		GameWorldInterface worldInterface = GameWorldInterface.Get();
		if (worldInterface == null || worldInterface.World != null)
			return;
		// Without the game's data (ScenePVE loaded on its own) there is no deck to play.
		if (DataManager.Instance == null || DataManager.Instance.m_PVE_DeckData == null)
		{
			Debug.LogWarning("PVEGame: no PVE deck, the stage does not start");
			return;
		}

		GameWorld world = new GameWorld(ZALRANEXGameMode.GamePVE);
		GameWorldData data = new GameWorldData(DataManager.Instance.m_PVE_DeckData, 1, new UseDeckData(), 1, 2, Random.Range(0, 10000), ZALRANEXPlayerType.Player1);
		worldInterface.StartGameWorld(world, data, ZALRANEXNetworkGamePlayType.Single, ZALRANEXGameMode.GamePVE, GameWorldUtil.FRAME_DURATION);
	}

	PVEInfoManager PveInfo
	{
		get { return GameWorld.Get() != null ? GameWorld.Get().GetPveInfo() : null; }
	}

	void Update()
	{
		// A step is cleared when every monster it spawned has been created and has died.
		if (STEPACTION == StepAction.PVEPLAY && m_nSpawnPending <= 0 && m_setMonster.Count == 0)
		{
			STEPACTION = StepAction.PVESTEPEND;
			PVEProcessDo();
		}
	}

	/// <summary>
	/// Does the work of the current StepAction and moves on; stops where the flow waits for the
	/// player (step notice, next-step button, result buttons) or for the server (stage/exit).
	/// </summary>
	public void PVEProcessDo()
	{
		bool bContinue = true;
		while (bContinue)
		{
			bContinue = false;
			switch (STEPACTION)
			{
				case StepAction.NONE:
				case StepAction.INITSETTING:
					{
						m_bResultSent = false;
						pveResultValue = PVEEND.NONE;
						if (PveInfo != null)
							PVEStage.Get().SetStage(PveInfo.GetStageCode());
						STEPACTION = StepAction.MAPLOAD;
						bContinue = true;
					}
					break;
				case StepAction.MAPLOAD:
				case StepAction.FADEIN:
				case StepAction.STARTDIALOG:
				case StepAction.BOSSPRODUCE:
					{
						// The map, fade and dialogs are art only.
						STEPACTION = StepAction.COSTSETTING;
						bContinue = true;
					}
					break;
				case StepAction.COSTSETTING:
					{
						// The first step starts from its start cost, later steps from their cap.
						PVEInfoManager.StepInfo step = PveInfo != null ? PveInfo.GetCurStepInfo() : null;
						if (step != null && m_InGameUI != null && m_bUserMana)
						{
							if (PveInfo.DoStep == 0)
								m_InGameUI.FirstSettingCost(step.startCost, step.enableCost);
							else
								m_InGameUI.StartCostSetting(step.enableCost);
							m_InGameUI.RefreshCost();
						}
						SetStepTitle();
						STEPACTION = StepAction.MONSTERSPAWN;
						bContinue = true;
					}
					break;
				case StepAction.MONSTERSPAWN:
					{
						SpawnMonsters();
						STEPACTION = StepAction.UNITDEPLOY;
						bContinue = true;
					}
					break;
				case StepAction.UNITDEPLOY:
					{
						if (PveInfo != null)
							PveInfo.MISSION = true;
						// The notice tween ends in PVEInGameUI.FinishStepNoticeTween, which calls
						// PlayInit.
						if (m_InGameUI != null)
							m_InGameUI.StartStepNoticeView(true);
						else
							PlayInit();
					}
					break;
				case StepAction.PVESTEPEND:
					{
						if (PveInfo == null || PveInfo.IsLastStep())
						{
							EndBattle(true);
						}
						else
						{
							STEPACTION = StepAction.NEXTSTEP;
							if (m_StageNext != null)
								m_StageNext.ViewNextStep(true);
							else
								bContinue = true;
						}
					}
					break;
				case StepAction.NEXTSTEP:
					{
						PveInfo.NextStep();
						GameWorldEventManager.Get().PostNotification(WORLD_EVENT_TYPE.PVE_NEXT_STEP_WORLD, PveInfo.DoStep);
						GameWorldEventManager.Get().PostNotification(WORLD_EVENT_TYPE.GAME_STATE_SWITCH, GameManager.GameState.UNIT_INIT_DEPLOY);
						STEPACTION = StepAction.MAPLOAD;
						bContinue = true;
					}
					break;
				case StepAction.PVERESULT:
					{
						// The stage/exit reply has arrived.
						STEPACTION = StepAction.PVE_BATTLEEND;
						if (m_InGameUI != null)
							m_InGameUI.ViewResultUI(pveResultValue == PVEEND.VICTORY);
					}
					break;
				case StepAction.PVE_RESTART:
					{
						// Play the same stage again from its start.
						Time.timeScale = 1f;
						STEPACTION = StepAction.NONE;
						GameSceneManager.Instance.LoadScene("ScenePVE");
					}
					break;
			}
		}
	}

	void SetStepTitle()
	{
		if (m_InGameUI == null || PveInfo == null || PveInfo.GetAllStepCount() == 0)
			return;
		m_InGameUI.SetStepName(PveInfo.GetStageCode(), PveInfo.DoStep, PveInfo.GetAllStepCount());
	}

	void SpawnMonsters()
	{
		m_setMonster.Clear();
		m_nSpawnPending = 0;
		if (PveInfo == null || PveInfo.GetCurStepInfo() == null)
			return;

		GameWorldPosition pos = new GameWorldPosition(PVEMapManager.Get().GetMonsterPos());
		foreach (PVEInfoManager.MonsterSpawn spawn in PveInfo.GetCurStepInfo().listMonster)
		{
			GameWorldPosition[] positions = GameWorldUtil.GetUnitCreatePosition(pos, spawn.nCount, ZALRANEXPlayerType.Player2);
			if (positions == null)
				continue;
			for (int i = 0; i < positions.Length; i++)
			{
				GameWorld.Get().CreateUnitCommand(positions[i], spawn.lCode, ZALRANEXPlayerType.Player2);
				++m_nSpawnPending;
			}
		}
		Debug.Log(string.Format("PVE stage {0} step {1}/{2}: {3} monsters", PveInfo.GetStageCode(), PveInfo.DoStep + 1, PveInfo.GetAllStepCount(), m_nSpawnPending));
	}

	/// <summary>
	/// The step notice has finished: the step is played (GameManagerPVE goes to PLAY) and, in
	/// scenario mode, the hero enters.
	/// </summary>
	public void PlayInit()
	{
		if (PveInfo != null)
		{
			PveInfo.MISSION = true;
			PveInfo.STEPSTART = true;
		}
		STEPACTION = StepAction.PVEPLAY;

		if (m_InGameUI != null && m_bUserHero && GameWorld.Get().GetGameManager().CheckUsingHero(GameWorld.Get().eUserPlayerType) == false
			&& m_InGameUI.GetHeroState() == HeroManageSystem.HERO_STATE.READY)
		{
			m_InGameUI.HeroFirstCall();
		}
	}

	/// <summary>
	/// The battle is over: the world stops and the result goes to the server; its reply shows the
	/// result (PVERESULT).
	/// </summary>
	void EndBattle(bool win)
	{
		if (STEPACTION == StepAction.PVERESULT || STEPACTION == StepAction.PVE_BATTLEEND)
			return;

		pveResultValue = win ? PVEEND.VICTORY : PVEEND.DEFEAT;
		STEPACTION = StepAction.PVERESULT;
		Debug.Log("PVE battle over: " + pveResultValue);
		GameWorldEventManager.Get().PostNotification(WORLD_EVENT_TYPE.GAME_STATE_SWITCH, GameManager.GameState.GAMEOVER);

		if (GameWorld.Get()._singleTestMode || WebPacketManager.Instance == null)
		{
			PVEProcessDo();
			return;
		}
		PVEEND_SENDRESULT();
	}

	/// <summary>
	/// Sends the stage's result once (stage/exit or, for the special stage, stage/spexit).
	/// </summary>
	public void PVEEND_SENDRESULT()
	{
		if (m_bResultSent || WebPacketManager.Instance == null)
			return;
		m_bResultSent = true;

		int exitCode = (int)(pveResultValue == PVEEND.VICTORY ? PVESTEPENDSTATE.STATE_WIN : PVESTEPENDSTATE.STATE_DEPEAT);
		RecvStageData stageData = DataManager.Instance.m_RecvStageData;
		if (stageData.m_Special_Stage_Info != null)
		{
			WebPacketManager.Instance.Send_Packet_SpecialStageExit((int)stageData.m_Special_Stage_Info.m_nSquid, exitCode);
		}
		else if (stageData.m_Stage_Info != null)
		{
			WebPacketManager.Instance.Send_Pack_StageExit(stageData.m_Stage_Info.m_nSquid, exitCode);
		}
	}

	public void SetResultView(bool win)
	{
		pveResultValue = win ? PVEEND.VICTORY : PVEEND.DEFEAT;
		STEPACTION = StepAction.PVE_BATTLEEND;
		SoundManager.Get().PlayEffect(win ? ZALRANEXEffectType.UI_PVE_Victory : ZALRANEXEffectType.UI_PVE_Defeat);
	}

	/// <summary>
	/// Leaves the battle for the main menu (GameResultData decides what opens there).
	/// </summary>
	public void ExitPVEGame()
	{
		Time.timeScale = 1f;
		GameSceneManager.Instance.LoadScene("SceneMainMenu");
	}

	public void WorldEventListener(WORLD_EVENT_TYPE eEventType, object param1, object param2)
	{
		switch (eEventType)
		{
			case WORLD_EVENT_TYPE.PVE_STAGEINFOSETTING:
				STEPACTION = StepAction.INITSETTING;
				PVEProcessDo();
				break;
			case WORLD_EVENT_TYPE.GAME_HERO_SYSTEM_INIT:
				{
					HeroManageSystem heroSystem = param1 as HeroManageSystem;
					if (heroSystem != null && heroSystem.ePlayerType == GameWorld.Get().eUserPlayerType)
						m_bUserHero = heroSystem.listPlayerHeroInfo.Count > 0;
				}
				break;
			case WORLD_EVENT_TYPE.GAME_MANA_SYSTEM_INIT:
				{
					GameManaSystem manaSystem = param1 as GameManaSystem;
					if (manaSystem != null && manaSystem.ePlayerType == GameWorld.Get().eUserPlayerType)
						m_bUserMana = true;
				}
				break;
			case WORLD_EVENT_TYPE.UNIT_CREATE:
			case WORLD_EVENT_TYPE.HERO_CREATE:
				{
					Entity ett = param1 as Entity;
					if (ett != null && ett.GetPlayerType() == ZALRANEXPlayerType.Player2 && m_setMonster.Add(ett.nObjID))
						--m_nSpawnPending;
				}
				break;
			case WORLD_EVENT_TYPE.UNIT_DIE:
			case WORLD_EVENT_TYPE.HERO_DIE:
				{
					Entity ett = param1 as Entity;
					if (ett != null)
						m_setMonster.Remove(ett.nObjID);
				}
				break;
			case WORLD_EVENT_TYPE.GAME_HERO_SYSTEM_ALL_DIE:
				if (STEPACTION == StepAction.PVEPLAY && param1 is ZALRANEXPlayerType && (ZALRANEXPlayerType)param1 == GameWorld.Get().eUserPlayerType)
					EndBattle(false);
				break;
			case WORLD_EVENT_TYPE.PVE_DEFENCEOBJECT_COLLIDER_ENTER:
				{
					Entity ett = param1 as Entity;
					if (ett != null && ett.GetPlayerType() != GameWorld.Get().eUserPlayerType)
						EndBattle(false);
				}
				break;
		}
	}
}
