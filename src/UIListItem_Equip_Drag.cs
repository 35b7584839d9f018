/*
 * Lets a player drag an equipment cell onto the center sprite to hand the item to the open panel.
 * Drops go to the level-up panel as its target, to the division panel, or to the hero-manage panel
 * as an equip request sent to the server. StartDragging, OnDragStart and OnRelease share one
 * static flag, so only one item can drag at a time. The drag also stops the list from scrolling
 * until OnRelease runs.
 */
using UnityEngine;
using UnityEngine.Events;
#nullable disable
public class UIListItem_Equip_Drag : UIDragDropItem
{
    public UIListItem_Equip m_EquipItem;
    public UIReuseDragScrollView m_uiReuseDragScrollView;
    /// <summary>
    /// Static, so it is shared by every item. It is set when a drag starts and cleared only in
    /// OnRelease.
    /// </summary>
    private static bool isScroll = false;

    protected override void OnDragDropRelease(GameObject surface)
    {
        // Only a drop whose surface GameObject is named "Sprite_Center" does anything. Other drops
        // go straight to the base handling.
        if (surface != null && surface.name.Equals("Sprite_Center"))
        {
            if (this.m_EquipItem == null)
                return;
            long equipId = this.m_EquipItem.GetEquipID();
            int slot = this.m_EquipItem.GetSlot();
            if (equipId >= 0L)
            {
                // The record is fetched fresh from DataManager by slot and ID instead of from the
                // cell, so the request uses current data.
                RecvEquipInfo info = DataManager.Instance.m_RecvEquipData.GetRecvEquipInfo_EquipID(slot, equipId);
                if (info != null)
                {
                    if (UI.IsVisiblePanel<UIPanel_HeroEquipLevelUP>())
                        UI.GetPanel<UIPanel_HeroEquipLevelUP>(panel =>
                       {
                           if (panel == null)
                               return;
                           panel.SetDragEquip(info);
                       });
                    else if (UI.IsVisiblePanel<UIPanel_HeroEquipDivision>())
                        UI.GetPanel<UIPanel_HeroEquipDivision>(panel =>
                       {
                           if (panel == null)
                               return;
                           panel.SetItemDevision(info);
                       });
                    else if (UI.IsVisiblePanel<UIPanel_HeroManage>())
                        UI.GetPanel<UIPanel_HeroManage>(panel =>
                        {
                            if (panel == null)
                                return;
                            RecvHeroInfo heroInfo = panel.GetHeroInfo();
                            if (heroInfo == null)
                                return;
                            // A hero already wearing this item, or an item worn by another hero,
                            // gets a message box and no packet.
                            if (heroInfo.GetEquipCheck(info.m_nEquipID))
                                UI.OpenMessageBox(10000, 20054, true);
                            else if (!info.m_nEquipHeroCode.Equals(0L))
                            {
                                UI.OpenMessageBox(10000, 20055, true);
                            }
                            else
                            {
                                long nCode = heroInfo.m_nCode;
                                int num = info.GetData_Slot();
                                if (info.GetData_Weapon())
                                {
                                    if (info.GeData_UseHero(panel.GetHeroInfo().GetData_EnableWeapon()))
                                        WebPacketManager.Instance.Send_Packet_Hero_SetEquip(nCode, num, info.m_nEquipID);
                                    else
                                        UI.OpenMessageBox(10000, 20035, true);
                                }
                                else if (info.GetData_Armor())
                                {
                                    if (info.GeData_UseHero(panel.GetHeroInfo().GetData_EnableArmor()))
                                        WebPacketManager.Instance.Send_Packet_Hero_SetEquip(nCode, num, info.m_nEquipID);
                                    else
                                        UI.OpenMessageBox(10000, 20035, true);
                                }
                                else
                                {
                                    // Items that are neither weapon nor armor go into slot 3 or
                                    // slot 4. For example, slot 3 filled and slot 4 empty sends to
                                    // 4. Both empty or both filled sends to 3, replacing what is
                                    // there.
                                    long itemEquipCode1 = panel.GetHeroInfo().GetItemEquipCode(3);
                                    long itemEquipCode2 = panel.GetHeroInfo().GetItemEquipCode(4);
                                    if (!itemEquipCode1.Equals(0L) && itemEquipCode2.Equals(0L))
                                        WebPacketManager.Instance.Send_Packet_Hero_SetEquip(nCode, 4, info.m_nEquipID);
                                    else
                                        WebPacketManager.Instance.Send_Packet_Hero_SetEquip(nCode, 3, info.m_nEquipID);
                                }
                            }
                        });
                }
            }
        }
        // Also runs for drops that matched no panel, so the base drag-drop cleanup still happens.
        base.OnDragDropRelease(surface);
    }

    public override void StartDragging()
    {
        // While another drag is under way, a new drag does not start.
        if (UIListItem_Equip_Drag.isScroll)
            return;
        if (this.m_uiReuseDragScrollView != null)
            this.m_uiReuseDragScrollView.ScrollStop = true;
        base.StartDragging();
    }

    protected override void OnDragStart()
    {
        base.OnDragStart();
        UIListItem_Equip_Drag.isScroll = true;
    }

    /// <summary>
    /// Lets the list scroll again and clears the shared flag so the next drag can start.
    /// </summary>
    public void OnRelease()
    {
        if (this.m_uiReuseDragScrollView != null)
            this.m_uiReuseDragScrollView.ScrollStop = false;
        UIListItem_Equip_Drag.isScroll = false;
    }
}
