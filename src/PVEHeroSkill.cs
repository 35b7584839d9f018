/*
 * Drives one hero skill button on the PVE battle HUD. Each frame it reads the state of a bound
 * active skill slot and sets the ring, gauge and icon fill to match, and it greys the icon when
 * the caster cannot act. InitializeElement runs from Awake: it looks up the child widgets by path
 * and, because bType2 is set, registers press and release handlers rather than a click handler.
 * SetSkillData must supply a slot or a passive code before input does anything. Press shows the
 * skill's range effect and an info message. Release hides the range effect, raycasts to confirm
 * the pointer is still on this button, and then posts either a cancel event or the skill index
 * taken from the button's name.
 */
using System;
using UnityEngine;
using Common.Table.Entry;

public class PVEHeroSkill : MonoBehaviour {

    //----------------------------SKILL ICON...처리는 밑에 Update로 해야하는것 같다..
    public GameObject       _skillRinkObject;
    public UISprite         _skillChar;
    public UISprite         _skillCharBG;
    public UISprite         _skillGauge;

    public TweenPosition    _buttonClickEffect;

    /// <summary>
    /// Stays null until SetSkillData receives a non-null slot, and Update draws nothing while it is
    /// null.
    /// </summary>
    private ActiveSkillSlot          m_ActiveSkillInfo = null;
    /// <summary>
    /// Zero means no passive skill. When the slot is null but this is set, the button only shows
    /// passive skill info.
    /// </summary>
    private long                     m_passiveCode = 0;

    public GameObject m_objCoolTime;
    /// <summary>
    /// Assigned only when the cooldown child exists, and read only behind a null check on
    /// m_objCoolTime.
    /// </summary>
    UILabel m_labelCoolTime;

    void Awake()
    {
        InitializeElement();
    }

    void Start ()
    {

    }

    /// <summary>
    /// Read in InitializeElement from Awake, so this initial value decides the wiring: press and
    /// release handlers when true, the UIButton OnClickSkill handler when false.
    /// </summary>
    bool bType2 = true;

