/*
 * Drives one hero skill button. Each frame it draws the state of an ActiveSkillSlot as gauge
 * fills, a use ring and an optional cooldown counter, and it turns touches into skill events.
 * SetSkillData supplies the slot and the icons; given only a passive code, the button just shows
 * that skill's info. bType2 is set to true in this class and never changed, so input comes through
 * press and release. A press shows the skill's range and an info message. A release either posts
 * UI_INPUT_SKILL_CANCEL or, unless the skill is cooling down, posts UI_INPUT_SKILL_BTN with the
 * slot taken from the object's name. HeroSkillBtnHandler is the click path, which has no cancel
 * check.
 */
using UnityEngine;
using UnityEngine.Events;
using static UIInGameSkillInfoLabel;

public class UISkillIcon : MonoBehaviour
{
    ActiveSkillSlot m_ActiveSkillInfo;

    UISprite m_skillGauge;
    UISprite m_skillGaugeIcon;
    UISprite m_skillGaugeIconBg;
    GameObject m_skillUseRing;
    TweenPosition m_ButtonEffectTween;

    bool bType2 = true;

    long m_passiveCode;

    public GameObject m_objCoolTime;
    UILabel m_labelCoolTime;
    UISprite m_spriteCoolTime;

    void Awake()
    {
        m_skillGauge = UnityUtil.FindChildComponent<UISprite>(this.gameObject, "Sprite_Hero_Gauge");
        m_skillUseRing = UnityUtil.FindChildGameObject(this.gameObject, "Sprite_Rink_Skill");
        GameObject mask = UnityUtil.FindChildGameObject(gameObject, "Mask");
        m_ButtonEffectTween = UnityUtil.FindChildComponent<TweenPosition>(mask, "Sprite_Button_Effect");
        m_skillGaugeIcon = UnityUtil.FindChildComponent<UISprite>(mask, "Sprite_Hero_Character");
        m_skillGaugeIconBg = UnityUtil.FindChildComponent<UISprite>(mask, "Sprite_Hero_CharacterBG");
        // invert reverses the fill direction of both sprites for every fillAmount that Update
        // sets.
        m_skillGaugeIcon.invert = true;
        m_skillGauge.invert = true;

        // The cooldown widget is optional. Update uses its label only inside a null check on
        // m_objCoolTime.
        if (m_objCoolTime != null)
        {
            m_labelCoolTime = UnityUtil.FindChildComponent<UILabel>(m_objCoolTime, "Label_Time");
            m_spriteCoolTime = UnityUtil.FindChildComponent<UISprite>(m_objCoolTime, "Sprite_Gauge");
        }

        if (bType2)
        {
            // 액션 시작
            UIEventTrigger eventTrigger = GetComponent(typeof(UIEventTrigger)) as UIEventTrigger;
            EventDelegate onPressEvent = new EventDelegate(this, "OnPressSkillIcon");
            eventTrigger.onPress.Add(onPressEvent);

            // 액션 끝
            EventDelegate onRelaseEvent = new EventDelegate(this, "OnReleaseSkillIcon");
            // Only the release handler receives the button object as an argument; the press
            // handler takes none.
            onRelaseEvent.parameters[0] = UnityUtil.MakeEventDelegateParam(gameObject);
            eventTrigger.onRelease.Add(onRelaseEvent);
        }
        else
        {
            UIButton btn = GetComponent(typeof(UIButton)) as UIButton;
            EventDelegate onClickEvent = new EventDelegate(this, "HeroSkillBtnHandler");
            onClickEvent.parameters[0] = UnityUtil.MakeEventDelegateParam(this.gameObject);
            btn.onClick.Add(onClickEvent);
        }
    }
    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// The button effect replays whenever the icon is enabled, and again after a valid release or
    /// click.
    /// </summary>
    void OnEnable()
    {
        PlayBtnEffect();
    }

