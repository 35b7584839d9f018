/*
 * Drives one side of a match. It owns that side's deck, mana, hero, core-object and
 * summon-position systems, plus a production queue in PVP mode only; the constructor builds them,
 * NotifyInitEvent announces them and Update advances them each frame. The constructor picks a
 * controller from the deck's AI code: zero means a user, codes below 9990000 a table-tuned AI run
 * by AIUpdate, and all others a DummyAI run by AIUpdateDA. The DummyAI scores both armies, picks
 * cards by type, switches summon lanes and steers the hero. Both AI paths act at most once per
 * accumulated 1000 ms, and only in the PVP_UNIT_DEPLOY or PLAY states; their lane-swap fields are
 * static and so shared by every instance.
 */
using UnityEngine;
using System.Collections.Generic;

public class InGamePlayerManager
{
    /// <summary>
    /// Controller kind chosen in the constructor; Update runs AIUpdate for AI, AIUpdateDA for
    /// DummyAI, and no AI step for USER.
    /// </summary>
    public enum USER_TYPE
    {
        AI,
        USER,
        DummyAI,
    }

    /// <summary>
    /// Static, so shared by all instances: while true, AIUpdateDA stops re-aiming its summon lane
    /// at the leading enemy unit; a lane swap sets it, and queuing a card without the swap mark
    /// while spopop is false clears it.
    /// </summary>
    private static bool spop = false;
    /// <summary>
    /// Lane swaps AIUpdateDA may still make; the DummyAI constructor sets 100, or 1 for tutorial
    /// codes, and each swap decrements it.
    /// </summary>
    private static int spopint = 0;

    /// <summary>
    /// Lane index AIUpdateDA applies to its summon-position manager while lane tracking is active;
    /// the tracking code sets it to 0 or 1, and a swap copies the manager's index into it.
    /// </summary>
    private static int spIndex = 0;
    /// <summary>
    /// Countdown in ms, decremented by every AIUpdateDA call in the playing states before
    /// throttling; swaps need it below zero, and 35000 minus it is the time DupEvent checks.
    /// </summary>
    private static int spoptime = 35000;
    /// <summary>
    /// Once a tracked lane flip happens after an own core was destroyed, AIUpdateDA replaces its
    /// swap branch with a guide notification.
    /// </summary>
    private static bool spopop = false;

    /// <summary>
    /// Compares buff types by value and hashes them by their integer value for the dicDeckBuff
    /// dictionary.
    /// </summary>
    private class EnumComparer : IEqualityComparer<GameManager.DECK_BUFF_TYPE>
    {
        public bool Equals(GameManager.DECK_BUFF_TYPE x, GameManager.DECK_BUFF_TYPE y)
            { return x == y; }
        public int GetHashCode(GameManager.DECK_BUFF_TYPE obj)
            { return (int)obj; }
    }

    private InGamePlayerManager.USER_TYPE m_eUserType;

    private GameManaSystem              m_ManaSystem;

    private HeroManageSystem            m_HeroManageSystem;
    private InGameDeckData              m_DeckData;
    private GameCoreObjectManager       m_CoreObjectManager;
    private SummonPositionManager       m_SummonPosManager;

    private ProductionQueueSystem       m_QueueSystem;

    /// <summary>
    /// Bounds for the random gauge threshold in AIUpdate, compared against the gauge ratio times
    /// 1000; they come from the aiInfo table, or default to 300 and 1000.
    /// </summary>
    private int                         m_nManaTriggerMin;
    private int                         m_nManaTriggerMax;
    /// <summary>
    /// Bounds for the random mana budget AIUpdate uses to filter candidate cards by cost.
    /// </summary>
    private int                         m_nManaCostMin;
    private int                         m_nManaCostMax;
    /// <summary>
    /// Current threshold; rerolled with Random.Range, whose int upper bound is exclusive, each time
    /// it fires.
    /// </summary>
    private int                         m_nManaTrigger;
    /// <summary>
    /// Reused by each AIUpdate decision, so it is cleared rather than reallocated.
    /// </summary>
    private List<UnitCardData>          listCandidateUnit = new List<UnitCardData>();
    /// <summary>
    /// When true, AIUpdate sends an idle hero on patrol; it is only set when the aiInfo table entry
    /// was found.
    /// </summary>
    private bool                        m_bRecFreeHero;
    /// <summary>
    /// Countdown to the next AI decision; it is reset to 1000 rather than carried over, so any time
    /// past zero is dropped.
    /// </summary>
    private int                         nUpdateTime = 1000;
    /// <summary>
    /// Countdown that forces a hero summon in AIUpdateDA; each decision tick that fails the level
    /// roll reduces it by 1000.
    /// </summary>
    private int                         heroTime = 5000;
    /// <summary>
    /// Level used by AIUpdateDA's Random.value * 100 &lt;= aiLevel rolls: 100 passes every roll,
    /// and lower values pass proportionally less often.
    /// </summary>
    private int                         aiLevel;
    private bool                        isTuto;

    /// <summary>
    /// Static flags shared by all instances; both AI paths summon units or manage heroes only while
    /// these are true.
    /// </summary>
    public static bool m_bCrateUnit;
    public static bool m_bCreateHero;

    /// <summary>
    /// Skill codes recorded by AddDeckBuff, kept apart from the timed buffs in dicDeckBuff.
    /// </summary>
    private List<long> m_listDeckBuff;
    private Dictionary<GameManager.DECK_BUFF_TYPE, GameManager.DECK_BUFF_DATA> dicDeckBuff 
        = new Dictionary<GameManager.DECK_BUFF_TYPE, GameManager.DECK_BUFF_DATA>(new EnumComparer());
    /// <summary>
    /// Side this manager controls; it is passed to every subsystem and to every world command the
    /// AI issues.
    /// </summary>
    public ZALRANEXPlayerType ePlayerType { get; private set; }

