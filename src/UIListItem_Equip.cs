/*
 * Draws one equipment entry in a reusable scroll list and sends taps on it to whichever equipment
 * panel is open. UpdateData takes the cell's data record and calls SetItemInfo. SetItemInfo sets
 * the level, grade sprites and badges, then asks the hero-manage panel whether the selected hero
 * can use the item, and dims the cell if not. Last, it lets the open level-up, division or enchant
 * panel decide whether the item is marked as a material. The click and delete handlers look for
 * those same panels in the same order. The drag helper reads the equip ID and slot that this class
 * keeps.
 */
using UnityEngine;
using UnityEngine.Events;
#nullable disable
public class UIListItem_Equip : UIReuseScrollViewCell
{
    public GameObject m_Group_Empty;
    public GameObject m_Group_Info;
    public UILabel m_Label_Level;
    public UISprite m_Sprite_Item;
    public UISprite m_Sprite_ItemBG;
    public UISprite m_Sprite_Frame;
    public GameObject m_Object_New;
    public GameObject m_Object_Material;
    public GameObject m_Object_Equip;
    public UISprite m_Group_Use_Other;
    public UISprite m_Sprite_Use;
    public GameObject m_Group_Black;
    public GameObject m_Group_Max;
    /// <summary>
    /// -1 is the value before any non-empty record arrives; the drag helper reads this through
    /// GetEquipID and treats a negative value as nothing to drop.
    /// </summary>
    public long m_ItemEquipID = -1;
    /// <summary>
    /// Read by the drag helper through GetSlot and used with the equip ID to look the item up
    /// again.
    /// </summary>
    public int m_ItemSlot = -1;
    /// <summary>
    /// The record this cell shows; null means the cell shows its empty group.
    /// </summary>
    private RecvEquipInfo m_RecvEquipInfo;

    /// <summary>
    /// Cell data of any other type is ignored. A null record swaps to the empty group and skips
    /// SetItemInfo, so the info widgets keep whatever they showed before.
    /// </summary>
    public override void UpdateData(IReuseCellData CellData)
    {
        if (!(CellData is UIListItem_EquipCellData))
            return;
        UIListItem_EquipCellData itemEquipCellData = CellData as UIListItem_EquipCellData;
        this.m_RecvEquipInfo = itemEquipCellData.m_RecvEquipInfo;
        if (this.m_RecvEquipInfo == null)
        {
            this.m_Group_Empty.SetActive(true);
            this.m_Group_Info.SetActive(false);
        }
        else
        {
            this.m_Group_Empty.SetActive(false);
            this.m_Group_Info.SetActive(true);
            this.m_ItemSlot = this.m_RecvEquipInfo.GetData_Slot();
            this.m_ItemEquipID = this.m_RecvEquipInfo.m_nEquipID;
            this.SetItemInfo();
        }
    }

