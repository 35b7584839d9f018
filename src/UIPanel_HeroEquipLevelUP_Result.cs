/*
 * Shows the outcome of an equipment level-up by comparing a before and an after equipment record.
 * SetInfo is the entry point: it builds the slot icon once, fills the level, experience bar and
 * stat rows through SetText, then hides the icon, info and button groups. It resets m_Step and
 * starts DelayShow, which reveals those groups one stage at a time. OnButton_Close reads the
 * stored after record to decide whether to return to the hero management panel before closing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class UIPanel_HeroEquipLevelUP_Result : UI_Panel
{
    /// <summary>
    /// These three groups are hidden in SetInfo and shown again by the staged reveal, in the order
    /// icon, info, then button.
    /// </summary>
    public GameObject m_Group_Icon;
    public GameObject m_Group_Info;
    public GameObject m_Group_Button;

    public UILabel m_Label_ItemName;
    public UILabel m_Label_ItemLevel;
    public UILabel m_Label_ItemExp;
    public UISprite m_Sprite_ItemExp;

    public UILabel m_Label_NowLevel;
    public UILabel m_Label_NextLevel;
    /// <summary>
    /// These four arrays are parallel, one entry per stat row, and are filled in order through
    /// nOptionIndex. The others must be at least as long as m_Label_NowTitle, because the reset
    /// loop indexes all four with its length. Up to nine rows can be written.
    /// </summary>
    public UILabel[] m_Label_NowTitle;
    public UILabel[] m_Label_NowValue;
    public UILabel[] m_Label_NextValue;
    public GameObject[] m_Object_Arrow;

    public GameObject m_Prefab_HeroEquip;
    public Transform m_Transform_SlotItem;

    /// <summary>
    /// Created on first use by SetSlotEquipItem and then reused for every later result shown by
    /// this panel.
    /// </summary>
    private UISlotItem_HeroEquip m_SlotItem_Equip = null;

    /// <summary>
    /// The after record from the last SetInfo call; OnButton_Close reads its level against
    /// m_Max_Level.
    /// </summary>
    RecvEquipInfo m_EnchantItem;
    /// <summary>
    /// Stage counter for the reveal sequence: 0 starts the icon effect, 1 shows the info group and
    /// 2 shows the buttons.
    /// </summary>
    int m_Step = 0;

    protected override void OnAwake()
    {
        // Registers the panel with the UI manager and enables its fade using the two given
        // durations.
        UI.AddPanel(this);
        EnableFade(0.2f, 0.15f);
    }

    public void SetSlotEquipItem()
    {
        if (m_SlotItem_Equip == null)
        {
            // The slot is instantiated under m_Transform_SlotItem at 0.8 scale and the parent's
            // origin. The null check stops repeated results from stacking extra copies.
            GameObject obj = (GameObject)GameObject.Instantiate(m_Prefab_HeroEquip, m_Transform_SlotItem);
            obj.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            obj.transform.localPosition = new Vector3(0, 0, 0);

            m_SlotItem_Equip = obj.GetComponent<UISlotItem_HeroEquip>();
        }
    }

    public void SetInfo(RecvEquipInfo before, RecvEquipInfo after)
    {
        // after is dereferenced directly below, so it must not be null even though SetText checks
        // it.
        m_EnchantItem = after;

        if(m_SlotItem_Equip == null)
            SetSlotEquipItem();

        SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Upgrade_Equip_End);

        m_SlotItem_Equip.SetData(after.GetData_Slot(), after.m_nEquipID, true);
        SetText(before, after);
        
        // All three groups start hidden so DelayShow can reveal them in stages.
        m_Group_Icon.SetActive(false);
        m_Group_Info.SetActive(false);
        m_Group_Button.SetActive(false);

        m_Step = 0;
        // WaitForSeconds(0) still yields, so the first stage runs on a later frame, after this
        // method returns.
        StartCoroutine(DelayShow(0));
    }

    void SetText(RecvEquipInfo beforeInfo, RecvEquipInfo afterInfo)
    {
        if (afterInfo != null)
        {
            //장비 이름 설정
            string name = LocalizationManager.Instance.GetTextValue(afterInfo.m_nCode, LanguageDefine.Type.Item, LanguageDefine.StringType.name);
            m_Label_ItemName.text = name;

            // 텍스트 초기화
            int nOptionIndex = 0;
            for (int i = 0; i < m_Label_NowTitle.Length; i++)
            {
                m_Label_NowTitle[i].text = string.Empty;
                m_Label_NowValue[i].text = string.Empty;
                m_Label_NextValue[i].text = string.Empty;
                m_Object_Arrow[i].SetActive(false);
            }

            // 강화 아이템 레벨
            int nAfterLevel = afterInfo.m_nLevel;
            // This read is overwritten below. The original before level is still taken from
            // beforeInfo when the level label is built.
            int nBeforeLevel = beforeInfo.m_nLevel;

            // Always 0 here, so every expression that adds it uses the level unchanged.
            int plusLevel = 0;

            if (nAfterLevel <= 0)
                nAfterLevel = 1;

            // The level just below the current one is used as the lower bound so the bar
            // always spans one whole level instead of a zero-width or multi-level range.
            nBeforeLevel = nAfterLevel - 1;

            // maxExp is the threshold of the level below, read through beforeInfo, and nextMaxExp
            // is the threshold of the current level. Together they bound the bar's range.
            long maxExp = beforeInfo.GetData_MaxExp(nBeforeLevel);
            long nextMaxExp = afterInfo.GetData_MaxExp(nAfterLevel);

            m_Label_ItemLevel.text = string.Format("{0} : {1}", LocalizationManager.Instance.GetTextValue(357), afterInfo.m_nLevel + plusLevel);

            // At or above max level, the experience label is replaced by localized text 348 and
            // the bar is shown full.
            if (afterInfo.m_nLevel >= afterInfo.m_Max_Level)
            {
                m_Label_ItemExp.text = LocalizationManager.Instance.GetTextValue(348);
                m_Sprite_ItemExp.fillAmount = 1.0f;
            }
            else
            {
                // Experience above the current level's threshold is shown as threshold/threshold,
                // so the label never reads past full.
                if (afterInfo.m_nExp > afterInfo.GetData_MaxExp(afterInfo.m_nLevel))
                {
                    m_Label_ItemExp.text = string.Format("{0}/{1}", afterInfo.GetData_MaxExp(afterInfo.m_nLevel), afterInfo.GetData_MaxExp(afterInfo.m_nLevel));
                }
                else
                {
                    m_Label_ItemExp.text = string.Format("{0}/{1}", afterInfo.m_nExp, afterInfo.GetData_MaxExp(afterInfo.m_nLevel + plusLevel));
                }

                // Fill is progress within the level. Example: thresholds of 100 for the level
                // below and 250 for this level, with 175 experience, gives (175-100)/(250-100) =
                // 0.5.
                float perRate = (float)(afterInfo.m_nExp - maxExp) / (float)(nextMaxExp - maxExp);
                m_Sprite_ItemExp.fillAmount = perRate;
            }

            // Reads as the before level plus the gain. For example, going from 3 to 5 gives "3 (
            // +2 )".
            m_Label_NowLevel.text = string.Format("{0} ( +{1} )", beforeInfo.m_nLevel, afterInfo.m_nLevel - beforeInfo.m_nLevel);
            m_Label_NextLevel.text = string.Format("{0}", afterInfo.m_nLevel);

            //공격력
            if (afterInfo.GetData_Attack() != 0)
            {
                m_Label_NowTitle[nOptionIndex].text = LocalizationManager.Instance.GetTextValue(11);
                int nowAttack = beforeInfo.GetData_Attack();
                int nextAttack = afterInfo.GetData_Attack();
                m_Label_NowValue[nOptionIndex].text = nowAttack.ToString();
                if (nowAttack == nextAttack)
                    m_Label_NextValue[nOptionIndex].text = string.Format("[FFFFFFFF]{0}", nextAttack);
                else
                    m_Label_NextValue[nOptionIndex].text = string.Format("[519D24FF]{0}", nextAttack);

                m_Object_Arrow[nOptionIndex].SetActive(true);

                nOptionIndex++;
            }
            //공격력(퍼센트)
            if (afterInfo.GetData_AttackPercent() != 0)
            {
                m_Label_NowTitle[nOptionIndex].text = LocalizationManager.Instance.GetTextValue(11);
                int nowAttack = beforeInfo.GetData_AttackPercent();
                int nextAttack = afterInfo.GetData_AttackPercent();
                // Percent stats are stored scaled by 1000 and shown with one decimal. For example,
                // 12500 becomes "12.5%".
                m_Label_NowValue[nOptionIndex].text = string.Format("{0:F1}%", nowAttack * 0.001f);
                if (nowAttack == nextAttack)
                    m_Label_NextValue[nOptionIndex].text = string.Format("[FFFFFFFF]{0:F1}%", nextAttack * 0.001f);
                else
                    m_Label_NextValue[nOptionIndex].text = string.Format("[519D24FF]{0:F1}%", nextAttack * 0.001f);

                m_Object_Arrow[nOptionIndex].SetActive(true);

                nOptionIndex++;
            }

            //방어력
            if (afterInfo.GetData_Defense() != 0)
            {
                m_Label_NowTitle[nOptionIndex].text = LocalizationManager.Instance.GetTextValue(12);
                int nowAttack = beforeInfo.GetData_Defense();
                int nextAttack = afterInfo.GetData_Defense();
                m_Label_NowValue[nOptionIndex].text = nowAttack.ToString();
                if (nowAttack == nextAttack)
                    m_Label_NextValue[nOptionIndex].text = string.Format("[FFFFFFFF]{0}", nextAttack);
                else
                    m_Label_NextValue[nOptionIndex].text = string.Format("[519D24FF]{0}", nextAttack);
                
                m_Object_Arrow[nOptionIndex].SetActive(true);

                nOptionIndex++;
            }
            //체력
            if (afterInfo.GetData_HP() != 0)
            {
                m_Label_NowTitle[nOptionIndex].text = LocalizationManager.Instance.GetTextValue(30);
                int nowAttack = beforeInfo.GetData_HP();
                int nextAttack = afterInfo.GetData_HP();
                m_Label_NowValue[nOptionIndex].text = nowAttack.ToString();
                if (nowAttack == nextAttack)
                    m_Label_NextValue[nOptionIndex].text = string.Format("[FFFFFFFF]{0}", nextAttack);
                else
                    m_Label_NextValue[nOptionIndex].text = string.Format("[519D24FF]{0}", nextAttack);
                
                m_Object_Arrow[nOptionIndex].SetActive(true);

                nOptionIndex++;
            }
            //체력(퍼센트)
            if (afterInfo.GetData_HPPercent() != 0)
            {
                m_Label_NowTitle[nOptionIndex].text = LocalizationManager.Instance.GetTextValue(30);
                int nowAttack = beforeInfo.GetData_HPPercent();
                int nextAttack = afterInfo.GetData_HPPercent();
                m_Label_NowValue[nOptionIndex].text = string.Format("{0:F1}%", nowAttack * 0.001f);
                if (nowAttack == nextAttack)
                    m_Label_NextValue[nOptionIndex].text = string.Format("[FFFFFFFF]{0:F1}%", nextAttack * 0.001f);
                else
                    m_Label_NextValue[nOptionIndex].text = string.Format("[519D24FF]{0:F1}%", nextAttack * 0.001f);
                
                m_Object_Arrow[nOptionIndex].SetActive(true);

                nOptionIndex++;
            }

            //이동속도
            if (afterInfo.GetData_MoveSpeed() != 0)
            {
                // Scaled by 0.001, shifted by 0.05 and rounded to one decimal. For example, 12340
                // gives 12.34 + 0.05 = 12.39, which rounds to 12.4. The change check compares
                // these rounded values, so small raw changes can show as unchanged.
                double after = System.Math.Round(afterInfo.GetData_MoveSpeed() * 0.001f + 0.05f, 1);
                double before = System.Math.Round(beforeInfo.GetData_MoveSpeed() * 0.001f + 0.05f, 1);
                m_Label_NowTitle[nOptionIndex].text = LocalizationManager.Instance.GetTextValue(31);
                m_Label_NowValue[nOptionIndex].text = string.Format("{0:F1}%", before);
                if (before == after)
                    m_Label_NextValue[nOptionIndex].text = string.Format("[FFFFFFFF]{0:F1}%", after);
                else
                    m_Label_NextValue[nOptionIndex].text = string.Format("[519D24FF]{0:F1}%", after);

                m_Object_Arrow[nOptionIndex].SetActive(true);

                nOptionIndex++;
            }

            //공격속도
            if (afterInfo.GetData_AttackSpeed() != 0)
            {
                // Attack speed is negated before scaling, so a raw value of -5230 displays as 5.23
                // + 0.05 = 5.28, which rounds to 5.3.
                double after = System.Math.Round(afterInfo.GetData_AttackSpeed() * (-0.001f) + 0.05f, 1);
                double before = System.Math.Round(beforeInfo.GetData_AttackSpeed() * (-0.001f) + 0.05f, 1);
                m_Label_NowTitle[nOptionIndex].text = LocalizationManager.Instance.GetTextValue(32);
                m_Label_NowValue[nOptionIndex].text = string.Format("{0:F1}%", before);
                if (before == after)
                    m_Label_NextValue[nOptionIndex].text = string.Format("[FFFFFFFF]{0:F1}%", after);
                else
                    m_Label_NextValue[nOptionIndex].text = string.Format("[519D24FF]{0:F1}%", after);

                m_Object_Arrow[nOptionIndex].SetActive(true);

                nOptionIndex++;
            }

            //치명타발동
            if (afterInfo.GetData_CriticalChance() != 0)
            {
                double after = System.Math.Round(afterInfo.GetData_CriticalChance() * 0.001f + 0.05f, 1);
                double before = System.Math.Round(beforeInfo.GetData_CriticalChance() * 0.001f + 0.05f, 1);
                m_Label_NowTitle[nOptionIndex].text = LocalizationManager.Instance.GetTextValue(33);
                m_Label_NowValue[nOptionIndex].text = string.Format("{0:F1}%", before);
                if (before == after)
                    m_Label_NextValue[nOptionIndex].text = string.Format("[FFFFFFFF]{0:F1}%", after);
                else
                    m_Label_NextValue[nOptionIndex].text = string.Format("[519D24FF]{0:F1}%", after);
                
                m_Object_Arrow[nOptionIndex].SetActive(true);

                nOptionIndex++;
            }

            //치명타 추가 대미지 공격
            if (afterInfo.GetData_CriticalMod(0) != 0)
            {
                // Only index 0 of the critical modifier is read and compared.
                double after = System.Math.Round(afterInfo.GetData_CriticalMod(0) * 0.001f + 0.05f, 1);
                double before = System.Math.Round(beforeInfo.GetData_CriticalMod(0) * 0.001f + 0.05f, 1);
                m_Label_NowTitle[nOptionIndex].text = LocalizationManager.Instance.GetTextValue(25);
                m_Label_NowValue[nOptionIndex].text = string.Format("{0:F1}%", before);
                if (before == after)
                    m_Label_NextValue[nOptionIndex].text = string.Format("[FFFFFFFF]{0:F1}%", after);
                else
                    m_Label_NextValue[nOptionIndex].text = string.Format("[519D24FF]{0:F1}%", after);

                m_Object_Arrow[nOptionIndex].SetActive(true);

                nOptionIndex++;
            }
        }
    }

    /// <summary>
    /// Runs one stage and then advances m_Step. The stage started inside ShowMenu waits first, so
    /// the increment lands before that stage reads m_Step.
    /// </summary>
    IEnumerator DelayShow(float time)
    {
        yield return new WaitForSeconds(time);
        ShowMenu();
        m_Step++;
    }

    /// <summary>
    /// Timeline from the first stage: the item effect is turned off at once, the icon appears after
    /// 0.5 s, the info group at 0.5 s and the buttons at 1.0 s. Stage 2 schedules nothing further.
    /// </summary>
    void ShowMenu()
    {
        if (m_Step.Equals(0))
        {
            UI_CharacterManager.Instance.OnEffect_Item(false);
            StartCoroutine(DealyViewItem(0.5f));
            StartCoroutine(DelayShow(0.5f));
        }
        else if (m_Step.Equals(1))
        {
            m_Group_Info.SetActive(true);
            StartCoroutine(DelayShow(0.5f));
        }
        else if (m_Step.Equals(2))
        {
            m_Group_Button.SetActive(true);
        }
    }

    /// <summary>
    /// Runs alongside the stage chain so the icon appears together with the next stage rather than
    /// waiting on it.
    /// </summary>
    IEnumerator DealyViewItem(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        m_Group_Icon.SetActive(true);
    }

    public void OnButton_Close()
    {
        // The character effect is closed before any panel switching.
        UI_CharacterManager.Instance.CloseEffect();

        // At max level, the level-up panel is hidden and the hero management panel is shown, and
        // its equipment info view is opened once the panel is available. Below max level, only the
        // close below runs.
        if (m_EnchantItem.m_nLevel >= m_EnchantItem.m_Max_Level)
        {
            UI.SetVisiblePanel<UIPanel_HeroManage>(true, (panel) =>
            {
                if (panel != null)
                {
                    panel.ViewHeroEquipInfo();
                }
            });
            UI.SetVisiblePanel<UIPanel_HeroEquipLevelUP>(false);
        }

        // Runs in both cases after the checks above.
        OnButtonClose();
    }
}
