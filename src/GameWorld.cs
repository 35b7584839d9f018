/*
 * Runs a lockstep battle simulation and acts as the single shared entry point for it. The
 * constructor picks a GameManager variant for the game mode, creates the object, command,
 * lockstep, heal/damage and PVE managers, and subscribes to world events. StartWorld must then run
 * before Update, because it creates the map and starts the managers with the player count, travel
 * time and random seed. Update asks LockStepManager whether a frame or a lockstep turn is due,
 * runs GameWorldFrameUpdate for each frame, and on each turn runs queued commands and marks
 * readiness for the next action turn. Player requests become commands stamped with the next action
 * turn, while methods such as CreateUnit and ExecuteActiveSkill build objects or cast skills
 * directly.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine.Events;


public class GameWorld
{
	/// <summary>
	/// Set by the constructor, so Get returns the most recently constructed GameWorld.
	/// </summary>
	public static GameWorld m_Instance = null;

	/// <summary>
	/// Backing field for eUserPlayerType. StartWorld overwrites it from the world data.
	/// </summary>
	ZALRANEXPlayerType m_eUserPlayerType;

	public ZALRANEXGameMode m_eGameMode;

	/// <summary>
	/// Copied from the world data in StartWorld and used to size the lockstep, object and command
	/// managers.
	/// </summary>
	public int m_nMaxPlayerNum { get; private set; }
	/// <summary>
	/// Copied from the world data in StartWorld, which passes it to GameWorldUtil.SetSeed as its
	/// last step.
	/// </summary>
	public int m_nInitRandomSeed { get; private set; }

	public ZALRANEXPlayerType eUserPlayerType
	{
		get{ return m_eUserPlayerType; }
		set{ m_eUserPlayerType = value; }
	}
	/// <summary>
	/// Update reads this to choose between readying both sides locally (Single) and readying only
	/// the user's side and relaying it (Multi).
	/// </summary>
	public ZALRANEXNetworkGamePlayType m_eMultiType { get; private set; }

	public long _singleTestPVEStage = 111;
	public bool _singleTestMode = false;
	/// <summary>
	/// When true, StartWorld skips m_GameCommandManager.Start.
	/// </summary>
	public bool m_bReplay = false;


	GameWorldObjectManager		m_GameWorldObjectManager;
	GameCommandManager			m_GameCommandManager;
	GameManager					m_GameManager;
	LockStepManager				m_LockStepManager;
	GameHealDamageManager	m_GameDamageManager;
	GameWorldMap				m_GameMapManager;
	GameWorldData				m_WorldData;
	PVEInfoManager				m_pveInfoManager;

	/// <summary>
	/// Countdown in milliseconds while a Multi game is disconnected. The first reconnect try comes
	/// after this initial 1000 ms, and every later try comes after a further 3000 ms.
	/// </summary>
	int nReConnectTimer = 1000;

	/// <summary>
	/// Returns 0 when no GameManager exists. This happens when the constructor matched no mode,
	/// such as PVP with a mode other than FOUR_WAY or TWO_WAY.
	/// </summary>
	public int nGameProcessTime
	{
		get
		{
			if ( m_GameManager != null ) return m_GameManager.nGameProcessTime;
			return 0;
		}
	}

	public GameWorldMap GameMapManager
	{
		get{ return m_GameMapManager; }
	}

	public List<SkillActive.ExecuteData> m_listFromCont = new List<SkillActive.ExecuteData>();

	/// <summary>
	/// The stages of one simulation frame, in the order GameWorldFrameUpdate runs them.
	/// eGameWorldUpdateStep records which stage is current.
	/// </summary>
	public enum GAMEWORLD_UPDATE
	{
		MAP_UPDATE = 0,
		BUFF_INIT,
		CONTSKILL_COMPOENET,
		PLAYEROBJECT_LIST_MAKE,
		MOVE_COMPONENT,
		PHYSICS_COMPONENT,
		SKILL_AI_COMPONENT,
		OBJECT_UPDATE,
		GAMEMANAGER_UPDATE,
		DAMAGE_PROCESS,
		REMOVE_DEAD_OBJECT,		
	}
	public GAMEWORLD_UPDATE eGameWorldUpdateStep = GAMEWORLD_UPDATE.MAP_UPDATE;

	/// <summary>
	/// Result code reported by AIResultNetworkError: 1 win, 0 lose, 2 draw. WorldEventListener sets
	/// it on the in-game guide path.
	/// </summary>
	int m_nAIResult = 0;
	/// <summary>
	/// True only while GotoLockStepTurn is replaying a range of turns.
	/// </summary>
	public bool bFrameSkipProcess = false;

	public static GameWorld	Get()
	{
		return m_Instance;
	}


	/// <summary>
	/// The constructor registers itself as the singleton before building anything. For PVP it picks
	/// the manager from GameWorldInterface.ePvpMode. Any mode or PVP variant not matched leaves
	/// m_GameManager null.
	/// </summary>
	public GameWorld( ZALRANEXGameMode eGameMode)
	{
		m_Instance = this;
		bFrameSkipProcess = false;
		switch (eGameMode)
		{
			case ZALRANEXGameMode.GamePVE:
				m_GameManager = new GameManagerPVE();
				break;
			case ZALRANEXGameMode.GamePVP:
				if (GameWorldInterface.Get().ePvpMode == GameWorldInterface.PVP_GAME_MODE.FOUR_WAY) 
				{
					m_GameManager = new GameManagerPVP();
				}
				else if(GameWorldInterface.Get().ePvpMode == GameWorldInterface.PVP_GAME_MODE.TWO_WAY)
				{
					m_GameManager = new GameManagerPVP2Way();
				}
				break;
		}

		m_GameWorldObjectManager = new GameWorldObjectManager();
		m_GameCommandManager = new GameCommandManager();
		m_LockStepManager = new LockStepManager();
		m_GameDamageManager = new GameHealDamageManager();
		m_pveInfoManager = new PVEInfoManager();

		// Subscribes this instance's listeners now, so UI, state and network events reach it even
		// before StartWorld.
		AddEventListeners();
	}


	/// <summary>
	/// Order matters: the map and world data are set first, then the lockstep, object, game and
	/// command managers start, and last come the PVE stage notification and the random seed.
	/// </summary>
	public void StartWorld( GameWorldData worldData , ZALRANEXNetworkGamePlayType eMultiType , ZALRANEXGameMode eGameMode , int nTravelTime )
	{
		if( m_GameMapManager != null )
		{
			m_GameMapManager = null;
		}
		// Each start builds a fresh map, so node state from an earlier game is not carried over.
		m_GameMapManager = new GameWorldMap();
		m_WorldData = worldData;

		m_nMaxPlayerNum = m_WorldData.m_nMaxPlayerNum;
		m_nInitRandomSeed = m_WorldData.m_nInitRandomSeed;
		m_eUserPlayerType = m_WorldData.m_eUserPlayerType;
		m_eMultiType = eMultiType;
		m_eGameMode = eGameMode;
		m_LockStepManager.Start( m_nMaxPlayerNum , nTravelTime );
		m_GameWorldObjectManager.Start( m_nMaxPlayerNum );
		m_GameManager.Start( m_WorldData );
		// In replay mode the command manager is not started here, so command data loaded through
		// ReadBinary is used as it stands.
		if( m_bReplay == false ) m_GameCommandManager.Start( m_nMaxPlayerNum );
		// PVE info is initialised only for single-player PVE, which is the same condition
		// CreateGameObject checks.
		if( eMultiType == ZALRANEXNetworkGamePlayType.Single && eGameMode == ZALRANEXGameMode.GamePVE )
		{
			m_pveInfoManager.InitailizeInfo();
		}
		// 월드 시작
		CreateGameObject( eMultiType );
		// The seed is applied after the setup notification has been posted.
		GameWorldUtil.Get().SetSeed( m_nInitRandomSeed );
	}

	/// <summary>
	/// Only unregisters the game manager's events. Map, lockstep and object state are left as they
	/// are.
	/// </summary>
	public void ReStartWorld()
	{
		m_GameManager.UnRegistEvent();
	}

	/// <summary>
	/// Listeners hear GAME_PAUSE before the lockstep is stopped.
	/// </summary>
	public void PauseWorld()
	{
		GameWorldEventManager.Get().PostNotification( WORLD_EVENT_TYPE.GAME_PAUSE , null , null );
		m_LockStepManager.bActive = false;
	}

	public void ResumeWorld()
	{
		GameWorldEventManager.Get().PostNotification( WORLD_EVENT_TYPE.GAME_RESUME , null , null );
		m_LockStepManager.bActive = true;
	}

	/// <summary>
	/// Posts PVE_STAGEINFOSETTING only for single-player PVE. It reads m_eGameMode, so StartWorld
	/// must set that field before calling this.
	/// </summary>
	void CreateGameObject( ZALRANEXNetworkGamePlayType eMultiType = ZALRANEXNetworkGamePlayType.Single )
	{
		if( eMultiType == ZALRANEXNetworkGamePlayType.Single && m_eGameMode == ZALRANEXGameMode.GamePVE )
		{
			GameWorldEventManager.Get().PostNotification( WORLD_EVENT_TYPE.PVE_STAGEINFOSETTING , null , null );
		}
	}

	/// <summary>
	/// The first IsNextTurn call passes the real delta with true, and later calls in the same
	/// Update pass false. A single Update can therefore run several frames and turns, and it stops
	/// only when WaitTurn comes back.
	/// </summary>
	public void Update( int nDelataTime )
	{
		LockStepManager.LockStepState eState = m_LockStepManager.IsNextTurn(nDelataTime, true);

		while(eState != LockStepManager.LockStepState.WaitTurn)
		{
			// delta time update
			if(eState == LockStepManager.LockStepState.GameFrameTurn || eState == LockStepManager.LockStepState.LockStepTurn)
			{
				// The simulation advances by the lockstep's frame term, not by the real delta,
				// which keeps every peer stepping by the same amounts.
				int nFrameDeltaTime =  m_LockStepManager.GetCurrentFrameTerm();
				GameWorldFrameUpdate(nFrameDeltaTime);

				// A lockstep turn also counts as a frame, so the frame update runs before the
				// turn's commands are processed.
				if(eState == LockStepManager.LockStepState.LockStepTurn)
				{
					// lockstep turn update
					ProcessCommand(m_LockStepManager.GetCurrentTurn(), m_LockStepManager.GetCurrentFrameTrun());

					// setting next command
					if(m_eMultiType == ZALRANEXNetworkGamePlayType.Single)
					{
						// With no remote peer, player types 0 and 1 are both readied for the next
						// action turn. Each gets the total entity HP as its check value and a
						// frame count of 1.
						for(int i = 0; i < 2; i++)
						{
							SetReadyLockStepTurn((ZALRANEXPlayerType)i, m_LockStepManager.GetNextActionTurn(), m_GameWorldObjectManager.GetEntityTotalHp() , 1 );
						}
					}
					else
					{
						// When the other player is out, the user's side is readied. The enemy's
						// readiness for the same turn is then filled in locally, but only if that
						// side has not already been marked ready.
						if( m_LockStepManager.bOtherOut == true )
						{
							SetReadyLockStepTurn(eUserPlayerType, m_LockStepManager.GetNextActionTurn() , m_GameWorldObjectManager.GetEntityTotalHp() , m_LockStepManager.nFrameTrunByPing );
							ZALRANEXPlayerType eName = GetEnemyUserType( eUserPlayerType );
							if( m_LockStepManager.CheckUserReady(eName, m_LockStepManager.GetNextActionTurn()) == false )
							{
								SetReadyLockStepTurn(eName , m_LockStepManager.GetNextActionTurn() , m_GameWorldObjectManager.GetEntityTotalHp() , m_LockStepManager.nFrameTrunByPing );
							}
						}
						else
						{
							SetReadyLockStepTurn(eUserPlayerType, m_LockStepManager.GetNextActionTurn() , m_GameWorldObjectManager.GetEntityTotalHp() , m_LockStepManager.nFrameTrunByPing );
						}
						// Every Multi lockstep turn relays the user's next action turn and HP
						// total, whether or not the other player is out.
						GameNetworkManager.Get().SendRelay(eUserPlayerType, m_LockStepManager.GetNextActionTurn() , m_GameWorldObjectManager.GetEntityTotalHp());
					}
					// Called only after the next turn has been readied.
					m_LockStepManager.ProcessLockStepTurn();
				}
			}

			eState = m_LockStepManager.IsNextTurn(nDelataTime, false);
		}

		// Reconnect checks run after the turn loop, and only while the network state is Ready or
		// Playing.
		if( GameNetworkManager.Get() != null )
		{
			if( GameNetworkManager.Get().eGameNetworkState == GameNetworkManager.GameNetworkState.Game_Playing || GameNetworkManager.Get().eGameNetworkState == GameNetworkManager.GameNetworkState.Game_Ready )
			{
				if( GameNetworkManager.Get().bIsConnected == false && m_eMultiType == ZALRANEXNetworkGamePlayType.Multi )
				{
					nReConnectTimer -= nDelataTime;
					// No reconnect is tried once a game-over message has arrived. After a try, the
					// timer restarts at 3000 ms.
					if( nReConnectTimer < 0 && GameNetworkManager.Get().bRecieveGameOver == false )
					{
						GameNetworkManager.Get().DoRelayReconnectPlaying();
						nReConnectTimer = 3000;
					}
				}
			}
		}
	}


	/// <summary>
	/// Runs one fixed frame. The stage order is fixed: map refresh, buff reset, continuous skills,
	/// per-player lists, movement, physics, skill AI, object update, game manager, heal/damage.
	/// Reordering these changes what each stage sees.
	/// </summary>
	public void GameWorldFrameUpdate( int nDeltaMilliSec )
	{		
		// 맵 데이타 업데이트
		m_GameMapManager.RefreshRunTimeMapNode();

		eGameWorldUpdateStep++;

		// Set explicitly rather than counted, so each frame starts at BUFF_INIT whatever the
		// previous frame left.
		eGameWorldUpdateStep = GAMEWORLD_UPDATE.BUFF_INIT;
		// buff 한 프레임 항목 초기화
		m_GameWorldObjectManager.InitGameWorldObjcetData();

		eGameWorldUpdateStep++;
		// Cont 스킬 업데이트
		m_GameWorldObjectManager.UpdateGameWorldContSkill( nDeltaMilliSec );

		// The per-player object lists are rebuilt every frame, after continuous skills and before
		// movement.
		eGameWorldUpdateStep++;
		// 플레이어타입별 오브젝트리스트 생성
		m_GameWorldObjectManager.makePlayerTypeObjectList();

		eGameWorldUpdateStep++;
		// 오브젝트의 이동 업데이트
		m_GameWorldObjectManager.UpdateGameWorldObjectMove( nDeltaMilliSec );

		eGameWorldUpdateStep++;
		// Physics update
		m_GameWorldObjectManager.UpdateGameWorldPhysicsObject( nDeltaMilliSec );

		eGameWorldUpdateStep++;
		// 스킬 AI 업데이트
		m_GameWorldObjectManager.AnalysisGameWorldObject();
		m_GameWorldObjectManager.UpdateGameWorldSkillAI( nDeltaMilliSec );

		eGameWorldUpdateStep++;
		// 오브젝트 업데이트
		m_GameWorldObjectManager.UpdateGameWorldObject( nDeltaMilliSec );

		eGameWorldUpdateStep++;
		// 게임매니저 업데이트
		m_GameManager.UpdateGameWorld( nDeltaMilliSec );

		// Heals and damage queued through AddGameDamage and AddGameHeal are applied here, after
		// every object and game manager update in the frame.
		eGameWorldUpdateStep++;
		// 힐/데미지 처리
		m_GameDamageManager.Process( nDeltaMilliSec );

		// Leaves the step at REMOVE_DEAD_OBJECT when the frame ends. No removal is done in this
		// method.
		eGameWorldUpdateStep++;
	}

	public LockStepManager.LockStepTurnReady GetReadyData( int nLockStepTurn )
	{
		return m_LockStepManager.GetReadyData( nLockStepTurn );
	}

	public long GetReadyValue(ZALRANEXPlayerType ePlayerType, int nLockStepTurn)
	{
		return m_LockStepManager.GetReadyValue(ePlayerType, nLockStepTurn);
	}


	/// <summary>
	/// nFrameCnt is the number of frames the lockstep counts for that turn. Update passes 1 in
	/// Single and the ping-based count in Multi. GotoLockStepTurn passes recorded counts.
	/// </summary>
	public void SetReadyLockStepTurn(ZALRANEXPlayerType ePlayerType, int nLockStepTurn, long value , int nFrameCnt)
	{
		m_LockStepManager.SetReadyLockStepTurn(ePlayerType, nLockStepTurn, value , nFrameCnt );
	}
	
	public int nLogicFrame
	{
		get
		{
			// Unlike nFrameTurn and nCurrentLockStepTurn, this getter returns 0 when no lockstep
			// manager exists.
			if(m_LockStepManager == null)
			{
				return 0;
			}
			return m_LockStepManager.nLogicFrame;
		}
	}

	public int nFrameTurn
	{
		get
		{
			return m_LockStepManager.GetCurrentFrameTrun();
		}
	}

	public int nCurrentLockStepTurn
	{
		get
		{
			return m_LockStepManager.GetCurrentTurn();
		}
	}

	/// <summary>
	/// Ping requests go out through the relay tagged with a turn. RecieveCheckPingOK hands the
	/// measured travel time back to the lockstep manager.
	/// </summary>
	public void SendCheckPing( int nLockStepTurn )
	{
		GameNetworkManager.Get().SendRelayPing( nLockStepTurn );
	}

	public void RecieveCheckPingOK( int nIndex , long lTravelTime )
	{
		m_LockStepManager.RecieveCheckPingOK( nIndex , lTravelTime );
	}

	public int GetLastReadyTurn()
	{
		return m_LockStepManager.GetLastReadyTurn();
	}

	/// <summary>
	/// Gives the per-turn frame counts for a range of turns. This has the same shape as the
	/// FrameCnts array that GotoLockStepTurn consumes.
	/// </summary>
	public int[] GetFrameCntRange( int nStart , int nEnd )
	{
		return m_LockStepManager.GetFrameCntRange( nStart , nEnd );
	}
	public int GetFrameCnt( int nLockStepTurn )
	{
		return m_LockStepManager.GetFrameCnt( nLockStepTurn );
	}

	/// <summary>
	/// IDs are generated per object type and player type by the object manager.
	/// </summary>
	public int GenerateObjID(GameWorldObject.Type eObjectType, ZALRANEXPlayerType ePlayerType)
	{
		return m_GameWorldObjectManager.GenerateObjID(eObjectType, ePlayerType);
	}

	public void RemoveWorldObject(int nObjID)
	{
		m_GameWorldObjectManager.RemoveObject(nObjID);
	}

	public void AddGameWorldObject(GameWorldObject obj)
	{
		m_GameWorldObjectManager.AddObject(obj);
	}

	public GameWorldObject GetGameWorldObjectByID(int nObjID)
	{
		return m_GameWorldObjectManager.GetObjectByID(nObjID);
	}

	// GetPlayerType
	public List<GameWorldObject> GetGamePlayObjectsByPlayerType(ZALRANEXPlayerType ePlayerType)
	{
		return m_GameWorldObjectManager.GetGamePlayObjectsByPlayerType(ePlayerType);
	}

	// GetAllObjects
	public List<GameWorldObject> GetAllGamePlayObjects()
	{
		return m_GameWorldObjectManager.GetAllGamePlayObjects();
	}

	// Get_autoTarget_from_AI
	public bool GetAutoSuitableTarget(
		out Entity result
		, Entity ettCriterion
		, int nMinRangeRadius
		, int nMaxRangeRadius
		, bool bAlly
		, ENTITY_TYPE eEntityType
		, GameWorldObjectManager.TargetSortType eType
		, object param)
	{
		return m_GameWorldObjectManager.GetAutoSuitableTarget(out result, ettCriterion, nMinRangeRadius, nMaxRangeRadius, bAlly, eEntityType, eType, param);
	}

	public int GetEntityCountInArea(
		Entity ettCriterion
		, bool bAlly
		, ENTITY_TYPE eTargetType
		, int nRadius)
	{
		return m_GameWorldObjectManager.GetEntityCountInArea(ettCriterion, bAlly, eTargetType, nRadius);
	}

	// Command
	public GameCommandManager GetGameCommandManager()
	{
		return m_GameCommandManager;
	}

	public int GenerateCommandID(ZALRANEXPlayerType ePlayerType)
	{
		return m_GameCommandManager.GenerateCommandID(ePlayerType);
	}

	public void AddGameCommand(GameCommand cmd)
	{
		m_GameCommandManager.AddCommand(cmd);
	}

	public void ProcessCommand(int nLockStepTurn , int nFrameTurn)
	{
		m_GameCommandManager.ProcessCommand(nLockStepTurn , nFrameTurn );
	}

	public void ProcessCommand( int nFrameTurn )
	{
		m_GameCommandManager.ProcessCommand(nFrameTurn);
	}



	/// <summary>
	/// Generates the object ID now, so the ID is known before the queued command runs.
	/// </summary>
	public void CreateSummonedCreatureCommand(
		GameWorldPosition pos , long lUnitCode , int nObjSummonerID , ZALRANEXPlayerType ePlayerType)
	{
		CreateSummonedCreatureCommand( pos , lUnitCode , GenerateObjID( GameWorldObject.Type.GameEntityObject , ePlayerType ) , nObjSummonerID , ePlayerType );
	}

	public void CreateSummonedCreatureCommand( 
		GameWorldPosition pos , long lUnitCode , int nObjID , int nObjSummonerID , ZALRANEXPlayerType ePlayerType )
	{
		// Summons are scheduled for the next action turn, not the current one.
		AddGameCommand(new CreateUnitCommand(pos.nX, pos.nY, m_LockStepManager.GetNextActionTurn(), nObjID, ePlayerType, lUnitCode, nObjSummonerID));
	}

	public void CreateUnitCommand(
		GameWorldPosition pos , long lUnitCode , ZALRANEXPlayerType ePlayerType , SummonPositionManager.SummonPosition summonPosition )
	{
		// HERO_CREATE_COMMAND is posted when the command is queued, before the hero exists.
		// CreateUnit later posts HERO_CREATE when the hero is built.
		AddGameCommand(new CreateUnitCommand(pos.nX, pos.nY, m_LockStepManager.GetNextActionTurn(), GenerateObjID( GameWorldObject.Type.GameEntityObject , ePlayerType), ePlayerType, lUnitCode , summonPosition ));
		if( GameWorldUtil.GetUnitTypeByCode(lUnitCode) == ENTITY_TYPE.HERO )
		{
			GameWorldEventManager.Get().PostNotification( WORLD_EVENT_TYPE.HERO_CREATE_COMMAND , ePlayerType , lUnitCode );
		}
	}

	public void CreateUnitCommand(
		GameWorldPosition pos , long lUnitCode , int nObjID , ZALRANEXPlayerType ePlayerType)
	{
		AddGameCommand(new CreateUnitCommand(pos.nX, pos.nY, m_LockStepManager.GetNextActionTurn(), nObjID, ePlayerType, lUnitCode));
		if( GameWorldUtil.GetUnitTypeByCode(lUnitCode) == ENTITY_TYPE.HERO )
		{
			GameWorldEventManager.Get().PostNotification( WORLD_EVENT_TYPE.HERO_CREATE_COMMAND , ePlayerType , lUnitCode );
		}
	}

	/// <summary>
	/// Overloads without an ID generate one here, and all of them funnel into the overload that
	/// takes an explicit ID.
	/// </summary>
	public void CreateUnitCommand(
		GameWorldPosition pos , long lUnitCode , ZALRANEXPlayerType ePlayerType)
	{
		CreateUnitCommand(pos, lUnitCode, GenerateObjID(GameWorldObject.Type.GameEntityObject, ePlayerType), ePlayerType);
	}

	public void CreateUnitCommand(
		Vector3 pos, long lUnitCode , ZALRANEXPlayerType ePlayerType)
	{
		GameWorldPosition posTemp = new GameWorldPosition(pos);
		CreateUnitCommand(posTemp, lUnitCode, ePlayerType);
	}

	/// <summary>
	/// The user's own player type is used when none is given, which is the path UI hero creation
	/// takes in PVE.
	/// </summary>
	public void CreateUnitCommand(
		Vector3 pos , long lUnitCode)
	{
		ZALRANEXPlayerType ePlayerType = eUserPlayerType;
		CreateUnitCommand( pos , lUnitCode , ePlayerType );
	}

	/// <summary>
	/// The ID comes from the object's own player type and uses the GameObject ID category.
	/// </summary>
	public BaseDefenceObject CreateBaseDefenceObject(GameWorldPosition pos , int nCollSize , ZALRANEXPlayerType ePlayerType)
	{
		BaseDefenceObject baseDefenceObject = new BaseDefenceObject( pos , nCollSize , ePlayerType);
		baseDefenceObject.nObjID = GenerateObjID(GameWorldObject.Type.GameObject , baseDefenceObject.GetPlayerType() );
		return baseDefenceObject;
	}

	/// <summary>
	/// Projectiles draw IDs from the GameProjectileObject category, using the owner-derived player
	/// type.
	/// </summary>
	public ProjectileObject LaunchProjectile( Entity ettOwner, GameWorldPosition posStart, GameWorldPosition posEnd, int nDuration, ActiveSkillSlot skillEndAction, bool bNormalAttack, bool bNeedContSkill)
	{
		ProjectileObject projectile = new ProjectileObject(ettOwner, posStart, posEnd, nDuration, skillEndAction, bNormalAttack , bNeedContSkill );
		projectile.nObjID = GenerateObjID(GameWorldObject.Type.GameProjectileObject, projectile.GetPlayerType() );

		return projectile;
	}

	/// <summary>
	/// Builds a target-point object, used by ExecuteActiveSkill when a skill aims at a position.
	/// </summary>
	public VirtualLocationObject CreatePosition( GameWorldPosition pos , ZALRANEXPlayerType ePlayerType)
	{
		VirtualLocationObject position = new VirtualLocationObject( pos, ePlayerType, 10000 );
		position.nObjID = GenerateObjID( GameWorldObject.Type.GamePositionObject, ePlayerType );
		return position;
	}

	/// <summary>
	/// Does nothing when the summoner ID does not resolve to an Entity. Otherwise the new entity is
	/// built with the player's deck buffs in DEPLOY state and announced as UNIT_CREATE.
	/// </summary>
	public void CreateSummonedCreature(GameWorldPosition pos, int nObjSummonerID, ZALRANEXPlayerType ePlayerType , long lUnitCode)
	{
		Entity summoner = GetGameWorldObjectByID(nObjSummonerID) as Entity;
		if (summoner != null)
		{
			int nObjID = GenerateObjID( GameWorldObject.Type.GameEntityObject , ePlayerType );
			Entity ettNew = new Entity( pos, ePlayerType, lUnitCode , nObjID, m_GameManager.GetDeckBuffListByPlayerType(ePlayerType), Entity.STATE.DEPLOY, summoner);
			GameWorldEventManager.Get().PostNotification(WORLD_EVENT_TYPE.UNIT_CREATE, ettNew);
		}
	}

	public void CreateSummonedCreature(GameWorldPosition pos, int nObjID, int nObjSummonerID, ZALRANEXPlayerType ePlayerType, long lUnitCode)
	{
		Entity summoner = GetGameWorldObjectByID(nObjSummonerID) as Entity;
		if (summoner != null)
		{
			Entity ettNew = new Entity( pos, ePlayerType, lUnitCode , nObjID, m_GameManager.GetDeckBuffListByPlayerType(ePlayerType), Entity.STATE.DEPLOY, summoner);
			GameWorldEventManager.Get().PostNotification(WORLD_EVENT_TYPE.UNIT_CREATE, ettNew);
		}
	}
	
	/// <summary>
	/// New units start in INIT_DEPOLY during the deploy phases and in DEPLOY otherwise. Monsters
	/// are always created fresh in NONE state. Other types reuse an object already registered under
	/// nObjID.
	/// </summary>
	public void CreateUnit(int nX, int nZ, int nObjID, ZALRANEXPlayerType ePlayerType, long lUnitCode , Entity ettBase = null , SummonPositionManager.SummonPosition originSummonPosition = null )
	{
		Entity entity = null;

		Entity.STATE  eNewState;
		if ( m_GameManager.eGameState == GameManager.GameState.UNIT_INIT_DEPLOY || m_GameManager.eGameState == GameManager.GameState.PVP_UNIT_DEPLOY )
		{
			eNewState = Entity.STATE.INIT_DEPOLY;
		}
		else
		{
			eNewState = Entity.STATE.DEPLOY;
		}

		ENTITY_TYPE eType = GameWorldUtil.GetUnitTypeByCode(lUnitCode);
		if (eType == ENTITY_TYPE.MONSTER)
		{
			entity = new Entity( new GameWorldPosition(nX, nZ), ePlayerType, lUnitCode, nObjID, Entity.STATE.NONE);
		}
		else
		{
			GameWorldObject  noCreateObj = GetGameWorldObjectByID(nObjID);
			if (noCreateObj == null)
			{
				// Card data carries deck buffs into the entity. When no card matches the code, the
				// entity is built from the unit code alone.
				UnitCardData unitCardData = m_GameManager.GetCardData( ePlayerType , lUnitCode);
				if( unitCardData != null)
				{
					entity = new Entity( new GameWorldPosition(nX, nZ), ePlayerType, unitCardData, nObjID, m_GameManager.GetDeckBuffListByPlayerType(ePlayerType), eNewState);
				}
				else
				{
					entity = new Entity( new GameWorldPosition(nX, nZ), ePlayerType, lUnitCode, nObjID , eNewState);
				}
			}
			else
			{
				// An object already registered under the ID is moved to the requested spot and
				// reset to NONE, not duplicated.
				entity = noCreateObj as Entity;
				entity.Position = new GameWorldPosition(nX, nZ);
				entity.ChangeState(Entity.STATE.NONE);
			}
		}

		// event
		if (eType == ENTITY_TYPE.HERO)
		{
			GameWorldEventManager.Get().PostNotification(WORLD_EVENT_TYPE.HERO_CREATE, entity, ettBase);
		}
		else if(eType == ENTITY_TYPE.UNIT || eType == ENTITY_TYPE.MONSTER)
		{
			GameWorldEventManager.Get().PostNotification(WORLD_EVENT_TYPE.UNIT_CREATE, entity, ettBase);
		}

		// Lets a PVP summon position track the entity created from it.
		if (originSummonPosition != null)
		{
			originSummonPosition.SetEntityEventListener(entity);
		}
	}

	/// <summary>
	/// Map objects use the entity ID category with DEPLOY state. A core object is also handed to
	/// the game manager.
	/// </summary>
	public Entity CreateMapObject(float nX, float nZ, ZALRANEXPlayerType ePlayerType, long lCode, bool bCoreObject = false)
	{
		int nObjID = GenerateObjID( GameWorldObject.Type.GameEntityObject , ePlayerType );
		Entity ettNew = new Entity( new GameWorldPosition(nX, nZ), ePlayerType, lCode, nObjID , Entity.STATE.DEPLOY);

		if(bCoreObject)
		{
			m_GameManager.AddGameCoreObject(ettNew);
		}

		if (ePlayerType == ZALRANEXPlayerType.Player1)
		{
			// Both player branches use the same formula: the X is mirrored and both axes are
			// scaled down by 1000. For example, a position of (20000, 3000) gives a Vector2 of
			// (-20, 3).
			GameWorldPosition posLook = new GameWorldPosition(new Vector2((ettNew.Position.nX * -1) / 1000, (ettNew.Position.nY / 1000)));
			ettNew.LookPosition = posLook;
		}
		else
		{
			GameWorldPosition posLook = new GameWorldPosition(new Vector2((ettNew.Position.nX * -1) / 1000, (ettNew.Position.nY / 1000)));
			ettNew.LookPosition = posLook;
		}

		GameWorldEventManager.Get().PostNotification(WORLD_EVENT_TYPE.MAP_OBJECT_CREATE, ettNew);

		return ettNew;
	}

	public void ExecuteActiveSkill(Entity ettCaster, int nCriterionID, int nSkillIdx)
	{
		// If the ID is not found, the skill receives a null criterion. The caster being null makes
		// this a no-op.
		GameWorldObject criterion = GetGameWorldObjectByID(nCriterionID);
		if (ettCaster != null)
		{
			ettCaster.UseSkill(nSkillIdx, criterion);
		}
	}

	public void ExecuteActiveSkill(Entity ettCaster, int nSkillIdx, int nX, int nY, ZALRANEXPlayerType ePlayerType)
	{
		// A virtual location object is created as the target even when the caster turns out to be
		// null.
		GameWorldObject criterion = CreatePosition(new GameWorldPosition(nX, nY), ePlayerType);
		if (ettCaster != null)
		{
			ettCaster.UseSkill(nSkillIdx, criterion);
		}
	}

	/// <summary>
	/// Skill use is queued for the next action turn, the same as movement and attacks.
	/// </summary>
	public void UseActiveSkill(int nCasterID, int nSkillIndex, int nCriterionID, ZALRANEXPlayerType ePlayerType)
	{
		AddGameCommand(new UseHeroSkillCommand(nCasterID, nSkillIndex, nCriterionID, m_LockStepManager.GetNextActionTurn(), ePlayerType));
	}

	public void UseHeroSkill(int nCasterID, int nSkillIndex, GameWorldPosition position, ZALRANEXPlayerType ePlayerType)
	{
		AddGameCommand(new UseHeroSkillCommand(nCasterID, nSkillIndex, position.nX, position.nY, m_LockStepManager.GetNextActionTurn(), ePlayerType));
	}

	/// <summary>
	/// Moves and forced attacks are always issued as the local user's player type.
	/// </summary>
	public void MoveCharacter(int nObjID, bool bForce, GameWorldPosition position)
	{
		AddGameCommand(new MoveCommand(position.nX, position.nY, bForce, nObjID, m_LockStepManager.GetNextActionTurn(), eUserPlayerType));
	}

	public void ForceAttackCharacter(int nObjID, int nTargetObjID)
	{
		AddGameCommand( new AttackCommand(nObjID, nTargetObjID, m_LockStepManager.GetNextActionTurn() , eUserPlayerType ));
	}

	/// <summary>
	/// Does nothing when the summon position check fails. Otherwise one command is queued per
	/// generated position, for example three for a card quantity of 3, and the summon position is
	/// locked after each one.
	/// </summary>
	public void CreatePVPUnitCommands( UnitCardData cardData , SummonPositionManager.SummonPosition summonPosition , ZALRANEXPlayerType ePlayerType)
	{
		if (summonPosition.Check() == false)
		{
			return;
		}

		GameWorldPosition[] positionList = GameWorldUtil.GetUnitCreatePosition( summonPosition.pos , cardData.nQuantity, ePlayerType);
		if (positionList != null)
		{
			for (int i = 0; i < positionList.Length; i++)
			{
				CreateUnitCommand(positionList[i], cardData.m_lCode, ePlayerType, summonPosition);
				summonPosition.Lock();
			}
		}
	}

	/// <summary>
	/// Positions are computed first, but commands are queued only when the game manager allows the
	/// card and positions came back.
	/// </summary>
	public void CreatePVEUnitCommands( UnitCardData cardData , Vector3 pos , ZALRANEXPlayerType ePlayerType)
	{
		GameWorldPosition[] positionList = GameWorldUtil.GetUnitCreatePosition( new GameWorldPosition(pos), cardData.nQuantity, ePlayerType);
		if ( m_GameManager.CheckUnitCreate( ePlayerType , cardData ) && positionList != null)
		{
			for (int i = 0; i < positionList.Length; i++)
			{
				CreateUnitCommand(positionList[i], cardData.m_lCode, ePlayerType);
			}
		}
	}

	// map
	public void RefreshGameMap()
	{
		if( m_GameMapManager != null )
		{
			m_GameMapManager = null;
		}
		m_GameMapManager = new GameWorldMap();
	}

	public GameWorldMap GetGameWorldMap()
	{
		return m_GameMapManager;
	}

	public bool CheckWalkablePosition(GameWorldPosition pos, GameWorldMap.PATH_TYPE ePathType)
	{
		return m_GameMapManager.GetNodeFromWorldPoint(pos).CheckWalkable(ePathType);
	}

	//현재 위치에서 가장 가까운 걷기 가능한 좌표
	public GameWorldPosition GetNearestWalkablePosition(GameWorldPosition posDes, GameWorldPosition posSearch ,  GameWorldMap.PATH_TYPE ePathType )
	{
		// Returns GameWorldPosition.zero when no walkable node is found, so callers cannot tell
		// that result apart from a real node at zero.
		GameWorldMapNode nodeTemp = m_GameMapManager.GetNearestWalkableNode(m_GameMapManager.GetNodeFromWorldPoint(posDes), posSearch, ePathType);
		if(nodeTemp == null)
		{
			return GameWorldPosition.zero;
		}

		return nodeTemp.vecWorldPos;
	}

	/// <summary>
	/// Decides where an idle entity heads. Starting from the default position, PVE object defense
	/// uses the first objectPos entry, taking its nID as X and its nValue as Y. Other PVE games use
	/// the nearest enemy, or a step of 10 forward when there is none. PVP uses the enemy's live
	/// core once any of that enemy's cores is destroyed, and a forward step before that.
	/// </summary>
	public GameWorldPosition GetUltimateDestination(Entity ettEntity )
	{
		GameWorldPosition posTemp;

		posTemp = new GameWorldPosition();

		if (m_eGameMode == ZALRANEXGameMode.GamePVE)
		{
			if (PVEStage.Get().GetStep().GetStepGameType() == PVEGameType.objectDefense )
			{
				posTemp = new GameWorldPosition(
					GetPveInfo().GetCurStepMapInfo().objectPos[0].nID,
					GetPveInfo().GetCurStepMapInfo().objectPos[0].nValue);
			}
			else
			{
				Entity targetEntity;
				//타겟이 비어있었을때 목표지점 설정
				GetAutoSuitableTarget(out targetEntity, ettEntity, 0, 10000000, false, ENTITY_TYPE.COMMON_ENTITY, GameWorldObjectManager.TargetSortType.NEAREST, null);
				if (targetEntity != null)
				{
					posTemp = targetEntity.Position;
				}
				else
				{
					if (ettEntity.GetPlayerType() == ZALRANEXPlayerType.Player1)
					{
						// Player1 steps toward +X and the other side toward -X, by 10 in PVE.
						posTemp = ettEntity.Position + new GameWorldPosition(10, 0);
					}
					else
					{
						posTemp = ettEntity.Position + new GameWorldPosition(-10, 0);
					}
				}
			}
		}
		else
		{
			if (ettEntity.GetPlayerType() == ZALRANEXPlayerType.Player1)
			{
				// While the enemy has no destroyed core, heroes step 50 and others 5 toward the
				// enemy side.
				if (m_GameManager.GetInGamePlayerManager(ZALRANEXPlayerType.Player2).GetDestroyedCoreObject() == null)
				{
					if (ettEntity.eEntityType == ENTITY_TYPE.HERO)
					{
						posTemp = ettEntity.Position + new GameWorldPosition(50, 0);
					}
					else
					{
						posTemp = ettEntity.Position + new GameWorldPosition(5, 0);
					}
				}
				else
				{
					// If no enemy core is alive, the default position is returned.
					Entity coreTemp = m_GameManager.GetInGamePlayerManager(ZALRANEXPlayerType.Player2).GetAliveCoreObject();
					if (coreTemp != null)
					{
						posTemp = coreTemp.Position;
					}
				}
			}
			else
			{
				if (m_GameManager.GetInGamePlayerManager(ZALRANEXPlayerType.Player1).GetDestroyedCoreObject() == null)
				{
					if (ettEntity.eEntityType == ENTITY_TYPE.HERO)
					{
						posTemp = ettEntity.Position + new GameWorldPosition(-50, 0);
					}
					else
					{
						posTemp = ettEntity.Position + new GameWorldPosition(-5, 0);
					}
				}
				else
				{
					Entity coreTemp = m_GameManager.GetInGamePlayerManager(ZALRANEXPlayerType.Player1).GetAliveCoreObject();
					if (coreTemp != null)
					{
						posTemp = coreTemp.Position;
					}
				}
			}
		}
		return posTemp;
	}

	// game manager

	public Entity GetCoreObject(ZALRANEXPlayerType ePlayerType , int index)
	{
		return m_GameManager.GetCoreObject(ePlayerType, index);
	}

	/// <summary>
	/// Enemy resolution is delegated to the game manager. The parameterless overload uses the
	/// user's type.
	/// </summary>
	public ZALRANEXPlayerType GetEnemyUserType(ZALRANEXPlayerType eType)
	{
		return m_GameManager.GetEnemyUserType(eType);
	}

	public ZALRANEXPlayerType GetEnemyUserType()
	{
		return m_GameManager.GetEnemyUserType(eUserPlayerType);
	}

	public GameManager.GameState GetCurrentGameState()
	{
		return m_GameManager.eGameState;
	}

	public int GetGameStateProcessTime()
	{
		return m_GameManager.nStateProcessTime;
	}

	public Entity GetCurrentEnemyHeroByPlayerType(ZALRANEXPlayerType ePlayerType)
	{
		return m_GameManager.GetCurrentEnemyHeroByPlayerType(ePlayerType);
	}

	public Entity GetCurrentHeroByPlayerType(ZALRANEXPlayerType ePlayerType)
	{
		return m_GameManager.GetCurrentHeroByPlayerType(ePlayerType);
	}

	public GameManager GetGameManager()
	{
		return m_GameManager;
	}

	public InGamePlayerManager GetInGamePlayerManager(ZALRANEXPlayerType ePlayerType)
	{
		return m_GameManager.GetInGamePlayerManager(ePlayerType);
	}

	/// <summary>
	/// Damage and heal data are queued and take effect only in the frame's heal/damage stage.
	/// </summary>
	public void AddGameDamage( GameHealDamageManager.GameHealDamageData data )
	{
		m_GameDamageManager.AddGameDamage( data );
	}

	public void AddGameHeal( GameHealDamageManager.GameHealDamageData data )
	{
		m_GameDamageManager.AddGameHeal( data );
	}

	/// <summary>
	/// /////////게임 이벤트 등록 및 처리 부분
	/// </summary>

	public void AddEventListeners()
	{ 
		GameWorldEventManager.Get().AddListener(WORLD_EVENT_TYPE.UI_INPUT_UNIT_CREATE, WorldEventListener);
		GameWorldEventManager.Get().AddListener(WORLD_EVENT_TYPE.UI_INPUT_HERO_CREATE, WorldEventListener);
		GameWorldEventManager.Get().AddListener(WORLD_EVENT_TYPE.GAME_STATE_CHANGE, WorldEventListener);
		GameWorldEventManager.Get().AddListener(WORLD_EVENT_TYPE.GAME_PVP_LOCKSTEP_DELAY_ACCURED, PVPNetworkEventListener );
		GameWorldEventManager.Get().AddListener(WORLD_EVENT_TYPE.GAME_PVP_NETWORK_OTHER_OUT, PVPNetworkEventListener );
		GameWorldEventManager.Get().AddListener(WORLD_EVENT_TYPE.GAME_PVP_NETWORK_OTHER_RECONNECT, PVPNetworkEventListener );
	}

	public void PVPNetworkEventListener(WORLD_EVENT_TYPE eEventType, object param1, object param2)
	{
		switch( eEventType )
		{
			case WORLD_EVENT_TYPE.GAME_PVP_LOCKSTEP_DELAY_ACCURED:
			{
				// param1 must be a boxed int frame turn. The relay is asked to resend commands for
				// that turn.
				int nFrameTrun = (int)param1;
				GameNetworkManager.Get().SendRelayRequestCommand( nFrameTrun );
			}
			break;
			case WORLD_EVENT_TYPE.GAME_PVP_NETWORK_OTHER_OUT:
			{
				// pvp network  //실패
				m_LockStepManager.bOtherOut = true;
			}
			break;
			case WORLD_EVENT_TYPE.GAME_PVP_NETWORK_OTHER_RECONNECT:
			{
				m_LockStepManager.bOtherOut = false;
			}
			break;
		}
	}

	/// <summary>
	/// With true, it reconnects and sends the game-over result: m_nAIResult, hero deaths on the
	/// enemy side, hero deaths on the user side, and the flag true. If connecting fails, a message
	/// opens with this method as its callback, so the user's answer comes back here. With false, it
	/// disconnects and loads the login scene.
	/// </summary>
	public void AIResultNetworkError( bool param )
	{
		if( param == true )
		{
			if( GameNetworkManager.Get().Send_ConnectServer() == true )
			{
				GameNetworkManager.Get().SendGameOverPack( m_nAIResult , m_GameManager.CheckCntHeroDie(GetEnemyUserType(eUserPlayerType)) , m_GameManager.CheckCntHeroDie(eUserPlayerType) , true );

			}
			else
			{
				UIInGameMessage.Get().OpenMessage( LocalizationManager.Instance.GetTextValue(10001 , LanguageDefine.Type.Common , LanguageDefine.StringType.name ) ,  LocalizationManager.Instance.GetTextValue(19999 , LanguageDefine.Type.Common , LanguageDefine.StringType.name ) , true , AIResultNetworkError );
			}
		}
		else
		{
			GameNetworkManager.Get().Disconnect();
			GameSceneManager.Instance.LoadScene( "SceneLogin" );
		}
	}


	/// <summary>
	/// param1 and param2 are cast without checks. The state change needs a GameState, the PVE hero
	/// path needs a Vector3, and both create paths need a UnitCardData in param2.
	/// </summary>
	public void WorldEventListener(WORLD_EVENT_TYPE eEventType, object param1, object param2)
	{
		switch (eEventType)
		{
			case WORLD_EVENT_TYPE.GAME_STATE_CHANGE:
			switch ((GameManager.GameState)param1 )
			{
				// Win, lose and draw are sent as 1, 0 and 2. Multi games send the pack, record the
				// result and stop the lockstep. Single games using the in-game guide stop and
				// report through AIResultNetworkError.
				case GameManager.GameState.PVP_GAMEOVER_WIN:
					if( m_eMultiType == ZALRANEXNetworkGamePlayType.Multi )
					{
						GameNetworkManager.Get().SendGameOverPack( 1 , m_GameManager.CheckCntHeroDie(GetEnemyUserType(eUserPlayerType)) , m_GameManager.CheckCntHeroDie(eUserPlayerType) , false );
						DataManager.Instance.m_GameResultData.m_PVP_Result_User_Win = true;
						m_LockStepManager.bActive = false;
					}
					else if( InGameGuide.Get().Use() )
					{
						m_LockStepManager.bActive = false;
						m_nAIResult = 1;
						AIResultNetworkError( true );
					}
					// A running tutorial also stops the lockstep. Looping sound effects are
					// stopped on every game-over outcome.
					if (TutorialManager.Get() != null && TutorialManager.Get().isPlay())
					{
						m_LockStepManager.bActive = false;
					}
					SoundManager.Get().AllStopEffectLoop();
					break;
				case GameManager.GameState.PVP_GAMEOVER_LOSE:
					if( m_eMultiType == ZALRANEXNetworkGamePlayType.Multi )
					{
						GameNetworkManager.Get().SendGameOverPack( 0 , m_GameManager.CheckCntHeroDie(GetEnemyUserType(eUserPlayerType)) , m_GameManager.CheckCntHeroDie(eUserPlayerType) , false);
						DataManager.Instance.m_GameResultData.m_PVP_Result_User_Win = false;
						m_LockStepManager.bActive = false;
					}
					else if( InGameGuide.Get().Use() )
					{
						m_nAIResult = 0;
						m_LockStepManager.bActive = false;
						AIResultNetworkError( true );
					}
					if (TutorialManager.Get() != null && TutorialManager.Get().isPlay())
					{
						m_LockStepManager.bActive = false;
					}
					SoundManager.Get().AllStopEffectLoop();
					break;

				case GameManager.GameState.PVP_GAMEOVER_DRAW:
					if( m_eMultiType == ZALRANEXNetworkGamePlayType.Multi )
					{
						GameNetworkManager.Get().SendGameOverPack( 2 , m_GameManager.CheckCntHeroDie(GetEnemyUserType(eUserPlayerType)) , m_GameManager.CheckCntHeroDie(eUserPlayerType) , false);
						DataManager.Instance.m_GameResultData.m_PVP_Result_User_Win = false;
						m_LockStepManager.bActive = false;
					}
					else if( InGameGuide.Get().Use() )
					{
						m_nAIResult = 2;
						m_LockStepManager.bActive = false;
						AIResultNetworkError( true );
					}
					if (TutorialManager.Get() != null && TutorialManager.Get().isPlay())
					{
						m_LockStepManager.bActive = false;
					}
					SoundManager.Get().AllStopEffectLoop();
					break;
				default:
					break;
			}
			break;
			case WORLD_EVENT_TYPE.UI_INPUT_HERO_CREATE:
				// Heroes are created only when the user has no hero in use and the state is PLAY
				// or a deploy phase.
				if (! m_GameManager.CheckUsingHero( eUserPlayerType ))
				{
					if (m_GameManager.eGameState == GameManager.GameState.PLAY || m_GameManager.eGameState == GameManager.GameState.UNIT_INIT_DEPLOY || m_GameManager.eGameState == GameManager.GameState.PVP_UNIT_DEPLOY)
					{
						if ( m_eGameMode == ZALRANEXGameMode.GamePVP )
						{							
							GameWorldPosition posUnitCreat;
							// PVP heroes spawn at a fixed point, (-20000, 0) for Player1 and
							// (20000, 0) otherwise, ignoring the UI position.
							if (eUserPlayerType == ZALRANEXPlayerType.Player1)
							{
								posUnitCreat = new GameWorldPosition(-20000, 0);
							}
							else
							{
								posUnitCreat = new GameWorldPosition(20000, 0);
							}

							UnitCardData unitData = (UnitCardData)param2;

							CreateUnitCommand( posUnitCreat , unitData.m_lCode , eUserPlayerType );
						}
						else
						{
							UnitCardData unitData = (UnitCardData)param2;
							CreateUnitCommand((Vector3)param1, unitData.m_lCode);
						}
					}
				}
			break;
			case WORLD_EVENT_TYPE.UI_INPUT_UNIT_CREATE:
				// Unit creation from the UI is ignored in PVP. PVP units arrive through
				// CreatePVPUnitCommands instead.
				if ( m_eGameMode == ZALRANEXGameMode.GamePVP )
				{
					return;
				}
				CreatePVEUnitCommands((UnitCardData)param2, (Vector3)param1, eUserPlayerType);
				break;
			default:
				break;
		}
	}

	public int GetCurrentDoingStep()
	{
		return m_pveInfoManager.DoStep;
	}

	public PVEInfoManager GetPveInfo()
	{
		return m_pveInfoManager;
	}

	// destroy
	public void DestroyGameWorld()
	{

	}

	/// <summary>
	/// Layout: the command data comes first, then an Int32 count, then one Int64 per value. For
	/// example, 3 values add 4 + 24 bytes after the commands. ReadBinary must read in the same
	/// order.
	/// </summary>
	public void WriteBinary(BinaryWriter bw)
	{
		m_GameCommandManager.WriteFileCommand(bw);
		long[] resultValues = m_LockStepManager.GetValueList();
		bw.Write(resultValues.Length);
		for (int i = 0; i < resultValues.Length; i++)
		{
			bw.Write(resultValues[i]);
		}
	}

	public void ReadBinary(BinaryReader br)
	{
		m_GameCommandManager.ReadFileCommand(br);
		int nResultValues = br.ReadInt32();
		long[] resultValues = new long[nResultValues];
		for (int i = 0; i < nResultValues; i++)
		{
			resultValues[i] = br.ReadInt64();
		}

		// The read values are handed to the lockstep manager as check data.
		m_LockStepManager.SetCheckData(resultValues);
	}



	/// <summary>
	/// Replays turns nStart to nEnd-1 at once. For example, nStart 10 and nEnd 13 re-ready turns
	/// 10, 11 and 12 for both players with value 0, using FrameCnts[0] to FrameCnts[2]. FrameCnts
	/// therefore needs at least nEnd-nStart entries.
	/// </summary>
	public void GotoLockStepTurn( int nStart , int nEnd , int[] FrameCnts )
	{
		bFrameSkipProcess = true;
		// Old ready entries in the range are cleared before the recorded frame counts are set.
		this.m_LockStepManager.RemoveReadyRange( nStart , nEnd );
		for (int i = nStart; i < nEnd; i++)
		{
			SetReadyLockStepTurn(ZALRANEXPlayerType.Player1, i, 0 , FrameCnts[i-nStart] );
			SetReadyLockStepTurn(ZALRANEXPlayerType.Player2, i, 0 , FrameCnts[i-nStart] );

			Debug.Log ("Rec FrameCnts[i - nStart] =" + FrameCnts[i - nStart] + " Turn = " + i);
		}
		
		// 턴 처리 중
		while (nCurrentLockStepTurn < nEnd)
		{
			// Uses the argument-free IsNextTurn and keeps looping until the current turn reaches
			// nEnd, not until a wait state.
			LockStepManager.LockStepState eState = m_LockStepManager.IsNextTurn();
			
			// delta time update
			if (eState == LockStepManager.LockStepState.GameFrameTurn || eState == LockStepManager.LockStepState.LockStepTurn)
			{
				int nFrameDeltaTime = m_LockStepManager.GetCurrentFrameTerm();
				GameWorldFrameUpdate(nFrameDeltaTime);

				if (eState == LockStepManager.LockStepState.LockStepTurn)
				{
					// lockstep turn update
					ProcessCommand(m_LockStepManager.GetCurrentTurn(), m_LockStepManager.GetCurrentFrameTrun());

					// setting next command
					if (m_eMultiType == ZALRANEXNetworkGamePlayType.Single)
					{
						for (int i = 0; i < 2; i++)
						{
							SetReadyLockStepTurn((ZALRANEXPlayerType)i, m_LockStepManager.GetNextActionTurn(), m_GameWorldObjectManager.GetEntityTotalHp() , 1);
						}
					}
					else
					{
						// In Multi games, only the last replayed turn readies and relays the
						// user's next action turn, with a frame count of 2.
						if (nCurrentLockStepTurn + 1 == nEnd)
						{
							// 2턴 전에 명령어 배정
							SetReadyLockStepTurn(eUserPlayerType, m_LockStepManager.GetNextActionTurn(), m_GameWorldObjectManager.GetEntityTotalHp() , 2 );
							GameNetworkManager.Get().SendRelay(eUserPlayerType, m_LockStepManager.GetNextActionTurn() , m_GameWorldObjectManager.GetEntityTotalHp());
						}
					}
					m_LockStepManager.ProcessLockStepTurn();
				}
			}
		}

		// Cleared only after the loop reaches nEnd.
		bFrameSkipProcess = false;
	}
}
