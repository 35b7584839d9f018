/*
 * Drives the PVE battle screen: it finds its NGUI widgets by child path, wires button and tween
 * callbacks, and reacts to game-world events to build the unit card bar, show hero info and skill
 * slots, and keep the mana cost label in step. Awake runs the widget lookups, loads the card
 * prefab, and then subscribes to events, so handlers always find their fields already bound. Stage
 * flow runs from the step notice tween into play, then into the victory or defeat panel, whose
 * buttons hand control back to PVEGame. A flag shared between the notice, result and pause paths
 * decides when pausing is allowed.
 */
using UnityEngine;
using System.Collections.Generic;

public class PVEInGameUI : MonoBehaviour
{
    /// <summary>
    /// Number of hero portraits and hero skill slots; portrait and skill child paths are numbered 1
    /// to this value.
    /// </summary>
    const int HeroMaxCount = 3;
    /// <summary>
    /// Number of empty-slot placeholders in the unit bar; their child paths are numbered from 0.
    /// </summary>
    const int UnitNoneMax = 6;
    
    public GameObject _groupNotice;
    public TweenAlpha _groupNoticeAlpha;
    public UILabel _groupNoticeLabel;

    public GameObject _result_Victory;
    public GameObject _result_Defeat;
    public UILabel _result_RewardLabel;
    public UILabel _result_RewardLabelNumber;

    //승리 결과창 관련 객체들
    public GameObject _result_reward;
    public GameObject _result_rewardEquip;
    public GameObject _result_rewardItem;
    public UISprite _result_rewadEquip_Spr;
    public UISprite _result_rewadItem_Spr;
    public UIButton _result_Vic_Button_Next;
    public UIButton _result_Vic_Button_Camp;

    public UIButton _result_Def_Button_Again;
    public UIButton _result_Def_Button_Camp;

    public UILabel _ingame_top_StepTitle;
    public UIButton _ingame_PauseButton;
    public GameObject _miniNoticeObject;
    public UILabel _miniNoticeLabel;
    public GameObject _stepNoticeObject;
    public UILabel _stepNoticeLabel;
    public TweenAlpha _stepNoticeAlpha;
    public TweenScale _stepNoticeScale;
    public UILabel _costLabel;
    public TweenPosition _heroSkillTween;

    public UIGrid _unitGrid;
    public GameObject _skillDescObject;
    public PVEHeroTopItem[] _heroInfoItem = new PVEHeroTopItem[HeroMaxCount];
    public TweenPosition[] _ingame_topleft_hero = new TweenPosition[HeroMaxCount];
    public GameObject[] _unitNoneSlot = new GameObject[UnitNoneMax];
    public PVEHeroSkill[] _heroSkillSlot = new PVEHeroSkill[HeroMaxCount];

    GameObject _uiPveUnitObject;
    /// <summary>
    /// Card scripts built by InitUnitData, kept in ascending cost order so Sort can line up the
    /// grid children to match.
    /// </summary>
    List<PVEButtonUnitItem> m_ListUnitCard;
    /// <summary>
    /// Set only by the GAME_MANA_SYSTEM_INIT event for the local player; the cost methods read it
    /// directly, so they expect that event to have arrived first.
    /// </summary>
    private GameManaSystem m_UserManaSystem;

    /// <summary>
    /// Holds one hero's info; the hero-init event writes it once per hero, so after that loop it
    /// holds the last hero in the list.
    /// </summary>
    HeroManageSystem.HeroInfo m_heroManageInfo;

    /// <summary>
    /// Gate for ClickGamePause: false after init and while results show, true once the step notice
    /// tween has finished.
    /// </summary>
    public bool _pauseGamePossible;


    public void Awake()
    {
        // Widgets must be bound before the event listeners are added, because the handlers write
        // into them straight away.
        InitializeElement();
        InitializeInGameInfo();

        RegistEvent();
    }


