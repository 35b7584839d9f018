/*
 * Runs PVP match flow for two game modes and tracks each side's towers. GameManagerPVP steps from
 * PREPARE to PVP_UNIT_DEPLOY to PLAY on timers and raises every player's mana cap in phases read
 * from the common info table. GameManagerPVP2Way steps from PVP_UI_OUT to PREPARE to PLAY, places
 * towers and two summon lanes per side, and scores tower kills during a timed normal phase. It
 * ends the match on score, in sudden death, when a side loses all towers, or when all of a side's
 * heroes die. GameCoreObjectManager holds one side's towers, hears TOWER_DESTROY and posts
 * GAME_COREOBJECT_DESTROYED and GAME_COREOBJECT_ALL_DESTROYED, which GameManagerPVP2Way's listener
 * turns into score or a game end.
 */
using UnityEngine;
using System.Collections.Generic;


public class GameManagerPVP : GameManager
{
    /// <summary>
    /// Picks PVP_GAMEOVER_WIN when the winner is the local user's side and PVP_GAMEOVER_LOSE
    /// otherwise, so the result is relative to this client rather than to Player1; eEndType has no
    /// effect on the outcome.
    /// </summary>
    void SetGameEnd( ZALRANEXPlayerType eWinPlayer, GameEndTypePVP eEndType )
    {
        if( GameWorld.Get().eUserPlayerType == eWinPlayer )
        {
            ChangeGameState( GameState.PVP_GAMEOVER_WIN );
        }
        else
        {
            ChangeGameState( GameState.PVP_GAMEOVER_LOSE );
        }
    }

    /// <summary>
    /// Keys into the common info table: lCodeCost1 to lCodeCost3 give each phase's mana cap, and
    /// lCodeTime2 and lCodeTime3 give the state time after which phases two and three begin.
    /// </summary>
    static long         lCodeCost1  = 9;
    static long         lCodeCost2  = 10;
    static long         lCodeCost3  = 11;

    static long         lCodeTime2  = 12;
    static long         lCodeTime3  = 13;

    /// <summary>
    /// Milliseconds the PVP_UNIT_DEPLOY state lasts before PLAY, set in Start.
    /// </summary>
    int                 m_nDepolyTime;
    /// <summary>
    /// Index into listPhaseData of the phase in force; it only grows and never passes m_nMaxPhase.
    /// </summary>
    int                 m_nCurrentPhase;
    int                 m_nMaxPhase;

    /// <summary>
    /// One mana phase: the cap every player gets and the state time after which the phase begins.
    /// </summary>
    struct PhaseData
    {
        public int      nMaxCost;
        public int      nPhaseStartTime;
    }

    /// <summary>
    /// One entry per MAX_COST_PHASE value; Start fills the MANA_1, MANA_2 and MANA_3 entries.
    /// </summary>
    PhaseData[]         listPhaseData = new PhaseData[(int)MAX_COST_PHASE.MAX_COUNT];

    /// <summary>
    /// One handler is registered for six world events; of these, only GAME_STATE_SWITCH changes
    /// anything here.
    /// </summary>
    public GameManagerPVP()
    {
        GameWorldEventManager.Get().AddListener( WORLD_EVENT_TYPE.HERO_DIE,                  WorldEventListener );
        GameWorldEventManager.Get().AddListener( WORLD_EVENT_TYPE.HERO_CREATE_COMMAND,  WorldEventListener );
        GameWorldEventManager.Get().AddListener( WORLD_EVENT_TYPE.HERO_CREATE,          WorldEventListener );
        GameWorldEventManager.Get().AddListener( WORLD_EVENT_TYPE.GAME_HERO_SYSTEM_ALL_DIE, WorldEventListener );
        GameWorldEventManager.Get().AddListener( WORLD_EVENT_TYPE.GAME_STATE_SWITCH, WorldEventListener );
        GameWorldEventManager.Get().AddListener( WORLD_EVENT_TYPE.GAME_COREOBJECT_ALL_DESTROYED, WorldEventListener );
    }
	
    /// <summary>
    /// Advances at most one phase per call. When the elapsed state time passes the next entry's
    /// start time, the index moves up and every player's mana cap becomes that entry's nMaxCost.
    /// Example: if the next entry starts at 60000 and the time reads 60016, the phase moves up on
    /// that update, and the entry after it waits for a later call.
    /// </summary>
    void CheckPhase( int nProcessTime )
    {
        // m_nMaxPhase is the last array index, so this guard keeps m_nCurrentPhase + 1 inside
        // listPhaseData.
        if( m_nCurrentPhase < m_nMaxPhase )
        {
            if( m_nStateProcessTime > listPhaseData[ m_nCurrentPhase + 1].nPhaseStartTime )
            {
                m_nCurrentPhase++;

                for( int i = 0; i < m_PlayerManager.Length; i++ )
                {
                    m_PlayerManager[i].SetManaMax( listPhaseData[m_nCurrentPhase].nMaxCost );
                }
            }
        }
    }