    // Update is called once per frame
    void Update ()
    {
        if (m_ActiveSkillInfo != null)
        {
            switch (m_ActiveSkillInfo.eState)
            {
                case ActiveSkillSlot.SKILL_SLOT_STATE.STANDBY:
                    {
                        _skillRinkObject.SetActive(false);

                        // In standby both the gauge and the icon are fully filled, so the skill
                        // reads as ready.
                        _skillGauge.fillAmount = 1.0f;
                        _skillChar.fillAmount = _skillGauge.fillAmount;

                        if (m_objCoolTime != null)
                            m_objCoolTime.SetActive(false);

                        break;
                    }
                case ActiveSkillSlot.SKILL_SLOT_STATE.COOL_TIME:
                    {
                        _skillRinkObject.SetActive(false);

                        // The gauge fills as the cooldown runs down. For example, 3000 remaining
                        // of a total of 10000 gives 1 - 0.3 = 0.7, which reaches 1 when the
                        // remainder hits 0.
                        _skillGauge.fillAmount = 1 - ((float)m_ActiveSkillInfo.nRemainCoolTime / (float)m_ActiveSkillInfo.nTotalTime);

                        _skillChar.fillAmount = _skillGauge.fillAmount;

                        if(m_objCoolTime != null)
                        {
                            m_objCoolTime.SetActive(true);
                            // Integer division plus one shows whole seconds rounded up from
                            // milliseconds. For example, 2500 shows 3 and 999 shows 1, while an
                            // exact 3000 shows 4.
                            m_labelCoolTime.text = ( (m_ActiveSkillInfo.nRemainCoolTime / 1000) + 1).ToString();
                        }
                        break;
                    }
                case ActiveSkillSlot.SKILL_SLOT_STATE.USE_TIME:
                    {
                        //rink 활성화하자. 스킬 Time끝나면 확실하게 비활성화 시켜줘야한다.
                        _skillRinkObject.SetActive(true);
                        // While the skill is active the gauge drains instead of filling. For
                        // example, 2000 remaining of 5000 gives 0.4. nTotalTime serves as the
                        // divisor in both the cooldown and use phases.
                        _skillGauge.fillAmount = (float)m_ActiveSkillInfo.nRemainUseTime / (float)m_ActiveSkillInfo.nTotalTime;
                        _skillChar.fillAmount = 1.0f; //Time일때는 1일때 켜져있어야지?!

                        if (m_objCoolTime != null)
                            m_objCoolTime.SetActive(false);


                        break;
                    }
                case ActiveSkillSlot.SKILL_SLOT_STATE.TOGGLE:
                    {
                        // A toggle only turns the ring on. The gauge and icon keep whatever fill
                        // the previous state left.
                        _skillRinkObject.gameObject.SetActive(true);

                        if (m_objCoolTime != null)
                            m_objCoolTime.SetActive(false);


                        break;
                    }
            }


            // This runs after the switch so that it overrides the fill set there. It greys the
            // icon when the caster cannot act given m_useableInMez, when the skill is not usable
            // under mez and the caster fails CheckMezUseSkill, or when the skill is not activated
            // while in standby.
            if (m_ActiveSkillInfo.ettCaster != null && (!m_ActiveSkillInfo.ettCaster.CheckActionable(m_ActiveSkillInfo.m_useableInMez) ||
                (!m_ActiveSkillInfo.m_useableInMez && !m_ActiveSkillInfo.ettCaster.CheckMezUseSkill())) || (!m_ActiveSkillInfo.GetSkillActivation() && m_ActiveSkillInfo.eState == ActiveSkillSlot.SKILL_SLOT_STATE.STANDBY))
            {
                //Mez : choas , shock 등 CrowdControl 상황..( Asset에게는 하는 행동이 없다..) 
                //스킬 Rink 및 fillAmount를 No Action Gray로 처리......
                //? 현재 m_bUncontrable이 zero가 아니면..(CC에 걸린상태) , Stun 등 CK Control에 걸린 상태..  
                //? knockBack에 걸린 상태..

                //너는 아무것도 할 수 없으니.........비활성화 시켜버린다...
                //궁극기 같은 경우 isMezUseSkill를 체크해야한다.
                if(m_ActiveSkillInfo.eState != ActiveSkillSlot.SKILL_SLOT_STATE.TOGGLE)
                    _skillRinkObject.gameObject.SetActive(false);

                // A fill of zero hides the icon sprite, leaving only the background icon visible.
                _skillChar.fillAmount = 0.0f;

            }
        }      
    }

    //-------------------------------Class 생성 시 처리----------------------------------
    void OnEnable()
    {
        // Awake has already run InitializeElement, so the tween is assigned and the click effect
        // plays each time the button is enabled.
        ClickEffect();
    }