    void Start () 
    {
    }
    
    void Update () 
    {
    }
    
    public void OnDestroy()
    {
        // Unsubscribe before the fields are cleared so no late event reaches a half-torn-down
        // object.
        RemoveEvent();

        DestroyVar();
    }

    public void InitializeElement()
    {
        InitializeNotice();
        InitializeResult();
        InitializeInGameTop();
        InitializeInGameTopRight();
        InitializeInGameTopLeft();
        InitializeCentre();
        InitializeBottom();

        // Pausing stays blocked until FinishStepNoticeTween opens it.
        _pauseGamePossible = false;
    }


    public void InitializeNotice()
    {

        _groupNotice = transform.Find(PVEPath._notice).gameObject;
        _groupNoticeAlpha = transform.Find(PVEPath._notice).GetComponent<TweenAlpha>();
        _groupNoticeLabel = transform.Find(PVEPath._noticelabel).GetComponent<UILabel>();
        // The tween stays disabled and the group hidden until some code turns them on.
        _groupNoticeAlpha.enabled = false;
        _groupNotice.SetActive(false);
    }

    public void InitializeResult()
    {

        _result_Victory = transform.Find(PVEPath._victoryobject).gameObject;
        _result_Defeat = transform.Find(PVEPath._defeatobject).gameObject;
        _result_RewardLabel = transform.Find(PVEPath._victoryrewardLabel).GetComponent<UILabel>();
        _result_RewardLabelNumber = transform.Find(PVEPath._victoryrewardLabelNumber).GetComponent<UILabel>();

        _result_reward = transform.Find(PVEPath._victory_reward).gameObject;
        _result_Vic_Button_Next = transform.Find(PVEPath._victoryButtonNext).GetComponent<UIButton>();
        _result_Vic_Button_Camp = transform.Find(PVEPath._victoryButtonCamp).GetComponent<UIButton>();

        _result_Def_Button_Again = transform.Find(PVEPath._defeatButtonAgain).GetComponent<UIButton>();
        _result_Def_Button_Camp = transform.Find(PVEPath._defeatButtonCamp).GetComponent<UIButton>();

        _result_rewardEquip = transform.Find(PVEPath._victory_reward_equip).gameObject;
        _result_rewardItem = transform.Find(PVEPath._victory_rewad_item).gameObject;
        _result_rewadEquip_Spr = _result_rewardEquip.transform.Find(PVEPath._itemitemsprite).GetComponent<UISprite>();
        _result_rewadItem_Spr = _result_rewardItem.transform.Find(PVEPath._itemitemsprite).GetComponent<UISprite>();

        // Clearing first keeps handlers from piling up if this method runs more than once.
        _result_Vic_Button_Next.onClick.Clear();
        _result_Vic_Button_Camp.onClick.Clear();
        _result_Def_Button_Again.onClick.Clear();
        _result_Def_Button_Camp.onClick.Clear();

        // NGUI binds these delegates by method name through reflection, so renaming a handler
        // quietly breaks the button.
        _result_Vic_Button_Next.onClick.Add(new EventDelegate(this, "ClickResultNext"));
        _result_Vic_Button_Camp.onClick.Add(new EventDelegate(this, "ClickResultCamp"));
        _result_Def_Button_Again.onClick.Add(new EventDelegate(this, "ClickResultAgain"));
        _result_Def_Button_Camp.onClick.Add(new EventDelegate(this, "ClickResultCamp"));

        _result_Victory.SetActive(false);
        _result_Defeat.SetActive(false);

    }

    public void InitializeInGameTop()
    {
        _ingame_top_StepTitle = transform.Find(PVEPath._ingametopsteptitle).GetComponent<UILabel>();
    }

    public void InitializeInGameTopRight()
    {
        _ingame_PauseButton = transform.Find(PVEPath._gamepause).GetComponent<UIButton>();
        _ingame_PauseButton.onClick.Clear();
        _ingame_PauseButton.onClick.Add(new EventDelegate(this, "ClickGamePause"));

    }