    /// <summary>
    /// Sets the match up in order: base start, state PREPARE, phase 0, deploy length, then phase
    /// data from the table. Finally each player gets a mana system capped at the first phase's
    /// cost. The PREPARE branch of ChangeStateCallBack here does nothing, so switching state before
    /// the phase fields are filled has no effect in this class.
    /// </summary>
    public override void Start( GameWorldData worldData )
    {
        base.Start( worldData );

        m_ePreGameState = GameState.NONE;

        ChangeGameState( GameState.PREPARE );

        m_nCurrentPhase = 0;
        m_nMaxPhase = (int)MAX_COST_PHASE.MAX_COUNT -1;
        // 15000 ms of deployment in a normal match, cut to 1000 in single test mode.
        m_nDepolyTime = 15000;

        if( GameWorld.Get()._singleTestMode == true )
        {
            m_nDepolyTime = 1000;   // 1초로 설정 
        }

        // commonInfoData is reused for every lookup; each value is copied out before the next
        // GetData overwrites it.
        commonInfo    commonInfoData;
        TableManager.Get().m_CommonInfoTable.GetData( lCodeCost1, out commonInfoData );

        listPhaseData[(int)MAX_COST_PHASE.MANA_1].nMaxCost = (int)commonInfoData.param;
        // The first phase starts at zero and is in force from the start of PLAY; CheckPhase never
        // reads this time, as it only compares against the next entry.
        listPhaseData[(int)MAX_COST_PHASE.MANA_1].nPhaseStartTime = 0;

        TableManager.Get().m_CommonInfoTable.GetData( lCodeCost2, out commonInfoData );
        listPhaseData[(int)MAX_COST_PHASE.MANA_2].nMaxCost = (int)commonInfoData.param;
        TableManager.Get().m_CommonInfoTable.GetData( lCodeTime2, out commonInfoData );
        listPhaseData[(int)MAX_COST_PHASE.MANA_2].nPhaseStartTime = (int)commonInfoData.param;

        TableManager.Get().m_CommonInfoTable.GetData( lCodeCost3, out commonInfoData );
        listPhaseData[(int)MAX_COST_PHASE.MANA_3].nMaxCost =  (int)commonInfoData.param;
        TableManager.Get().m_CommonInfoTable.GetData( lCodeTime3, out commonInfoData );
        listPhaseData[(int)MAX_COST_PHASE.MANA_3].nPhaseStartTime = (int)commonInfoData.param;

        // ORIGINAL_TYPE with zero start mana and zero regen time; later phases change only the
        // cap, through SetManaMax in CheckPhase.
        for( int i = 0; i < m_PlayerManager.Length; i++ )
        {
            m_PlayerManager[i].InitManaSystem( listPhaseData[(int)MAX_COST_PHASE.MANA_1].nMaxCost, GameManaSystem.MANA_SYSTEM_TYPE.ORIGINAL_TYPE, 0, 0 );
        }
    }

    /// <summary>
    /// Only PLAY does anything here: it logs that play has begun.
    /// </summary>
    protected override void ChangeStateCallBack( GameState eCurState, GameState ePreState )
    {
        switch( eCurState )
        {
            case GameState.PREPARE:
                break;
            case GameState.PLAY:
                Debug.Log("GamePlayStart");
                break;
            case GameState.PVP_UNIT_DEPLOY:
                break;
            case GameState.GAMEOVER:
                break;
            case GameState.PVP_GAMEOVER_WIN:
                break;    
            case GameState.PVP_GAMEOVER_LOSE:
                break;    
            case GameState.PVE_PAUSE:
                break;
        }

        return;
    }
    
    /// <summary>
    /// Branches on the m_eGameState field. In a GamePVP match the timeline is PREPARE for 1500,
    /// PVP_UNIT_DEPLOY for m_nDepolyTime (15000, or 1000 in test mode), then PLAY, where every
    /// update checks for a mana phase change.
    /// </summary>
    protected override void UpdateGameState( GameState eCurState )
    {
        switch( m_eGameState )
        {
            case GameState.PREPARE:
                // Outside GamePVP mode no timer moves the game out of PREPARE; only a
                // GAME_STATE_SWITCH event can.
                if( GameWorld.Get().m_eGameMode == ZALRANEXGameMode.GamePVP )
                {
                    if( m_nStateProcessTime > 1500 )
                    {
                        ChangeGameState( GameState.PVP_UNIT_DEPLOY );
                    }
                }
                break;

            case GameState.PVP_UNIT_DEPLOY:
                    // Unlike PREPARE, this wait does not depend on the game mode.
                    if( m_nStateProcessTime > m_nDepolyTime )
                    {
                        ChangeGameState( GameState.PLAY );
                    }
                break;

            case GameState.PLAY:
                CheckPhase( m_nStateProcessTime );
                break;

            case GameState.GAMEOVER:
                break;

            case GameState.PVP_GAMEOVER_LOSE:
                break;

            case GameState.PVP_GAMEOVER_WIN:
                break;
        }

        return;
    }
	
    public void WorldEventListener( WORLD_EVENT_TYPE eEventType, System.Object param1, System.Object param2 )
    {
        switch( eEventType )
        {
            case WORLD_EVENT_TYPE.HERO_DIE:
                break;
            case WORLD_EVENT_TYPE.HERO_CREATE:
                break;
            case WORLD_EVENT_TYPE.HERO_CREATE_COMMAND:
                break;
            case WORLD_EVENT_TYPE.GAME_COREOBJECT_ALL_DESTROYED:
                break;
            case WORLD_EVENT_TYPE.GAME_HERO_SYSTEM_ALL_DIE:
            {
            }
            break;
            case WORLD_EVENT_TYPE.GAME_STATE_SWITCH:
            {
                // param1 is unboxed, so it must hold a GameState value; null or an unrelated type
                // throws at this cast.
                GameState newState = (GameState)param1;
                ChangeGameState( newState );
                break;
            }
        }
    }
}




