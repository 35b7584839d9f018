/*
 * Shows one unit in a scrollable unit list and reacts to taps and long presses. UpdateData fills
 * in the portrait, class, cost and level, greys the sprites for units not owned, then calls
 * CheckState. CheckState sets the selection, in-deck and upgrade markers depending on whether the
 * deck mode or unit manage panel is visible. Update times each press to tell a long press, which
 * opens unit info, from a tap, which inserts or selects the unit. OnButton_Press, OnDragStart,
 * OnDragSop and OnButton_Release feed that timing.
 */
using UnityEngine;

public class UIListItem_Unit : UIReuseScrollViewCell
{
    public UIListItem_Unit()
    {
        // -1 marks a cell that has not received a unit yet; UpdateData replaces it only when the
        // cell data holds a unit.
        m_ItemIndex = -1;
    }

    public GameObject   m_Group_Empty;
    public GameObject   m_Group_Info;
    public UISprite     m_Sprite_Tribe;
    public GameObject   m_Group_Use;
    public GameObject   m_Group_Select;
    public UILabel      m_Label_Cost;
    public UISprite     m_Sprite_Hero;
    public UISprite     m_Sprite_Class;
    public UILabel      m_Label_Level;
    public GameObject   m_Object_Upgrade;
    public GameObject   m_Object_Upgrade_Complete;
    public UISprite     m_Sprite_Gauge;
    public UILabel      m_Label_Time;
    public GameObject   m_Object_New;
    public GameObject   m_Group_Notice;

    RecvUpgradeUnitInfo m_UpgradeUnit;
    RecvUnitInfo m_UnitInfo;
    bool m_Select;

    float currTime = 0f;

    public int m_ItemIndex = -1;

    public override void UpdateData(IReuseCellData CellData)
    {
        UIListItem_UnitCellData data = CellData as UIListItem_UnitCellData;
        // Data of any other type is ignored entirely, and the cell stays as it was.
        if (data == null) return;

        m_UnitInfo = data.m_UnitInfo;
        // A slot without a unit shows the empty group and skips every other setting, including
        // CheckState.
        if (m_UnitInfo == null)
        {
            m_Group_Empty.SetActive(true);
            m_Group_Info.SetActive(false);
            return;
        }

        m_Label_Level.gameObject.SetActive(false);
        m_Sprite_Tribe.gameObject.SetActive(false);
        // Sort type 3 shows the tribe icon and sort type 0 shows the level label. For any other
        // sort type, both stay hidden by the two lines above.
        if (data.m_SortType.Equals(3))
        {
            if (m_Sprite_Tribe != null)
            {
                m_Sprite_Tribe.spriteName = CommonDefine.UI.Hero.GetRacial_Icon(m_UnitInfo.GetData_Race());
                m_Sprite_Tribe.gameObject.SetActive(true);
            }
        }
        else if (data.m_SortType.Equals(0))
        {
            m_Label_Level.gameObject.SetActive(true);
        }

        m_Group_Empty.SetActive(false);
        m_Group_Info.SetActive(true);        
        m_Select = data.m_Select;
        m_ItemIndex = data.m_Index;
        long unitCode = data.m_UnitInfo.m_nCode;
        m_Sprite_Hero.spriteName = m_UnitInfo.GetData_ModelCodeName();
        m_Sprite_Class.spriteName = CommonDefine.UI.Hero.GetJobClass_SpriteName(m_UnitInfo.GetData_Type(), false);
        m_Label_Cost.text = m_UnitInfo.GetData_Cost().ToString();
        m_Label_Level.text = string.Format("LV.{0}", m_UnitInfo.GetData_Level());

        // Units not owned are drawn in greyscale. GrayScale(false) is still needed for owned
        // units, because the sprites keep whatever state an earlier UpdateData call gave them.
        if (data.m_UnitInfo.m_Is_Have)
        {
            m_Sprite_Hero.GrayScale(false);
            m_Sprite_Class.GrayScale(false);
            m_Sprite_Hero.GrayScale(false);
        }
        else
        {
            m_Sprite_Hero.GrayScale(true);
            m_Sprite_Class.GrayScale(true);
            m_Sprite_Hero.GrayScale(true);
        }

        CheckState();
    }