    public void InitializeInGameTopLeft()
    {

        _heroSkillTween = transform.Find(PVEPath._heroskilltween).GetComponent<TweenPosition>();
        // Reset to its start pose and disabled; HERO_CREATE and ReStartUI enable and replay it.
        _heroSkillTween.ResetToBeginning();
        _heroSkillTween.enabled = false;

        for(int i=0; i< HeroMaxCount; ++i )
        {
            // Child names are the base path plus 1, 2 or 3, while the unit placeholders below
            // start at 0.
            _heroInfoItem[i] = transform.Find( PVEPath._heroitem + ( i+1 ).ToString()  ).GetComponent<PVEHeroTopItem>();
            _ingame_topleft_hero[i] = transform.Find( PVEPath._heroitem + ( i+1 ).ToString()  ).GetComponent<TweenPosition>();
            _ingame_topleft_hero[i].ResetToBeginning();

            // Portraits stay hidden until the hero-init event fills them.
            _heroInfoItem[i].gameObject.SetActive(false);
        }
    }

    public void InitializeCentre()
    {
        _miniNoticeObject = transform.Find(PVEPath._mininotice).gameObject;
        _miniNoticeLabel = transform.Find( PVEPath._mininoticelabel ).GetComponent<UILabel>();
        _stepNoticeObject = transform.Find( PVEPath._stepnotice ).gameObject;
        _stepNoticeLabel = transform.Find(PVEPath._stepnoticelabel).GetComponent<UILabel>();
        _stepNoticeAlpha = transform.Find(PVEPath._stepnotice ).GetComponent<TweenAlpha>();
        _stepNoticeScale = transform.Find(PVEPath._stepnotice).GetComponent<TweenScale>();
        _costLabel = transform.Find(PVEPath._herocostlabel).GetComponent<UILabel>();

        _stepNoticeAlpha.onFinished.Clear();
        // When the fade-in of the step notice ends, play starts through FinishStepNoticeTween.
        _stepNoticeAlpha.SetOnFinished(new EventDelegate(this, "FinishStepNoticeTween"));
        _stepNoticeAlpha.ResetToBeginning();
        _stepNoticeScale.ResetToBeginning();

        _miniNoticeObject.SetActive(false);
        _stepNoticeObject.SetActive(false);
    }

    public void InitializeBottom()
    {
        for(int i=0; i< UnitNoneMax; ++i )
        {
            _unitNoneSlot[i] = transform.Find( PVEPath._unitnone + i.ToString()).gameObject;
        }
        for(int i=0; i< HeroMaxCount; ++i)
        {
            _heroSkillSlot[i] = transform.Find( PVEPath._heroskillitem + ( i+1 ).ToString()).GetComponent<PVEHeroSkill>();
        }
        _skillDescObject = transform.Find(PVEPath._skilldesc).gameObject;
        _unitGrid = transform.Find(PVEPath._unitgrid).GetComponent<UIGrid>();
    }
    public void InitializeInGameInfo()
    {
        if(m_ListUnitCard ==null)
        {
            m_ListUnitCard = new List<PVEButtonUnitItem>();
        }
        m_ListUnitCard.Clear();

        // In asset bundle mode the path is split at '/', so a value "folder/name" becomes
        // "folder/" plus "name"; any segments after the second are dropped.
        if (ResourceManager.Get().m_UseAssetBundle)
        {
            string[] valueBuff = PVEPath._unititemobjectpath_assetbundle.Split('/');
            string path = valueBuff[0] + "/";
            string resourceName = valueBuff[1];
            
            _uiPveUnitObject = AssetBundleManager.LoadGameObjectSync(path + resourceName);
        }
        else
        {
            _uiPveUnitObject = Resources.Load(PVEPath._unititemobjectpath) as GameObject;
        }
    }
    