    /// <summary>
    /// Chooses the controller from data.m_lAICode, then builds the subsystems; the deck data is
    /// created first because the hero system is built from its hero list.
    /// </summary>
    public InGamePlayerManager(ZALRANEXPlayerType ePlayerType, DeckSaveData data)
    {
        this.ePlayerType = ePlayerType;

        // Zero marks a user-controlled deck, which gets no AI tuning.
        if (data.m_lAICode == 0)
        {
            m_eUserType = USER_TYPE.USER;
        }
        else if (data.m_lAICode < 9990000)
        {
            m_eUserType = USER_TYPE.AI;
            aiInfo info;
            // A found entry supplies [min, max] pairs for the gauge trigger and for the mana
            // budget.
            if (TableManager.Get().m_AiInfoTable.GetData(data.m_lAICode, out info))
            {
                m_nManaTriggerMin = info.manaTrigger[0];
                m_nManaTriggerMax = info.manaTrigger[1];
                m_nManaCostMin = info.maxMana[0];
                m_nManaCostMax = info.maxMana[1];
                m_bRecFreeHero = true;
            }
            else
            {
                m_nManaTriggerMin = 300;
                m_nManaTriggerMax = 1000;
                m_nManaCostMin = 2;
                m_nManaCostMax = 10;
                m_bRecFreeHero = false;
            }

            m_bCrateUnit = true;
            m_bCreateHero = true;
            // Sets an initial threshold in [min, max) so the first decision already has one to
            // compare against.
            m_nManaTrigger = Random.Range(m_nManaTriggerMin, m_nManaTriggerMax);
        }
        else
        {
            aiDeckInfo dInfo;
            // A test stage value below -1 overrides the table level: for example, -70 gives
            // aiLevel 70.
            long stp = GameWorldInterface.Get()._singleTestPVEStage;
            Debug.Log("stp"+stp);
            if (stp < -1)
            {
                aiLevel = -(int)stp;
                m_eUserType = USER_TYPE.DummyAI;
            }
            else if(TableManager.Get().m_AiDeckInfoTable.GetData(data.m_lAICode, out dInfo))
            {
                aiLevel = dInfo.difficulty;
            }
            
            m_bCrateUnit = true;
            m_bCreateHero = true;
            // Set unconditionally, so every code at or above 9990000 becomes DummyAI whether or
            // not the test value or table lookup supplied a level.
            m_eUserType = USER_TYPE.DummyAI;
            m_bRecFreeHero = false;
            // Swap budget for ordinary DummyAI decks; tutorial codes lower it below.
            spopint = 100;

            isTuto = false;

             // Tutorial codes reset the shared static lane-swap state and allow exactly one swap.
             if (data.m_lAICode > 9990090)
            {
                Debug.Log("tuto");
                isTuto = true;
                spopint = 1;
                spoptime = 35000;
                spIndex = 0;
                spopop = false;
            }
        }

        m_DeckData = new InGameDeckData(data);

        m_ManaSystem = new GameManaSystem(this.ePlayerType, this);

        m_HeroManageSystem = new HeroManageSystem(this.ePlayerType, m_DeckData.m_listHero);
        m_CoreObjectManager = new GameCoreObjectManager(this.ePlayerType);
        m_SummonPosManager = new SummonPositionManager(this.ePlayerType);

        // Only PVP gets a production queue; elsewhere m_QueueSystem stays null, and Update and
        // NotifyInitEvent skip it.
        if(GameWorld.Get().m_eGameMode == ZALRANEXGameMode.GamePVP)
        {
            m_QueueSystem = new ProductionQueueSystem(this);
        }
        else
        {
            m_QueueSystem = null;
        }

        m_listDeckBuff = new List<long>();
    }

    /// <summary>
    /// Publishes each subsystem through world events so listeners can bind to it; call once after
    /// construction.
    /// </summary>
    public void NotifyInitEvent()
    {
        GameWorldEventManager.Get().PostNotification(WORLD_EVENT_TYPE.GAME_DECK_SYSTEM_INIT, m_DeckData);
        GameWorldEventManager.Get().PostNotification(WORLD_EVENT_TYPE.GAME_MANA_SYSTEM_INIT, m_ManaSystem);
        GameWorldEventManager.Get().PostNotification(WORLD_EVENT_TYPE.GAME_HERO_SYSTEM_INIT, m_HeroManageSystem);
        GameWorldEventManager.Get().PostNotification(WORLD_EVENT_TYPE.GAME_COREOBJECT_MANAGER_INIT, m_CoreObjectManager);

        if(m_QueueSystem != null)
        {
            GameWorldEventManager.Get().PostNotification(WORLD_EVENT_TYPE.GAME_QUEUE_SYSTEM_INIT, m_QueueSystem);
        }
    }

    /// <summary>
    /// Advances every owned system by the same delta, then this side's AI, then the buff timers, in
    /// that order.
    /// </summary>
    public void Update(int nDeltaMilliSec)
    {
        m_ManaSystem.Update(nDeltaMilliSec);
        m_HeroManageSystem.Update(nDeltaMilliSec);
        m_CoreObjectManager.Update(nDeltaMilliSec);
        m_DeckData.Update(nDeltaMilliSec);

        if (m_QueueSystem != null)
        {
            m_QueueSystem.Update(nDeltaMilliSec);
        }

        if (m_eUserType == USER_TYPE.AI)
        {
            AIUpdate(nDeltaMilliSec);
        }
        else if(m_eUserType == USER_TYPE.DummyAI)
        {
            AIUpdateDA(nDeltaMilliSec);
        }

        UpdateDeckBuff(nDeltaMilliSec);
    }
    
    /// <summary>
    /// Spends the mana and uses the card only when both checks pass, so a failed call changes
    /// nothing.
    /// </summary>
    public bool CheckUnitCreate(UnitCardData data)
    {
        if(CheckMana(data.nCost) && data.CheckUseCard())
        {
            UseMana(data.nCost);
            data.UseCard();

            return true;
        }

        return false;
    }

    public int GetUnitRaceCount()
    {
        return m_DeckData.GetUnitRaceCount();
    }

    public long GetTowerCode(bool bBlue)
    {
        if(bBlue)
        {
            return m_DeckData.m_lBlueTowerCode;
        }
        else
        {
            return m_DeckData.m_lRedTowerCode;
        }
    }