    void PlayBtnEffect()
    {
        if (m_ButtonEffectTween != null)
        {
            m_ButtonEffectTween.gameObject.SetActive(true);
            m_ButtonEffectTween.ResetToBeginning();
            m_ButtonEffectTween.PlayForward();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (m_ActiveSkillInfo != null)
        {
            switch (m_ActiveSkillInfo.eState)
            {
                case ActiveSkillSlot.SKILL_SLOT_STATE.STANDBY:
                    {
                        m_skillUseRing.gameObject.SetActive(false);
                        m_skillGauge.fillAmount = 1;
                        m_skillGaugeIcon.fillAmount = m_skillGauge.fillAmount;
                        if (m_objCoolTime != null)
                        {
                            m_objCoolTime.SetActive(false);
                        }
                    }
                    break;
                case ActiveSkillSlot.SKILL_SLOT_STATE.COOL_TIME:
                    {
                        m_skillUseRing.gameObject.SetActive(false);
                        // During cooldown the gauge fills as time passes: 3000 of 10000 ms left
                        // gives 1 - 0.3 = 0.7. The label shows 3000 / 1000 + 1 = 4, and 2500 ms
                        // left shows 3.
                        m_skillGauge.fillAmount = 1 - (float)m_ActiveSkillInfo.nRemainCoolTime / (float)m_ActiveSkillInfo.nTotalTime;
                        m_skillGaugeIcon.fillAmount = m_skillGauge.fillAmount;
                        if (m_objCoolTime != null)
                        {
                            m_objCoolTime.SetActive(true);
                            m_labelCoolTime.text = (m_ActiveSkillInfo.nRemainCoolTime / 1000 + 1).ToString();
                        }
                    }
                    break;
                case ActiveSkillSlot.SKILL_SLOT_STATE.USE_TIME:
                    {
                        m_skillUseRing.gameObject.SetActive(true);
                        // During use the gauge drains with the remaining use time while the icon
                        // stays full.
                        m_skillGauge.fillAmount = (float)m_ActiveSkillInfo.nRemainUseTime / (float)m_ActiveSkillInfo.nTotalTime;
                        m_skillGaugeIcon.fillAmount = 1;
                        if (m_objCoolTime != null)
                        {
                            m_objCoolTime.SetActive(false);
                        }
                    }
                    break;
                case ActiveSkillSlot.SKILL_SLOT_STATE.TOGGLE:
                    {
                        // TOGGLE leaves both fill amounts at their previous values and only shows
                        // the ring.
                        m_skillUseRing.gameObject.SetActive(true);
                        if (m_objCoolTime != null)
                        {
                            m_objCoolTime.SetActive(false);
                        }
                    }
                    break;
            }

            // These checks run after the state switch and override it in the same frame. A caster
            // that cannot act, taking mez into account, gets an empty icon and, outside TOGGLE, no
            // ring.
            if (m_ActiveSkillInfo.ettCaster != null)
            {
                if (!m_ActiveSkillInfo.ettCaster.CheckActionable(m_ActiveSkillInfo.m_useableInMez) ||
                    !m_ActiveSkillInfo.m_useableInMez && !m_ActiveSkillInfo.ettCaster.CheckMezUseSkill())
                {
                    if (m_ActiveSkillInfo.eState != ActiveSkillSlot.SKILL_SLOT_STATE.TOGGLE)
                    {
                        m_skillUseRing.gameObject.SetActive(false);
                    }
                    m_skillGaugeIcon.fillAmount = 0;
                }
            }

            // A skill that is not activated also shows an empty icon, but only while it is in
            // STANDBY.
            if (!m_ActiveSkillInfo.GetSkillActivation())
            {
                if (m_ActiveSkillInfo.eState == ActiveSkillSlot.SKILL_SLOT_STATE.STANDBY)
                {
                    m_skillGaugeIcon.fillAmount = 0;
                }
            }
        }
    }

    public void SetSkillData(ActiveSkillSlot skillInfo, long passiveCode = 0L)
    {
        if (skillInfo != null)
        {
            m_ActiveSkillInfo = skillInfo;
            m_skillGaugeIconBg.spriteName = m_ActiveSkillInfo.GetCurrentSkillData().strIconName;
            m_skillGaugeIcon.spriteName = m_ActiveSkillInfo.GetCurrentSkillData().strIconName;
        }

        // A passive code replaces the icon sprite with that skill table entry's icon. The
        // background keeps the active skill's icon, or is left unchanged when no slot was given.
        if (passiveCode != 0L)
        {
            m_passiveCode = passiveCode;
            skillInfo sData = new skillInfo();
            TableManager.Get().m_SkillInfoTable.GetData(m_passiveCode, out sData);
            if (sData != null)
            {
                m_skillGaugeIcon.spriteName = sData.icon;
            }
        }
    }

    public void OnPressSkillIcon()
    {
        // While the in-game guide is running and its skill-touch flag is set, the press is
        // ignored. Otherwise the guide is sent its events before the press is handled.
        if (InGameGuide.Get().Use())
        {
            if (InGameGuide.Get().GetSkillTouch())
            {
                return;
            }

            InGameGuide.Get().SetEvent(9990404);

            InGameGuide.Get().SetEvent(9990408); //  << 14220 튜토리얼 가이드
            InGameGuide.Get().SetEvent(9990404); // << 14220 튜토리얼 가이드
        }



        // With only a passive code, the press just posts that skill's info message and stops.
        if (m_ActiveSkillInfo == null && m_passiveCode != 0L)
        {
            if (UIInGameSkillInfoLabel.Get() != null)
                UIInGameSkillInfoLabel.Get().Add(new SkillInfoMsg(m_passiveCode, true));
            return;
        }

        if (m_ActiveSkillInfo != null)
        {
            // The hero shows the skill's area at nMaxRange during the press; the release turns it
            // off.
            GameWorld.Get().GetGameManager().GetUserCurrentHero().PostNotification(Entity.ENTITY_EVENT.SKILL_AREA_EFFECT_ON, m_ActiveSkillInfo.GetCurrentSkillData().nMaxRange);
        }
        
        // The message flag is true when the caster cannot act, when the skill is not activated
        // while in STANDBY, or when the skill is cooling down. Otherwise it is false.
        if (m_ActiveSkillInfo.ettCaster != null && (!m_ActiveSkillInfo.ettCaster.CheckActionable(m_ActiveSkillInfo.m_useableInMez) ||
            !m_ActiveSkillInfo.m_useableInMez && !m_ActiveSkillInfo.ettCaster.CheckMezUseSkill()) ||
            !m_ActiveSkillInfo.GetSkillActivation() && m_ActiveSkillInfo.eState == ActiveSkillSlot.SKILL_SLOT_STATE.STANDBY ||
            m_ActiveSkillInfo.eState == ActiveSkillSlot.SKILL_SLOT_STATE.COOL_TIME)
        {
            if (UIInGameSkillInfoLabel.Get() != null)
                UIInGameSkillInfoLabel.Get().Add(new SkillInfoMsg(m_ActiveSkillInfo.GetCurrentSkillData().lCode, true));
        }
        else
        {
            if (UIInGameSkillInfoLabel.Get() != null)
                UIInGameSkillInfoLabel.Get().Add(new SkillInfoMsg(m_ActiveSkillInfo.GetCurrentSkillData().lCode, false));
        }
    }
    public void OnReleaseSkillIcon(GameObject obj)
    {
        if (InGameGuide.Get().Use())
        {
            if (InGameGuide.Get().GetSkillTouch())
            {
                return;
            }
        }

        // The area effect is cleared before the passive and cancel checks, so it is switched off
        // on every release path past the guide check.
        GameWorld.Get().GetGameManager().GetUserCurrentHero().PostNotification(Entity.ENTITY_EVENT.SKILL_AREA_EFFECT_OFF);

        if (m_ActiveSkillInfo == null && m_passiveCode != 0L)
        {
            if (UIInGameSkillInfoLabel.Get() != null)
                UIInGameSkillInfoLabel.Get().Add(new SkillInfoMsg(m_passiveCode, true));
            return;
        }

        
        // bSkillUse true leads to a cancel. It starts true and becomes false only when the ray
        // from the pointer hits this icon's collider on the UI layer, which happens when the touch
        // is released over the button.
        bool bSkillUse = true;
        Ray mousePointRay = UICamera.mainCamera.ScreenPointToRay(Input.mousePosition);
        Debug.DrawRay(mousePointRay.origin, mousePointRay.direction * 1000f, Color.yellow);
    
        RaycastHit hit;
        if (Physics.Raycast(mousePointRay, out hit, Mathf.Infinity, (1 << LayerMask.NameToLayer("UI"))))
        {
            if (hit.collider.transform == transform)
            {
                bSkillUse = false;
            }
        }

        // Tutorial step 17 forces the release to count as a use. A skill that is not activated is
        // still cancelled, because that check comes later.
        if(TutorialManager.Get() != null && TutorialManager.Get().isPlay() && TutorialManager.Get().GetNowTutoIndex() == 17)
            bSkillUse = false;

        if (m_ActiveSkillInfo.GetSkillActivation() == false)
            bSkillUse = true;
           
        if (bSkillUse == true)
        {
            GameWorldEventManager.Get().PostNotification(WORLD_EVENT_TYPE.UI_INPUT_SKILL_CANCEL, null);

            Debug.Log("Cancel!!!");
            return;
        }

        string nametest = obj.name;

        PlayBtnEffect();

        // 현재 게임 흐름 체크
        if (m_ActiveSkillInfo.eState == ActiveSkillSlot.SKILL_SLOT_STATE.COOL_TIME)
        {
            // During cooldown the release plays the effect and shows the info message, but it
            // posts no skill event.
            if (UIInGameSkillInfoLabel.Get() != null)
                UIInGameSkillInfoLabel.Get().Add(new SkillInfoMsg(m_ActiveSkillInfo.GetCurrentSkillData().lCode, true));
            return;
        }

        // 스킬버튼을 누른 위치 조사
        int nSkillBtnSlot = -1;

        // The slot comes from the object's name: Button_Hero_Skill_1 to _3 give 0 to 2. Any other
        // name leaves -1, which is posted as is.
        if (string.Equals(gameObject.name, "Button_Hero_Skill_1"))
        {
            nSkillBtnSlot = 0;
        }
        else if (string.Equals(gameObject.name, "Button_Hero_Skill_2"))
        {
            nSkillBtnSlot = 1;
        }
        else if (string.Equals(gameObject.name, "Button_Hero_Skill_3"))
        {
            nSkillBtnSlot = 2;
        }

        GameWorldEventManager.Get().PostNotification(WORLD_EVENT_TYPE.UI_INPUT_SKILL_BTN, nSkillBtnSlot);
        Debug.Log("release");
    }

    /// <summary>
    /// On the click path there is no guide check, area effect or pointer raycast, and the info
    /// message is posted with false before the skill button event.
    /// </summary>
    public void HeroSkillBtnHandler(GameObject obj)
    {
        string nametest = obj.name;

        if (m_ActiveSkillInfo == null && m_passiveCode != 0L)
        {
            if (UIInGameSkillInfoLabel.Get() != null)
                UIInGameSkillInfoLabel.Get().Add(new SkillInfoMsg(m_passiveCode, true));
            return;
        }

        // 현재 게임 흐름 체크
        if (m_ActiveSkillInfo.eState == ActiveSkillSlot.SKILL_SLOT_STATE.COOL_TIME)
        {
            if (UIInGameSkillInfoLabel.Get() != null)
                UIInGameSkillInfoLabel.Get().Add(new SkillInfoMsg(m_ActiveSkillInfo.GetCurrentSkillData().lCode, true));
            return;
        }

        PlayBtnEffect();

        // 스킬버튼을 누른 위치 조사
        int nSkillBtnSlot = -1;

        if (string.Equals(gameObject.name, "Button_Hero_Skill_1"))
        {
            nSkillBtnSlot = 0;
        }
        else if (string.Equals(gameObject.name, "Button_Hero_Skill_2"))
        {
            nSkillBtnSlot = 1;
        }
        else if (string.Equals(gameObject.name, "Button_Hero_Skill_3"))
        {
            nSkillBtnSlot = 2;
        }

        if (UIInGameSkillInfoLabel.Get() != null)
            UIInGameSkillInfoLabel.Get().Add(new SkillInfoMsg(m_ActiveSkillInfo.GetCurrentSkillData().lCode, false));

        GameWorldEventManager.Get().PostNotification(WORLD_EVENT_TYPE.UI_INPUT_SKILL_BTN, nSkillBtnSlot);
    }
}
