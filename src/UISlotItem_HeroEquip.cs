/*
 * Shows one equipment item with its level, grade background, frame and icon. It also serves as the
 * selection slot where one main item and several material items are picked. SetData picks its path
 * from the held state and the id passed. With nothing held it loads the main item; once an item is
 * held, the id chooses a redraw, a material clear (-1), a full clear (0) or a new material.
 * Materials pile up in m_Material_Equip and are read back through GetMaterialEquipID and
 * GetSelectItemCount.
 */
using System.Collections.Generic;
using UnityEngine;

//==================================================================================
// @ 장비 슬롯 
//==================================================================================

public class UISlotItem_HeroEquip : MonoBehaviour
{
    public UISprite                         m_Sprite_Item;
    public UISprite                         m_Sprite_ItemBG;
    public UISprite                         m_Sprite_Frame;
    public UILabel                          m_Label_Level;
    public GameObject                       m_Object_Max;

    public UISprite                         m_Sprite_Use;

    /// <summary>
    /// Item currently drawn. After a material is selected it holds that material, not the first
    /// main item.
    /// </summary>
    public RecvEquipInfo                    m_ItemInfo;
    /// <summary>
    /// Id of the item in m_ItemInfo. SetData compares it with the incoming id to tell a redraw of
    /// the shown item from a new selection.
    /// </summary>
    public long                             m_nEquipID;
    public int                              m_nEquipSlot;

    //ANIMATION
    public TweenScale                       m_Tween_Scale;
    public TweenAlpha                       m_Tween_Alpha_Item;

    /// <summary>
    /// Materials picked so far, in selection order. The -1 and 0 cases of SetData empty it.
    /// </summary>
    public List<RecvEquipInfo>              m_Material_Equip = new List<RecvEquipInfo>();

    private static bool                     isScroll = false;

    /// <summary>
    /// Returns true only from the full clear case, which is equipID 0 while an item is held. Every
    /// other path returns false, including equipID 0 with nothing held, which just hides the slot.
    /// The animation restarts before any branch runs, even if the slot then ends up hidden.
    /// </summary>
    public			bool	                SetData( int itemSlot, long equipID, bool animation = false )
    {
        bool leftItem                       = false;

        if (animation)
        {
            SetAnimation();
        }

        // With nothing held, every id other than 0 is looked up as the main item. Only 0 hides the
        // slot and leaves m_ItemInfo null.
        if (m_ItemInfo == null)             // MAIN ITEM not SELECT
        {
            m_nEquipSlot                    = itemSlot;
            m_nEquipID                      = equipID;

            if (equipID.Equals(0L))
            {
                m_ItemInfo                  = null;
                gameObject.SetActive(false);
                leftItem                    = false;
            }
            else
            {
                m_ItemInfo                  = DataManager.Instance.m_RecvEquipData.GetRecvEquipInfo_EquipID( itemSlot, equipID );

                if (m_ItemInfo == null)
                {
                    gameObject.SetActive(false);
                }
                else
                {
                    // A nonzero bind value picks "Hero_Use" and zero picks "Hero_Use_E". The
                    // marker itself is hidden while the level-up panel is visible.
                    if (m_ItemInfo.GetData_BindPickUP() != 0L)
                    {
                        m_Sprite_Use.spriteName     = "Hero_Use";
                    }
                    else
                    {
                        m_Sprite_Use.spriteName     = "Hero_Use_E";
                    }

                    if (UI.IsVisiblePanel<UIPanel_HeroEquipLevelUP>())
                    {
                        m_Sprite_Use.gameObject.SetActive(false);
                    }
                    else
                    {
                        m_Sprite_Use.gameObject.SetActive(true);
                    }
                    

                    gameObject.SetActive(true);

                    // The max marker shows only when the level equals m_Max_Level exactly.
                    // Example: level 7 and grade 3 give "+7", "Item_Bg_3" and "Weapone_Frame_3".
                    if (m_ItemInfo.m_nLevel == m_ItemInfo.m_Max_Level)
                    {
                        m_Object_Max.SetActive(true);
                    }
                    else
                    {
                        m_Object_Max.SetActive(false);
                    }

                    m_Label_Level.text          = string.Format("+{0}", m_ItemInfo.m_nLevel);
                    m_Sprite_ItemBG.spriteName  = string.Format("Item_Bg_{0}", m_ItemInfo.GetData_Grade());
                    m_Sprite_Frame.spriteName   = string.Format("Weapone_Frame_{0}", m_ItemInfo.GetData_Grade());
                    m_Sprite_Item.spriteName    = m_ItemInfo.GetData_Icon();
                }

                leftItem                    = false;
            }
        }
        else if (m_nEquipID.Equals(equipID))    // CLEAR MAIN SELECTED ITEM
        {
            // Reached when the id equals the one already shown. The held RecvEquipInfo is drawn
            // again without a new lookup.
            if (m_ItemInfo.GetData_BindPickUP() != 0L)
            {
                m_Sprite_Use.spriteName     = "Hero_Use";
            }
            else
            {
                m_Sprite_Use.spriteName     = "Hero_Use_E";
            }

            if (UI.IsVisiblePanel<UIPanel_HeroEquipLevelUP>())
            {
                m_Sprite_Use.gameObject.SetActive(false);
            }
            else
            {
                m_Sprite_Use.gameObject.SetActive(true);
            }

            if (m_ItemInfo.m_nLevel == m_ItemInfo.m_Max_Level)
            {
                m_Object_Max.SetActive(true);
            }
            else
            {
                m_Object_Max.SetActive(false);
            }

            m_Label_Level.text              = string.Format("+{0}", m_ItemInfo.m_nLevel);
            m_Sprite_ItemBG.spriteName      = string.Format("Item_Bg_{0}", m_ItemInfo.GetData_Grade());
            m_Sprite_Frame.spriteName       = string.Format("Weapone_Frame_{0}", m_ItemInfo.GetData_Grade());
            m_Sprite_Item.spriteName        = m_ItemInfo.GetData_Icon();

            leftItem                        = false;
        }
        else if (equipID.Equals(-1L))           // CLEAR MATERIAL ITEMS
        {
            // -1 empties only the material list; the shown item, its id and its slot stay as they
            // are.
            m_Material_Equip.Clear();
            leftItem                        = false;
        }        
        else if (equipID.Equals(0L))            // CLEAR ALL
        {
            // Resets slot, id, item and materials and hides the slot, so the next call starts
            // again from the first branch.
            m_nEquipSlot                    = 0;
            m_nEquipID                      = 0;
            m_ItemInfo                      = null;
            m_Material_Equip.Clear();
            gameObject.SetActive(false);
            leftItem                        = true;
        }
        else                                    // SELECT MATERIAL ITEM
        {
            // Because m_nEquipID takes this id, a second call with the same id reaches the redraw
            // branch and does not add the material twice.
            m_nEquipSlot                    = itemSlot;
            m_nEquipID                      = equipID;
            // The looked-up entry is added to the list only when it is found. GetMaterialEquipID
            // reads m_nEquipID from every entry.
            m_ItemInfo                      = DataManager.Instance.m_RecvEquipData.GetRecvEquipInfo_EquipID( itemSlot, equipID );
            if (m_ItemInfo != null) m_Material_Equip.Add(m_ItemInfo);

            // On a failed lookup the slot is hidden, but m_nEquipID already holds the new id.
            if (m_ItemInfo == null)
            {
                gameObject.SetActive(false);
            }
            else
            {
                if (m_ItemInfo.GetData_BindPickUP() != 0L)
                {
                    m_Sprite_Use.spriteName     = "Hero_Use";
                }
                else
                {
                    m_Sprite_Use.spriteName     = "Hero_Use_E";
                }

                if (UI.IsVisiblePanel<UIPanel_HeroEquipLevelUP>())
                {
                    m_Sprite_Use.gameObject.SetActive(false);
                }
                else
                {
                    m_Sprite_Use.gameObject.SetActive(true);
                }

                gameObject.SetActive(true);

                if (m_ItemInfo.m_nLevel == m_ItemInfo.m_Max_Level)
                {
                    m_Object_Max.SetActive(true);
                }
                else
                {
                    m_Object_Max.SetActive(false);
                }

                m_Label_Level.text              = string.Format("+{0}", m_ItemInfo.m_nLevel);
                m_Sprite_ItemBG.spriteName      = string.Format("Item_Bg_{0}", m_ItemInfo.GetData_Grade());
                m_Sprite_Frame.spriteName       = string.Format("Weapone_Frame_{0}", m_ItemInfo.GetData_Grade());
                m_Sprite_Item.spriteName        = m_ItemInfo.GetData_Icon();
            }

            leftItem                            = false;
        }

        return leftItem;
    }

