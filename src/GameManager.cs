/*
 * Runs the shared in-game rules for a match. It builds one InGamePlayerManager per player slot,
 * applies their deck buffs, and then forwards most per-player queries to the manager at that
 * slot's index. The world calls UpdateGameWorld each tick; it advances the clocks, lets the
 * subclass drive the state machine through UpdateGameState, and updates every player manager.
 * State changes go through ChangeGameState, which resets the per-state clock, calls the subclass
 * hook and posts GAME_STATE_CHANGE. UI input arrives as world events and, only in PLAY, becomes
 * hero moves, force attacks or skill casts, with a skill that needs a target held in
 * nSkillSecondInput until the next touch.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 인게임 로직의 최상위 인터페이스
/// </summary>
public abstract class GameManager
{
    #region public 멤버변수/메서드
    /// <summary>
    /// Only PLAY lets user input through: the listener, ProcessUserInput and SkillUseBtnHandler all
    /// test for it. nGamePlayProcessTime also advances only in this state.
    /// </summary>
    public enum GameState
    {
        NONE,
        PLAY, // 게임 플레이 진행중
        PVP_UI_OUT,
        PREPARE,
        PVP_UNIT_DEPLOY,

        PVP_GAMEOVER_WIN,   // 승리
        PVP_GAMEOVER_LOSE,   // 패배
        PVP_GAMEOVER_DRAW,
        UNIT_INIT_DEPLOY,
        GAMEOVER,
        PVE_PAUSE,
    }

    public enum GameEndTypePVP
    {
        CORE_OBJECT_DESTROYED,
        HERO_DEAD,
        TIME_OUT,

    }

    /// <summary>
    /// MAX follows the last real type, so its value, 5, equals the number of buff types before it.
    /// </summary>
    public enum DECK_BUFF_TYPE
    {
        DEPLOY_TIME = 0,
        MANA_REGEN_TIME,
        MANA_REGEN_TIME_DURATION,
        UNIT_COST,
        UNIT_COST_MAGIC_TYPE,
        MAX
    }

    /// <summary>
    /// Accumulated deck buff values for one buff type; several sources are merged with the +
    /// operator below.
    /// </summary>
    public struct DECK_BUFF_DATA
    {
        public int nAmount;
        public int nMod;
        public int nRemainTime;

        public DECK_BUFF_DATA(int nAmount, int nMod, int nRemainTime)
        {
            this.nAmount = nAmount;
            this.nMod = nMod;
            this.nRemainTime = nRemainTime;
        }

        /// <summary>
        /// Amounts and mods add, while the remaining time keeps the longer of the two. For example,
        /// (10, 2, 3000) + (5, 1, 5000) gives (15, 3, 5000).
        /// </summary>
        public static DECK_BUFF_DATA operator +(DECK_BUFF_DATA p1, DECK_BUFF_DATA p2)
        {
            return new DECK_BUFF_DATA(p1.nAmount + p2.nAmount,
                                        p1.nMod + p2.nMod,
                                        p1.nRemainTime > p2.nRemainTime ? p1.nRemainTime : p2.nRemainTime);
        }
    }

    /// <summary>
    /// Milliseconds since Start, summed from every UpdateGameWorld delta whatever the state.
    /// </summary>
    public int nGameProcessTime
    {
        get { return m_nGameProcessTime; }
    }

    /// <summary>
    /// Milliseconds spent in PLAY only; ticks in any other state are not counted.
    /// </summary>
    public int nGamePlayProcessTime
    {
        get { return m_nGamePlayProcessTime; }
    }

    /// <summary>
    /// Player slot count copied from GameWorld in Start; it sizes m_PlayerManager and bounds the
    /// init and deck buff loops.
    /// </summary>
    protected int m_nMaxPlayerNum;

    private int m_nGameProcessTime;
    private int m_nGamePlayProcessTime;

    /// <summary>
    /// Resets both clocks and builds one player manager per slot from the deck entry at the same
    /// index, so data.m_listDeckData needs at least m_nMaxPlayerNum entries. It then subscribes the
    /// three UI input events. Subclasses call this first and set their opening state afterwards.
    /// </summary>
    public virtual void Start(GameWorldData data)
    {
        m_nGameProcessTime = 0;
        m_nGamePlayProcessTime = 0;

        m_nMaxPlayerNum = GameWorld.Get().m_nMaxPlayerNum;
        m_PlayerManager = new InGamePlayerManager[m_nMaxPlayerNum];

        // Slot index i doubles as the ZALRANEXPlayerType value, so player type values line up with
        // array indices starting at 0, as every accessor below relies on.
        for (int i = 0; i < (int)m_nMaxPlayerNum; ++i)
        {
            m_PlayerManager[i] = new InGamePlayerManager((ZALRANEXPlayerType)i, data.m_listDeckData[i]);
        }

        // Every player's deck buffs run before any NotifyInitEvent call below, so each manager's
        // first init notification comes after all buffs are applied.
        ApplyDeckBuff();

        for (int i = 0; i < (int)m_nMaxPlayerNum; ++i)
        {
            m_PlayerManager[i].NotifyInitEvent();
        }

        // All three UI inputs share GameManagerWorldEventListener, which sorts them by event type.
        GameWorldEventManager.Get().AddListener(WORLD_EVENT_TYPE.UI_INPUT_SKILL_BTN, GameManagerWorldEventListener);
        GameWorldEventManager.Get().AddListener(WORLD_EVENT_TYPE.UI_INPUT_SKILL_CANCEL, GameManagerWorldEventListener);
        GameWorldEventManager.Get().AddListener(WORLD_EVENT_TYPE.UI_INPUT_GAMEWORLD, GameManagerWorldEventListener);

    }

    /// <summary>
    /// Undoes the three UI input registrations made in Start by calling RemoveEvent for each of
    /// those event types.
    /// </summary>
    public void UnRegistEvent()
    {
        GameWorldEventManager.Get().RemoveEvent(WORLD_EVENT_TYPE.UI_INPUT_SKILL_BTN);
        GameWorldEventManager.Get().RemoveEvent(WORLD_EVENT_TYPE.UI_INPUT_SKILL_CANCEL);
        GameWorldEventManager.Get().RemoveEvent(WORLD_EVENT_TYPE.UI_INPUT_GAMEWORLD);
    }

    /// <summary>
    /// Hook for subclass teardown; the base class keeps nothing to release.
    /// </summary>
    public virtual void DestroyManager()
    {
    }

    /// <summary>
    /// Per-tick driver that takes the elapsed milliseconds. The clocks advance first, so the
    /// play-time check sees the state from before this tick's UpdateGameState, and a change made
    /// there starts counting on the next tick.
    /// </summary>
    public void UpdateGameWorld(int nDeltaMilliSec)
    {
        m_nGameProcessTime += nDeltaMilliSec;
        m_nStateProcessTime += nDeltaMilliSec;

        if (eGameState == GameState.PLAY)
            m_nGamePlayProcessTime += nDeltaMilliSec;

        // The subclass may call ChangeGameState here. Player managers are updated only afterwards,
        // in the possibly new state.
        UpdateGameState(eGameState);
        UpdatePlayerManager(nDeltaMilliSec);

        // Grows every tick; this class never resets it, and the field is public.
        m_nHeroCheckTime += nDeltaMilliSec;

        // 튜토리얼이 돌고 있다면 튜토리얼 타이머를 갱신한다
        if (InGameGuide.Get().Use())
        {
            InGameGuide.Get().UpdateTime(nDeltaMilliSec);
        }
    }

    public GameState eGameState
    {
        get { return m_eGameState; }
    }

    /// <summary>
    /// 현재 게임 상태가 지속된 시간
    /// 게임 상태 전환시에 정확한 지속 시간 검출을 위함
    /// </summary>
    public int nStateProcessTime
    {
        get { return m_nStateProcessTime; }
    }

    /// <summary>
    /// The early return compares against the current state, and the previous state is kept.
    /// m_nStateProcessTime restarts at 0 on every accepted change, and subclasses react in
    /// ChangeStateCallBack before the world event is posted.
    /// </summary>
    public void ChangeGameState(GameState eState)
    {
        if (m_eGameState == eState) return;

        m_ePreGameState = m_eGameState;
        m_eGameState = eState;
        m_nStateProcessTime = 0;

        ChangeStateCallBack(eGameState, m_ePreGameState);

        GameWorldEventManager.Get().PostNotification(WORLD_EVENT_TYPE.GAME_STATE_CHANGE, m_eGameState, m_ePreGameState);
    }

    /// <summary>
    /// Unlike the other per-player accessors, this one checks the upper bound. It returns null for
    /// a type whose value is at or past the number of slots, e.g. 2 when m_nMaxPlayerNum is 2.
    /// </summary>
    public InGamePlayerManager GetInGamePlayerManager(ZALRANEXPlayerType ePlayerType)
    {
        if ((int)ePlayerType < m_PlayerManager.Length)
        {
            return m_PlayerManager[(int)ePlayerType];
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Called inside ChangeGameState after the new and previous states are stored and the state
    /// clock is zeroed.
    /// </summary>
    protected abstract void ChangeStateCallBack(GameState eCurState, GameState ePreState);
    /// <summary>
    /// Called once per UpdateGameWorld with the current state; subclasses drive their transitions
    /// from here.
    /// </summary>
    protected abstract void UpdateGameState(GameState eCurState);

    /// <summary>
    /// Passes the same delta to each non-null player manager, in slot order.
    /// </summary>
    private void UpdatePlayerManager(int nDeltaMilliSec)
    {
        foreach (InGamePlayerManager one in m_PlayerManager)
        {
            if (one != null)
            {
                one.Update(nDeltaMilliSec);
            }
        }
    }


    /// <summary>
    /// From here on, the accessors index m_PlayerManager directly by the player type value with no
    /// bounds check, so a type outside the array throws IndexOutOfRangeException.
    /// </summary>
    public Entity GetCoreObject(ZALRANEXPlayerType ePlayerType, int index)
    {
        return m_PlayerManager[(int)ePlayerType].GetCoreObject(index);
    }

    /// <summary>
    /// The slot is taken from the entity's own player type.
    /// </summary>
    public void AddGameCoreObject(Entity ettObj)
    {
        m_PlayerManager[(int)ettObj.GetPlayerType()].AddCoreObject(ettObj);
    }

    public SummonPositionManager.SummonPosition GetSummonPositon(ZALRANEXPlayerType type)
    {
        return m_PlayerManager[(int)type].GetSummonPosition();
    }

    public SummonPositionManager GetSummonPositonManager(ZALRANEXPlayerType type)
    {
        return m_PlayerManager[(int)type].GetSummonPositionManager();
    }
    public SummonPositionManager.SummonPosition GetSummonPositon(ZALRANEXPlayerType type, int index)
    {
        return m_PlayerManager[(int)type].GetSummonPositionManager().GetSummonPosition(index);
    }

    public UnitCardData GetCardData(ZALRANEXPlayerType ePlayerType, long lID)
    {
        return m_PlayerManager[(int)ePlayerType].GetCardDataByCode((int)lID);
    }

    public bool CheckUnitCreate(ZALRANEXPlayerType ePlayerType, UnitCardData data)
    {

        return m_PlayerManager[(int)ePlayerType].CheckUnitCreate(data);

    }


    public long[] GetDeckBuffListByPlayerType(ZALRANEXPlayerType ePlayerType)
    {
        return m_PlayerManager[(int)ePlayerType].GetDeckBuff();
    }

    public void ResetInGameDeckData(ZALRANEXPlayerType ePlayerType, int nResetType)
    {
        m_PlayerManager[(int)ePlayerType].ResetInGameDeckData(nResetType);
    }

    public int GetInGameDeckCount(ZALRANEXPlayerType ePlayerType)
    {
        return m_PlayerManager[(int)ePlayerType].GetInGameDeckCount();
    }

    public bool CheckMana(ZALRANEXPlayerType ePlayerType, int nCost)
    {
        return m_PlayerManager[(int)ePlayerType].CheckMana(nCost);
    }

    public bool UseMana(ZALRANEXPlayerType ePlayerType, int nCost)
    {
        return m_PlayerManager[(int)ePlayerType].UseMana(nCost);
    }

    /// <summary>
    /// The base returns 0; subclasses may override it to supply a deploy time.
    /// </summary>
    public virtual int GetHeroDepolyTime(ZALRANEXPlayerType eType)
    {
        return 0;
    }

    public int CheckCntHeroDie(ZALRANEXPlayerType ePlayerType)
    {
        return m_PlayerManager[(int)ePlayerType].CheckCntHeroDie();
    }

    public bool CheckUsingHero(ZALRANEXPlayerType ePlayerType)
    {
        return m_PlayerManager[(int)ePlayerType].CheckHeroUsing();
    }

    public bool CheckHeroInField(ZALRANEXPlayerType ePlayerType)
    {
        return m_PlayerManager[(int)ePlayerType].CheckHeroInField();
    }

    /// <summary>
    /// Hero of the local user's player type as set in GameWorld; ProcessUserInput and
    /// SkillUseBtnHandler act on this hero.
    /// </summary>
    public Entity GetUserCurrentHero()
    {
        return GetCurrentHeroByPlayerType(GameWorld.Get().eUserPlayerType);
    }

    public Entity GetCurrentEnemyHeroByPlayerType(ZALRANEXPlayerType ePlayerType)
    {
        return GetCurrentHeroByPlayerType(GetEnemyUserType(ePlayerType));
    }

    public Entity GetCurrentHeroByPlayerType(ZALRANEXPlayerType ePlayerType)
    {
        return m_PlayerManager[(int)ePlayerType].GetCurrentHero();
    }

    public Entity GetHeroByCode(ZALRANEXPlayerType ePlayerType, long lCode)
    {
        return m_PlayerManager[(int)ePlayerType].GetHeroByCode(lCode);
    }

    public int GetRemainRecallCoolTime(ZALRANEXPlayerType ePlayerType)
    {
        return m_PlayerManager[(int)ePlayerType].GetRemainRecallCoolTime();
    }

    /// <summary>
    /// Two-player mapping: Player1 gives Player2, and any other value, Player2 included, gives
    /// Player1.
    /// </summary>
    public ZALRANEXPlayerType GetEnemyUserType(ZALRANEXPlayerType eType)
    {
        if (eType == ZALRANEXPlayerType.Player1)
            return ZALRANEXPlayerType.Player2;

        return ZALRANEXPlayerType.Player1;
    }

    /// <summary>
    /// Returns the same type, so a player's only ally is itself.
    /// </summary>
    public ZALRANEXPlayerType GetAllianceUserType(ZALRANEXPlayerType eType)
    {
        return eType;
    }

    public void ProcessUserInputUIArea()
    {
    }

    /// <summary>
    /// Skill slot index waiting for a target touch, or -1 when none. SkillUseBtnHandler sets it,
    /// ProcessUserInput consumes it, and ResetSkillSecondInput and the cancel event clear it.
    /// </summary>
    private int nSkillSecondInput = -1;

    /// <summary>
    /// Turns a world touch into an action for the user's hero. A pending skill takes the touch
    /// first when the hero can use skills; otherwise the touch moves the hero or, in force-attack
    /// mode, may start an attack.
    /// </summary>
    public void ProcessUserInput(TouchData dataTouch)
    {
        Entity ettMyHero = GetUserCurrentHero();

        /// 게임 상태가 게임중이 아닐 때 작동하는 부분
        if (m_eGameState != GameState.PLAY)
        {
            // Leaving PLAY with a pending skill clears it and hides the range display.
            if (nSkillSecondInput >= 0)
            {
                ResetSkillSecondInput(ettMyHero);
            }

            return;
        }

        /// 게임 중일 때 작동하는 부분
        if (ettMyHero != null)
        {
            // If the hero cannot use skills right now, the pending skill is kept and the touch
            // falls through to the movement branch below.
            if (nSkillSecondInput >= 0 && ettMyHero.CheckMezUseSkill())
            {
                ActiveSkillSlot curSkill = ettMyHero.GetSkillInformation(nSkillSecondInput);
                int nRange = curSkill.GetCurrentSkillData().nMaxRange;
                SkillInfo.ActiveTargetType eTarget = curSkill.GetActiveTargetType();

                // Point skills need a map hit. A touch on a unit alone leaves the skill uncast but
                // still ends targeting at the reset below.
                if (eTarget == SkillInfo.ActiveTargetType.point || eTarget == SkillInfo.ActiveTargetType.pointArea)
                {
                    if (dataTouch.bTouchMap)
                    {
                        if (GameWorldUtil.CheckMaxRange(dataTouch.posHit, ettMyHero.Position, nRange))
                        {
                            GameWorld.Get().UseHeroSkill(ettMyHero.nObjID, nSkillSecondInput, dataTouch.posHit, ettMyHero.GetPlayerType());
                        }
                        else
                        {

                            // Measures how far past the maximum range the touch lies. For range
                            // 500 and a touch 600 away this is 100, and GetDivideRatio(100, 500)
                            // must be below 20000 for the cast to go ahead. The cast then lands at
                            // a point MoveToward computes from the hero toward the touch using
                            // nRange - 10; touches beyond that limit cast nothing.
                            int distance = GameWorldPosition.Distance(dataTouch.posHit, ettMyHero.Position) - nRange;

                            if (distance > 0 && GameWorldUtil.GetDivideRatio(distance, nRange) < 20000)
                            {
                                GameWorldPosition posTemp = GameWorldPosition.MoveToward(ettMyHero.Position, dataTouch.posHit, nRange - 10, 1000);
                                GameWorld.Get().UseHeroSkill(ettMyHero.nObjID, nSkillSecondInput, posTemp, ettMyHero.GetPlayerType());
                            }
                        }
                    }
                }
                else if (eTarget == SkillInfo.ActiveTargetType.targeting || eTarget == SkillInfo.ActiveTargetType.targetingUnit)
                {
                    // Targeted skills need a touched unit within range of the hero, and both the
                    // relation check and the entity type check must then pass.
                    if (dataTouch.bTouchUnit && GameWorldUtil.CheckMaxRange(ettMyHero.Position, dataTouch.ettTouchedUnit, nRange))
                    {
                        /// relaton de 확인
                        bool bRelationPass = false;
                        // Relation is judged against the local user's player type. enemy needs a
                        // unit of another type, friend needs the same type, and any other relation
                        // never passes here.
                        if (curSkill.GetActiveTargetRelation() == SkillInfo.ActiveTargetRelation.enemy && dataTouch.ettTouchedUnit.GetPlayerType() != GameWorld.Get().eUserPlayerType)
                        {
                            bRelationPass = true;
                        }
                        else if (curSkill.GetActiveTargetRelation() == SkillInfo.ActiveTargetRelation.friend && dataTouch.ettTouchedUnit.GetPlayerType() == GameWorld.Get().eUserPlayerType)
                        {
                            bRelationPass = true;
                        }

                        /// 타입 구분
                        bool bTouchTypePass = false;
                        // targeting accepts any touched entity, while targetingUnit accepts only
                        // UNIT or MONSTER.
                        if (eTarget == SkillInfo.ActiveTargetType.targeting)
                        {
                            bTouchTypePass = true;
                        }
                        else if (eTarget == SkillInfo.ActiveTargetType.targetingUnit)
                        {
                            if (dataTouch.ettTouchedUnit.eEntityType == ENTITY_TYPE.UNIT || dataTouch.ettTouchedUnit.eEntityType == ENTITY_TYPE.MONSTER)
                                bTouchTypePass = true;

                        }

                        if (bRelationPass && bTouchTypePass)
                        {
                            GameWorld.Get().UseActiveSkill(ettMyHero.nObjID, nSkillSecondInput, dataTouch.ettTouchedUnit.nObjID, ettMyHero.GetPlayerType());
                        }

                    }
                }

                // Every touch made while a skill is pending and usable ends targeting, whether or
                // not a cast was issued, so a missed touch needs another button press.
                ResetSkillSecondInput(ettMyHero);

            }
            else if (ettMyHero.CheckMezMoveable())
            {
                // Force-attack mode, on by default: touching an opposing entity attacks it, and
                // touching the map moves the hero.
                if (m_bForceAttack)
                {

                    if (dataTouch.ettTouchedUnit != null && dataTouch.ettTouchedUnit.GetPlayerType() == GetEnemyUserType(ettMyHero.GetPlayerType()))
                    {
                        if (ettMyHero.CheckActionable(false))
                        {
                            // The attack command is sent only when the target changes, but the
                            // attack effect is posted on every qualifying touch.
                            if (ettMyHero.nForceAttackTarget != dataTouch.ettTouchedUnit.nObjID)
                            {
                                GameWorld.Get().ForceAttackCharacter(ettMyHero.nObjID, dataTouch.ettTouchedUnit.nObjID);
                            }

                            // 강공격 이펙트
                            GameWorldEventManager.Get().PostNotification(WORLD_EVENT_TYPE.SYSTEM_EFFECT_HERO_ATTACK, dataTouch.ettTouchedUnit);
                        }
                    }
                    else if (dataTouch.bTouchMap && ettMyHero.CheckActionable(false))
                    {
                        GameWorldPosition posDest = ettMyHero.GetNearestWalkablePosition(dataTouch.posHit);
                        // A double tap passes false where a single tap passes true, and the same
                        // flag goes to the move effect.
                        GameWorld.Get().MoveCharacter(ettMyHero.nObjID, !dataTouch.bDoubleTap, posDest);

                        // 이동 이펙트
                        GameWorldEventManager.Get().PostNotification(WORLD_EVENT_TYPE.SYSTEM_EFFECT_HERO_MOVE, posDest.vec3Position, !dataTouch.bDoubleTap);
                    }

                }
                else
                {
                    // Without force attack, both map and unit touches become moves, and a unit
                    // touch moves to that unit's position. zero stays unused when neither was
                    // touched, since the move below requires one of them.
                    GameWorldPosition posMoveDest = GameWorldPosition.zero;

                    if (dataTouch.bTouchMap)
                    {
                        posMoveDest = dataTouch.posHit;
                    }
                    else if (dataTouch.bTouchUnit)
                    {
                        posMoveDest = dataTouch.ettTouchedUnit.Position;
                    }

                    if (ettMyHero.CheckActionable(false))
                    {
                        if (dataTouch.bTouchMap || dataTouch.bTouchUnit)
                        {
                            // The destination is snapped to the nearest walkable spot before the
                            // move is sent.
                            GameWorldPosition posDest = ettMyHero.GetNearestWalkablePosition(posMoveDest);
                            GameWorld.Get().MoveCharacter(ettMyHero.nObjID, true, posDest);

                            // 이동 이펙트
                            GameWorldEventManager.Get().PostNotification(WORLD_EVENT_TYPE.SYSTEM_EFFECT_HERO_MOVE, posDest.vec3Position, true);
                        }
                    }

                }
            }

        }

    }

    /// <summary>
    /// Handles a skill button press for slot nIdx. Self, enemy-hero, saved-position and auto-picked
    /// target skills cast at once; any other target type enters targeting mode so the next touch
    /// picks the target. Pressing the slot that is already pending cancels it.
    /// </summary>
    public void SkillUseBtnHandler(int nIdx)
    {
        Entity ettMyHero = GetUserCurrentHero();
        if (ettMyHero == null)
            return;

        // OnMez holds the skill's m_useableInMez flag. When set, the mez check below is skipped
        // and CheckActionable is called with true.
        bool OnMez = false;
        ActiveSkillSlot curSkill = null;
        if (ettMyHero != null)
        {
            curSkill = ettMyHero.GetSkillInformation(nIdx);
            OnMez = curSkill.m_useableInMez;
        }


        // Outside PLAY, or when the skill is not usable in mez and the hero cannot use skills,
        // only the skill info label is shown.
        if (m_eGameState != GameState.PLAY || (!OnMez && !GetUserCurrentHero().CheckMezUseSkill()))
        {
            if (UIInGameSkillInfoLabel.Get() != null)
                UIInGameSkillInfoLabel.Get().Add(new UIInGameSkillInfoLabel.SkillInfoMsg(curSkill.GetCurrentSkillData().lCode));

            return;
        }

        // An inactive skill shows the info label, but processing continues.
        if (!curSkill.GetSkillActivation())
        {
            if (UIInGameSkillInfoLabel.Get() != null)
                UIInGameSkillInfoLabel.Get().Add(new UIInGameSkillInfoLabel.SkillInfoMsg(curSkill.GetCurrentSkillData().lCode));
        }

        bool bHeldSkillCheck = false;
        // True for a toggle-channeling skill while the hero is already in its channeling state;
        // this lets the press through even when CheckActionable fails.
        bHeldSkillCheck = (curSkill.GetCurrentSkillData().eActiveType == SkillInfo.ActiveType.toggleChanneling)
                            && (ettMyHero.GetCurrentState() == Entity.STATE.TOGGLECHANNELING_SKILL_USE);

        // A press on a different slot, or with nothing pending, starts a new use. Pressing the
        // pending slot again goes to the final else and cancels.
        if (nSkillSecondInput != nIdx)
        {
            if (ettMyHero.CheckActionable(OnMez) || bHeldSkillCheck)
            {
                if (ettMyHero != null)
                {
                    bool bResult = true;

                    // Every activation condition must pass, with the hero given as all three
                    // entity arguments. The first failure returns with no feedback and leaves any
                    // pending input as it was.
                    List<long> conditionCodeList = curSkill.GetActiveConditionCode();
                    if (conditionCodeList != null && conditionCodeList.Count > 0)
                    {
                        for (int i = 0; i < conditionCodeList.Count; ++i)
                        {
                            if (!SkillCondition.CheckCondition(conditionCodeList[i], ettMyHero, ettMyHero, ettMyHero, null))
                            {
                                bResult = false;
                                break;
                            }
                        }

                        if (!bResult)
                            return;
                    }



                    curSkill = ettMyHero.GetSkillInformation(nIdx);
                    SkillInfo.ActiveTargetType eActiveTargetType = curSkill.GetActiveTargetType();

                    // The zero value of ActiveTargetType casts the skill on the hero itself.
                    if (eActiveTargetType == 0)
                    {
                        GameWorld.Get().UseActiveSkill(ettMyHero.nObjID, nIdx, ettMyHero.nObjID, ettMyHero.GetPlayerType());
                        ResetSkillSecondInput(ettMyHero);
                    }
                    else if (eActiveTargetType == SkillInfo.ActiveTargetType.enemyHero)
                    {
                        // If the opponent has no current hero, nothing is cast and pending input
                        // is left unchanged.
                        Entity ettTargetHero = GetCurrentEnemyHeroByPlayerType(ettMyHero.GetPlayerType());
                        if (ettTargetHero != null)
                        {
                            GameWorld.Get().UseActiveSkill(ettMyHero.nObjID, nIdx, ettTargetHero.nObjID, ettMyHero.GetPlayerType());
                            ResetSkillSecondInput(ettMyHero);
                        }
                    }
                    else if (eActiveTargetType == SkillInfo.ActiveTargetType.savePoint)
                    {
                        GameWorld.Get().UseHeroSkill(ettMyHero.nObjID, nIdx, ettMyHero.GetSavedPosition(), ettMyHero.GetPlayerType());
                        ResetSkillSecondInput(ettMyHero);
                    }
                    else if (eActiveTargetType == SkillInfo.ActiveTargetType.farthestInRange)
                    {
                        Entity ettTargetHero;
                        int nMaxRange = curSkill.GetCurrentSkillData().nMaxRange;
                        // bForceEnemy ends up false for the enemy, enemyUnit and enemyHero
                        // relations and true for all others, and is passed unchanged to
                        // GetAutoSuitableTarget.
                        bool bForceEnemy = true;
                        if (curSkill.GetCurrentSkillData().eActiveTargetRelation == SkillInfo.ActiveTargetRelation.enemy ||
                            curSkill.GetCurrentSkillData().eActiveTargetRelation == SkillInfo.ActiveTargetRelation.enemyUnit ||
                            curSkill.GetCurrentSkillData().eActiveTargetRelation == SkillInfo.ActiveTargetRelation.enemyHero)
                        {
                            bForceEnemy = false;
                        }
                        // The relation picks the entity filter: unit relations search COMMON_UNIT,
                        // enemyHero searches HERO, and the rest search COMMON_ENTITY, each sorted
                        // FURTHERMOST from the hero within 0 to nMaxRange. If no target is found,
                        // nothing is cast.
                        switch (curSkill.GetCurrentSkillData().eActiveTargetRelation)
                        {
                            case SkillInfo.ActiveTargetRelation.enemyUnit:
                            case SkillInfo.ActiveTargetRelation.friendUnit:
                                if (GameWorld.Get().GetAutoSuitableTarget(out ettTargetHero, ettMyHero, 0, nMaxRange, bForceEnemy, ENTITY_TYPE.COMMON_UNIT, GameWorldObjectManager.TargetSortType.FURTHERMOST, null))
                                {
                                    GameWorld.Get().UseActiveSkill(ettMyHero.nObjID, nIdx, ettTargetHero.nObjID, ettMyHero.GetPlayerType());
                                    ResetSkillSecondInput(ettMyHero);
                                }
                                break;
                            case SkillInfo.ActiveTargetRelation.enemyHero:
                                if (GameWorld.Get().GetAutoSuitableTarget(out ettTargetHero, ettMyHero, 0, nMaxRange, bForceEnemy, ENTITY_TYPE.HERO, GameWorldObjectManager.TargetSortType.FURTHERMOST, null))
                                {
                                    GameWorld.Get().UseActiveSkill(ettMyHero.nObjID, nIdx, ettTargetHero.nObjID, ettMyHero.GetPlayerType());
                                    ResetSkillSecondInput(ettMyHero);
                                }
                                break;
                            default:
                                if (GameWorld.Get().GetAutoSuitableTarget(out ettTargetHero, ettMyHero, 0, nMaxRange, bForceEnemy, ENTITY_TYPE.COMMON_ENTITY, GameWorldObjectManager.TargetSortType.FURTHERMOST, null))
                                {
                                    GameWorld.Get().UseActiveSkill(ettMyHero.nObjID, nIdx, ettTargetHero.nObjID, ettMyHero.GetPlayerType());
                                    ResetSkillSecondInput(ettMyHero);
                                }
                                break;
                        }
                    }
                    else if (eActiveTargetType == SkillInfo.ActiveTargetType.nearestInRange)
                    {
                        // Same selection as the farthest case, with the same bForceEnemy rule and
                        // filters, but sorted NEAREST.
                        Entity ettTargetHero;
                        int nMaxRange = curSkill.GetCurrentSkillData().nMaxRange;
                        bool bForceEnemy = true;
                        if (curSkill.GetCurrentSkillData().eActiveTargetRelation == SkillInfo.ActiveTargetRelation.enemy ||
                            curSkill.GetCurrentSkillData().eActiveTargetRelation == SkillInfo.ActiveTargetRelation.enemyHero ||
                            curSkill.GetCurrentSkillData().eActiveTargetRelation == SkillInfo.ActiveTargetRelation.enemyUnit)
                        {
                            bForceEnemy = false;
                        }
                        switch (curSkill.GetCurrentSkillData().eActiveTargetRelation)
                        {
                            case SkillInfo.ActiveTargetRelation.enemyUnit:
                            case SkillInfo.ActiveTargetRelation.friendUnit:
                                if (GameWorld.Get().GetAutoSuitableTarget(out ettTargetHero, ettMyHero, 0, nMaxRange, bForceEnemy, ENTITY_TYPE.COMMON_UNIT, GameWorldObjectManager.TargetSortType.NEAREST, null))
                                {
                                    GameWorld.Get().UseActiveSkill(ettMyHero.nObjID, nIdx, ettTargetHero.nObjID, ettMyHero.GetPlayerType());
                                    ResetSkillSecondInput(ettMyHero);
                                }
                                break;
                            case SkillInfo.ActiveTargetRelation.enemyHero:
                                if (GameWorld.Get().GetAutoSuitableTarget(out ettTargetHero, ettMyHero, 0, nMaxRange, bForceEnemy, ENTITY_TYPE.HERO, GameWorldObjectManager.TargetSortType.NEAREST, null))
                                {
                                    GameWorld.Get().UseActiveSkill(ettMyHero.nObjID, nIdx, ettTargetHero.nObjID, ettMyHero.GetPlayerType());
                                    ResetSkillSecondInput(ettMyHero);
                                }
                                break;
                            default:
                                if (GameWorld.Get().GetAutoSuitableTarget(out ettTargetHero, ettMyHero, 0, nMaxRange, bForceEnemy, ENTITY_TYPE.COMMON_ENTITY, GameWorldObjectManager.TargetSortType.NEAREST, null))
                                {
                                    GameWorld.Get().UseActiveSkill(ettMyHero.nObjID, nIdx, ettTargetHero.nObjID, ettMyHero.GetPlayerType());
                                    ResetSkillSecondInput(ettMyHero);
                                }
                                break;
                        }
                    }
                    else
                    {
                        // The remaining target types need a touch. The range display and its
                        // message are turned on with the skill's maximum range, and the slot is
                        // stored for ProcessUserInput.
                        ettMyHero.PostNotification(Entity.ENTITY_EVENT.SKILL_AREA_EFFECT_ON, curSkill.GetCurrentSkillData().nMaxRange);
                        ettMyHero.PostNotification(Entity.ENTITY_EVENT.SKILL_AREA_EFFECT_MSG_ON, curSkill.GetCurrentSkillData().nMaxRange);
                        nSkillSecondInput = nIdx;
                    }

                }
            }
            else
            {
                // The hero cannot act and this is not a held channel, so the info label is shown
                // and any pending skill is dropped.
                if (UIInGameSkillInfoLabel.Get() != null)
                    UIInGameSkillInfoLabel.Get().Add(new UIInGameSkillInfoLabel.SkillInfoMsg(curSkill.GetCurrentSkillData().lCode));

                ResetSkillSecondInput(ettMyHero);
            }
        }
        else
        {
            // Second press on the pending slot: show the label and cancel targeting.
            if (UIInGameSkillInfoLabel.Get() != null)
                UIInGameSkillInfoLabel.Get().Add(new UIInGameSkillInfoLabel.SkillInfoMsg(curSkill.GetCurrentSkillData().lCode));

            ResetSkillSecondInput(ettMyHero);
        }
    }

    /// <summary>
    /// Entry point for the three UI input events registered in Start; each case returns early
    /// outside PLAY.
    /// </summary>
    public void GameManagerWorldEventListener(WORLD_EVENT_TYPE eEventType, object param1, object param2)
    {
        switch (eEventType)
        {
            // 스킬 버튼 누른 상황
            case WORLD_EVENT_TYPE.UI_INPUT_SKILL_BTN:
                {
                    if (m_eGameState != GameState.PLAY )
                        return;

                    // Button presses and world touches are also dropped while GameWorld reports
                    // bFrameSkipProcess.
                    if (GameWorld.Get().bFrameSkipProcess)
                        return;

                    // param1 carries the skill slot index as a boxed int.
                    int nValue = (int)param1;

                    SkillUseBtnHandler(nValue);
                }
                break;

            // 스킬 사용 취소 상황
            case WORLD_EVENT_TYPE.UI_INPUT_SKILL_CANCEL:
                {
                    if (m_eGameState != GameState.PLAY)
                        return;

                    // Dropping the pending slot makes the next touch count as movement.
                    nSkillSecondInput = -1;
                }
                break;

            // 게임월드에 대한 이벤트
            case WORLD_EVENT_TYPE.UI_INPUT_GAMEWORLD:
                {
                    if (m_eGameState != GameState.PLAY || GameWorld.Get().bFrameSkipProcess)
                        return;

                    // While the tutorial guide runs, touches are swallowed whenever GetLandTouch
                    // is true; otherwise two guide events are set before the touch is processed.
                    if (InGameGuide.Get().Use())
                    {
                        if (InGameGuide.Get().GetLandTouch() == true)
                            return;

                        InGameGuide.Get().SetEvent(9990403); // 터치로 가르키는경우 처리
                        InGameGuide.Get().SetEvent(9990408); // 지정 유닛 가르키는경우 처리
                    }

                    // param1 carries the touch as TouchData.
                    TouchData dataTouch = param1 as TouchData;
                    ProcessUserInput(dataTouch);
                }
                break;
        }
    }

    /// <summary>
    /// Forwards a runtime deck buff to that player's manager; subclasses may override this.
    /// </summary>
    public virtual void ApplyDeckBuff(ZALRANEXPlayerType ePlayerType, DECK_BUFF_TYPE eType, int nAmount, int nMod, int nDuration)
    {
        m_PlayerManager[(int)ePlayerType].ApplyDeckBuff(eType, nAmount, nMod, nDuration);
    }

    public virtual DECK_BUFF_DATA GetDeckBuffData(ZALRANEXPlayerType ePlayerType, DECK_BUFF_TYPE eBuffType)
    {
        return m_PlayerManager[(int)ePlayerType].GetDeckBuffData(eBuffType);
    }

    public void AddDeckBuffCode(ZALRANEXPlayerType ePlayerType, long lSkillCode)
    {
        m_PlayerManager[(int)ePlayerType].AddDeckBuff(lSkillCode);
    }
    #endregion

    #region protected 멤버변수/메서드
    /// <summary>
    /// One manager per player slot, indexed by the player type value and created in Start.
    /// </summary>
    protected InGamePlayerManager[] m_PlayerManager;

    /// <summary>
    /// Defaults to true, so ProcessUserInput uses the force-attack branch unless a subclass clears
    /// it.
    /// </summary>
    protected bool m_bForceAttack = true;

    /// <summary>
    /// In this class, the current and previous states are written only by ChangeGameState.
    /// m_nStateProcessTime is zeroed there and advanced in UpdateGameWorld.
    /// </summary>
    protected GameState m_eGameState;
    protected GameState m_ePreGameState;
    protected int m_nStateProcessTime;

    public int m_nHeroCheckTime;
    public int nHeroMakeMsg;
    public bool nOnSkillMsg;

    /// <summary>
    /// Runs each player's initial deck buff codes once, from Start. A code missing from the skill
    /// table is skipped without error; each found code is executed against that player's manager.
    /// </summary>
    private void ApplyDeckBuff()
    {
        for (int i = 0; i < m_nMaxPlayerNum; ++i)
        {
            long[] deckBuffs = m_PlayerManager[i].GetDeckBuffInitList();

            for (int j = 0; j < deckBuffs.Length; ++j)
            {
                skillInfo data;
                bool bFind = TableManager.Get().m_SkillInfoTable.GetData(deckBuffs[j], out data);

                if (bFind)
                {
                    SkillInfo.ExecuteSystemBuff((ZALRANEXPlayerType)i, data, m_PlayerManager[i]);
                }
            }
        }
    }


    /// <summary>
    /// Shared exit from targeting: clears the pending slot and, when a hero is given, turns off its
    /// range display.
    /// </summary>
    private void ResetSkillSecondInput(Entity ettHero)
    {
        nSkillSecondInput = -1;

        if (ettHero != null)
            ettHero.PostNotification(Entity.ENTITY_EVENT.SKILL_AREA_EFFECT_OFF);
    }

    #endregion
}