    /// <summary>
    /// Drops only references; the card objects under the grid are left to Unity's own teardown.
    /// </summary>
    public void DestroyVar()
    {
        if(m_ListUnitCard !=null)
        {
            m_ListUnitCard.Clear();
            m_ListUnitCard = null;
        }
        _uiPveUnitObject = null;
        _unitGrid = null;
    }



    /// <summary>
    /// Both tweens are rewound every time, so showing or hiding the notice always starts from its
    /// first frame.
    /// </summary>
    public void StartStepNoticeView(bool view)
    {
        _stepNoticeAlpha.ResetToBeginning();
        _stepNoticeScale.ResetToBeginning();

        _stepNoticeObject.SetActive(view);
        if(view)
        {
            _stepNoticeAlpha.PlayForward();
            _stepNoticeScale.PlayForward();
            // DoStep counts from 0, so step 0 is shown as 1.
            _stepNoticeLabel.text = string.Format( PVEUIString._strStepNum, GameWorld.Get().GetPveInfo().DoStep + 1);
        }
    }


    /// <summary>
    /// Writes the stage title with a 1-based step number: stepCount 0 with maxStep 5 gives the name
    /// followed by 1 and 5.
    /// </summary>
    public void SetStepName(long code, int stepCount, int maxStep)
    {
        LanguageString _string = LocalizationManager.Instance.GetTextAllValue(code, LanguageDefine.Type.Stage);
        int total = stepCount + 1;
        _ingame_top_StepTitle.text = string.Format(PVEUIString._pveStageName, _string.name, total, maxStep);
    }
    public void SetHeroData(HeroManageSystem.HeroInfo heroManageInfo)
    {
        m_heroManageInfo = heroManageInfo;
    }

    public HeroManageSystem.HERO_STATE GetHeroState()
    {
        return m_heroManageInfo.eState;
    }
    /// <summary>
    /// Only in scenario mode: asks the world to create the stored hero at the x and y read from the
    /// third position entry of the current step map.
    /// </summary>
    public void HeroFirstCall()
    {
        if( PVEStage.Get().GetGameMode() == PVEGameMode.PVE_SINARIO )
        {
            intint pos = GameWorld.Get().GetPveInfo().GetCurStepMapInfo().fPosition[2];
            Vector3 _vec = new Vector3( (float)pos.nID, (float)pos.nValue, 0f );
            GameWorldEventManager.Get().PostNotification( WORLD_EVENT_TYPE.UI_INPUT_HERO_CREATE, _vec, m_heroManageInfo.cardData );
        }
    }

    /// <summary>
    /// Rebuilds the unit bar from a deck: old children are destroyed, one card is made per deck
    /// unit, and the placeholder at the same index is hidden for each card.
    /// </summary>
    public void InitUnitData(InGameDeckData data)
    {
        NGUITools.DestroyChildren(_unitGrid.transform);
        
        if(m_ListUnitCard ==null)
        {
            m_ListUnitCard = new List<PVEButtonUnitItem>();
            m_ListUnitCard.Clear();
        }
        if(m_ListUnitCard !=null)
        {
            m_ListUnitCard.Clear();
        }

        // Assumes _uiPveUnitObject has already been loaded by InitializeInGameInfo.
        for (int i=0; i<data.m_listUnit.Count; ++i)
        {
            GameObject cardObj = GameObject.Instantiate(_uiPveUnitObject, _unitGrid.transform, false) as GameObject;
            cardObj.name = cardObj.name + 1;
            PVEButtonUnitItem cardScript = cardObj.GetComponent<PVEButtonUnitItem>();
            cardScript.SetData(data.m_listUnit[i]);
            m_ListUnitCard.Add(cardScript);
            _unitNoneSlot[i].SetActive(false);
        }

        // After sorting by cost the transforms get matching sibling order, and only then is the
        // grid repositioned, since UIGrid lays out children by that order.
        m_ListUnitCard.Sort(SortDeckCard);
        Sort();
        
        _unitGrid.Reposition();
    }