    //------------------------------ element 생성....
    public void InitializeElement()
    {
        // These five children must exist under this transform. Only the cooldown child below is
        // optional.
        _skillRinkObject    = transform.Find(PVEPath._skillrink).gameObject;
        _skillChar          = transform.Find(PVEPath._skillchar).GetComponent<UISprite>(); 
		_skillCharBG        = transform.Find(PVEPath._skillcharbg).GetComponent<UISprite>();
        _skillGauge         = transform.Find(PVEPath._skillgauge).GetComponent<UISprite>(); 
        _buttonClickEffect  = transform.Find(PVEPath._skillclickeffect).GetComponent<TweenPosition>();

        _skillRinkObject.SetActive(false);

        _skillChar.gameObject.SetActive(true); _skillCharBG.gameObject.SetActive(true);
        _skillChar.fillAmount       = 1.0f;
        _skillGauge.fillAmount      = 0.0f;


        // FinishClick hides the tween when it completes. Resetting and hiding it here keeps it
        // invisible until the first ClickEffect.
        _buttonClickEffect.AddOnFinished(FinishClick);
        _buttonClickEffect.ResetToBeginning();
        _buttonClickEffect.gameObject.SetActive(false);

        // A missing cooldown child leaves m_objCoolTime at its inspector value, and every later
        // use checks it for null.
        if (transform.Find(PVEPath._skillcooltime) != null)
            m_objCoolTime = transform.Find(PVEPath._skillcooltime).gameObject;

        if(m_objCoolTime != null)
        {
            m_labelCoolTime = UnityUtil.FindChildComponent<UILabel>(m_objCoolTime, "Label_Time");
            m_objCoolTime.SetActive(false);
        }

        if(bType2)
        {
            // UI Regist
            UIEventTrigger eventTrigger = GetComponent(typeof(UIEventTrigger)) as UIEventTrigger;

            //onPress + eventDelegate
            EventDelegate eventDelegatePress = new EventDelegate(this, "OnPressSkillIcon");
            // This requires a UIEventTrigger on the same object.
            eventTrigger.onPress.Add(eventDelegatePress);

            //onRelease + eventDelegate
            EventDelegate eventDelegateRelease = new EventDelegate(this, "OnReleaseSkillIcon");
            // The release delegate's single parameter is bound to this button's object, which
            // OnReleaseSkillIcon receives as obj.
            eventDelegateRelease.parameters[0] = UnityUtil.MakeEventDelegateParam(this.gameObject, typeof(GameObject));
            eventTrigger.onRelease.Add(eventDelegateRelease);
        }
        else
        {
            // UI Regist
            UIButton button = transform.GetComponent<UIButton>();
            // This path is used only when bType2 is false.
            button.onClick.Add(new EventDelegate(this, "OnClickSkill"));
        }
    }
    
    public void SetSkillData(ActiveSkillSlot skillInfo, long passiveCode = 0)
    {
        // A null slot keeps the previously bound slot. Both sprites take the current skill's icon.
        if(skillInfo != null )
        {
            m_ActiveSkillInfo = skillInfo;
            _skillCharBG.spriteName = m_ActiveSkillInfo.GetCurrentSkillData().strIconName;
            _skillChar.spriteName = m_ActiveSkillInfo.GetCurrentSkillData().strIconName;
        }

        // A zero code leaves any earlier passive code in place.
        if(passiveCode != 0)
        {
            m_passiveCode = passiveCode;
            if(passiveCode != 0)    // 패시브 넘어왔으면 정보 갱신
            {
                m_passiveCode = passiveCode;

                Common.Table.Entry.skillInfo info = new Common.Table.Entry.skillInfo();
                // When the entry is found, only the foreground icon switches to the passive icon,
                // and the background keeps the active skill icon.
                TableManager.Get().m_SkillInfoTable.GetData(m_passiveCode, out info);
                if (info != null)
                    _skillChar.spriteName = info.icon;
            }
        }

    }

    //-------------------------------------------------------OnClick Event-------------------------------
    // UI Button을 누를시 FX 변화...만약 Disable 상태이면 FX를 보여줄 수 가 없지 않나???  , FX 경로는 Default나 LEGEND나 동일하다...
    // 단지 Default의 경우 sprite 변화만 등록해주면 된다.....
    //---------------------------------------------------------------------------------------------
    public void ClickEffect()
    {
        // Every call restarts the tween from its beginning, so rapid presses replay it rather than
        // stacking.
        if (_buttonClickEffect != null)
        {
            _buttonClickEffect.gameObject.SetActive(true);
            _buttonClickEffect.ResetToBeginning();
            _buttonClickEffect.PlayForward();
        }
    }

    public void FinishClick()
    {
        if (_buttonClickEffect != null)
        {
            _buttonClickEffect.ResetToBeginning();
            _buttonClickEffect.gameObject.SetActive(false);
        }
    }