/// <summary>
/// Two-lane PVP: each side has two towers and two summon points, and destroying an enemy tower
/// scores a point until the timed normal phase ends.
/// </summary>
public class GameManagerPVP2Way : GameManager
{
    /// <summary>
    /// The only mode; InitManager always selects it.
    /// </summary>
    public enum MODE
    {
        MODE1_ADV1,       
    }

    /// <summary>
    /// In the normal phase, tower kills add score; in sudden death, the next tower kill ends the
    /// game.
    /// </summary>
    private enum GAME_PHASE
    {
        MODE1AD1_NORMAL,
        MODE1AD1_NORMAL_SUDDEN_DEATH,
    }

    public MODE     m_eMode
    {
        get;
        private set;
    }

    /// <summary>
    /// Tower kills credited to each player, indexed by ZALRANEXPlayerType.
    /// </summary>
    int[]           nPlayerScore;
    struct ManaPhase
    {
        public int nManaRegenTime;
        public int nManaMax;
    }

    /// <summary>
    /// Match phase; separate from nCurrentPhase, which indexes ManaPhaseData.
    /// </summary>
    GAME_PHASE      eCurPhase;
    /// <summary>
    /// Table keys for start mana, mana cap and regen time.
    /// </summary>
    static long     lStartMana           = 16;
    static long     lMaxMana             = 17;
    static long     lManaGenerateTime    = 18;

    /// <summary>
    /// Per-phase table keys: entry i of ManaPhaseData takes its regen time from lManaRegenTime[i]
    /// and its cap from llistMaxMana[i].
    /// </summary>
    static long[]   lManaRegenTime =     { 42, 45, 48 };
    static long[]   llistMaxMana =       { 41, 44, 47 };
    ManaPhase[]   ManaPhaseData = new ManaPhase[ 3 ];
    /// <summary>
    /// Length of the normal phase; the 180*1000 default is replaced from the table in InitManager.
    /// </summary>
    int             nNormalPhaseTime = 180*1000;
    /// <summary>
    /// State times after which mana phases 1 and 2 begin.
    /// </summary>
    int             nPhaseStartTime_1;
    int             nPhaseStartTime_2;
    int             nCurrentPhase = 1;
    /// <summary>
    /// Hero spawn delay per count of dead heroes, read through GetHeroDepolyTime.
    /// </summary>
    int[]           nHeroSpawnTime = new int[ 3 ];
    /// <summary>
    /// Last whole second announced by the sudden-death countdown.
    /// </summary>
    int             nSuddenDeathEnterCount;

    /// <summary>
    /// Same listeners as GameManagerPVP, plus GAME_COREOBJECT_DESTROYED, which drives scoring and
    /// sudden death.
    /// </summary>
    public GameManagerPVP2Way()
    {
        GameWorldEventManager.Get().AddListener( WORLD_EVENT_TYPE.HERO_DIE,                  WorldEventListener );
        GameWorldEventManager.Get().AddListener( WORLD_EVENT_TYPE.HERO_CREATE_COMMAND,  WorldEventListener );
        GameWorldEventManager.Get().AddListener( WORLD_EVENT_TYPE.HERO_CREATE,          WorldEventListener );
        GameWorldEventManager.Get().AddListener( WORLD_EVENT_TYPE.GAME_HERO_SYSTEM_ALL_DIE, WorldEventListener );
        GameWorldEventManager.Get().AddListener( WORLD_EVENT_TYPE.GAME_STATE_SWITCH, WorldEventListener );
        GameWorldEventManager.Get().AddListener( WORLD_EVENT_TYPE.GAME_COREOBJECT_ALL_DESTROYED, WorldEventListener );
        GameWorldEventManager.Get().AddListener( WORLD_EVENT_TYPE.GAME_COREOBJECT_DESTROYED, WorldEventListener );
    }


    /// <summary>
    /// InitManager runs after base.Start because it reads m_PlayerManager and m_nMaxPlayerNum.
    /// </summary>
    public override void Start( GameWorldData data )
    {
        base.Start( data );
        InitManager();
    }
    