    public int GetUserPVPGrade()
    {
        return m_DeckData.m_nGrade;
    }

    /// <summary>
    /// Unit cards are searched first, so a code present in both lists resolves to the unit card.
    /// </summary>
    public UnitCardData GetCardDataByCode(long lCode)
    {
        UnitCardData data = null;
        data = m_DeckData.GetUnitCardDataByCode(lCode);
        if(data == null)
        {
            data =  m_DeckData.GetHeroCardDataByCode(lCode);
        }
        return data;
    }

    public long[] GetDeckBuffInitList()
    {
        return m_DeckData.m_listInitDeckBuff;
    }

    public void ResetInGameDeckData(int nResetType)
    {
        m_DeckData.ResetInGameDeckData(nResetType);
    }

    public int GetInGameDeckCount()
    {
        return m_DeckData.GetAllDeckCount();
    }

    public void InitManaSystem(int nMax, GameManaSystem.MANA_SYSTEM_TYPE eType, int nInitMana = 0, int nRegenTime = 0)
    {
        m_ManaSystem.InitManaSystem(nMax, eType, nInitMana, nRegenTime);
    }

    public void SetManaMax(int nMax)
    {
        m_ManaSystem.nManaMax = nMax;
    }

    public bool CheckMana(int nCost)
    {
        return m_ManaSystem.CheckMana(nCost);
    }

    public bool UseMana(int nCost)
    {
        return m_ManaSystem.UseMana(nCost);
    }

    public void AddMana(int nAmount)
    {
        m_ManaSystem.AddMana(nAmount);
    }

    public void SetManaRegenTime(int nRegenTime)
    {
        m_ManaSystem.nRegenTime = nRegenTime;
    }

    public int GetRemainRecallCoolTime()
    {
        return m_HeroManageSystem.nRemainRecallCoolTime;
    }

    public Entity GetHeroByCode(long lCode)
    {
        return m_HeroManageSystem.GetHeroByCode(lCode);
    }

    public bool CheckHeroUsing()
    {
        return m_HeroManageSystem.CheckHeroUsing();
    }

    public bool CheckHeroInField()
    {
        return m_HeroManageSystem.CheckHeroInField();
    }

    public Entity GetCurrentHero()
    { 
        return m_HeroManageSystem.GetCurrentHero();
    }

    public int CheckCntHeroDie()
    {
        return m_HeroManageSystem.CheckCntHeroDie();
    }

    public int GetDestroyedCoreCount()
    {
        return m_CoreObjectManager.GetDestroyedCount();
    }

    public void AddCoreObject(Entity ettObj)
    {
        m_CoreObjectManager.AddCoreObject(ettObj);
    }

    public Entity GetCoreObject(int index)
    {
        return m_CoreObjectManager.GetCoreObject(index);
    }

    public Entity GetAliveCoreObject()
    {
        return m_CoreObjectManager.GetALiveCoreObject();
    }

    public Entity GetDestroyedCoreObject()
    {
        return m_CoreObjectManager.GetDestroyedCoreObject();
    }

    public SummonPositionManager.SummonPosition GetSummonPosition()
    {
        return m_SummonPosManager.GetSummonPosition();
    }

    public SummonPositionManager GetSummonPositionManager()
    {
        return m_SummonPosManager;
    }


    public long GetCurTotalCoreObjectHp()
    {
        return m_CoreObjectManager.GetCurTotalHp();
    }