    void CheckState()
    {
        if (m_UnitInfo != null)
        {
            m_Object_New.SetActive(m_UnitInfo.m_Is_New);
            // 선택 여부 확인
            if (m_Select)
            {
                m_Group_Select.SetActive(true);
            }
            else
            {
                m_Group_Select.SetActive(false);
            }

            // Deck mode is checked first, so if both panels are visible only this branch runs.
            if (UI.IsVisiblePanel<UIPanel_DeckMode>())
            {
                m_Object_Upgrade.SetActive(false);
                m_Object_Upgrade_Complete.SetActive(false);

                UI.GetPanel<UIPanel_DeckMode>(delegate (UIPanel_DeckMode panel)
                {
                    if (panel != null)
                    {
                        // Finds this unit's count in the deck being viewed; if several entries
                        // match, the last one wins. The value passed to SetUnitCount is the
                        // maximum minus that count, so with a maximum of 3 and 1 in the deck it is
                        // 2.
                        int currDeckIndex = panel.GetViewDeckIndex();
                        RecvDeckInfo deckInfo = DataManager.Instance.m_RecvDeckData.GetListRecvDeckInfo(currDeckIndex);
                        if (deckInfo != null)
                        {
                            int currUnitCount = 0;
                            for (int d = 0; d < deckInfo.m_ListUnitInfo.Count; d++)
                            {
                                if (deckInfo.m_ListUnitInfo[d].unitCode.Equals(m_UnitInfo.m_nCode))
                                {
                                    currUnitCount = deckInfo.m_ListUnitInfo[d].unitCount;
                                }
                            }
                            m_UnitInfo.SetUnitCount(CommonDefine.CommonInfo.GetDeckUnitMaxCount() - currUnitCount);
                            
                            // The use marker is hidden only when m_nCount equals the deck maximum,
                            // and shown otherwise.
                            if (m_UnitInfo.m_nCount.Equals(CommonDefine.CommonInfo.GetDeckUnitMaxCount()))
                            {
                                m_Group_Use.SetActive(false);
                            }
                            else
                            {
                                m_Group_Use.SetActive(true);
                            }
                        }
                    }
                });
            }
            else if (UI.IsVisiblePanel<UIPanel_UnitManage>())
            {
                m_Object_Upgrade.SetActive(false);
                m_Object_Upgrade_Complete.SetActive(false);

                bool exist = false;

                // In unit manage, the use marker means the unit is in any deck at all. The break
                // leaves only the inner loop, so later decks are still scanned but exist stays
                // true.
                for (int i = 0; i < DataManager.Instance.m_RecvDeckData.GetListRecvDeckInfoCount(); i++)
                {
                    RecvDeckInfo info = DataManager.Instance.m_RecvDeckData.GetListRecvDeckInfo(i);
                    if (info != null)
                    {
                        for (int g = 0; g < info.m_ListUnitInfo.Count; g++)
                        {
                            if (info.m_ListUnitInfo[g].unitCode.Equals(m_UnitInfo.m_nCode))
                            {
                                exist = true;
                                break;
                            }
                        }                        
                    }
                }
                if (exist)
                {
                    m_Group_Use.SetActive(true);
                }
                else
                {
                    m_Group_Use.SetActive(false);
                }
            }

            // 강화가 있는지 확인.
            m_Group_Notice.SetActive(false);
            // An upgrade record whose m_nTime is at or below 0 counts as finished, and the notice
            // and complete markers appear. A record still counting down keeps the upgrade markers
            // set above.
            m_UpgradeUnit = DataManager.Instance.m_RecvUnitData.GetRecvUpgradeUnitInfo(m_UnitInfo.m_nCode);
            if (m_UpgradeUnit != null)
            {
                if (m_UpgradeUnit.m_nTime <= 0)
                {
                    m_Group_Notice.SetActive(true);
                    m_Object_Upgrade.SetActive(false);
                    m_Object_Upgrade_Complete.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Long-press state: isPressed and timer are set by OnButton_Press, and isDrag by the drag
    /// callbacks. isClick tells OnButton_InsertUnit that the press has already become a long press.
    /// </summary>
    bool isPressed = false;
    float timer = 0f;
    bool isDrag = false;

    bool isClick = false;

    void Update()
    {
        if (isPressed)
        {
            if (isDrag == false)
            {
                timer += Time.deltaTime;
                // When the press outlasts Button_Press_Time without a drag, unit info opens once,
                // except during a tutorial. isPressed is cleared so it cannot fire again, and
                // isClick is set either way.
                if (timer > CommonDefine.UI.Button_Press_Time)
                {
                    isClick = true;
                    if (TutorialManager.Get() == null || !TutorialManager.Get().isPlay())
                    {
                        OnButton_UnitInfo();
                    }
                    isPressed = false;
                }
            }
            else
            {
                // While dragging, the timer stays at 0. A press counts as long only after
                // OnDragSop clears isDrag and the full press time then passes.
                timer = 0f;
            }            
        }

        // A running upgrade switches to the complete marker once m_nTime drops below 0. CheckState
        // uses <= 0, so a time of exactly 0 is caught only there.
        if (m_Object_Upgrade.activeSelf && m_UpgradeUnit != null)
        {
            if (m_UpgradeUnit.m_nTime < 0)
            {
                m_Object_Upgrade.SetActive(false);
                m_Object_Upgrade_Complete.SetActive(true);
            }
        }
    }

    public void OnButton_InsertUnit()
    {
        // If the press already turned into a long press, this call is consumed and only clears the
        // flag, so the unit is not also inserted.
        if(isClick)
        {
            isClick = false;
            return;
        }

        SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch);

        // 유닛 코드 전달
        if (m_UnitInfo != null)
        {
            if (UI.IsVisiblePanel<UIPanel_DeckMode>())
            {
                // Deck editing is refused while the PVP matching panel is visible, and message
                // 20098 is shown instead.
                if(UI.IsVisiblePanel<UIPanel_PVPBattleMatching>() == true)
                {
                    UI.OpenMessageBox(10000, 20098, true);
                    return;
                }
                UI.GetPanel<UIPanel_DeckMode>(delegate (UIPanel_DeckMode panel)
                {
                    if (panel != null)
                    {
                        panel.SetDeckEdit_SlotInsert_Unit(m_UnitInfo);
                    }
                });
            }
            else if (UI.IsVisiblePanel<UIPanel_UnitManage>())
            {
                // 툴팁 출력 - 선택중인 유닛 업데이트
                UI.GetPanel<UIPanel_Tooltip_Unit>(delegate (UIPanel_Tooltip_Unit panel)
                {
                    if (panel != null)
                    {
                        panel.SetData(m_UnitInfo, false);
                    }
                });
                UI.GetPanel<UIPanel_UnitManage>(delegate (UIPanel_UnitManage panel)
                {
                    if (panel != null)
                    {
                        panel.SetChangeSelectUnit(m_UnitInfo, false);
                    }
                });
            }
        }
    }

    public void OnButton_UnitInfo()
    {
        SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch);

        if (m_UnitInfo != null)
        {
            if (UI.IsVisiblePanel<UIPanel_DeckMode>())
            {
                // The use marker's state is read before the tooltip opens and passed to it; in
                // deck mode, the deck panel is then refreshed for this unit's code.
                bool use = m_Group_Use.activeSelf;
                UI.SetVisiblePanel<UIPanel_Tooltip>(true, delegate (UIPanel_Tooltip uiPanel)
                {
                    if (uiPanel != null)
                    {
                        uiPanel.SetUnitInfo(m_UnitInfo, use, true);
                    }

                    UI.GetPanel<UIPanel_DeckMode>(delegate (UIPanel_DeckMode panel)
                    {
                        if (panel != null)
                        {
                            panel.SetData_Unit(false, m_UnitInfo.m_nCode);
                        }
                    });
                });
            }
            else if (UI.IsVisiblePanel<UIPanel_UnitManage>())
            {
                UI.GetPanel<UIPanel_UnitManage>(delegate (UIPanel_UnitManage panel)
                {
                    if (panel != null)
                    {
                        panel.SetChangeSelectUnit(m_UnitInfo, true);
                    }
                });
            }
        }
    }

    public void OnButton_Press()
    {
        isPressed = true;
        timer = 0f;
    }

    public void OnDragStart()
    {
        isDrag = true;
    }

    /// <summary>
    /// Clears only the drag flag; timing restarts from 0 because Update kept the timer zeroed
    /// during the drag.
    /// </summary>
    public void OnDragSop()
    {
        isDrag = false;
    }

    /// <summary>
    /// Release cancels a pending long press. A press shorter than Button_Press_Time leaves isClick
    /// false, so the tap path runs normally.
    /// </summary>
    public void OnButton_Release()
    {
        isPressed = false;
        isDrag = false;
    }
}
