/*
 * Runs a supply screen with two tabs. One tab is a grid of normal supply slots built from
 * DataManager's supply records; the other is a grid of hero gacha entries read from the gacha
 * table. Enabling the panel calls Invalidate. The OnInvalidate override drops the cached hero slot
 * and, when the panel is visible, refreshes the resource labels. It then either requests supply
 * info from the server or, during a tutorial, injects one local slot and shows the gacha tab.
 * SetList_SupplySlot caches a hero supply record in m_SupplyHeroData, which the hero request,
 * instant-complete and finish buttons need before they send anything. m_HeroSupply keeps the hero
 * group in front once a hero supply packet has gone out.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.IO;

public class UIPanel_Supply : UI_Panel
{
    /// <summary>
    /// Holds one cell per normal supply record plus at most one empty placeholder cell, cleared and
    /// rebuilt by SetList_SupplySlot.
    /// </summary>
    public UIReuseGrid m_Supply_Grid;
    /// <summary>
    /// Holds one cell per gacha table row that was found, cleared and rebuilt by SetList_Gacha.
    /// </summary>
    public UIReuseGrid m_Gacha_Grid;

    /// <summary>
    /// Optional: RefreshResource skips the top bar when it is unassigned.
    /// </summary>
    public UIMainUI_Topbar m_TopBar;

    public UILabel m_Label_Just_Ticket;
    public UILabel m_Label_SlotCount;

    /// <summary>
    /// Toggled as a pair by Set_Normal, Set_Hero and the two tab buttons, with one shown and the
    /// other hidden.
    /// </summary>
    public GameObject m_Group_Supply_Normel;
    public GameObject m_Group_Supply_Hero;

    /// <summary>
    /// Target slot for the hero supply buttons. It is set from GetSupplyHeroInfo(0) at the end of
    /// SetList_SupplySlot and cleared in OnInvalidate, and all three hero buttons return without
    /// sending while it is null.
    /// </summary>
    public RecvSupplyInfo m_SupplyHeroData;

    /// <summary>
    /// Set true whenever a hero supply packet is sent, after which SetList_SupplySlot skips
    /// Set_Normal and the hero group stays in front. Nothing in this class sets it back to false.
    /// </summary>
    bool m_HeroSupply = false;
    bool m_isInvalidateState = false;

    protected override void OnAwake()
    {
        UI.AddPanel(this);
        EnableFade(0.0f, 0.15f);
    }

    protected override void OnInvalidate()
    {
        m_isInvalidateState = true;
        // Cleared so the hero buttons do nothing until a fresh slot list has been built.
        m_SupplyHeroData = null;
        // A hidden panel skips the refresh, so no supply request goes out while it is not shown.
        if (IsVisible() == true)
        {
            RefreshSetting();
        }
    }
    private void OnEnable()
    {
        m_isInvalidateState = false;
        Invalidate();
    }

    public void RefreshResource()
    {
        if (m_TopBar != null)
        {
            m_TopBar.SetData();
        }

        // The ticket count shown is the ImmediatelyComplete item, the same item OnButton_SupplyIng
        // spends. With no item record the label shows 0.
        RecvItemInfo itemInfo = DataManager.Instance.m_RecvItemData.GetItemInfo(CommonDefine.IGAwardType.ImmediatelyComplete.ToInt());
        if (itemInfo == null)
        {
            m_Label_Just_Ticket.text = string.Format(LocalizationManager.Instance.GetTextValue(802, LanguageDefine.Type.Common, LanguageDefine.StringType.name), 0);
        }
        else
        {
            m_Label_Just_Ticket.text = string.Format(LocalizationManager.Instance.GetTextValue(802, LanguageDefine.Type.Common, LanguageDefine.StringType.name), itemInfo.m_nCount);
        }
        // Any visible PVP matching panel is sent SetPanelChange_Main(false) on every resource
        // refresh.
        UI.GetPanel<UIPanel_PVPBattleMatching>(delegate (UIPanel_PVPBattleMatching panel)
        {
            if (panel != null && panel.IsVisible())
            {
                panel.SetPanelChange_Main(false);
            }
        });
    }

    private void RefreshSetting()
    {
        RefreshResource();

        // During a tutorial no packet is sent. One local slot with s = 1 replaces the supply data
        // and the hero gacha tab is shown directly.
        if (TutorialManager.Get() != null && TutorialManager.Get().isPlay() == true)
        {
            SupplySlot info = new SupplySlot();
            info.s = 1;

            System.Collections.Generic.List<SupplySlot> new_info = new System.Collections.Generic.List<SupplySlot>();
            new_info.Add(info);

            DataManager.Instance.m_RecvSupplyData.SetData(new_info);
            SetList_Gacha();
        }
        else
        {
            // Outside the tutorial the slot list is not built here; this only sends the supply
            // info request.
            WebPacketManager.Instance.Send_Packet_Supply_Info();
        }

        // Repeats the PVP matching notice after the tutorial list is built or the request is sent.
        UI.GetPanel<UIPanel_PVPBattleMatching>(delegate (UIPanel_PVPBattleMatching panel)
        {
            if (panel != null && panel.IsVisible())
            {
                panel.SetPanelChange_Main(false);
            }
        });
    }

    /// <summary>
    /// Maps type 1 to 4 onto text keys 811 to 814; any other type leaves slotTime empty.
    /// </summary>
    public void ChangeText(int type)
    {
        string slotTime = string.Empty;
        if (type.Equals(1))
        {
            slotTime = LocalizationManager.Instance.GetTextValue(811, LanguageDefine.Type.Common, LanguageDefine.StringType.name);
        }
        else if (type.Equals(2))
        {
            slotTime = LocalizationManager.Instance.GetTextValue(812, LanguageDefine.Type.Common, LanguageDefine.StringType.name);
        }
        else if (type.Equals(3))
        {
            slotTime = LocalizationManager.Instance.GetTextValue(813, LanguageDefine.Type.Common, LanguageDefine.StringType.name);
        }
        else if (type.Equals(4))
        {
            slotTime = LocalizationManager.Instance.GetTextValue(814, LanguageDefine.Type.Common, LanguageDefine.StringType.name);
        }
    }

    /// <summary>
    /// Returns one past the highest m_SlotID among the supply records. For example, slots 1, 3 and
    /// 2 give 4, and an empty list gives 1. Gaps in the ids are not reused.
    /// </summary>
    public int GetNewSlot()
    {
        int MaxSlotCount = 0;
        for (int i = 0; i < DataManager.Instance.m_RecvSupplyData.GetItemListCount(); i++)
        {
            RecvSupplyInfo itemInfo = DataManager.Instance.m_RecvSupplyData.GetSupplyItemInfo(i);
            if (itemInfo.m_SlotID > MaxSlotCount)
            {
                MaxSlotCount = itemInfo.m_SlotID;
            }
        }
        return (MaxSlotCount + 1);
    }

    public void SetList_SupplySlot()
    {
        // The normal group is forced to the front only while no hero supply packet has been sent.
        if (m_HeroSupply == false)
        {
            Set_Normal();
        }
        else
        {
            m_HeroSupply = true;
        }

        RefreshResource();

        m_Supply_Grid.ClearItem(true);
        for (int i = 0; i < DataManager.Instance.m_RecvSupplyData.GetItemListCount(); i++)
        {
            RecvSupplyInfo itemInfo = DataManager.Instance.m_RecvSupplyData.GetSupplyItemInfo(i);
            UIListItem_SupplyCellData cellData = new UIListItem_SupplyCellData(i, itemInfo, null);
            m_Supply_Grid.AddItem(cellData, false);
        }

        // Adds a single placeholder with slot id -1 when the list is below the default slot count,
        // however large the gap. With a default of 5 and 3 records the grid holds 4 cells; with 5
        // records it holds 5 and no placeholder. The placeholder's index equals the record count,
        // so it follows the last record.
        if (DataManager.Instance.m_RecvSupplyData.GetItemListCount() < CommonDefine.MakingInfo.GetDefaultSupplySlot())
        {
            RecvSupplyInfo itemInfo = new RecvSupplyInfo(-1, 0, 0, 0);
            UIListItem_SupplyCellData cellData = new UIListItem_SupplyCellData(DataManager.Instance.m_RecvSupplyData.GetItemListCount(), itemInfo, null);
            m_Supply_Grid.AddItem(cellData, false);
        }

        m_Supply_Grid.UpdateAllCellData();

        // Text key 803 is formatted with the current record count and the default slot count, for
        // example 3 and 5.
        m_Label_SlotCount.text = string.Format(LocalizationManager.Instance.GetTextValue(803, LanguageDefine.Type.Common, LanguageDefine.StringType.name),
            DataManager.Instance.m_RecvSupplyData.GetItemListCount(), CommonDefine.MakingInfo.GetDefaultSupplySlot());

        // The hero supply record at index 0 becomes the target of the hero supply buttons.
        m_SupplyHeroData = DataManager.Instance.m_RecvSupplyData.GetSupplyHeroInfo(0);
    }

    public void SetList_Gacha()
    {
        Set_Hero();

        RefreshResource();

        m_Gacha_Grid.ClearItem(true);
        // Looks up rows by consecutive ids starting at 9350001, one per table entry, so a 3-row
        // table is read as 9350001 to 9350003. An id that is not found is skipped, which leaves a
        // gap in the cell indices passed as i.
        for (int i = 0; i < TableManager.Get().m_GachaInfoTable.dataMap.Count; i++)
        {
            gachaInfo gachaInfo = null;
            if (TableManager.Get().m_GachaInfoTable.GetData(9350001 + i, out gachaInfo))
            {
                UIListItem_SupplyCellData cellData = new UIListItem_SupplyCellData(i, null, gachaInfo);
                m_Gacha_Grid.AddItem(cellData, false);
            }
        }
        m_Gacha_Grid.UpdateAllCellData();
    }

    public override void OnButtonClose()
    {
        SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Cancel, false);

        // Shows the main UI first and hides this panel only if the callback receives a non-null
        // main panel.
        UI.SetVisiblePanel<UIPanel_MainUI>(true, delegate (UIPanel_MainUI panel)
        {
            if (panel != null)
            {
                SetVisible(false);
            }
        });
    }

    /// <summary>
    /// Both Set_ methods toggle only when the target group is inactive, so a repeat call changes
    /// nothing.
    /// </summary>
    public void Set_Normal()
    {
        if (m_Group_Supply_Normel.activeSelf == false)
        {
            m_Group_Supply_Normel.SetActive(true);
            m_Group_Supply_Hero.SetActive(false);
        }
    }

    public void Set_Hero()
    {
        if (m_Group_Supply_Hero.activeSelf == false)
        {
            m_Group_Supply_Normel.SetActive(false);
            m_Group_Supply_Hero.SetActive(true);
        }
    }

    /// <summary>
    /// Rebuilds the slot list only when the tab actually switches; tapping the active tab just
    /// plays the sound.
    /// </summary>
    public void OnButton_Normal()
    {
        SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch, false);

        if (m_Group_Supply_Normel.activeSelf == false)
        {
            m_Group_Supply_Normel.SetActive(true);
            m_Group_Supply_Hero.SetActive(false);
            SetList_SupplySlot();
        }
    }

    public void OnButton_Hero()
    {
        SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch, false);

        // Same switch-then-rebuild pattern as OnButton_Normal, applied to the gacha list.
        if (m_Group_Supply_Hero.activeSelf == false)
        {
            m_Group_Supply_Normel.SetActive(false);
            m_Group_Supply_Hero.SetActive(true);
            SetList_Gacha();
        }
    }

    /// <summary>
    /// Asks for confirmation first. Inside the callback it checks gold, then elixir, then that a
    /// gold ticket record exists with a positive count, and stops at the first shortfall with that
    /// check's notice or message. Only when all checks pass does it send one gold ticket plus the
    /// gold and elixir costs as fees for m_SupplyHeroData's slot.
    /// </summary>
    public void OnButton_SupplyRequest()
    {
        SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch, false);

        if (m_SupplyHeroData == null)
        {
            return;
        }

        int typeCode = CommonDefine.IGAwardType.GoldTicket.ToInt();
        int useTicket = 1;
        // Costs are read when the button is pressed, but the balance checks run against the data
        // at the moment the dialog is confirmed.
        int useGold = CommonDefine.MakingInfo.GetHeroSupplyNeedGold();
        int useElixir = CommonDefine.MakingInfo.GetHeroSupplyNeedElixir();

        int textIndex = 20074;

        UI.OpenMessageBox(10000
            , LocalizationManager.Instance.GetTextValue(textIndex, LanguageDefine.Type.Common, LanguageDefine.StringType.name), false, true, false, (bool state) =>
            {
                if (state)
                {
                    if (DataManager.Instance.m_RecvUserData.m_nGold < useGold)
                    {
                        UI.OpenToastNotice(20045);
                        return;
                    }

                    if (DataManager.Instance.m_RecvUserData.m_nElixir < useElixir)
                    {
                        UI.OpenToastNotice(20069);
                        return;
                    }

                    RecvItemInfo itemInfo = DataManager.Instance.m_RecvItemData.GetItemInfo(typeCode);
                    // A missing ticket record and a record with a zero or negative count both end
                    // with the same message box.
                    if (itemInfo == null)
                    {
                        if (typeCode.Equals(CommonDefine.IGAwardType.GoldTicket.ToInt()))
                        {
                            UI.OpenMessageBox(10000, LocalizationManager.Instance.GetTextValue(20070, LanguageDefine.Type.Common, LanguageDefine.StringType.name), true, false, false);
                        }
                        else
                        {
                            UI.OpenMessageBox(10000, LocalizationManager.Instance.GetTextValue(20072, LanguageDefine.Type.Common, LanguageDefine.StringType.name), true, false, false);
                        }
                        return;
                    }
                    else if (itemInfo.m_nCount <= 0)
                    {
                        if (typeCode.Equals(CommonDefine.IGAwardType.GoldTicket.ToInt()))
                        {
                            UI.OpenMessageBox(10000, LocalizationManager.Instance.GetTextValue(20070, LanguageDefine.Type.Common, LanguageDefine.StringType.name), true, false, false);
                        }
                        else
                        {
                            UI.OpenMessageBox(10000, LocalizationManager.Instance.GetTextValue(20072, LanguageDefine.Type.Common, LanguageDefine.StringType.name), true, false, false);
                        }
                        return;
                    }

                    // Fees are listed in the order ticket, gold, elixir.
                    System.Collections.Generic.List<Fee> feeList = new System.Collections.Generic.List<Fee>();
                    feeList.Add(Fee.Create(typeCode, useTicket));
                    feeList.Add(Fee.Create(Fee.Type.GOLD.ToInt(), useGold));
                    feeList.Add(Fee.Create(Fee.Type.ELIXIR.ToInt(), useElixir));

                    WebPacketManager.Instance.Send_Packet_Supply_Request(m_SupplyHeroData.m_SlotID, feeList);
                    // Set right after sending, before any reply arrives, so the next slot list
                    // rebuild keeps the hero group in front.
                    m_HeroSupply = true;
                }
            }
        );
    }
    /// <summary>
    /// Instant completion costs GetHeroSupplyImmediateCommitTicket ImmediatelyComplete items. The
    /// cost is shown in the confirmation text and rechecked on confirm. A missing record or too few
    /// items, for example 2 held against 3 needed, shows message 20071 and sends nothing.
    /// </summary>
    public void OnButton_SupplyIng()
    {
        if (m_SupplyHeroData == null)
        {
            return;
        }

        int useTicket = CommonDefine.MakingInfo.GetHeroSupplyImmediateCommitTicket();

        string message = string.Format(LocalizationManager.Instance.GetTextValue(20075, LanguageDefine.Type.Common, LanguageDefine.StringType.name)
            , useTicket);

        UI.OpenMessageBox(10000, message, false, true, false, (bool state) =>
        {
            if (state)
            {
                RecvItemInfo itemInfo = DataManager.Instance.m_RecvItemData.GetItemInfo(CommonDefine.IGAwardType.ImmediatelyComplete.ToInt());
                if (itemInfo == null || itemInfo.m_nCount < useTicket)
                {
                    UI.OpenMessageBox(10000, LocalizationManager.Instance.GetTextValue(20071, LanguageDefine.Type.Common, LanguageDefine.StringType.name), true, false, false);
                    return;
                }

                System.Collections.Generic.List<Fee> feeList = new System.Collections.Generic.List<Fee>();
                feeList.Add(Fee.Create(CommonDefine.IGAwardType.ImmediatelyComplete.ToInt(), useTicket));

                WebPacketManager.Instance.Send_Packet_Supply_Complete(m_SupplyHeroData.m_SlotID, feeList);
                m_HeroSupply = true;
            }
        });
    }

    /// <summary>
    /// Sends the completion packet with an empty fee list, with no confirmation dialog and no
    /// sound, unlike the instant-complete button.
    /// </summary>
    public void OnButton_SupplyEnd()
    {
        if (m_SupplyHeroData == null)
        {
            return;
        }

        m_HeroSupply = true;
        System.Collections.Generic.List<Fee> feeList = new System.Collections.Generic.List<Fee>();

        WebPacketManager.Instance.Send_Packet_Supply_Complete(m_SupplyHeroData.m_SlotID, feeList);
    }

    public void OnButton_Percent()
    {
        SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch, false);
        UI.SetVisiblePanel<UIPanel_Percent>(true, null);
    }
}