    /// <summary>
    /// Ascending by nCost; List.Sort is not stable, so cards that share a cost can end up in any
    /// order.
    /// </summary>
    private int SortDeckCard(PVEButtonUnitItem card1, PVEButtonUnitItem card2)
    {
        if (card1.nCost == card2.nCost)
        {
            return 0;
        }

        return card1.nCost > card2.nCost ? 1 : -1;
    }
    
    /// <summary>
    /// Gives each card the sibling index of its place in the list, so the scene order follows
    /// m_ListUnitCard.
    /// </summary>
    public void Sort()
    {
        for (int i = 0; i < m_ListUnitCard.Count; i++)
        {
            m_ListUnitCard[i].gameObject.transform.SetSiblingIndex(i);
        }
    }
    


    public int PossibleCost()
    {
        return m_UserManaSystem.nManaCur;
    }


    /// <summary>
    /// The label shows max minus current followed by max: with nManaMax 10 and nManaCur 3 it shows
    /// 7 and 10.
    /// </summary>
    public void RefreshCost()
    {
        int possibleCost = m_UserManaSystem.nManaMax - m_UserManaSystem.nManaCur;
        _costLabel.text = string.Format(PVEUIString._unitCostLabel, possibleCost, m_UserManaSystem.nManaMax );
    }

    /// <summary>
    /// Sets the current value through PveCurrentSetting and then sets the maximum, both to the same
    /// enableCost.
    /// </summary>
    public void StartCostSetting(int enableCost)
    {
        m_UserManaSystem.PveCurrentSetting( enableCost );
        m_UserManaSystem.nManaMax = enableCost;
    }

    /// <summary>
    /// In scenario mode the current mana is left as it is and only the maximum changes.
    /// </summary>
    public void FirstSettingCost(int startCost, int enableCost, bool sinario = false )
    {
        if(!sinario)
        {
            m_UserManaSystem.PveCurrentSetting( startCost );
        }
        
        m_UserManaSystem.nManaMax = enableCost;
    }
    
    /// <summary>
    /// Blocks pausing, hides the hero skill bar, shows exactly one of the two result panels, fills
    /// the reward only on a win, and then tells PVEGame which result is on screen.
    /// </summary>
    public void ViewResultUI(bool win)
    {
        _pauseGamePossible = false;

        for(int i=0; i<HeroMaxCount; ++i)
        {
            _heroSkillSlot[i].gameObject.SetActive(false);
        }
        _skillDescObject.SetActive(false);

        _result_Victory.SetActive( win );
        _result_Defeat.SetActive( !win );

        if( win )
        {
            SetResultLable();
        }

        PVEGame.Get().SetResultView( win );
    }

    /// <summary>
    /// Undoes what ViewResultUI hid and rewinds the skill tween without playing it, so the bar
    /// waits at its start pose for the next hero.
    /// </summary>
    public void ReStartUI()
    {
        _skillDescObject.SetActive(true);
        for(int i=0; i<HeroMaxCount; ++i)
        {
            _heroSkillSlot[i].gameObject.SetActive(true);
        }

        
        _heroSkillTween.enabled = true;
        _heroSkillTween.ResetToBeginning();
        _result_Victory.SetActive(false);
        _result_Defeat.SetActive(false);
    }

