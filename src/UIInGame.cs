/*
 * Drives the in-game HUD for a battle. It turns world events into floating damage and heal
 * numbers, HP bars, hero-death banners, system notices and the sudden-death countdown, and it
 * plays the ready/start intro. Awake stores the instance that Get returns and subscribes
 * WorldEventListener. Start then registers the prefab paths with an InGameResourceFactory, and
 * InitNotification subscribes WorldEventListenerForNotify, so the handlers that create prefabs
 * depend on Start having run. Hits on one object in one frame are counted in a list that Update
 * clears, which staggers their text. lastNotifyCode records the notice on screen and decides which
 * show and hide calls take effect.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIInGame : MonoBehaviour
{
    /// <summary>
    /// Get returns this, or null before any Awake has run.
    /// </summary>
    static UIInGame m_Instance = null;

    [SerializeField]
    public UIPanel_PVPBattleSearchGameScene     m_pvpBattleSearch;

    /// <summary>
    /// Object IDs that received a heal or damage event during the current frame, one entry per hit;
    /// Update empties it, so counts never carry across frames.
    /// </summary>
    private List<int> m_listDamageOccure = new List<int>();
    private int nCount = 15;

    [SerializeField]
    public GameObject[] m_UIComponent;

    private InGameResourceFactory m_UIResourceFactory = null;

    /// <summary>
    /// Text code of the system notice currently shown, or 0 when none is; ShowSystemNotify,
    /// DisableSystemNotify and EndTween read and reset it.
    /// </summary>
    int lastNotifyCode;

    #region enum
    /// <summary>
    /// Order matters: each member's index is its factory key and its name is the prefab path under
    /// UI/, while Max is the entry count, not a prefab.
    /// </summary>
    enum PREFABS
    {
        UI_InGame_HpBar,
        UI_InGame_DamageText,
        UI_InGame_CriticalDamageText,
        UI_InGame_SkillDamageText,
        UI_InGame_HealText,
        Max,
    }
    #endregion

    public static UIInGame Get()
    {
        return m_Instance;
    }

    public InGameResourceFactory UIResourceManager
    {
        get
        {
            return m_UIResourceFactory;
        }
    }

    void Awake()
    {
        // A previous instance is replaced rather than destroyed, so Get returns whichever UIInGame
        // woke last.
        if (m_Instance != this)
        {
            m_Instance = this;
        }

        AddEventListeners();
    }

    void Start()
    {
        m_UIResourceFactory = new InGameResourceFactory();

        // GetNames returns names in value order, so strPrefabs[i] is the name of member i; for
        // example, key 2 maps to UI/UI_InGame_CriticalDamageText.
        string[] strPrefabs = System.Enum.GetNames(typeof(PREFABS));
        for ( int i = 0; i < (int)PREFABS.Max; ++i)
        {
            m_UIResourceFactory.AddResourcePrefab((int)i, "UI/" + strPrefabs[i]);
        }

        // Runs after the factory exists; it also caches the notice label and the resting positions
        // that the notice methods rely on.
        InitNotification();
    }

    void Update()
    {
        // Clearing every frame means the stagger in DisplayDamage only spreads hits that land on
        // the same object in the same frame.
        m_listDamageOccure.Clear();

        // Each ShowWifiPopup call pushes fEndPopupTime 1.5 s ahead, so the popup stays up until
        // 1.5 s after the latest call.
        if (objWifiPopup.activeSelf && fEndPopupTime < Time.time)
        {
            objWifiPopup.SetActive(false);
        }
    }

    /// <summary>
    /// Shows exactly one of objUp/objDown for the given summon position index. The mapping flips
    /// with the side: index 1 lights objUp for Player1, and index 0 lights objUp for any other
    /// type. While the guide is active and GetSwapTouch is true, it returns without touching the
    /// buttons; otherwise it first sends three guide events.
    /// </summary>
    public void ChangeSwitchBtn(int nIndex, ZALRANEXPlayerType eType)
    {
        if (InGameGuide.Get().Use())
        {
            if (InGameGuide.Get().GetSwapTouch())
            {
                return;
            }
            InGameGuide.Get().SetEvent(9990408);
            InGameGuide.Get().SetEvent(9990404);
            InGameGuide.Get().SetEvent(9990414);
        }

        // current player side tower button set active
        // side 1P ( nIndex 0 = upside, 1 = down side )
        if (eType == ZALRANEXPlayerType.Player1)
        {
            if (nIndex == 1)
            {
                objUp.SetActive(true);
                objDown.SetActive(false);
            }
            else
            {
                objUp.SetActive(false);
                objDown.SetActive(true);
            }
        }
        // side 2P ( nIndex 1 = upside, 0 = down side )s
        else
        {
            if (nIndex == 0)
            {
                objUp.SetActive(true);
                objDown.SetActive(false);
            }
            else
            {
                objUp.SetActive(false);
                objDown.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Advances the local player's summon position with ChangePos, then redraws the buttons from
    /// the resulting index. The guide check here blocks the position change itself, and
    /// ChangeSwitchBtn then repeats the same check and events.
    /// </summary>
    public void OnClickChangeSummonPos()
    {
        if (InGameGuide.Get().Use())
        {
            if (InGameGuide.Get().GetSwapTouch())
            {
                return;
            }
            InGameGuide.Get().SetEvent(9990408);
            InGameGuide.Get().SetEvent(9990404);
            InGameGuide.Get().SetEvent(9990414);
        }

        ZALRANEXPlayerType eType = GameWorld.Get().eUserPlayerType;
        SummonPositionManager smm = GameWorld.Get().GetGameManager().GetSummonPositonManager(eType);
        smm.ChangePos();

        ChangeSwitchBtn(smm.GetPosIndex(), eType);
    }


    /// <summary>
    /// Maps the tapped button's name to an index with the same side-dependent mapping as
    /// ChangeSwitchBtn, so the tapped side becomes the lit one. For Player1, "up" sets 1, which
    /// lights objUp. Other names leave the index unchanged but still redraw. The guide check only
    /// happens inside ChangeSwitchBtn, after the index has been set.
    /// </summary>
    public void OnClickTower(GameObject obj)
    {
        if (obj == null)
            return;

        ZALRANEXPlayerType eType = GameWorld.Get().eUserPlayerType;
        SummonPositionManager smm = GameWorld.Get().GetGameManager().GetSummonPositonManager(eType);

        if (eType == ZALRANEXPlayerType.Player1)
        {
            switch(obj.name)
            {
                case "up":
                    smm.SetPosIndex(1);
                    break;
                case "down":
                    smm.SetPosIndex(0);
                    break;
            }
        }
        else
        {
            switch (obj.name)
            {
                case "up":
                    smm.SetPosIndex(0);
                    break;
                case "down":
                    smm.SetPosIndex(1);
                    break;
            }
        }

        ChangeSwitchBtn(smm.GetPosIndex(), eType);
    }

    public GameObject objUp;
    public GameObject objDown;

    public GameObject objWifiPopup;
    float fEndPopupTime;
    public void ShowWifiPopup() {
        fEndPopupTime = Time.time + 1.5f;
        if (!objWifiPopup.activeSelf) {
            objWifiPopup.SetActive(true);
        }
    }

    /// <summary>
    /// Routes six event types to WorldEventListener; the notice-related events are subscribed
    /// separately in InitNotification.
    /// </summary>
    public void AddEventListeners()
    {
        GameWorldEventManager.Get().AddListener(WORLD_EVENT_TYPE.GAME_STATE_CHANGE, new GameWorldEventManager.GameWorldOnEvent(WorldEventListener));
        GameWorldEventManager.Get().AddListener(WORLD_EVENT_TYPE.HERO_CREATE_COMMAND, new GameWorldEventManager.GameWorldOnEvent(WorldEventListener));
        GameWorldEventManager.Get().AddListener(WORLD_EVENT_TYPE.HERO_CREATE, new GameWorldEventManager.GameWorldOnEvent(WorldEventListener));
        GameWorldEventManager.Get().AddListener(WORLD_EVENT_TYPE.UNIT_CREATE, new GameWorldEventManager.GameWorldOnEvent(WorldEventListener));
        GameWorldEventManager.Get().AddListener(WORLD_EVENT_TYPE.OBJECT_DAMAGE_OCCURE, new GameWorldEventManager.GameWorldOnEvent(WorldEventListener));
        GameWorldEventManager.Get().AddListener(WORLD_EVENT_TYPE.OBJECT_HEAL_OCCURE, new GameWorldEventManager.GameWorldOnEvent(WorldEventListener));
    }

    /// <summary>
    /// Counts how many times nObjID already appears in this frame's hit list, for example 0 for the
    /// first hit on an object and 2 for its third.
    /// </summary>
    int GetDamageOccureCount(int nObjID)
    {
        int nReturn = 0;
        for ( int i = 0; i < m_listDamageOccure.Count; ++i)
        {
            if (m_listDamageOccure[i] == nObjID)
            {
                ++nReturn;
            }
        }

        return nReturn;
    }

    /// <summary>
    /// Waits nDelayCount × 0.1 s so stacked numbers on one target appear one after another; a third
    /// hit in a frame waits 2 × 0.1 = 0.2 s. It then spawns the text prefab chosen by the heal
    /// flag, font type, normal-attack flag and critical flag. The nDepth passed to SetData rises
    /// from additional hits (38/39) through normal (40), heal (41) and critical (42) to skill (43).
    /// </summary>
    IEnumerator DisplayDamage(int nDelayCount, bool bHeal, GameHealDamageManager.GameHealDamageData dataDamage, int nAmount, Vector3 pos)
    {
        yield return new WaitForSeconds(nDelayCount * 0.1f);

        GameObject objDamageText = null;
        int nDepth = 0;
        bool bAddtional = false;

		bool bHero = false;

		// bHero reflects the entity with m_nTargetID, the same target whose position the event
		// handler passed in.
		Entity ettAttacker = GameWorld.Get().GetGameWorldObjectByID(dataDamage.m_nTargetID) as Entity;
		if (ettAttacker != null && ettAttacker.eEntityType == ENTITY_TYPE.HERO) {
			bHero = true;
		}

        if (bHeal)
        {
            // Critical and non-critical heals take the same prefab and depth.
            if (dataDamage.m_bCriticalDamage)
            {
                objDamageText = m_UIResourceFactory.CreateResource((int)PREFABS.UI_InGame_HealText);
                nDepth = 41;
            }
            else
            {
                objDamageText = m_UIResourceFactory.CreateResource((int)PREFABS.UI_InGame_HealText);
                nDepth = 41;
            }
        }
        else
        {
            switch (dataDamage.m_AttackSkillInfo.m_eFontType)
            {
                // With no font type set, normal attacks choose between critical and regular text,
                // and every other hit is shown as skill damage.
                case SkillActive.FontType.none:
                    if (dataDamage.m_bNormalAttack)
                    {
                        if (dataDamage.m_bCriticalDamage)
                        {
                            objDamageText = m_UIResourceFactory.CreateResource((int)PREFABS.UI_InGame_CriticalDamageText);
                            nDepth = 42;
                        }
                        else
                        {
                            objDamageText = m_UIResourceFactory.CreateResource((int)PREFABS.UI_InGame_DamageText);
                            nDepth = 40;
                        }
                    }
                    else
                    {
                        objDamageText = m_UIResourceFactory.CreateResource((int)PREFABS.UI_InGame_SkillDamageText);
                        nDepth = 43;
                    }
                    break;
                case SkillActive.FontType.skill:
                    objDamageText = m_UIResourceFactory.CreateResource((int)PREFABS.UI_InGame_SkillDamageText);
                    nDepth = 43;
                    break;
                // Additional hits reuse the regular prefabs at lower depths and set bAddtional for
                // SetData.
                case SkillActive.FontType.additional:
                    bAddtional = true;
                    if (dataDamage.m_bCriticalDamage)
                    {
                        objDamageText = m_UIResourceFactory.CreateResource((int)PREFABS.UI_InGame_CriticalDamageText);
                        nDepth = 39;
                    }
                    else
                    {
                        objDamageText = m_UIResourceFactory.CreateResource((int)PREFABS.UI_InGame_DamageText);
                        nDepth = 38;
                    }
                break;
                case SkillActive.FontType.normal:
                    objDamageText = m_UIResourceFactory.CreateResource((int)PREFABS.UI_InGame_DamageText);
                    nDepth = 40;
                    break;
            }
        }

        // Text objects handed back without a parent are attached beside this HUD under its parent;
        // ones that already have a parent stay where they are.
        if (objDamageText.transform.parent == null)
        {
            objDamageText.transform.SetParent(gameObject.transform.parent);
        }
        UIDamageText DamageText = objDamageText.GetComponent(typeof(UIDamageText)) as UIDamageText;
        DamageText.SetData(pos, nAmount, nDepth, bHeal, bAddtional, bHero);
    }
    
    /// <summary>
    /// Handles the events from AddEventListeners. For heal and damage, param1 is the
    /// GameHealDamageData and param2 is the amount as an int, and the text is placed at the
    /// target's first base effect position.
    /// </summary>
    public void WorldEventListener(WORLD_EVENT_TYPE eEventType, object param1, object param2)
    {
        switch(eEventType)
        {
            case WORLD_EVENT_TYPE.OBJECT_HEAL_OCCURE:
                {
                    GameHealDamageManager.GameHealDamageData data = (GameHealDamageManager.GameHealDamageData)param1;

                    Entity ettTarget = GameWorld.Get().GetGameWorldObjectByID(data.m_nTargetID) as Entity;
                    if (ettTarget != null)
                    {
                        // The delay is computed before this hit is added to the list, so the first
                        // hit on an object in a frame shows at once.
                        StartCoroutine(DisplayDamage(GetDamageOccureCount(ettTarget.nObjID), true, data, (int)param2, ettTarget.objEntityController.m_listBaseEffectPosition[0].position));
                        m_listDamageOccure.Add(ettTarget.nObjID);
                    }
                }
                break;
            case WORLD_EVENT_TYPE.OBJECT_DAMAGE_OCCURE:
                {
                    GameHealDamageManager.GameHealDamageData data = (GameHealDamageManager.GameHealDamageData)param1;

                    Entity ettTarget = GameWorld.Get().GetGameWorldObjectByID(data.m_nTargetID) as Entity;
                    if (ettTarget != null)
                    {
                        StartCoroutine(DisplayDamage(GetDamageOccureCount(ettTarget.nObjID), false, data, (int)param2, ettTarget.objEntityController.m_listBaseEffectPosition[0].position));
                        m_listDamageOccure.Add(ettTarget.nObjID);
                    }
                }
                break;
            case WORLD_EVENT_TYPE.GAME_STATE_CHANGE:
                {
                    // param1 carries the new GameManager.GameState.
                    switch((GameManager.GameState)param1)
                    {
                        case GameManager.GameState.PVP_UI_OUT:
                            // Starts the VS call and the ready/start intro.
                            FinishLoadingTween();
                            break;
                        case GameManager.GameState.PREPARE:
                            if (TutorialManager.Get() != null && TutorialManager.Get().isPlay() == true)
                            {
                                // At tutorial step 1 a UI effect is played by name.
                                if (TutorialManager.Get().GetNowTutoIndex() == 1)
                                {
                                    UIEffPlayerManager.Get().play("초반막기");
                                }
                            }

                            // Syncs the summon buttons with the manager's current position index.
                            SummonPositionManager smm = GameWorld.Get().GetGameManager().GetSummonPositonManager(GameWorld.Get().eUserPlayerType);
                            ChangeSwitchBtn(smm.GetPosIndex(), GameWorld.Get().eUserPlayerType);
                            break;
                        case GameManager.GameState.UNIT_INIT_DEPLOY:
                            break;
                        case GameManager.GameState.PLAY:
                            if (TutorialManager.Get() != null) {
                                TutorialManager.Get().AutoPlayTutorial();
                            }

                            if (InGameGuide.Get().Use()) {
                                InGameGuide.Get().StartTime(InGameGuide.CheckType.PLAY_TIME, GameWorld.Get().eUserPlayerType);
                            }
                            break;
                        case GameManager.GameState.GAMEOVER:
                            break;
                        default:
                            break;
                    }
                }
                break;
			case WORLD_EVENT_TYPE.HERO_CREATE_COMMAND:
				{
                    // Only the local player's hero command matters. With the guide active it
                    // reports a guide event; otherwise it hides notice 9990305, which
                    // DisableSystemNotify does only if that code is the one currently shown.
                    if (GameWorld.Get().eUserPlayerType == (ZALRANEXPlayerType)param1)
                    {
                        if (InGameGuide.Get().Use()) {
                            InGameGuide.Get().SetEvent(9990413);
                        } else {
                            DisableSystemNotify(9990305);
                        }
                    }
				}
                break;
            case WORLD_EVENT_TYPE.HERO_CREATE:
                {
                    Entity ett = (Entity)param1;

                    // Heroes and units get the same HP bar prefab, bound to the entity passed as
                    // param1.
                    GameObject objHpBar = m_UIResourceFactory.CreateResource((int)PREFABS.UI_InGame_HpBar);
                    UIHpBarControl hpBarControl = objHpBar.GetComponent(typeof(UIHpBarControl)) as UIHpBarControl;

                    hpBarControl.SetEntity(ett);
                }
                break;
            case WORLD_EVENT_TYPE.UNIT_CREATE:
                {
                    Entity ett = (Entity)param1;

                    GameObject objHpBar = m_UIResourceFactory.CreateResource((int)PREFABS.UI_InGame_HpBar);
                    UIHpBarControl hpBarControl = objHpBar.GetComponent(typeof(UIHpBarControl)) as UIHpBarControl;
                    
                    hpBarControl.SetEntity(ett);
                }
                break;
            default:
                break;
        }
    }

    public GameObject objMyHeroDead, objEnemyHeroDead;
    Vector3 posDeadOrigin;

    public GameObject objSystemNotify;
    UILabel labelSystemNotify;

    public GameObject objSuddenDeath;

    public GameObject objCount15;
    public GameObject objCount5;

    Vector3 posCountOrigin;

    public ParticleSystem effectCount5;

    public GameObject GroupReady;

    public TweenPosition    tweenPos_Ready;
    public TweenAlpha       tweenAlpha_Ready;

    public TweenScale       tweenScale_Start;
    public TweenAlpha       tweenAlpha_Start;

    public TweenScale       tweenScale_BG;
    public TweenAlpha       tweenAlpha_BG;

    public UILabel m_labelBtnText;

    /// <summary>
    /// Fills the two hero-death labels with localized text and hides them, caches the notice label
    /// and the resting positions, then subscribes WorldEventListenerForNotify. It must run before
    /// ShowHeroNotify or ShowSystemNotify, which use posDeadOrigin and labelSystemNotify.
    /// </summary>
    public void InitNotification() {
        UILabel labelMyHero = UnityUtil.FindChildComponent<UILabel>(objMyHeroDead, "Label");
        labelMyHero.text = LocalizationManager.Instance.GetTextValue(9990301, LanguageDefine.Type.Common, LanguageDefine.StringType.name);
        objMyHeroDead.SetActive(false);

        UILabel labelEnemyHero = UnityUtil.FindChildComponent<UILabel>(objEnemyHeroDead, "Label");
        labelEnemyHero.text = LocalizationManager.Instance.GetTextValue(9990302, LanguageDefine.Type.Common, LanguageDefine.StringType.name);
        objEnemyHeroDead.SetActive(false);

        // Both death banners later animate from this one position, taken from objMyHeroDead.
        posDeadOrigin = objMyHeroDead.transform.localPosition;

        labelSystemNotify = UnityUtil.FindChildComponent<UILabel>(objSystemNotify, "Label");

        posCountOrigin = objCount15.transform.localPosition;

        GameWorldEventManager.Get().AddListener(WORLD_EVENT_TYPE.HERO_DIE, new GameWorldEventManager.GameWorldOnEvent(WorldEventListenerForNotify));
        GameWorldEventManager.Get().AddListener(WORLD_EVENT_TYPE.GAME_SYSTEMBUFF_CHANGE, new GameWorldEventManager.GameWorldOnEvent(WorldEventListenerForNotify));
        GameWorldEventManager.Get().AddListener(WORLD_EVENT_TYPE.GAME_POP_MESSAGE, new GameWorldEventManager.GameWorldOnEvent(WorldEventListenerForNotify));
        GameWorldEventManager.Get().AddListener(WORLD_EVENT_TYPE.GAME_SUDDEN_DEATH_ENTER_COUNT, new GameWorldEventManager.GameWorldOnEvent(WorldEventListenerForNotify));
        GameWorldEventManager.Get().AddListener(WORLD_EVENT_TYPE.GAME_SUDDEN_DEATH_ENTER, new GameWorldEventManager.GameWorldOnEvent(WorldEventListenerForNotify));
    }

    /// <summary>
    /// Replays the banner for whichever side's hero died. It rises 40 units from posDeadOrigin over
    /// 1.3 s, while the scale tween runs 1.0 s and the alpha tween 1.3 s. ResetToBeginning before
    /// PlayForward restarts tweens that have already finished or are mid-play.
    /// </summary>
    public void ShowHeroNotify(bool myHero) {
        GameObject target;
        if (myHero) {
            target = objMyHeroDead;
        } else {
            target = objEnemyHeroDead;
        }

        target.SetActive(true);
        TweenPosition tweenPos = target.GetComponent(typeof(TweenPosition)) as TweenPosition;
        TweenScale tweenScale = target.GetComponent(typeof(TweenScale)) as TweenScale;
        TweenAlpha tweenAlpha = target.GetComponent(typeof(TweenAlpha)) as TweenAlpha;


        // pos prepare

        tweenPos.from = posDeadOrigin;
        tweenPos.to = posDeadOrigin;
        tweenPos.to.y += 40f;

        tweenPos.duration = 1.3f;
        tweenScale.duration = 1.0f;
        tweenAlpha.duration = 1.3f;

        tweenPos.ResetToBeginning();
        tweenScale.ResetToBeginning();
        tweenAlpha.ResetToBeginning();

        tweenPos.PlayForward();
        tweenScale.PlayForward();
        tweenAlpha.PlayForward();
    }

    /// <summary>
    /// Hides the given notice object, zeroes the GameManager hero message counters and clears
    /// lastNotifyCode so any code can be shown again. If nOnSkillMsg is set, the skill-point notice
    /// is shown next with a 9999 s stay, which keeps it up until it is hidden by code.
    /// </summary>
    public void EndTween(GameObject obj) {
        obj.SetActive(false);

        GameWorld.m_Instance.GetGameManager().nHeroMakeMsg = 0;
        GameWorld.m_Instance.GetGameManager().m_nHeroCheckTime = 0;

        lastNotifyCode = 0;

        if( GameWorld.m_Instance.GetGameManager().nOnSkillMsg == true ) {
            ShowSystemNotify(9990306, 9999.0f); // use skill point check string
        }
    }

    /// <summary>
    /// Shows a localized notice unless the same code is already on screen. The panel scales in over
    /// 0.3 s with its label hidden. The alpha tween waits stayTime seconds before playing, so
    /// stayTime is how long the notice stays up: 3 s by default, and 99999 s for messages that wait
    /// for an explicit hide.
    /// </summary>
    public void ShowSystemNotify(int nTextCode, float stayTime = 3f) {
        if (lastNotifyCode == nTextCode) {
            return;
        }

        objSystemNotify.SetActive(true);

        labelSystemNotify.text = LocalizationManager.Instance.GetTextValue(nTextCode, LanguageDefine.Type.Common, LanguageDefine.StringType.name);
        // The label stays hidden until ShowSystemNotifyFont reveals it.
        labelSystemNotify.gameObject.SetActive(false);

        TweenScale tween = objSystemNotify.GetComponent(typeof(TweenScale)) as TweenScale;
        tween.duration = 0.3f;
        tween.ResetToBeginning();
        tween.PlayForward();

        TweenAlpha tween2 = objSystemNotify.GetComponent(typeof(TweenAlpha)) as TweenAlpha;
        tween2.ResetToBeginning();
        tween2.delay = stayTime;
        tween2.PlayForward();

        lastNotifyCode = nTextCode;

        SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_PVP_GetBuff);
    }

    /// <summary>
    /// Fades the notice out immediately, but only when code matches the one shown; a 0 or stale
    /// code does nothing, so an older hide request cannot remove a newer notice.
    /// </summary>
    public void DisableSystemNotify(int code) { // same text only ends

        if (lastNotifyCode == 0 || lastNotifyCode != code) {
            return;
        }

        TweenAlpha tween2 = objSystemNotify.GetComponent(typeof(TweenAlpha)) as TweenAlpha;
        tween2.ResetToBeginning();
        tween2.delay = 0f;
        tween2.PlayForward();

        GameWorld.m_Instance.GetGameManager().nHeroMakeMsg = 0;
        GameWorld.m_Instance.GetGameManager().m_nHeroCheckTime = 0;

        lastNotifyCode = 0;
    }

    /// <summary>
    /// Makes the notice label visible and fades it in; it pairs with ShowSystemNotify, which hides
    /// the label when the panel opens.
    /// </summary>
    public void ShowSystemNotifyFont() {
        labelSystemNotify.gameObject.SetActive(true);

        TweenAlpha tween = labelSystemNotify.GetComponent(typeof(TweenAlpha)) as TweenAlpha;
        tween.ResetToBeginning();
        tween.PlayForward();
        tween.duration = 0.3f;
    }

    /// <summary>
    /// Plays the time-limit sound and music, shows the sudden-death panel, and restarts the scale
    /// and alpha tweens of both its Sprite_Font and Sprite_Effect children.
    /// </summary>
    public void ShowSuddenDeath() {
        SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_PVP_TimeLimit);
        SoundManager.Get().PlayBGM(SSGBGMType.TimeLimit);
        objSuddenDeath.SetActive(true);

        TweenScale tweenScale = UnityUtil.FindChildComponent<TweenScale>(objSuddenDeath, "Sprite_Font");
        TweenAlpha tweenAlpha = UnityUtil.FindChildComponent<TweenAlpha>(objSuddenDeath, "Sprite_Font");

        tweenScale.ResetToBeginning();
        tweenAlpha.ResetToBeginning();
        tweenScale.PlayForward();
        tweenAlpha.PlayForward();

        tweenScale = UnityUtil.FindChildComponent<TweenScale>(objSuddenDeath, "Sprite_Effect");
        tweenAlpha = UnityUtil.FindChildComponent<TweenAlpha>(objSuddenDeath, "Sprite_Effect");


        tweenScale.ResetToBeginning();
        tweenAlpha.ResetToBeginning();
        tweenScale.PlayForward();
        tweenAlpha.PlayForward();
    }

    /// <summary>
    /// Only counts from 1 to 5 are drawn, and other counts do nothing. The sprite name is built
    /// from the count, so 3 gives "Time_3".
    /// </summary>
    public void ShowSuddenDeathEnterCount(int nCount) {
        if (nCount <= 5 && nCount > 0) {
            SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_PVP_CountDown);
            objCount5.SetActive(true);

            TweenScale tweenScale = objCount5.GetComponent<TweenScale>();
            TweenAlpha tweenAlpha = objCount5.GetComponent<TweenAlpha>();

            UISprite sprite = objCount5.GetComponent<UISprite>();
            sprite.spriteName = "Time_" + nCount;

            tweenScale.ResetToBeginning();
            tweenScale.PlayForward();

            tweenAlpha.ResetToBeginning();
            tweenAlpha.PlayForward();

            effectCount5.Play();

            return;
        }
    }

    /// <summary>
    /// Handles the events subscribed in InitNotification.
    /// </summary>
    public void WorldEventListenerForNotify(WORLD_EVENT_TYPE eEventType, object param1, object param2) {
        switch (eEventType) {
            case WORLD_EVENT_TYPE.GAME_SUDDEN_DEATH_ENTER_COUNT: {
                    int count = (int)param1;
                    ShowSuddenDeathEnterCount(count);
                    break;
                }
            case WORLD_EVENT_TYPE.GAME_SUDDEN_DEATH_ENTER: {
                    ShowSuddenDeath();

                    if (InGameGuide.Get().Use()) {
                        // The guide check is always made for Player1, whatever the local side is.
                        InGameGuide.Get().CheckValue(InGameGuide.CheckType.SUDDEN_DEATH, 1, ZALRANEXPlayerType.Player1);
                    }
                    break;
                }

            case WORLD_EVENT_TYPE.HERO_DIE: {
                    // The dying entity's owner decides which banner shows, the local player's or
                    // the enemy's.
                    ZALRANEXPlayerType type = ((Entity)param1).GetPlayerType();
                    if (type == GameWorld.Get().eUserPlayerType) {
                        ShowHeroNotify(true);
                    } else {
                        ShowHeroNotify(false);
                    }
                }
                break;

            case WORLD_EVENT_TYPE.GAME_POP_MESSAGE: {
                    // param1 picks the action and param2 carries its argument. 1 shows a code with
                    // a 99999 s stay, 2 hides a code if it is the one shown, 3 takes the code and
                    // stay time from a NotiData, and 4 hides whatever is on screen.
                    switch ((int)param1) {
                        case 1: { // show message
                                int textCode = (int)param2;
                                ShowSystemNotify(textCode, 99999f);
                            }
                            break;
                        case 2: { // hide message
                                int textCode = (int)param2;
                                DisableSystemNotify(textCode);
                            }
                            break;
                        case 3: {
                                NotiData table = (param2 as NotiData);
                                ShowSystemNotify(table.textCode, table.textTime);
                            }
                            break;
                        case 4: // force hide
                            DisableSystemNotify(lastNotifyCode);
                            break;
                        default:
                            break;
                    }
                }
                break;
            case WORLD_EVENT_TYPE.GAME_SYSTEMBUFF_CHANGE: {
                    int playerIndex = (int)param1;
                    // Values of param1 other than 1 or 2 show nothing.
                    if (playerIndex == 1) {
                        ShowSystemNotify(9990303, 3f); // 상단 A팀 회복 시작
                    } else if (playerIndex == 2) {
                        ShowSystemNotify(9990304, 3f); // 하단 B팀 회복 시작
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Entry point of the intro: triggers the VS call on the battle-search panel when one is
    /// assigned, then shows the ready group and starts the tweens.
    /// </summary>
    public void FinishLoadingTween()
    {
         if (m_pvpBattleSearch != null)
         {
             m_pvpBattleSearch.CallVs();
         }

        StartDirect();
    }

    void StartDirect()
    {
        GroupReady.SetActive(true);
        Ready_Start();
    }

    private IEnumerator BattleSound(float time)
    {
        yield return new WaitForSeconds(time);
        SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_PVP_VS);
    }

    /// <summary>
    /// Schedules the intro from one call using delays. With fDuration 3.8 s (1.8 s in a tutorial),
    /// the VS sound plays at 2.7 s (0.7 s). The background fades to 0.6 and the ready banner slides
    /// in from x = -1400 at 3.8 s, and the banner fades out from 4.8 s to 5.1 s. When that fade
    /// finishes, Start_Start is called.
    /// </summary>
    public void Ready_Start()
    {
        float fDuration = 3.8f;
        if (TutorialManager.Get() != null &&
            TutorialManager.Get().isPlay())
        {
            fDuration = 1.8f;
            StartCoroutine(BattleSound(0.7f));
        }
        else
        {
            StartCoroutine(BattleSound(2.7f));
        }

        //tween
        tweenScale_BG.enabled = false;

        // The background scale tween stays off here; only Start_End uses it, to squash the
        // background away.
        tweenAlpha_BG.enabled = true;
        tweenAlpha_BG.delay = fDuration;
        tweenAlpha_BG.from = 0.0f;
        tweenAlpha_BG.to = 0.6f;
        tweenAlpha_BG.duration = 0.3f;
        tweenAlpha_BG.ResetToBeginning();
        tweenAlpha_BG.PlayForward();

        tweenPos_Ready.enabled = true;
        tweenPos_Ready.delay = fDuration;
        tweenPos_Ready.from = new Vector3(-1400, 0, 0);
        tweenPos_Ready.to = new Vector3(0, 0, 0);
        tweenPos_Ready.duration = 0.5f;
        tweenPos_Ready.ResetToBeginning();
        tweenPos_Ready.PlayForward();

        tweenAlpha_Ready.enabled = true;
        tweenAlpha_Ready.delay = 1.0f + fDuration;
        tweenAlpha_Ready.from = 1.0f;
        tweenAlpha_Ready.to = 0.0f;
        tweenAlpha_Ready.duration = 0.3f;
        tweenAlpha_Ready.ResetToBeginning();
        tweenAlpha_Ready.PlayForward();

        tweenAlpha_Ready.AddOnFinished(Start_Start);

        SoundManager.Get().PlayBGM(SSGBGMType.Stage_Start, true, false);
    }

    /// <summary>
    /// Pops the start banner in, scaling from 2 to 1 and fading from 0 to 1, both over 0.3 s.
    /// SetOnFinished replaces the alpha tween's callbacks, so its next finish goes to Start_End.
    /// </summary>
    public void Start_Start()
    {
        //tween
        tweenScale_Start.enabled = true;
        tweenScale_Start.delay = 0.0f;
        tweenScale_Start.from = new Vector3(2.0f, 2.0f, 2.0f);
        tweenScale_Start.to = new Vector3(1.0f, 1.0f, 1.0f);
        tweenScale_Start.duration = 0.3f;
        tweenScale_Start.ResetToBeginning();
        tweenScale_Start.PlayForward();

        tweenAlpha_Start.enabled = true;
        tweenAlpha_Start.delay = 0.0f;
        tweenAlpha_Start.from = 0.0f;
        tweenAlpha_Start.to = 1.0f;
        tweenAlpha_Start.duration = 0.3f;
        tweenAlpha_Start.ResetToBeginning();
        tweenAlpha_Start.PlayForward();

        tweenAlpha_Start.SetOnFinished(Start_End);
    }

    public void Start_End()
    {
        //tween
        tweenScale_Start.enabled = true;
        // After a 0.3 s hold, the start banner grows back to 2 and fades out, while the background
        // fades from 0.6 to 0 and squashes to zero height. Rebinding tweenAlpha_Start to
        // Start_End_End stops this method from running again when the same tween finishes.
        tweenScale_Start.delay = 0.3f;
        tweenScale_Start.from = new Vector3(1.0f, 1.0f, 1.0f);
        tweenScale_Start.to = new Vector3(2.0f, 2.0f, 2.0f);
        tweenScale_Start.duration = 0.3f;
        tweenScale_Start.ResetToBeginning();
        tweenScale_Start.PlayForward();

        tweenAlpha_Start.enabled = true;
        tweenAlpha_Start.delay = 0.3f;
        tweenAlpha_Start.from = 1.0f;
        tweenAlpha_Start.to = 0.0f;
        tweenAlpha_Start.duration = 0.3f;
        tweenAlpha_Start.ResetToBeginning();
        tweenAlpha_Start.PlayForward();

        tweenAlpha_Start.SetOnFinished(Start_End_End);

        tweenAlpha_BG.enabled = true;
        tweenAlpha_BG.delay = 0.3f;
        tweenAlpha_BG.from = 0.6f;
        tweenAlpha_BG.to = 0f;
        tweenAlpha_BG.duration = 0.3f;
        tweenAlpha_BG.ResetToBeginning();
        tweenAlpha_BG.PlayForward();

        tweenScale_BG.enabled = true;
        tweenScale_BG.delay = 0.3f;
        tweenScale_BG.from = new Vector3(1.0f, 1.0f, 1.0f);
        tweenScale_BG.to = new Vector3(1.0f, 0.0f, 1.0f);
        tweenScale_BG.duration = 0.3f;
        tweenScale_BG.ResetToBeginning();
        tweenScale_BG.PlayForward();
    }

    /// <summary>
    /// Swaps the ready object for the start object and replays the start object's scale and alpha
    /// tweens.
    /// </summary>
    public void ReadyEnd(GameObject objReady, GameObject objStart)
    {
        objReady.SetActive(false);
        objStart.SetActive(true);

        TweenScale tween = objStart.GetComponent(typeof(TweenScale)) as TweenScale;
        tween.ResetToBeginning();
        tween.PlayForward();

        TweenAlpha tween2 = objStart.GetComponent(typeof(TweenAlpha)) as TweenAlpha;
        tween2.ResetToBeginning();
        tween2.PlayForward();
    }

    public void StartEnd(GameObject GroupReady)
    {
        GroupReady.SetActive(false);
    }

    /// <summary>
    /// Last step of the intro: hides the ready group and switches to the battle music.
    /// </summary>
    public void Start_End_End()
    {
        GroupReady.SetActive(false);

        SoundManager.Get().PlayBGM(SSGBGMType.PVP_BGM_1);
    }

    /// <summary>
    /// Appends to the label's existing text rather than replacing it.
    /// </summary>
    public void SetStopwatchText(string text)
    {
        m_labelBtnText.text += text;
    }
}