    /// <summary>
    /// Replays a scale-up from 0.8 to 1 over 0.5 s and an item fade-in from 0 to 1 over 1 s.
    /// ResetToBeginning comes after setting from, to and duration, so every call starts from the
    /// beginning.
    /// </summary>
    private void SetAnimation()
    {
        m_Tween_Scale.from                      = new Vector3(0.8f,0.8f,0.8f);
        m_Tween_Scale.to                        = new Vector3(1f,1f,1f);
        m_Tween_Scale.duration                  = 0.5f;
        m_Tween_Scale.enabled                   = true;
        m_Tween_Scale.ResetToBeginning();

        m_Tween_Alpha_Item.from                 = 0f;
        m_Tween_Alpha_Item.to                   = 1f;
        m_Tween_Alpha_Item.duration             = 1f;
        m_Tween_Alpha_Item.enabled              = true;
        m_Tween_Alpha_Item.ResetToBeginning();
    }

    /// <summary>
    /// Empty string when no item is held.
    /// </summary>
    public			string	                GetItemName()
    {
        string returnName                       = string.Empty;

        if (m_ItemInfo != null)
        {
            returnName                          = m_ItemInfo.GetData_Name();
        }

        return returnName;
    }

    public			long                    GetItemEquipID()
    {

        return m_nEquipID;
    }

    /// <summary>
    /// Builds a new list on each call, so changing it does not affect m_Material_Equip.
    /// </summary>
    public List<long>						GetMaterialEquipID()
    {
        List<long> material_equip_id            = new List<long>();

        for (int i = 0; i < m_Material_Equip.Count; i++)
        {
            material_equip_id.Add(m_Material_Equip[i].m_nEquipID);
        }

        return material_equip_id;
    }

    public			RecvEquipInfo           GetItemInfo()
    {
        return m_ItemInfo;
    }

    public			int		                GetSelectItemCount()
    {
        return m_Material_Equip.Count;
    }

    public			void 	                OnButton_Click()
    {
        SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch);

        if ( UI.IsVisiblePanel<UIPanel_HeroManage>() )
        {
            // The tooltip gets m_ItemInfo as it stands, so after a material selection it shows
            // that material.
            if ( UI.IsVisiblePanel<UIPanel_HeroEquipEnchant>() == false && 
                UI.IsVisiblePanel<UIPanel_HeroEquipDivision>() == false && 
                UI.IsVisiblePanel<UIPanel_HeroEquipLevelUP>() == false )
            {
                UI.SetVisiblePanel<UIPanel_Tooltip_Item>(true, delegate( UIPanel_Tooltip_Item uiPanel ) 
                {
			        if ( uiPanel != null ) uiPanel.SetData( m_ItemInfo, false, true, true );
                } );
            }
        }
    }
}