    /// <summary>
    /// Fixes the mode and enters PVP_UI_OUT, then loads mana phases, phase times and spawn delays
    /// from the table. It starts every player's mana system on phase 0 and zeroes the scores. It
    /// then places towers and summon points for both sides.
    /// </summary>
    void InitManager()
    {
        m_eMode = MODE.MODE1_ADV1;
        if( m_eMode == MODE.MODE1_ADV1 )
        {
            m_bForceAttack = true;
        }

        m_ePreGameState = GameState.NONE;

        ChangeGameState( GameState.PVP_UI_OUT );

        commonInfo    commonInfoData;
        
        // 초기 마나
        TableManager.Get().m_CommonInfoTable.GetData( lStartMana , out commonInfoData );
        int nStartMana = (int)commonInfoData.param;

        // 초기 마나 통
        TableManager.Get().m_CommonInfoTable.GetData( lMaxMana, out commonInfoData );
        int nMaxMana = (int)commonInfoData.param;

        // 마나 차는 시간.
        TableManager.Get().m_CommonInfoTable.GetData( lManaGenerateTime, out commonInfoData );
        int nManaGenerateTime = (int)commonInfoData.param;

        // In this mode nCurrentPhase becomes 0, so players start on ManaPhaseData[0] rather than
        // on the field's initial value of 1.
        if( m_eMode == MODE.MODE1_ADV1 )
        {
            nCurrentPhase = 0;
            eCurPhase = GAME_PHASE.MODE1AD1_NORMAL;

            // 어드밴스 적진 전략
            for( int i = 0; i < (int)MANA_SYSTEM_PHASE.MAX_COUNT; i++ )
            {
                ManaPhaseData[i] = new ManaPhase();

                TableManager.Get().m_CommonInfoTable.GetData( lManaRegenTime[i], out commonInfoData );
                ManaPhaseData[i].nManaRegenTime = (int)commonInfoData.param;

                TableManager.Get().m_CommonInfoTable.GetData( llistMaxMana[i], out commonInfoData );
                ManaPhaseData[i].nManaMax = (int)commonInfoData.param;
            }


            // Keys 43 and 46 give the mana phase start times, and key 49 gives the normal phase
            // length.
            TableManager.Get().m_CommonInfoTable.GetData( 43, out commonInfoData );
            nPhaseStartTime_1 = (int)commonInfoData.param;

            TableManager.Get().m_CommonInfoTable.GetData( 46, out commonInfoData );
            nPhaseStartTime_2 = (int)commonInfoData.param;

            TableManager.Get().m_CommonInfoTable.GetData( 49, out commonInfoData );
            nNormalPhaseTime = (int)commonInfoData.param;

            // Reads keys 50, 51 and so on, one per UNIT_LEVEL; nHeroSpawnTime has three slots, so
            // UNIT_LEVEL.MAX_COUNT must not exceed three.
            for( int i = 0; i < (int)UNIT_LEVEL.MAX_COUNT; i++ )
            {
                TableManager.Get().m_CommonInfoTable.GetData( 50+i, out commonInfoData );
                nHeroSpawnTime[i] = (int)commonInfoData.param;
            }
        }

        for( int i = 0; i < m_PlayerManager.Length; i++ )
        {
            // CR_TYPE, with the table's start mana and the cap and regen time of phase 0.
            m_PlayerManager[i].InitManaSystem( ManaPhaseData[nCurrentPhase].nManaMax, GameManaSystem.MANA_SYSTEM_TYPE.CR_TYPE, nStartMana, ManaPhaseData[nCurrentPhase].nManaRegenTime );
        }

        // Sized from m_nMaxPlayerNum and indexed by ZALRANEXPlayerType, so both player values must be
        // below that count.
        nPlayerScore = new int[ m_nMaxPlayerNum ];
        
        System.Array.Clear( nPlayerScore, 0, nPlayerScore.Length );

        eCurPhase = GAME_PHASE.MODE1AD1_NORMAL;

        // Tower layout: Player1's two towers stand at x = -37.16 and Player2's at x = 37.16; on
        // each side, gate 0 is at y = -11 and gate 1 at y = 11.
        Vector2 NormalPos = new Vector2( 37.16f, 11 );

        {
            Entity Obj = null;
          
            long player1MineTowerCode = 0;
            long enemyMineTowerCode = 0;

            // GetTowerCode(true) is asked of the local user's side and false of the other side, so
            // the codes each client uses depend on who is playing here.
            if( GameWorld.Get().eUserPlayerType == ZALRANEXPlayerType.Player1 )
            {
                player1MineTowerCode = m_PlayerManager[(int)ZALRANEXPlayerType.Player1].GetTowerCode(true);
                enemyMineTowerCode = m_PlayerManager[(int)ZALRANEXPlayerType.Player2].GetTowerCode(false);
            }
            else
            {
                enemyMineTowerCode = m_PlayerManager[(int)ZALRANEXPlayerType.Player2].GetTowerCode(true);
                player1MineTowerCode = m_PlayerManager[(int)ZALRANEXPlayerType.Player1].GetTowerCode(false);
            }
            UIInGameCoreObjectGage gageUI = UIInGameCoreObjectGage.Get();
          
            // Towers are created only when the gauge UI exists, and each is linked to it in
            // creation order: Player1 gate 0, Player1 gate 1, Player2 gate 0, Player2 gate 1.
            if(gageUI != null)
            {
                gageUI.AutoSwap();
                Obj = GameWorld.Get().CreateMapObject(NormalPos.x * -1, NormalPos.y * -1, ZALRANEXPlayerType.Player1, player1MineTowerCode, true);
                Obj.GateNum = 0;
                if(gageUI != null) gageUI.SetEntityLink(Obj);

                Obj = GameWorld.Get().CreateMapObject(NormalPos.x * -1, NormalPos.y, ZALRANEXPlayerType.Player1, player1MineTowerCode, true);
                Obj.GateNum = 1;
                if(gageUI != null) gageUI.SetEntityLink(Obj);
        
                Obj = GameWorld.Get().CreateMapObject(NormalPos.x, NormalPos.y * -1, ZALRANEXPlayerType.Player2, enemyMineTowerCode, true);
                Obj.GateNum = 0;
                if(gageUI != null) gageUI.SetEntityLink(Obj);

                Obj = GameWorld.Get().CreateMapObject(NormalPos.x, NormalPos.y, ZALRANEXPlayerType.Player2, enemyMineTowerCode, true);
                Obj.GateNum = 1;
                if(gageUI != null) gageUI.SetEntityLink(Obj);
            }
        }

        // Summon points mirror the towers: Player1 at the negative x of _unitStartPos and Player2
        // at the positive x, each with a lower and an upper lane, and index 0 selects the lower
        // one. Example: with _unitStartPos (30, 8), Player1 gets (-30, -8) and (-30, 8).
        SummonPositionManager summon = GameWorld.Get().GetGameManager().GetSummonPositonManager(ZALRANEXPlayerType.Player1);
        summon.Clear();
        summon.ArrowDisable(false);
        summon.Add( -GameWorldInterface.Get()._unitStartPos.x, -(int)GameWorldInterface.Get()._unitStartPos.y );
        summon.Add( -GameWorldInterface.Get()._unitStartPos.x, (int)GameWorldInterface.Get()._unitStartPos.y );
        summon.SetPosIndex(0);

        summon = GameWorld.Get().GetGameManager().GetSummonPositonManager(ZALRANEXPlayerType.Player2);
        summon.Clear();
        summon.ArrowDisable(false);
        summon.Add( (int)GameWorldInterface.Get()._unitStartPos.x, -(int)GameWorldInterface.Get()._unitStartPos.y );
        summon.Add( (int)GameWorldInterface.Get()._unitStartPos.x, (int)GameWorldInterface.Get()._unitStartPos.y );
        summon.SetPosIndex(0);
    }