    /// <summary>
    /// Single test mode always shows a count of 0 and leaves the reward panel's visibility
    /// unchanged; otherwise the panel shows only when the received reward count t is above 0.
    /// </summary>
    public void SetResultLable()
    {
        //상단에 데이터 받은 것이 없으면 출력하지 않는다.
        if(GameWorld.Get()._singleTestMode)
        {
            _result_RewardLabelNumber.text = string.Format( PVEUIString._unitcount , 0 ) ;
        }
        else if(DataManager.Instance.m_RecvStageData.m_Stage_Reward.fr.t > 0 )
        {
            _result_reward.SetActive(true);
            equipInfo _info;
            // A code found in the equip table shows the equip icon; any other code is treated as
            // an item and gets its icon from the mail item icon name.
            if(TableManager.Get().m_EquipInfoTable.GetData(DataManager.Instance.m_RecvStageData.m_Stage_Reward.fr.c, out _info))
            {
                _result_rewardEquip.SetActive(true);
                _result_rewardItem.SetActive(false);
                _result_rewadEquip_Spr.spriteName = _info.icon;
            }
            else
            {
                _result_rewardEquip.SetActive(false);
                _result_rewardItem.SetActive(true);
                _result_rewadItem_Spr.spriteName = CommonDefine.UI.GetMailItemIconName(DataManager.Instance.m_RecvStageData.m_Stage_Reward.fr.c);
            }
            _result_RewardLabelNumber.text = string.Format( PVEUIString._unitcount , DataManager.Instance.m_RecvStageData.m_Stage_Reward.fr.t );
        }
        else
        {
            _result_reward.SetActive(false);
        }
    }


    public void CheatPVE()
    {
    }

    public void ClickResultNext()
    {
        // Stores the next stage code from the server reward before leaving, so the next scene can
        // read it.
        DataManager.Instance.m_GameResultData.m_pveStageCode = DataManager.Instance.m_RecvStageData.m_Stage_Reward.next.s;
        if(GameWorld.Get().GetPveInfo().IsPVEScenario() )
        {
            DataManager.Instance.m_GameResultData.m_PVE_Act = true;
            DataManager.Instance.m_GameResultData.m_PVE_Result = true;
            DataManager.Instance.m_GameResultData.m_PVP_Result = false;
        }
        else
        {
            DataManager.Instance.m_GameResultData.m_PVE_Act = false;
            DataManager.Instance.m_GameResultData.m_PVE_Result = false;
            DataManager.Instance.m_GameResultData.m_PVP_Result = false;
        }
        PVEGame.Get().ExitPVEGame();
        
    }
    public void ClickResultCamp()
    {
        print("result click go camp ");
        DataManager.Instance.m_GameResultData.m_PVE_Result = false;
        DataManager.Instance.m_GameResultData.m_PVP_Result = false;
        // The result is sent only after a victory; after a defeat this button just leaves.
        if(PVEGame.Get().pveResultValue == PVEEND.VICTORY)
        {
            PVEGame.Get().PVEEND_SENDRESULT();
        }
        PVEGame.Get().ExitPVEGame();
    }

    public void ClickResultAgain()
    {
        print("result click again ");
        // The UI is reset first, and then PVEGame runs its restart step action.
        ReStartUI(); //화면상 초기화
        
        PVEGame.Get().STEPACTION = StepAction.PVE_RESTART;
        PVEGame.Get().PVEProcessDo();
    }


    public void SetPausePass(bool poss)
    {
        _pauseGamePossible = poss;
    }

    /// <summary>
    /// Switches between paused and running by setting Time.timeScale to 0 or 1 alongside the pause
    /// view, and does nothing while _pauseGamePossible is false.
    /// </summary>
    public void ClickGamePause()
    {
        if(!_pauseGamePossible)
        {
            return;
        }

        if(PVEUIManager.Get().IsPauseActive())
        {
            PVEUIManager.Get().ViewPause(false);
            Time.timeScale = 1f;
        }
        else
        {
            Time.timeScale = 0;
            PVEUIManager.Get().ViewPause(true);
        }
    }
    

    /// <summary>
    /// Called when the step notice alpha tween ends: hides the notice, starts play through
    /// PlayInit, and only then allows pausing.
    /// </summary>
    public void FinishStepNoticeTween()
    {
        StartStepNoticeView(false);
        PVEGame.Get().PlayInit();
        _pauseGamePossible = true;
    }
    