    public void OnPressSkillIcon()
    {
        if ((m_ActiveSkillInfo == null && m_passiveCode == 0))
        {
            return;
        }

        // A passive-only button shows the passive info message for 3.5 seconds and returns before
        // any range effect is posted.
        if (m_ActiveSkillInfo == null && m_passiveCode != 0)
        {
           if(UIInGameSkillInfoLabel.Get() != null)
                UIInGameSkillInfoLabel.Get().Add(new UIInGameSkillInfoLabel.SkillInfoMsg(m_passiveCode, true, 3.5f));

            return;
        }



        //Get Hero Ettern To Skill Cast...
        GameWorld.Get().GetGameManager().GetUserCurrentHero().
            PostNotification(Entity.ENTITY_EVENT.SKILL_AREA_EFFECT_ON, m_ActiveSkillInfo.GetCurrentSkillData().nMaxRange);

        // This uses the same unusable test as Update, plus cooldown. The range effect above is
        // already posted, so the range shows even when the skill is unusable, and only the message
        // flag differs: true here, false in the else branch.
        if ((m_ActiveSkillInfo.ettCaster != null && (!m_ActiveSkillInfo.ettCaster.CheckActionable(m_ActiveSkillInfo.m_useableInMez)  ||
            (!m_ActiveSkillInfo.m_useableInMez && !m_ActiveSkillInfo.ettCaster.CheckMezUseSkill())) || 
            ((!m_ActiveSkillInfo.GetSkillActivation()) && m_ActiveSkillInfo.eState == ActiveSkillSlot.SKILL_SLOT_STATE.STANDBY) || 
            m_ActiveSkillInfo.eState == ActiveSkillSlot.SKILL_SLOT_STATE.COOL_TIME))
        {
            //이럴때 Negative 메시지 업데이트해줘야한다.
            // UI에 스킬 정보 Update 시켜줘야한다.
            if (UIInGameSkillInfoLabel.Get() != null)
                UIInGameSkillInfoLabel.Get().Add(new UIInGameSkillInfoLabel.SkillInfoMsg(m_ActiveSkillInfo.GetCurrentSkillData().lCode, true, 3.5f));  
        }
        else
        {
            //UI에 스킬 정보 Update 시켜줘야한다.
            if (UIInGameSkillInfoLabel.Get() != null)
                UIInGameSkillInfoLabel.Get().Add(new UIInGameSkillInfoLabel.SkillInfoMsg(m_ActiveSkillInfo.GetCurrentSkillData().lCode, false, 3.5f));
        }

    }