    /// <summary>
    /// Returns the delay for the player's dead-hero count: 0 deaths reads entry 0, 1 death entry 1,
    /// and 2 deaths entry 2. The count must stay within 0 to 2, as the array holds three entries.
    /// </summary>
    public override int GetHeroDepolyTime(ZALRANEXPlayerType eType)
    {
        return nHeroSpawnTime[ m_PlayerManager[(int)eType].CheckCntHeroDie() ];
    }

    /// <summary>
    /// Entering PLAY resets the in-game guide and the hero check timer, so the no-hero reminder
    /// counts from the start of play.
    /// </summary>
    protected override void ChangeStateCallBack( GameState eCurState, GameState ePreState )
    {
        switch( eCurState )
        {
            case GameState.PREPARE:
                break;
            case GameState.PLAY:
                InGameGuide.Get().init();
                m_nHeroCheckTime = 0;
                Debug.Log("GamePlayStart");
                break;
            case GameState.PVP_UNIT_DEPLOY:
                break;
            case GameState.GAMEOVER:
                break;
            case GameState.PVP_GAMEOVER_WIN:
                break;    
            case GameState.PVP_GAMEOVER_LOSE:
                break;    
            case GameState.PVE_PAUSE:
                break;
        }

        return;
    }
    
    /// <summary>
    /// Credits one tower kill; the listener passes the enemy of the destroyed tower's owner.
    /// </summary>
    void AddGameScore( ZALRANEXPlayerType ePlayerType )
    {
        nPlayerScore[(int)ePlayerType]++;
    }