    /// <summary>
    /// Several steps below write m_Group_Black (the dimmed overlay) in turn, so the hero and panel
    /// checks further down can undo a dim or undim set earlier.
    /// </summary>
    public void SetItemInfo()
    {
        // Hidden first so that only the branches below that pick a badge make it visible again.
        this.m_Group_Use_Other.gameObject.SetActive(false);
        if (this.m_RecvEquipInfo != null)
        {
            // For example, level 10 with a max level of 10 shows the max group; level 9 hides it.
            if ((int)this.m_RecvEquipInfo.m_nLevel >= this.m_RecvEquipInfo.m_Max_Level)
                this.m_Group_Max.SetActive(true);
            else
                this.m_Group_Max.SetActive(false);
            this.m_Object_New.SetActive(this.m_RecvEquipInfo.m_Is_New);
            // A level of 7 shows as "+7".
            this.m_Label_Level.text = string.Format("+{0}", (object)(int)this.m_RecvEquipInfo.m_nLevel);
            // Grade 3 gives "Item_Bg_3" here and "Weapone_Frame_3" on the next line, so the sprite
            // atlas needs one entry per grade.
            this.m_Sprite_ItemBG.spriteName = string.Format("Item_Bg_{0}", (object)this.m_RecvEquipInfo.GetData_Grade());
            this.m_Sprite_Frame.spriteName = string.Format("Weapone_Frame_{0}", (object)this.m_RecvEquipInfo.GetData_Grade());
            this.m_Sprite_Item.spriteName = this.m_RecvEquipInfo.GetData_Icon();
            this.m_Object_Equip.SetActive(false);
            // An equip hero code of 0 is treated as not equipped by any hero.
            if (this.m_RecvEquipInfo.m_nEquipHeroCode.Equals(0L))
            {
                // Slots above 2 are never dimmed in this branch. Lower slots are dimmed unless the
                // selected hero passes the usability check.
                if (this.m_RecvEquipInfo.GetData_Slot() > 2)
                    this.m_Group_Black.SetActive(false);
                else
                    UI.GetPanel<UIPanel_HeroManage>(manager =>
                    {
                        if (manager == null)
                            return;
                        // Stays false when the hero-manage panel has no selected hero, which
                        // leaves the cell dimmed.
                        bool flag = false;
                        RecvHeroInfo heroInfo = manager.GetHeroInfo();
                        if (heroInfo != null)
                        {
                            // Weapons are checked against the hero's enabled weapon value and
                            // armor against the enabled armor value. Any other item counts as
                            // usable.
                            if (this.m_RecvEquipInfo.GetData_Weapon())
                            {
                                if (this.m_RecvEquipInfo.GeData_UseHero(heroInfo.GetData_EnableWeapon()))
                                    flag = true;
                            }
                            else if (this.m_RecvEquipInfo.GetData_Armor())
                            {
                                if (this.m_RecvEquipInfo.GeData_UseHero(heroInfo.GetData_EnableArmor()))
                                    flag = true;
                            }
                            else
                                flag = true;
                        }
                        if (flag)
                        {
                            this.m_Group_Black.SetActive(false);
                        }
                        else
                        {
                            this.m_Group_Black.SetActive(true);
                        }
                    });
            }
            else
            {
                UI.GetPanel<UIPanel_HeroManage>(manager =>
                {
                    if (manager == null)
                        return;
                    RecvHeroInfo heroInfo = manager.GetHeroInfo();
                    if (heroInfo != null)
                    {
                        // The item is worn by the hero being viewed: it gets the "Hero_Use_E"
                        // badge and is never dimmed.
                        if (heroInfo.m_nCode.Equals(this.m_RecvEquipInfo.m_nEquipHeroCode))
                        {
                            this.m_Group_Use_Other.gameObject.SetActive(true);
                            this.m_Group_Use_Other.spriteName = "Hero_Use_E";
                            this.m_Group_Black.SetActive(false);
                        }
                        else
                        {
                            // Worn by a different hero: the dim state comes from the same
                            // usability check as an unequipped item.
                            bool flag = false;
                            if (heroInfo != null)
                            {
                                if (this.m_RecvEquipInfo.GetData_Weapon())
                                {
                                    if (this.m_RecvEquipInfo.GeData_UseHero(heroInfo.GetData_EnableWeapon()))
                                        flag = true;
                                }
                                else if (this.m_RecvEquipInfo.GetData_Armor())
                                {
                                    if (this.m_RecvEquipInfo.GeData_UseHero(heroInfo.GetData_EnableArmor()))
                                        flag = true;
                                }
                                else
                                    flag = true;
                            }
                            if (flag)
                            {
                                this.m_Group_Black.SetActive(false);
                            }
                            else
                            {
                                this.m_Group_Black.SetActive(true);
                            }
                            // Shows the wearer's portrait, built as "Square_" plus the wearer's
                            // model code name. If DataManager has no record for that hero code, a
                            // fixed sprite is used instead.
                            this.m_Object_Equip.SetActive(true);
                            RecvHeroInfo recvHeroInfo = DataManager.Instance.m_RecvHeroData.GetRecvHeroInfo(this.m_RecvEquipInfo.m_nEquipHeroCode);
                            if (recvHeroInfo != null)
                            {
                                this.m_Sprite_Use.spriteName = string.Format("Square_{0}", (object)recvHeroInfo.GetData_ModelCodeName());
                            }
                            else
                            {
                                this.m_Sprite_Use.spriteName = string.Format("Square_Hero_Patrol_00");
                            }
                        }
                    }
                });
            }
        }
        // A bound item starts dimmed. The callback undims it only when the viewed hero's PrtCode
        // equals the bind code.
        if (this.m_RecvEquipInfo.GetData_BindHero_Code() != 0L)
        {
            this.m_Group_Black.SetActive(true);
            UI.GetPanel<UIPanel_HeroManage>(manager =>
            {
                if (manager == null)
                    return;
                RecvHeroInfo heroInfo = manager.GetHeroInfo();
                if (heroInfo == null || !heroInfo.GetData_PrtCode().Equals(this.m_RecvEquipInfo.GetData_BindHero_Code()))
                    return;
                this.m_Group_Black.SetActive(false);
            });
            // An item equipped elsewhere keeps its hero portrait instead of the bind badge, and
            // still goes through the panel checks at the end of the method.
            if (!this.m_Object_Equip.activeSelf)
            {
                this.m_Group_Use_Other.gameObject.SetActive(true);
                this.m_Group_Use_Other.spriteName = "Hero_Use";
            }
        }
        else
        {
            // A pick-up bind value of 1 with a bind code set shows the bind badge and dims the
            // cell, unless the item is worn elsewhere. With no bind code it shows the
            // "Hero_Use_Possible" badge instead.
            if (this.m_RecvEquipInfo.GetData_BindPickUP() == 1L)
            {
                if (this.m_RecvEquipInfo.m_nBindHeroCode != 0)
                {
                    if (!this.m_Object_Equip.activeSelf)
                    {
                        this.m_Group_Use_Other.gameObject.SetActive(true);
                        this.m_Group_Use_Other.spriteName = "Hero_Use";
                        this.m_Group_Black.SetActive(true);
                    }
                }
                else
                {
                    this.m_Group_Use_Other.gameObject.SetActive(true);
                    this.m_Group_Use_Other.spriteName = "Hero_Use_Possible";
                }
            }
            // Checked in priority order. A bind code equal to the hero's PrtCode undims the cell.
            // A worn item is undimmed only for its own wearer. A pick-up bind is undimmed only
            // when its bind code equals the hero's m_nCode, and otherwise keeps the earlier state.
            // Everything else uses the weapon/armor usability check.
            UI.GetPanel<UIPanel_HeroManage>(manager =>
            {
                if (manager == null)
                    return;
                RecvHeroInfo heroInfo = manager.GetHeroInfo();
                if (heroInfo == null)
                    return;
                if (heroInfo.GetData_PrtCode().Equals(this.m_RecvEquipInfo.m_nBindHeroCode))
                    this.m_Group_Black.SetActive(false);
                else if (this.m_RecvEquipInfo.m_nEquipHeroCode != 0L)
                {
                    if (this.m_RecvEquipInfo.m_nEquipHeroCode.Equals(heroInfo.m_nCode))
                        this.m_Group_Black.SetActive(false);
                    else
                        this.m_Group_Black.SetActive(true);
                }
                else if (this.m_RecvEquipInfo.GetData_BindPickUP() == 1L)
                {
                    if (this.m_RecvEquipInfo.m_nBindHeroCode != heroInfo.m_nCode)
                        return;
                    this.m_Group_Black.SetActive(false);
                }
                else
                {
                    bool flag = false;
                    if (heroInfo != null)
                    {
                        if (this.m_RecvEquipInfo.GetData_Weapon())
                        {
                            if (this.m_RecvEquipInfo.GeData_UseHero(heroInfo.GetData_EnableWeapon()))
                                flag = true;
                        }
                        else if (this.m_RecvEquipInfo.GetData_Armor())
                        {
                            if (this.m_RecvEquipInfo.GeData_UseHero(heroInfo.GetData_EnableArmor()))
                                flag = true;
                        }
                        else
                            flag = true;
                    }
                    if (flag)
                    {
                        this.m_Group_Black.SetActive(false);
                    }
                    else
                    {
                        this.m_Group_Black.SetActive(true);
                    }
                }
            });
        }
        // The level-up and division panels clear dimming because any item can be picked there. The
        // enchant panel keeps the dim state from above.
        if (UI.IsVisiblePanel<UIPanel_HeroEquipLevelUP>())
            UI.GetPanel<UIPanel_HeroEquipLevelUP>(panel =>
            {
                if (panel == null)
                    return;
                this.m_Group_Black.SetActive(false);
                // The item picked as the upgrade target is never marked as a material, even if the
                // panel also lists it as one.
                if (panel.CheckSelectEquip(this.m_RecvEquipInfo))
                    this.m_Object_Material.SetActive(false);
                else if (panel.CheckMaterial(this.m_RecvEquipInfo))
                    this.m_Object_Material.SetActive(true);
                else
                    this.m_Object_Material.SetActive(false);
            });
        else if (UI.IsVisiblePanel<UIPanel_HeroEquipDivision>())
        {
            this.m_Group_Black.SetActive(false);
            UI.GetPanel<UIPanel_HeroEquipDivision>(panel =>
            {
                if (panel == null)
                    return;
                if (panel.CheckDivision(this.m_RecvEquipInfo))
                    this.m_Object_Material.SetActive(true);
                else
                    this.m_Object_Material.SetActive(false);
            });
        }
        else if (UI.IsVisiblePanel<UIPanel_HeroEquipEnchant>())
            UI.GetPanel<UIPanel_HeroEquipEnchant>(panel =>
            {
                if (panel == null)
                    return;
                if (panel.CheckSelectEquip(this.m_RecvEquipInfo))
                    this.m_Object_Material.SetActive(false);
                else if (panel.CheckMaterialEquip(this.m_RecvEquipInfo))
                    this.m_Object_Material.SetActive(true);
                else
                    this.m_Object_Material.SetActive(false);
            });
        else
            this.m_Object_Material.SetActive(false);
    }