    public void OnReleaseSkillIcon(GameObject obj)
    {
        if ((m_ActiveSkillInfo == null && m_passiveCode == 0 ))
        {
            return;
        }
        // The range effect is turned off before the passive-only return, so it is also posted for
        // passive-only buttons.
        GameWorld.Get().GetGameManager().GetUserCurrentHero().
                PostNotification(Entity.ENTITY_EVENT.SKILL_AREA_EFFECT_OFF);

        if (m_ActiveSkillInfo == null && m_passiveCode != 0)
        {
            if (UIInGameSkillInfoLabel.Get() != null)
                UIInGameSkillInfoLabel.Get().Add(new UIInGameSkillInfoLabel.SkillInfoMsg(m_passiveCode, true, 3.5f));

            return;
        }

         //------타입별 스킬 사용 넘어갈지에 대한 유무---------
        bool bCancel = true;

        //------------------------------UI위에서 손때면 사용 안넘어가게 ---------
        // UI 체크하면 UI[8] 로 탐색 안됨.
        Ray mouseInputRay = UICamera.mainCamera.ScreenPointToRay(Input.mousePosition);
        Debug.DrawRay(mouseInputRay.origin, mouseInputRay.direction * 1000.0f, Color.yellow);

        RaycastHit rayCastHit;
        // The ray comes from the UI camera at the pointer position and hits the UI layer only.
        // Release counts as a use only when the closest hit is this button itself, so releasing
        // elsewhere cancels.
        if (Physics.Raycast(mouseInputRay, out rayCastHit, Mathf.Infinity, 1 << LayerMask.NameToLayer("UI")))
        {
            if (rayCastHit.collider.transform == this.transform)
            {
                bCancel = false;
            }
        }

       //-----------------------------스킬 사용 유무 처리 ---------------------------
        if (!m_ActiveSkillInfo.GetSkillActivation())
            bCancel = true;

        if (bCancel)
        {
            // Cancel carries no payload, and the method returns before the click effect or any
            // skill event.
            GameWorldEventManager.Get().PostNotification(WORLD_EVENT_TYPE.UI_INPUT_SKILL_CANCEL, null);
            Debug.Log("Cancel!!!");
            return;
        }

        string objName = obj.name;
        // The click effect plays before the cooldown check, so it also shows on a press that the
        // cooldown rejects.
        ClickEffect();
        
        if (m_ActiveSkillInfo.eState == ActiveSkillSlot.SKILL_SLOT_STATE.COOL_TIME)
        {
            if (UIInGameSkillInfoLabel.Get() != null)
                UIInGameSkillInfoLabel.Get().Add(new UIInGameSkillInfoLabel.SkillInfoMsg(m_ActiveSkillInfo.GetCurrentSkillData().lCode, true, 3.5f));
            return;
        }

        // The index comes from the button's name: Button_Hero_Skill_1 gives 0, _2 gives 1 and _3
        // gives 2. Any other name posts -1.
        int skillIndex = -1;
        if (string.Equals(gameObject.name, "Button_Hero_Skill_1"))
        {
            skillIndex = 0;
        }
        else if (string.Equals(gameObject.name, "Button_Hero_Skill_2"))
        {
            skillIndex = 1;
        }
        else if (string.Equals(gameObject.name, "Button_Hero_Skill_3"))
        {
            skillIndex = 2;
        }

        GameWorldEventManager.Get().PostNotification(WORLD_EVENT_TYPE.UI_INPUT_SKILL_BTN, skillIndex);

        Debug.Log("release");
    }

    /// <summary>
    /// Unlike release, this path also requires the PLAY game state and does no raycast or
    /// activation check.
    /// </summary>
    public void OnClickSkill()       // hero skill button ui evnet에 등록해준다. OnClick Event부분에
    {
        if (m_ActiveSkillInfo == null && m_passiveCode != 0)
        {
            if (UIInGameSkillInfoLabel.Get() != null)
                UIInGameSkillInfoLabel.Get().Add(new UIInGameSkillInfoLabel.SkillInfoMsg(m_passiveCode, true, 3.5f));

            return;
        }

        if (GameWorld.Get().GetCurrentGameState() != GameManager.GameState.PLAY)
            return;

        // Cooldown shows the info message and returns before the click effect, unlike the release
        // path.
        if (m_ActiveSkillInfo.eState == ActiveSkillSlot.SKILL_SLOT_STATE.COOL_TIME)
        {
            if (UIInGameSkillInfoLabel.Get() != null)
                UIInGameSkillInfoLabel.Get().Add(new UIInGameSkillInfoLabel.SkillInfoMsg(m_ActiveSkillInfo.GetCurrentSkillData().lCode, true, 3.5f));

            return;
        }

        ClickEffect();

        // Same name-to-index mapping as in OnReleaseSkillIcon, with -1 posted for any other name.
        int skillIndex = -1;
        if (string.Equals(this.gameObject.name, "Button_Hero_Skill_1"))
        {
            skillIndex = 0;
        }
        else if (string.Equals(this.gameObject.name, "Button_Hero_Skill_2"))
        {
            skillIndex = 1;
        }
        else if (string.Equals(this.gameObject.name, "Button_Hero_Skill_3"))
        {
            skillIndex = 2;
        }

        GameWorldEventManager.Get().PostNotification(WORLD_EVENT_TYPE.UI_INPUT_SKILL_BTN,  skillIndex);
    }
}