    /// <summary>
    /// Timeline: PVP_UI_OUT for 2000 ms during a tutorial and 4000 otherwise, then PREPARE for
    /// 1500, then PLAY. Both waits run only in GamePVP mode.
    /// </summary>
    protected override void UpdateGameState( GameState eCurState )
    {
        switch( m_eGameState )
        {
            case GameState.PVP_UI_OUT:
            {
                if( GameWorld.Get().m_eGameMode == ZALRANEXGameMode.GamePVP )
                {
                    if (TutorialManager.Get() != null && TutorialManager.Get().isPlay())
                    {
                        if( m_nStateProcessTime > 2000 )
                        {
                            ChangeGameState( GameState.PREPARE );
                        }
                    }
                    else
                    {
                        if( m_nStateProcessTime > 4000 )
                        {
                            ChangeGameState( GameState.PREPARE );
                        }
                    }
                }
            }
            break;

            case GameState.PREPARE:
                if( GameWorld.Get().m_eGameMode == ZALRANEXGameMode.GamePVP )
                {
                    if( m_nStateProcessTime > 1500 )
                    {
                        ChangeGameState( GameState.PLAY );
                    }
                }
                break;

            case GameState.PLAY:
            {
                switch( eCurPhase )
                {
                    case GAME_PHASE.MODE1AD1_NORMAL:
                    {
                        // When the normal phase runs out, the player with more tower kills wins by
                        // TIME_OUT; a tie starts sudden death instead.
                        if( nStateProcessTime > nNormalPhaseTime )
                        {
                            if( nPlayerScore[(int)ZALRANEXPlayerType.Player1] > nPlayerScore[(int)ZALRANEXPlayerType.Player2] )
                            {
                                // Player1 winner
                                SetGameEnd( ZALRANEXPlayerType.Player1, GameEndTypePVP.TIME_OUT, null );
                            }
                            else if( nPlayerScore[(int)ZALRANEXPlayerType.Player1] < nPlayerScore[(int)ZALRANEXPlayerType.Player2] )
                            {
                                // Player2 winner
                                SetGameEnd( ZALRANEXPlayerType.Player2, GameEndTypePVP.TIME_OUT, null );
                            }
                            else
                            {
                                // change to sudden death
                                eCurPhase = GAME_PHASE.MODE1AD1_NORMAL_SUDDEN_DEATH;
                                
                                // eCurPhase changes before the notice is posted, so any tower kill
                                // handled after this ends the game.
                                GameWorldEventManager.Get().PostNotification( WORLD_EVENT_TYPE.GAME_SUDDEN_DEATH_ENTER, null, null );
                            }
                        }
                        else
                        {
                            // Time left in the normal phase; once it falls below 16 seconds, the
                            // countdown announces each new whole second.
                            int nTime = nNormalPhaseTime - nStateProcessTime;
                            if( nTime < 16000 )
                            {
                                int nChangeCount = nTime / 1000;
                                // Posts only when the whole-second value drops. Example: 15999
                                // left gives 15 and posts it, 15500 gives 15 again and posts
                                // nothing, and 14999 posts 14.
                                if( nSuddenDeathEnterCount > nChangeCount )
                                {
                                    nSuddenDeathEnterCount = nChangeCount;
                                    GameWorldEventManager.Get().PostNotification( WORLD_EVENT_TYPE.GAME_SUDDEN_DEATH_ENTER_COUNT, nSuddenDeathEnterCount, null );
                                }
                            }
                            else
                            {
                                // While 16 seconds or more remain, the counter follows the
                                // remaining whole seconds. For example, 16000 sets 16, and the
                                // first update below that then posts 15.
                                nSuddenDeathEnterCount = nTime / 1000;
                            }
                        }
                    }
                    break;

                    // Sudden death has no timer; only tower events end it.
                    case GAME_PHASE.MODE1AD1_NORMAL_SUDDEN_DEATH:
                    {
                    }
                    break;
                }

                // The else-if allows at most one mana phase step per update. Each step sets the
                // regen time and cap for players 0 to m_nMaxPlayerNum - 1 and posts the new phase
                // number with GAME_SYSTEMBUFF_CHANGE. This runs in both the normal phase and
                // sudden death.
                if( nStateProcessTime > nPhaseStartTime_1 && nCurrentPhase == 0 )
                {
                    nCurrentPhase = 1;

                    for( int i = 0; i < m_nMaxPlayerNum; i++ )
                    {
                        m_PlayerManager[i].SetManaRegenTime( ManaPhaseData[nCurrentPhase].nManaRegenTime );
                        m_PlayerManager[i].SetManaMax( ManaPhaseData[nCurrentPhase].nManaMax );
                    }

                    GameWorldEventManager.Get().PostNotification( WORLD_EVENT_TYPE.GAME_SYSTEMBUFF_CHANGE, 1, null );
                }
                else if( nStateProcessTime > nPhaseStartTime_2 && nCurrentPhase == 1 )
                {
                    nCurrentPhase = 2;

                    for( int i = 0; i < m_nMaxPlayerNum; i++ )
                    {
                        m_PlayerManager[i].SetManaRegenTime( ManaPhaseData[nCurrentPhase].nManaRegenTime );
                        m_PlayerManager[i].SetManaMax( ManaPhaseData[nCurrentPhase].nManaMax );
                    }

                    GameWorldEventManager.Get().PostNotification( WORLD_EVENT_TYPE.GAME_SYSTEMBUFF_CHANGE, 2, null );
                }

                // The timer is reset whenever the local user has a hero on the field. Once it
                // passes 3000 with no hero, a pop message or guide check fires. nHeroMakeMsg = 1
                // then keeps it from firing again.
                if( m_PlayerManager[(int)GameWorld.Get().eUserPlayerType].CheckHeroInField() == true )
                {
                    m_nHeroCheckTime = 0;
                }
                else if( m_nHeroCheckTime > 3000 && nHeroMakeMsg != 1 )
                {
                    if( InGameGuide.Get().Use() == false )
                        GameWorldEventManager.Get().PostNotification( WORLD_EVENT_TYPE.GAME_POP_MESSAGE, 1, 9990305 );
                    else
                        InGameGuide.Get().CheckValue(InGameGuide.CheckType.CREATE_HERO, 1, ZALRANEXPlayerType.Player1);
                    nHeroMakeMsg = 1;
                }
            }
            break;

            case GameState.GAMEOVER:
                break;

            case GameState.PVP_GAMEOVER_LOSE:
                break;

            case GameState.PVP_GAMEOVER_WIN:
                break;

            case GameState.PVP_GAMEOVER_DRAW:
                break;
        }

        return;
    }

    /// <summary>
    /// Posts the presentation request for the end type, with the winner and param, then sets the
    /// win or lose state for the local user. Other end types post nothing but still change state.
    /// </summary>
    public void SetGameEnd( ZALRANEXPlayerType eWinPlayer, GameEndTypePVP eEndType, System.Object param )
    {
        switch( eEndType )
        {
            case GameEndTypePVP.CORE_OBJECT_DESTROYED:
                GameWorldEventManager.Get().PostNotification( WORLD_EVENT_TYPE.DIRECTION_REQUEST_PVP_GAMEOVER_TOWER_DESTROYED, eWinPlayer, param );
                break;
        
            case GameEndTypePVP.HERO_DEAD:
                GameWorldEventManager.Get().PostNotification( WORLD_EVENT_TYPE.DIRECTION_REQUEST_PVP_GAMEOVER_HERO_DEAD, eWinPlayer, param );
                break;

            case GameEndTypePVP.TIME_OUT:
                GameWorldEventManager.Get().PostNotification( WORLD_EVENT_TYPE.DIRECTION_REQUEST_PVP_GAMEOVER_TIMEOVER, eWinPlayer, param );
                break;
        }

        if( GameWorld.Get().eUserPlayerType == eWinPlayer )
        {
            ChangeGameState( GameState.PVP_GAMEOVER_WIN );
        }
        else
        {
            ChangeGameState( GameState.PVP_GAMEOVER_LOSE );
        }
    }
	