    /// <summary>
    /// Read by the drag helper to find the dragged item again.
    /// </summary>
    public long GetEquipID() => this.m_ItemEquipID;

    public int GetSlot() => this.m_ItemSlot;

    /// <summary>
    /// What a tap does depends on which equipment panel is visible, checked in the same order as in
    /// SetItemInfo. With none open, the item tooltip opens.
    /// </summary>
    public void OnButton_Click()
    {
        SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch);
        if (this.m_RecvEquipInfo == null)
            return;
        if (UI.IsVisiblePanel<UIPanel_HeroEquipLevelUP>())
            UI.GetPanel<UIPanel_HeroEquipLevelUP>(panel =>
            {
                if (panel == null)
                    return;
                // With no target chosen yet, the tapped item becomes the target and the list is
                // redrawn. Once a target exists, further taps try to add the item as a material.
                if (panel.GetInsertItem() == null)
                {
                    if (panel.SetEquip(this.m_RecvEquipInfo))
                        this.m_Object_Material.SetActive(true);
                    UI.GetPanel<UIPanel_HeroEquipLevelUP>(levelPanel =>
                   {
                       if (levelPanel == null)
                           return;
                       levelPanel.SetData_List();
                   });
                }
                else
                {
                    if (!panel.SetitemMaterial(this.m_RecvEquipInfo))
                        return;
                    this.m_Object_Material.SetActive(true);
                }
            });
        else if (UI.IsVisiblePanel<UIPanel_HeroEquipDivision>())
        {
            UI.GetPanel<UIPanel_HeroEquipDivision>(panel =>
            {
                // The result of SetItemDevision is not used: this cell's material mark only
                // changes when SetItemInfo runs again.
                if (panel == null || !panel.SetItemDevision(this.m_RecvEquipInfo))
                    return;
            });
        }
        else if (UI.IsVisiblePanel<UIPanel_HeroEquipEnchant>())
        {
            UI.GetPanel<UIPanel_HeroEquipEnchant>(panel =>
            {
                if (panel == null)
                    return;
                // The result is 2, 1 or something else. 2 unmarks this cell. 1 opens a message
                // box. Any other value tries to add the item as an enchant material.
                int num = panel.SetEquip(this.m_RecvEquipInfo);
                if (num.Equals(2))
                    this.m_Object_Material.SetActive(false);
                else if (num.Equals(1))
                    UI.OpenMessageBox(10000, 20012, true);
                else if (panel.SetEquipMaterial(this.m_RecvEquipInfo))
                    this.m_Object_Material.SetActive(true);
            });
            // The list is redrawn after every tap while the enchant panel is open, whatever
            // SetEquip returned.
            UI.GetPanel<UIPanel_HeroEquipEnchant>(enchantPanel =>
           {
               if (enchantPanel == null)
                   return;
               enchantPanel.SetData_List();
           });
        }
        else if (this.m_RecvEquipInfo.m_nEquipHeroCode.Equals(0L))
            UI.SetVisiblePanel<UIPanel_Tooltip_Item>(true, uiPanel =>
            {
                if (uiPanel == null)
                    return;
                uiPanel.SetData(this.m_RecvEquipInfo);
            });
        else
            UI.SetVisiblePanel<UIPanel_Tooltip_Item>(true, uiPanel =>
            {
                if (uiPanel == null)
                    return;
                uiPanel.SetData(this.m_RecvEquipInfo, false, true);
            });
    }

    /// <summary>
    /// The equip button uses the same path as a plain tap.
    /// </summary>
    public void OnButton_Equip() => this.OnButton_Click();

    /// <summary>
    /// Removes the item from the open panel's material list. For level-up and division, the mark is
    /// cleared only when the panel reports that the removal worked.
    /// </summary>
    public void OnButton_DeleteMaterial()
    {
        SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch);
        if (this.m_RecvEquipInfo == null)
            return;
        if (UI.IsVisiblePanel<UIPanel_HeroEquipLevelUP>())
        {
            UI.GetPanel<UIPanel_HeroEquipLevelUP>(panel =>
            {
                if (panel == null || !panel.DeleteMaterial(this.m_RecvEquipInfo))
                    return;
                this.m_Object_Material.SetActive(false);
            });
        }
        else
        {
            if (UI.IsVisiblePanel<UIPanel_HeroEquipDivision>())
            {
                UI.GetPanel<UIPanel_HeroEquipDivision>(panel =>
                {
                    if (panel == null || !panel.DeleteDivision(this.m_RecvEquipInfo))
                        return;
                    this.m_Object_Material.SetActive(false);
                });
                return;
            }
            if (!UI.IsVisiblePanel<UIPanel_HeroEquipEnchant>())
                return;
            UI.GetPanel<UIPanel_HeroEquipEnchant>(panel =>
           {
               if (panel == null)
                   return;
               panel.OnButton_Delete_MaterialEquip();
           });
            // For enchant, the mark is cleared right after the panel's delete handler is asked,
            // without checking any result.
            this.m_Object_Material.SetActive(false);
        }
    }
}