    //--------------------------------------------------------------
    // 이벤트 처리방식인 GameWorldEventManager를 이용해서 처리하는 부문
    //--------------------------------------------------------------
    public void RegistEvent()
    {
        // Every event goes to the same listener, which uses the event type to pick its branch.
        GameWorldEventManager.Get().AddListener( WORLD_EVENT_TYPE.GAME_HERO_SYSTEM_INIT, InGameUIEventListener );
        GameWorldEventManager.Get().AddListener( WORLD_EVENT_TYPE.HERO_CREATE, InGameUIEventListener );
        GameWorldEventManager.Get().AddListener( WORLD_EVENT_TYPE.HERO_DIE, InGameUIEventListener);
        GameWorldEventManager.Get().AddListener( WORLD_EVENT_TYPE.GAME_DECK_SYSTEM_INIT, InGameUIEventListener);
        GameWorldEventManager.Get().AddListener( WORLD_EVENT_TYPE.GAME_MANA_SYSTEM_INIT, InGameUIEventListener);
        GameWorldEventManager.Get().AddListener( WORLD_EVENT_TYPE.GAME_MANA_SYSTEM_DATA_CHANGE, InGameUIEventListener );

        GameWorldEventManager.Get().AddListener( WORLD_EVENT_TYPE.UNIT_DIE, InGameUIEventListener );
        GameWorldEventManager.Get().AddListener( WORLD_EVENT_TYPE.UNIT_CREATE, InGameUIEventListener );
        
    }

    public void RemoveEvent()
    {
            // Removal is by event type only, once for each type subscribed in RegistEvent.
            GameWorldEventManager.Get().RemoveEvent( WORLD_EVENT_TYPE.GAME_HERO_SYSTEM_INIT);
            GameWorldEventManager.Get().RemoveEvent(WORLD_EVENT_TYPE.HERO_CREATE);
            GameWorldEventManager.Get().RemoveEvent(WORLD_EVENT_TYPE.HERO_DIE);
            GameWorldEventManager.Get().RemoveEvent(WORLD_EVENT_TYPE.GAME_DECK_SYSTEM_INIT);
            GameWorldEventManager.Get().RemoveEvent(WORLD_EVENT_TYPE.GAME_MANA_SYSTEM_INIT);
            GameWorldEventManager.Get().RemoveEvent(WORLD_EVENT_TYPE.GAME_MANA_SYSTEM_DATA_CHANGE);
            GameWorldEventManager.Get().RemoveEvent( WORLD_EVENT_TYPE.UNIT_DIE );
            GameWorldEventManager.Get().RemoveEvent( WORLD_EVENT_TYPE.UNIT_CREATE );
    }