    public void WorldEventListener( WORLD_EVENT_TYPE eEventType, System.Object param1, System.Object param2 )
    {
        switch( eEventType )
        {
            case WORLD_EVENT_TYPE.HERO_DIE:
            {
                if( m_eMode == MODE.MODE1_ADV1 )
                {
                }
            }
            break;
            case WORLD_EVENT_TYPE.HERO_CREATE:
            break;
            case WORLD_EVENT_TYPE.HERO_CREATE_COMMAND:
            break;
            case WORLD_EVENT_TYPE.GAME_COREOBJECT_DESTROYED:
            {
                // param1 is the destroyed tower's owner, since GameCoreObjectManager posts its own
                // ePlayerType.
                ZALRANEXPlayerType player = (ZALRANEXPlayerType)param1;
                Entity coreObj = (Entity)param2;

                // In the normal phase the owner's enemy scores. Example: a Player2 tower falls, so
                // Player1 gains a point. In sudden death the owner's enemy wins at once.
                if( eCurPhase == GAME_PHASE.MODE1AD1_NORMAL )
                {
                    AddGameScore( GameWorld.Get().GetEnemyUserType( player ) );
                }
                else if( eCurPhase == GAME_PHASE.MODE1AD1_NORMAL_SUDDEN_DEATH )
                {
                    SetGameEnd( GameWorld.Get().GetEnemyUserType( player ), GameEndTypePVP.CORE_OBJECT_DESTROYED, coreObj );
                }
                // The guide hears of tower losses only outside sudden death.
                if( eCurPhase != GAME_PHASE.MODE1AD1_NORMAL_SUDDEN_DEATH && InGameGuide.Get().Use() )
                {
                    InGameGuide.Get().CheckValue(InGameGuide.CheckType.TOWER_DIE, 1, player);
                }
            }
            break;
            case WORLD_EVENT_TYPE.GAME_COREOBJECT_ALL_DESTROYED:
            {
                ZALRANEXPlayerType player = (ZALRANEXPlayerType)param1;
                Entity coreObj = (Entity)param2;

                // Losing every tower ends the match for the enemy, whatever the phase or score.
                SetGameEnd( GameWorld.Get().GetEnemyUserType( player ), GameEndTypePVP.CORE_OBJECT_DESTROYED, coreObj );
            }
            break;
            case WORLD_EVENT_TYPE.GAME_HERO_SYSTEM_ALL_DIE:
            {
                ZALRANEXPlayerType player = (ZALRANEXPlayerType)param1;
                Entity hero = (Entity)param2;

                // A side whose heroes have all died loses; the enemy wins with HERO_DEAD.
                SetGameEnd( GetEnemyUserType( player ), GameEndTypePVP.HERO_DEAD, hero );
            }
            break;

            case WORLD_EVENT_TYPE.GAME_STATE_SWITCH:
            {
                GameState newState = (GameState)param1;
                ChangeGameState( newState );
                break;
            }
        }
    }
}


/// <summary>
/// One side's towers. It marks a tower destroyed when a TOWER_DESTROY event carries a matching
/// object ID, then posts a per-tower event and, once none are alive, an all-destroyed event. It
/// also reports summed HP figures.
/// </summary>
public class GameCoreObjectManager
{
    /// <summary>
    /// A tracked tower: the ID matched against destroyed objects, a death flag, and the entity
    /// itself.
    /// </summary>
    class CoreObjectInfo
    {
        public int              nObjID;
        public bool             bDeath;
        public Entity           ettObject;
    }

    public readonly ZALRANEXPlayerType                   ePlayerType;
    private List<CoreObjectInfo>                    m_CoreObject        = new List<CoreObjectInfo>();
    private GameManagerPVP2Way                      gameManager;
    /// <summary>
    /// Stays false until the first AddCoreObject. Until then GetCoreObject returns null, the HP
    /// ratio is 1, GetCoreObjectHP is 1, and CheckCoreObject does nothing.
    /// </summary>
    private bool                                    bCoreObjectAdd;
    /// <summary>
    /// Both stay -1 until SetTotalHp sets them.
    /// </summary>
    private long                                    m_MaxtotalHp        = -1;
    private long                                    m_CurTotalHp        = -1;

    public GameCoreObjectManager( ZALRANEXPlayerType ePlayerType )
    {
        this.ePlayerType = ePlayerType;
        bCoreObjectAdd = false;
        // Every instance subscribes, so each hears every tower destruction and filters by ID.
        GameWorldEventManager.Get().AddListener( WORLD_EVENT_TYPE.TOWER_DESTROY,          WorldEventListener );
    }

    private void SetTotalHp( long hp )
    {
        m_CurTotalHp = m_MaxtotalHp = hp;
    }