    /// <summary>
    /// Table-driven AI: it waits for the gauge to reach a random threshold, then queues the
    /// costliest cards it can afford, and keeps the hero active.
    /// </summary>
    void AIUpdate(int nDeltaTime)
    {
        if (GameWorld.Get().GetCurrentGameState() != GameManager.GameState.PVP_UNIT_DEPLOY 
            && GameWorld.Get().GetCurrentGameState() != GameManager.GameState.PLAY)
            return;

        nUpdateTime -= nDeltaTime;
        if(nUpdateTime > 0)
        {
            return;
        }

        nUpdateTime = 1000;

        // Example: a ratio of 0.45 gives 450, which fires against a threshold of 300 but not
        // against 600.
        if (m_ManaSystem.fGaugeRatio * 1000 >= m_nManaTrigger) 
        {
            m_nManaTrigger = Random.Range(m_nManaTriggerMin, m_nManaTriggerMax);
            int nManaCost = Random.Range(m_nManaCostMin, m_nManaCostMax);
            listCandidateUnit.Clear();
            if (m_bCrateUnit)
            {
                for (int i = 0; i < m_DeckData.m_listUnit.Count; i++)
                {
                    int nCost = m_DeckData.m_listUnit[i].nCost;
                    // Cards above the random budget are left out even if current mana could pay
                    // for them.
                    if (nCost <= nManaCost)
                    {
                        listCandidateUnit.Add(m_DeckData.m_listUnit[i]);
                    }
                }
                if(listCandidateUnit.Count > 0)
                {
                    // Sorts by descending cost, so the greedy loop below tries the priciest
                    // candidate first and the last entry is the cheapest.
                    listCandidateUnit.Sort(delegate (UnitCardData obj1, UnitCardData obj2)
                    {
                        if (obj1.nCost > obj2.nCost)
                        {
                            return -1;
                        }
                        else if (obj1.nCost < obj2.nCost)
                        {
                            return 1;
                        }
                        return 0;
                    });
                    // Copies the local player's lane index onto this side's summon manager, so
                    // both sides use the same lane.
                    int summon = GameWorld.Get().GetGameManager().GetSummonPositonManager(GameWorld.Get().eUserPlayerType).GetPosIndex();
                    var m_SummonPos = GameWorld.Get().GetGameManager().GetSummonPositonManager(ePlayerType);
                    m_SummonPos.SetPosIndex(summon);
                    int i = 0;
                    int run = 0;
                    // Local copy only: queued costs are subtracted here, not from the mana system.
                    int manacur = m_ManaSystem.nManaCur;
                    // Greedy fill. With mana 7 and costs 5, 3, 2, it queues 5 (2 left), skips 5
                    // and 3, queues 2 (0 left), then stops because 0 is below the cheapest cost.
                    while (manacur > 0)
                    {
                        if (manacur >= listCandidateUnit[i].nCost)
                        {
                            m_QueueSystem.Add(listCandidateUnit[i], m_SummonPos.GetSummonPosition());

                            manacur -= listCandidateUnit[i].nCost;
                        }
                        else
                        {
                            i++;
                            if (i >= listCandidateUnit.Count)
                            {
                                break;
                            }
                        }
                        run++;
                        // Ends after 21 passes, at the end of the list, or once the remaining mana
                        // cannot pay even the cheapest card.
                        if (run > 20 || i >= listCandidateUnit.Count || manacur < listCandidateUnit[listCandidateUnit.Count - 1].nCost)
                        {
                            break;
                        }
                    }
                }
            }
        }

        if (m_bCreateHero)
        {
            Entity hero = m_HeroManageSystem.GetCurrentHero();
            if (hero != null)
            {
                // Sends an idle hero on patrol toward its ultimate destination, but only when the
                // AI table entry was found.
                if(hero.GetCurrentState() == Entity.STATE.IDLE && m_bRecFreeHero)
                {
                    hero.ChangeState(Entity.STATE.PATROL,
                        new State_PATROL.StateData(GameWorld.Get().GetUltimateDestination(hero)),false);
                }
            }
            else
            {
                // With no hero on the field, summons the first READY hero at this side's x offset
                // (-20 for Player1, 20 otherwise), then stops after that one.
                if (!m_HeroManageSystem.CheckAllHeroDie())
                {
                    for (int i = 0; i < m_HeroManageSystem.listPlayerHeroInfo.Count; i++)
                    {
                        HeroManageSystem.HeroInfo info = m_HeroManageSystem.listPlayerHeroInfo[i];

                        if (info.eState == HeroManageSystem.HERO_STATE.READY)
                        {
                            var pos = new Vector3(-20.0f, 0, 0);
                            var pos1 = new Vector3(20.0f, 0, 0);
                            if (ePlayerType == ZALRANEXPlayerType.Player1)
                            {
                                GameWorld.Get().CreateUnitCommand(pos, info.lHeroCode, ePlayerType);
                            }
                            else
                            {
                                GameWorld.Get().CreateUnitCommand(pos1, info.lHeroCode, ePlayerType);
                            }
                            break;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// True for times strictly inside 55000–65000 or 115000–125000 ms; AIUpdateDA passes 35000
    /// minus spoptime, so a spoptime of -25000 gives 60000 and blocks a swap.
    /// </summary>
    bool DupEvent(int time)
    {
        if((time < 65000 && time > 55000) ||
            (time > 115000 && time < 125000))
        {
            return true;
        }

        return false;

    }

    /// <summary>
    /// Casts only after the object-type check, so objects that are not entities return false.
    /// </summary>
    bool IsUnit(GameWorldObject obj)
    {
        if (obj.GetGameWorldObjectType() == GameWorldObject.Type.GameEntityObject)
        {
            if (((Entity)obj).eEntityType == ENTITY_TYPE.UNIT)
            {
                return true;
            }
        }
        return false;
    }

    bool IsTower(GameWorldObject obj)
    {
        if (obj.GetGameWorldObjectType() == GameWorldObject.Type.GameEntityObject)
        {
            if (((Entity)obj).eEntityType == ENTITY_TYPE.STRUCTURE_TOWER)
            {
                return true;
            }
        }
        return false;

    }

    /// <summary>
    /// Chooses skill calls by ranges of the hero's entity code. tar indexes objsE and is -1 when no
    /// attacking enemy was found; targeted means an attacking enemy is aiming at this hero.
    /// </summary>
    void AiUseSkill(Entity ettHero, List<GameWorldObject> objsE,int tar, bool targeted)
    {
        int id = ettHero.nObjID;
            if (ettHero.lEntityCode < 1003000)
            {
                // Aims skill 1 at the target's position, but only within 17000 distance units.
                if (tar >= 0 && GameWorldPosition.Distance(ettHero.Position, objsE[tar].Position) < 17000)
                {
                    GameWorld.Get().UseHeroSkill(id, 1, objsE[tar].Position, ePlayerType);
                }

                if (targeted)
                {
                    ettHero.LookPosition = objsE[tar].Position;
                    if (ettHero.GetCurrentState() == Entity.STATE.ATTACK)
                    {
                        GameWorld.Get().UseActiveSkill(id, 0, id, ePlayerType);
                    }
                }
            }
            else if (ettHero.lEntityCode < 1005000)
            {
                // While attacking, casts skill 1 and, when skill 1 reports activation, skill 0
                // too.
                if (ettHero.GetCurrentState() == Entity.STATE.ATTACK)
                {
                    GameWorld.Get().UseActiveSkill(id, 1, id, ePlayerType);
                    if (ettHero.GetSkillInformation(1).GetSkillActivation())
                    {
                        GameWorld.Get().UseActiveSkill(id, 0, id, ePlayerType);
                    }
                }
            }
            else if (ettHero.lEntityCode < 1006000)
            {
                // Prefers skill 0 when it is ready; skill 1 is used only when the hero is not
                // targeted.
                if (ettHero.GetCurrentState() == Entity.STATE.ATTACK && ettHero.GetCurrentState() != Entity.STATE.CHANNELING_SKILL_USE 
                    && ettHero.GetSkillInformation(0).eState == MyActiveSkillInformation.STATE.READY)
                {
                    GameWorld.Get().UseActiveSkill(id, 0, id, ePlayerType);
                }
                else if (ettHero.GetCurrentState() == Entity.STATE.ATTACK && ettHero.GetSkillInformation(1).eState == MyActiveSkillInformation.STATE.READY && !targeted )
                {
                        GameWorld.Get().UseActiveSkill(id, 1, id, ePlayerType);
                }
            }
            else if (ettHero.lEntityCode < 1009000)
            {
                if (ettHero.GetCurrentState() == Entity.STATE.ATTACK)
                {
                    GameWorld.Get().UseActiveSkill(id, 0, id, ePlayerType);
                }


                // Uses skill 1 while attacking untargeted with its toggle off, or in any other
                // case with its toggle on, so the toggle follows that condition.
                if (ettHero.GetCurrentState() == Entity.STATE.ATTACK  && !targeted)
                {
                    if(!ettHero.GetSkillInformation(1).m_toggleState)
                    {
                        GameWorld.Get().UseActiveSkill(id, 1, id, ePlayerType);
                    }
                }
                else if (ettHero.GetCurrentState() != Entity.STATE.ATTACK || targeted )
                {
                    if(ettHero.GetSkillInformation(1).m_toggleState)
                    {
                        GameWorld.Get().UseActiveSkill(id, 1, id, ePlayerType);
                    }
                }
               
            }
            else
            {
                Entity fTarget;

                // Sends skill 1 at the nearest common entity within 15000 that the world's
                // auto-target search finds.
                if (ettHero.GetCurrentState() == Entity.STATE.ATTACK && GameWorld.Get().GetAutoSuitableTarget(out fTarget, ettHero , 0 , 15000, false, 
                    ENTITY_TYPE.COMMON_ENTITY,GameWorldObjectManager.TargetSortType.NEAREST, null ))
                {
                    GameWorld.Get().UseActiveSkill(id, 1, fTarget.nObjID, ePlayerType); 
                }

                if (targeted)
                {
                    GameWorld.Get().UseActiveSkill(id, 0, id, ePlayerType);
                }

            }
    }

    /// <summary>
    /// DummyAI: once per accumulated 1000 ms, scores both sides, picks one card from level rolls
    /// and unit types, tracks and swaps summon lanes, and steers or summons the hero.
    /// </summary>
    void AIUpdateDA(int nDeltaTime)
    {
        if (GameWorld.Get().GetCurrentGameState() != GameManager.GameState.PVP_UNIT_DEPLOY
            && GameWorld.Get().GetCurrentGameState() != GameManager.GameState.PLAY)
            return;

        nUpdateTime -= nDeltaTime;
        // Counted before the throttle, so it tracks all time spent in the playing states.
        spoptime -= nDeltaTime;

        if (nUpdateTime > 0)
        {
            return;
        }

        nUpdateTime = 1000;

        var objs = GameWorld.Get().GetGamePlayObjectsByPlayerType(ePlayerType);
        
        int aliveobjCount = objs.Count;
        var objsEne = GameWorld.Get().GetGamePlayObjectsByPlayerType(GameWorld.Get().GetEnemyUserType(ePlayerType));

        List<GameWorldObject> tower = new List<GameWorldObject>();

        int towerC = 0, unitC = 0;
        double aPowerTarget = 0f, aPowerAlive = 0f, aPowerEnemyTarget = 0f, aPowerEnemyAlive = 0f;
        int unit1c = 0, unit2c = 0, unit3c = 0;
        Entity firstUnit = null;
        Entity lastUnit = null;
        float wp = 0f;
        float wpAggro = 0f;
        int moveC = 0;
        int i;
        GameWorldObject truepos = null;

        // Classifies own objects: towers are collected, and units are scored and counted.
        for (i = 0; i < objs.Count; i ++)
        {
            if (IsTower (objs[i]))
            {
                tower.Add(objs[i]);
                towerC++;

                continue;
            }

            if (IsUnit(objs[i]))
            {
                unitC++;
                Entity ett = (Entity)objs[i];

                if (ett.GetCurrentState() == Entity.STATE.ATTACK)
                {
                    // Units in combat add the full sqrt(HP × attack / attack delay) score and feed
                    // the centroid sums, wpAggro for X and wp for Y.
                    aPowerTarget += Mathf.Sqrt(ett.nCurHP * ett.GetParameterDataWithBuff(EntityParameter.NAME.Attack)
                       / ett.GetParameterDataWithBuff(EntityParameter.NAME.AttackDelay));
                    moveC++;
                    wpAggro += ett.Position.nX;
                    wp += ett.Position.nY;
                }
                else
                {
                    // Other units are divided by (X/1000)², so X 2000 divides by 4 and units
                    // farther from X 0 count less; truepos keeps the idle unit with the smallest
                    // X.
                    aPowerAlive += Mathf.Sqrt(ett.nCurHP * ett.GetParameterDataWithBuff(EntityParameter.NAME.Attack)
                       / ett.GetParameterDataWithBuff(EntityParameter.NAME.AttackDelay))
                   / (ett.Position.nX * ett.Position.nX / 1000d / 1000d);
                    if (truepos == null || ett.Position.nX < truepos.Position.nX)
                    {
                        truepos = objs[i];
                    }

                }

                unitInfo uin;
                TableManager.Get().m_UnitInfoTable.GetData(((Entity)objs[i]).lEntityCode, out uin);
                // Tank type counts in unit2c, DefenceType 1 in unit1c and everything else in
                // unit3c; the deck loop below uses the same three classes.
                if (uin.type == "tank")
                {
                    unit2c++;
                }
                else if (((Entity)objs[i]).GetParameterDataWithBuff(EntityParameter.NAME.DefenceType) == 1)
                {
                    unit1c++;
                }
                else 
                {
                    unit3c++;
                }
                // lastUnit ends as the own unit with the largest X; on ties the earlier one is
                // kept.
                if (lastUnit != null )
                {
                    if (lastUnit.Position.nX >= ett.Position.nX)
                    {
                        continue;
                    }
                   
                }
                lastUnit = ett;
            }
        }
       

        int heroTarget = -1;
        bool targeted = false;
        long maxAp = 0;

        for (i = 0; i < objsEne.Count; i++)
        {
            if (IsUnit(objsEne[i]))
            {
                Entity ett = (Entity)objsEne[i];
                if (ett.GetCurrentState() == Entity.STATE.ATTACK)
                {
                    // heroTarget ends as the index of the attacking enemy with the highest attack;
                    // the strict comparison keeps the first on ties and needs an attack above 0.
                    long targetHeroAp = ett.GetParameterDataWithBuff(EntityParameter.NAME.Attack);

                    if (maxAp < targetHeroAp)
                    {
                        maxAp = targetHeroAp;
                        heroTarget = i;
                    }

                    aPowerEnemyTarget += Mathf.Sqrt(ett.nCurHP * targetHeroAp / ett.GetParameterDataWithBuff(EntityParameter.NAME.AttackDelay));
                    if (m_bCreateHero)
                    {
                        Entity hero = m_HeroManageSystem.GetCurrentHero();
                        // targeted is set if any attacking enemy's target ID equals the current
                        // hero.
                        if (hero != null && ett.nAttackTargetEntityID == hero.nObjID)
                        {
                            targeted = true;
                        }
                    }
                }
                else if(ett.Position.nX!=0)
                {
                    // Units at X 0 are handled in the next branch, so this divisor is never zero.
                    aPowerEnemyAlive += Mathf.Sqrt(ett.nCurHP * ett.GetParameterDataWithBuff(EntityParameter.NAME.Attack)
                     / ett.GetParameterDataWithBuff(EntityParameter.NAME.AttackDelay))
                    / (ett.Position.nX * ett.Position.nX / 1000d / 1000d);
                }
                else
                {
                    aPowerEnemyAlive += Mathf.Sqrt(ett.nCurHP * ett.GetParameterDataWithBuff(EntityParameter.NAME.Attack)
                    / ett.GetParameterDataWithBuff(EntityParameter.NAME.AttackDelay));
                }

                // firstUnit ends as the enemy unit with the smallest X, the leading enemy used for
                // lane choice.
                if (firstUnit  != null)
                {
                    if (firstUnit.Position.nX <= ett.Position.nX)
                    {
                        continue;
                    }

                }
                firstUnit = ett;
            }
        }

        // True when this side's total score exceeds the enemy's, for example 12 against 10.
        bool beatbackable = (aPowerTarget + aPowerAlive) / (aPowerEnemyTarget + aPowerEnemyAlive) > 1;

        List<UnitCardData> clist = m_DeckData.m_listUnit;
        int count = clist.Count;
        UnitCardData carddata = null;

        List<UnitCardData> clist1 = new List<UnitCardData>();
        List<UnitCardData> clist2 = new List<UnitCardData>();
        List<UnitCardData> clist3 = new List<UnitCardData>();
        int unit2Count = 0, unit3Count = 0, unit1Count = 0;

        // Splits the deck: tanks go into clist1 (unit2Count), DefenceType 1 into clist3
        // (unit1Count), and the rest into clist2 (unit3Count).
        for (i = 0; i < count; i++)
        {
            long aggro = clist[i].m_Parameter.GetData(EntityParameter.NAME.DefenceType);
            unitInfo info;
            TableManager.Get().m_UnitInfoTable.GetData(clist[i].m_lCode, out info);

            if (info.type == "tank")
            {
                clist1.Add(clist[i]);
                unit2Count++;
            }
            else if (aggro == 1)
            {
                clist3.Add(clist[i]);
                unit1Count++;
            }
            else
            {
                clist2.Add(clist[i]);
                unit3Count ++;
            }
        }

        int posM = GameWorld.Get().GetGameManager().GetSummonPositonManager(GameWorld.Get().eUserPlayerType).GetPosIndex();
        var m_SummonPos = GameWorld.Get().GetGameManager().GetSummonPositonManager(ePlayerType);

        // While no swap holds the lane, follows the leading enemy: lane 1 when its Y is positive,
        // lane 0 when negative.
        if (spop == false)
        {
            m_SummonPos.SetPosIndex(spIndex);
            if (spIndex == 0 && firstUnit != null)
                {
                    if (firstUnit.Position.nY > 0)
                    {
                        spIndex = 1;
                        m_SummonPos.SetPosIndex(spIndex);
                        // A lane flip after any own core was destroyed sets spopop.
                        if (GetDestroyedCoreCount() > 0)
                        {
                            spopop = true;
                        }
                    }
                }
            if(spIndex == 1 && firstUnit != null)
            {
                if (firstUnit.Position.nY < 0)
                {
                    spIndex = 0;
                    m_SummonPos.SetPosIndex(spIndex);
                    if (GetDestroyedCoreCount() > 0)
                    {
                        spopop = true;
                    }
                }
            }
               
        }

        bool posCh = false;
        int manacur = m_ManaSystem.nManaCur;
        // Acts only on a level roll and when mana reaches max × (0.5 − aiLevel/200); max 10 at
        // level 60 needs 2 mana, and level 100 needs none.
        if (((Random.value * 100) <= aiLevel) && manacur >= (((double)m_ManaSystem.nManaMax )* (0.5 - ((double)aiLevel / 200))))
        {
            // Tank branch: taken when there are no own units, or no tanks fielded while not ahead,
            // and the deck has tanks.
            if ((unitC == 0 || unit2c == 0 && !beatbackable) && unit2Count > 0)
            {
                int rint;
                 // Also needs mana of max × aiLevel/100, for example 6 of 10 at level 60.
                 if ((double)manacur >= ((double)m_ManaSystem.nManaMax * (double)aiLevel / 100))
                {
                    // Random.value can return exactly 1, so an index equal to the list count is
                    // pulled back by one; with an empty list it becomes -1 and no card is taken.
                    rint = (int)(unit2Count * Random.value);
                    if (rint == unit2Count)
                    {
                        rint--;
                    }
                    if (rint >= 0)
                    {
                        carddata = clist1[rint];
                        posCh = true;
                    }
                    // A failed second roll replaces the tank with any deck card and clears posCh.
                    if ((Random.value * 100) >= aiLevel)
                    {
                        rint = (int)(Random.value * count);
                        if (rint == count)
                        {
                            rint--;
                        }
                        carddata = clist[rint];
                        posCh = false;
                    }
                }
            }
            else if (unit2c > 0 || unit2Count == 0)
            {
                int rint;
                // Fields whichever of the DefenceType 1 and other non-tank classes is not ahead on
                // the field; 2 against 3 picks DefenceType 1.
                if (unit1c <= unit3c && unit1Count > 0)
                {
                     rint = (int)(unit1Count * Random.value);
                    if (rint == unit1Count)
                    {
                        rint--;
                    }
                    if (rint >= 0)
                    {
                        carddata = clist3[rint];
                        posCh = false;
                    }

                }
                else 
                {
                    rint = (int)(unit3Count * Random.value);
                    if (rint == unit3Count)
                    {
                        rint--;
                    }
                    if (rint >= 0)
                    {
                        carddata = clist2[rint];
                        posCh = false;
                    }

                }

            }
            else if (unit2Count > 0  || (unit2Count == 0 && unit1Count ==0))
            {
                // Reached with own units fielded, no tanks among them and this side ahead; picks a
                // tank and marks it for a lane swap.
                int rint = (int)(unit2Count * Random.value);
                if (rint == unit2Count)
                {
                    rint--;
                }
                if (rint >= 0)
                {
                    carddata = clist1[rint];
                    posCh = true;
                }
            }

            

            // Queues at most one card per decision, and only while the production queue is empty.
            if (carddata != null && manacur >= carddata.nCost && carddata.CheckUseCard() && m_QueueSystem.listProductionQueue.Count == 0 )
                    {
                if (spopop)
                {
                    if (InGameGuide.Get().Use())
                    {
                        InGameGuide.Get().CheckValue(InGameGuide.CheckType.CHANGE_POS, 1, ZALRANEXPlayerType.Player1);
                    }
                }
                else
                {
                    
                        // Swaps lane for a marked tank once combat is seen and spoptime is below
                        // 0, or in the tutorial once it is below -35000, while swaps remain and
                        // DupEvent does not block.
                        if ((posCh && (moveC > 0 || maxAp>0) && spoptime < 0 || isTuto && spoptime < -35000)
                            && spopint > 0 && !DupEvent(-spoptime+35000))
                        {
                                Debug.Log("swap");
                            Debug.Log(spoptime);
                                // spop stops lane tracking so the swapped lane is kept; spIndex
                                // stores that lane for when tracking resumes.
                                spop = true;
                                m_SummonPos.ChangePos();
                                spopint--;
                                spIndex = m_SummonPos.GetPosIndex();
                                if (InGameGuide.Get().Use())
                                {
                                    InGameGuide.Get().CheckValue(InGameGuide.CheckType.CHANGE_POS, 1, ZALRANEXPlayerType.Player1);
                                }
                        }
                        else if (!posCh)
                        {
                            // An unmarked pick releases the lane back to enemy tracking.
                            spop = false;
                        }
                    
                    
                }
                
                m_QueueSystem.Add(carddata, m_SummonPos.GetSummonPosition());
            }
        }

        if (m_bCreateHero)
        {
            Entity hero = m_HeroManageSystem.GetCurrentHero();
            if (hero != null )
            {
                // Leaves the hero alone while it is using any kind of skill.
                if (hero.GetCurrentState() != Entity.STATE.SKILL_USE 
                    && hero.GetCurrentState() != Entity.STATE.TOGGLECHANNELING_SKILL_USE 
                    && hero.GetCurrentState() != Entity.STATE.CHANNELING_SKILL_USE)
                {
                    int ID = hero.nObjID;
                    double hpRatio = (double)hero.nCurHP / (double)hero.GetParameterDataWithBuff(EntityParameter.NAME.MaxHealthPoint);
                    // Retreats below 50% HP when not ahead, or below 30% regardless.
                    if ((hpRatio < 0.5 && !beatbackable) || hpRatio < 0.3)
                    {

                        // Heads for the nearer of the first two own towers.
                        GameWorldObject t = tower[0];
                        int d1, d2 = GameWorldPosition.Distance(hero.Position, tower[0].Position);

                        if (towerC > 1)
                        {
                            d1 = GameWorldPosition.Distance(hero.Position, tower[1].Position);
                            if (d2 > d1)
                            {
                                d2 = d1;
                                t = tower[1];
                            }
                        }
                        // Within 15000 of the tower, the move flag is false and, if the leading
                        // enemy is within 25000 of it, a tank card may be queued; farther away,
                        // the move flag is true.
                        if (d2 < 15000)
                        {
                            if ((Random.value * 100) <= aiLevel)
                            {
                                AiUseSkill(hero, objsEne, heroTarget, targeted);
                                GameWorld.Get().MoveCharacter(ID, false, t.Position);
                            }
                            if (firstUnit != null && GameWorldPosition.Distance(firstUnit.Position, t.Position) < 25000)
                            {
                                int rint = (int)(unit2Count * Random.value);
                                if (rint == unit2Count)
                                {
                                    rint--;
                                }
                                if (rint >= 0)
                                {
                                    carddata = clist1[rint];

                                    if (carddata.nCost >= m_ManaSystem.nManaCur && m_QueueSystem.listProductionQueue.Count == 0)
                                    {
                                        m_QueueSystem.Add(carddata, m_SummonPos.GetSummonPosition());
                                    }
                                }
                            }

                        }
                        else if ((Random.value * 100) <= aiLevel)
                        {
                            AiUseSkill(hero, objsEne, heroTarget, targeted);
                            GameWorld.Get().MoveCharacter(ID, true, t.Position);
                        }


                    }
                    else if (heroTarget != -1)
                    {
                        // Otherwise fights the strongest attacking enemy, with the skill and the
                        // forced attack each behind its own level roll.
                        if ((Random.value * 100) <= aiLevel)
                        {
                            AiUseSkill(hero, objsEne, heroTarget, targeted);
                        }
                        if (hero.GetCurrentState() != Entity.STATE.CHANNELING_SKILL_USE)
                        {
                            if ((Random.value * 100) <= aiLevel)
                            {
                                GameWorld.Get().ForceAttackCharacter(ID, objsEne[heroTarget].nObjID);
                            }
                        }
                    }
                    else if (hero.GetCurrentState() != Entity.STATE.MOVE && hero.GetCurrentState() != Entity.STATE.ATTACK
                        && hero.GetCurrentState() != Entity.STATE.CHANNELING_SKILL_USE)
                    {
                        // Joins fighting units at their centroid; two units at X 1000 and 3000
                        // give X 2000.
                        if (moveC > 0)
                        {
                            if ((Random.value * 100) <= aiLevel)
                            {
                                AiUseSkill(hero, objsEne, heroTarget, targeted);
                                GameWorld.Get().MoveCharacter(ID, false, new GameWorldPosition(wpAggro / moveC, wp / moveC));
                            }
                        }
                        else if(truepos != null)
                        {
                            // Offsets by the front idle unit's move speed: zero when its X is
                            // negative, added to X for Player1 and subtracted otherwise.
                            int spey = (int)((Entity)truepos).GetParameterDataWithBuff(EntityParameter.NAME.MoveSpeed);

                            if (truepos.Position.nX < 0)
                            {
                                spey = 0;
                            }
                            else if (ePlayerType == ZALRANEXPlayerType.Player1)
                            {
                                spey = -spey;
                            }
                            if ((Random.value * 100) <= aiLevel )
                            {
                                AiUseSkill(hero, objsEne, heroTarget, targeted);
                                GameWorld.Get().MoveCharacter(ID, false, new GameWorldPosition(truepos.Position.nX - spey, truepos.Position.nY));
                            }
                        }
                        else
                        {
                            // With no reference unit, wanders up to 4500 units each way on both
                            // axes.
                            int posx = hero.Position.nX + (int)(9000 * (Random.value - 0.5));
                            int posy = hero.Position.nY + (int)(9000 * (Random.value - 0.5));
                            if ((Random.value * 100) <= aiLevel)
                            {
                                AiUseSkill(hero, objsEne, heroTarget, targeted);
                                GameWorld.Get().MoveCharacter(ID, false, new GameWorldPosition(posx, posy));
                            }
                        }
                    }
                }
            }
            else if (!m_HeroManageSystem.CheckAllHeroDie())
            {
                // Summons on a level roll, or once heroTime has run out; five failed rolls take it
                // from 5000 to 0.
                if((Random.value * 100) <= aiLevel || heroTime <= 0) 
                {
                        int[] aliveHero = new int[3];
                        int checkHero = 0;
                        heroTime = 5000;

                        for (i = 0; i < m_HeroManageSystem.listPlayerHeroInfo.Count; i++)
                        {
                            HeroManageSystem.HeroInfo info = m_HeroManageSystem.listPlayerHeroInfo[i];

                            if (info.eState == HeroManageSystem.HERO_STATE.READY)
                            {
                                // Collects the indices of READY heroes, then summons one of them
                                // at random on this side's x offset.
                                aliveHero[checkHero++] = i;
                            }
                        }
                        int heroI = (int)(Random.value * checkHero);
                        if (heroI == checkHero)
                        {
                            heroI--;

                        }
                        var pos = new Vector3(-20.0f, 0, 0);
                        var pos1 = new Vector3(20.0f, 0, 0);
                        if (ePlayerType == ZALRANEXPlayerType.Player1)
                        {
                            GameWorld.Get().CreateUnitCommand(pos, m_HeroManageSystem.listPlayerHeroInfo[aliveHero[heroI]].lHeroCode, ePlayerType);
                        }
                        else
                        {
                            GameWorld.Get().CreateUnitCommand(pos1, m_HeroManageSystem.listPlayerHeroInfo[aliveHero[heroI]].lHeroCode, ePlayerType);
                        }
                }
                else
                {
                    heroTime -= 1000;
                }
            }
        }
    }

    /// <summary>
    /// Only records the code; no timer or effect is applied here.
    /// </summary>
    public void AddDeckBuff(long lSkillCode)
    {
        m_listDeckBuff.Add(lSkillCode);
    }

    public long[] GetDeckBuff()
    {
        // Returns a new array, so callers cannot change the stored list through it.
        return m_listDeckBuff.ToArray();
    }

    /// <summary>
    /// Ticks down buffs of types 0 to 4; entries whose time is already at or below zero are left as
    /// they are.
    /// </summary>
    private void UpdateDeckBuff(int nDeltaMilliSec)
    {
        GameManager.DECK_BUFF_DATA tm;
        for (int i = 0; i < 5; i++)
        {
            if (dicDeckBuff.TryGetValue((GameManager.DECK_BUFF_TYPE)i, out tm))
            {
                if (tm.nRemainTime > 0)
                {
                    tm.nRemainTime -= nDeltaMilliSec;
                    // Removes the entry and re-adds it with the reduced time, dropping it once
                    // time runs out: 1500 with delta 1000 becomes 500, and the next 1000 removes
                    // it.
                    dicDeckBuff.Remove((GameManager.DECK_BUFF_TYPE)i);
                    if (tm.nRemainTime > 0)
                    {
                        dicDeckBuff.Add((GameManager.DECK_BUFF_TYPE)i, tm);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Stacks amount and mod onto an existing buff but resets its time to nDuration; amount 10 with
    /// 2000 ms left, plus 5 for 3000, becomes 15 with 3000.
    /// </summary>
    public void ApplyDeckBuff(GameManager.DECK_BUFF_TYPE eType, int nAmount, int nMod, int nDuration)
    {
        if(dicDeckBuff.TryGetValue(eType, out GameManager.DECK_BUFF_DATA tm))
        {
            tm.nAmount += nAmount;
            tm.nMod += nMod;
            tm.nRemainTime = nDuration;
            // Removed first because Dictionary.Add throws on an existing key.
            dicDeckBuff.Remove(eType);
        }
        else
        {
            tm = new GameManager.DECK_BUFF_DATA(nAmount, nMod, nDuration);
        }
        dicDeckBuff.Add(eType, tm);
    }

    /// <summary>
    /// A missing type returns a default value with amount and mod set to zero.
    /// </summary>
    public GameManager.DECK_BUFF_DATA GetDeckBuffData(GameManager.DECK_BUFF_TYPE eType)
    {
        if(!dicDeckBuff.TryGetValue(eType, out GameManager.DECK_BUFF_DATA tm))
        {
            tm.nAmount = tm.nMod = 0;
        }
        return tm;
    }
}