    public void InGameUIEventListener(WORLD_EVENT_TYPE eEventType, object param1, object param2)
    {
        switch(eEventType)
        {
            case WORLD_EVENT_TYPE.GAME_DECK_SYSTEM_INIT:
                {

                    // Each branch acts only for events whose player type is the local user's.
                    InGameDeckData data = (InGameDeckData)param1;
                    if(data.ePlayerType == GameWorld.Get().eUserPlayerType)
                    {
                        InitUnitData(data);
                    }
                }
                break;
            case WORLD_EVENT_TYPE.GAME_HERO_SYSTEM_INIT:
                {
                    HeroManageSystem _tempcall = (HeroManageSystem)param1;
                    if(_tempcall.ePlayerType == GameWorld.Get().eUserPlayerType)
                    {
                        // Portraits are filled by index, one for each hero in the list.
                        for( int i=0; i<_tempcall.listPlayerHeroInfo.Count; ++i )
                        {
                            _heroInfoItem[i].gameObject.SetActive(true);
                            _heroInfoItem[i].SetData(_tempcall.listPlayerHeroInfo[i], i);
                            SetHeroData(_tempcall.listPlayerHeroInfo[i]);
                        }
                    }
                }
                break;
            case WORLD_EVENT_TYPE.HERO_CREATE:
                {
                    Entity _tempcall = param1 as Entity;
                    if(GameWorld.Get().eUserPlayerType == _tempcall.GetPlayerType() )
                    {
                        
                        _heroSkillTween.enabled = true;
                        _heroSkillTween.ResetToBeginning();
                        _heroSkillTween.PlayForward();
                        // Fills three skill slots from the hero entity; only the third slot gets
                        // the talent skill id, and the other two get 0.
                        for(int i=0; i< 3; ++i )
                        {
                            //스킬을 받아서 돌린다. 
                            _heroSkillSlot[i].gameObject.SetActive(true);
                            long _talentSkillId = 0;
                            if(i==2)
                            {
                                _talentSkillId = _tempcall.m_talentSkillID;
                            }
                            _heroSkillSlot[i].SetSkillData(_tempcall.GetSkillInformation(i), _talentSkillId);
                            _heroSkillSlot[i].ClickEffect();
                        }
                    }
                }
                break;
            case WORLD_EVENT_TYPE.HERO_DIE:
                {
                    print("pve ui HERO_DIE");
                    Entity _tempcall = param1 as Entity;
                    if(GameWorld.Get().eUserPlayerType == _tempcall.GetPlayerType() )
                    {
                        
                    }
                }
                break;
            case WORLD_EVENT_TYPE.GAME_MANA_SYSTEM_INIT:
                {
                    GameManaSystem _tempcall = (GameManaSystem)param1;
                    
                    if(GameWorld.Get().eUserPlayerType == _tempcall.ePlayerType )
                    {
                        //cost 동기화                        
                        m_UserManaSystem = _tempcall;
                        
                        // With a non-zero step count, current and maximum mana are both set to the
                        // current step's enableCost.
                        if(GameWorld.Get().GetPveInfo().GetAllStepCount() != 0)
                        {
                            //첫 스텝 cost 설정 코드
                            m_UserManaSystem.PveCurrentSetting( GameWorld.Get().GetPveInfo().GetCurStepInfo().enableCost );
                            m_UserManaSystem.nManaMax = GameWorld.Get().GetPveInfo().GetCurStepInfo().enableCost;
                        }
                    }
                }
                break;
            case WORLD_EVENT_TYPE.GAME_MANA_SYSTEM_DATA_CHANGE:
                {
                    // This break leaves the switch, so changes that arrive before the mana system
                    // has been received are ignored.
                    if(m_UserManaSystem == null)
                    {
                        break;
                    }
                    
                    print("pve ui GAME_MANA_SYSTEM_DATA_CHANGE  "+m_UserManaSystem.nManaMax);
                    RefreshCost();
                }
                break;
            case WORLD_EVENT_TYPE.UNIT_DIE:
                {
                    Entity _tempcall = param1 as Entity;
                    if(GameWorld.Get().eUserPlayerType == _tempcall.GetPlayerType() )
                    {
                        int nCost = (int)_tempcall.GetParameterData(EntityParameter.NAME.Cost);
                        int nUnitCount = (int)_tempcall.GetParameterData(EntityParameter.NAME.Quantity);
                        // Integer division gives the cost of one unit of the group: cost 10 with
                        // quantity 3 gives 3.
                        int calCost = nCost/nUnitCount;

                        // After the mana value is adjusted, the label is redrawn.
                        m_UserManaSystem.PveCurrentManaFix(calCost);
                        RefreshCost();
                    }
                }
                break;
            case WORLD_EVENT_TYPE.UNIT_CREATE:
                {
                    Entity _tempcall = param1 as Entity;
                    if(GameWorld.Get().eUserPlayerType == _tempcall.GetPlayerType() )
                    {
                        RefreshCost();
                    }
                }
                break;
        }
    }

}