    /// <summary>
    /// Adds the signed amount to the running total and reports whether it has reached zero or
    /// below. Example: with 100 left, -100 leaves 0 and returns true.
    /// </summary>
    private bool CalculateCurHp( long hp )
    {
        m_CurTotalHp += hp;

        if( m_CurTotalHp <= 0 )
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Sums current HP straight from each tracked entity, destroyed or not; it does not read
    /// m_CurTotalHp.
    /// </summary>
    public long GetCurTotalHp()
    {
        long _curHp = 0;
        for( int i = 0 ; i < m_CoreObject.Count ; ++i )
        {
            _curHp += m_CoreObject[ i ].ettObject.nCurHP;
        }
        return _curHp;
    }

    private long GetMaxTotalHp()
    {
        return m_MaxtotalHp;
    }

    /// <summary>
    /// Nothing checks for duplicates: adding the same entity twice lists it twice in every sum and
    /// count.
    /// </summary>
    public void AddCoreObject( Entity nObj)
    {
        CoreObjectInfo coreObjinfo = new CoreObjectInfo();
        coreObjinfo.nObjID = nObj.nObjID;
        coreObjinfo.bDeath = false;
        coreObjinfo.ettObject = nObj;
        m_CoreObject.Add( coreObjinfo );
        bCoreObjectAdd = true;
    }

    /// <summary>
    /// Returns null when the index is past the end or nothing has been added.
    /// </summary>
    public Entity GetCoreObject(int index)
    {
        if( index < m_CoreObject.Count && bCoreObjectAdd )
        {
            return m_CoreObject[ index ].ettObject;
        }

        return null;
    }

    /// <summary>
    /// First tower not marked destroyed, in insertion order, or null.
    /// </summary>
    public Entity GetALiveCoreObject( )
    {
        for( int i = 0 ; i < m_CoreObject.Count ; ++i )
        {
            if( !m_CoreObject[ i ].bDeath )
            {
                return m_CoreObject[ i ].ettObject;
            }
        }

        return null;
    }

    /// <summary>
    /// First tower marked destroyed, in insertion order, or null.
    /// </summary>
    public Entity GetDestroyedCoreObject( )
    {
        for( int i = 0 ; i < m_CoreObject.Count ; ++i )
        {
            if( m_CoreObject[ i ].bDeath )
            {
                return m_CoreObject[i].ettObject;
            }
        }

        return null;
    }

    //코어객체의 전체 수량이 파괴된 수량
    public int GetDestroyedCount()
    {
        int tCount = 0;
        for( int i = 0; i < m_CoreObject.Count; i++ )
        {
            if( m_CoreObject[i].bDeath)
            {
                tCount++;
            }
        }

        return tCount;
    }

    /// <summary>
    /// Marks every entry whose ID matches and posts GAME_COREOBJECT_DESTROYED for each of them,
    /// counting the survivors in the same pass. If none survive, it posts
    /// GAME_COREOBJECT_ALL_DESTROYED.
    /// </summary>
    private void CheckCoreObject(int nDeathObjectID)
    {
        if( !bCoreObjectAdd )
        {
            return;
        }

        int iAliveCount = 0;
        Entity coreObj = null;
        for( int i = 0 ; i < m_CoreObject.Count ; ++i )
        {
            if( m_CoreObject[ i ].nObjID == nDeathObjectID )
            {
                coreObj = m_CoreObject[i].ettObject;
                m_CoreObject[ i ].bDeath = true;
                // The per-tower event goes out inside the loop, before the all-destroyed check, so
                // listeners see the last tower's loss before the all-destroyed event.
                GameWorldEventManager.Get().PostNotification( WORLD_EVENT_TYPE.GAME_COREOBJECT_DESTROYED, ePlayerType, m_CoreObject[ i ].ettObject );
            }
            if( !m_CoreObject[ i ].bDeath )
            {
                iAliveCount ++;
            }
        }

        // The alive count covers the whole list on every call. If no entry here is alive, a
        // destroyed ID from elsewhere still posts this event, with coreObj null.
        if( iAliveCount == 0 )
        {
            GameWorldEventManager.Get().PostNotification( WORLD_EVENT_TYPE.GAME_COREOBJECT_ALL_DESTROYED, ePlayerType, coreObj);
        }
    }

    public void Update(int nDeltaMilliSec)
    {
    }

    /// <summary>
    /// Summed current HP over summed buffed max HP. Example: towers at 500/1000 and 1000/1000 give
    /// 1500/2000 = 0.75.
    /// </summary>
    public float GetCoreObjectHPRatio()
    {
        if( !bCoreObjectAdd )
        {
            return 1.0f;
        }

        float fCurHP = 0.0f;
        float fMaxHP = 0.0f;
        for( int i = 0 ; i < m_CoreObject.Count ; ++i )
        {
            fCurHP += m_CoreObject[ i ].ettObject.nCurHP;
            fMaxHP += m_CoreObject[ i ].ettObject.GetParameterDataWithBuff(EntityParameter.NAME.MaxHealthPoint);
        }

        return fCurHP / fMaxHP;
    }

    /// <summary>
    /// Summed current HP, divided by ten in integer division: 1234 + 567 = 1801 gives 180.
    /// </summary>
    private long GetCoreObjectHP()
    {
        if( !bCoreObjectAdd )
        {
            return 1;
        }

        long totalHP = 0;
        long clearBonus = 10;
        for( int i = 0 ; i < m_CoreObject.Count ; ++i )
        {
            totalHP += m_CoreObject[ i ].ettObject.nCurHP;
        }

        return totalHP / clearBonus;
    }

    public void WorldEventListener( WORLD_EVENT_TYPE eEventType, System.Object param1, System.Object param2 )
    {
        switch( eEventType )
        {
            case WORLD_EVENT_TYPE.TOWER_DESTROY:
            {
                // The as-cast makes a null or non-Entity param1 skip the check.
                Entity coreObj = param1 as Entity;
                if( coreObj != null )
                {
                    CheckCoreObject( coreObj.nObjID );
                }
            }
            break;
        }
    }
}
