/*
 * Shows one reward in a reusable scroll list: a hero, a hero summon ticket, an equipment piece, or
 * a general item that may itself appear as a hero token or a unit. One SetData overload fills the
 * labels and sprites, chooses which sub-group is visible and clears the other info references,
 * while the content group stays hidden. ViewItem, for a single reward, or SetGacha_Ten, for a
 * ten-pull, then shows an effect group picked by m_EffectResultType. A coroutine then reveals the
 * content with scale and alpha tweens and may play a sound. Holding the cell past
 * CommonDefine.UI.Button_Press_Time opens the tooltip for whichever info is set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIListItem_Item : UIReuseScrollViewCell
{
    /// <summary>
    /// Content group. SetView and every SetData overload leave it hidden, and only WatingItem shows
    /// it, after its delay.
    /// </summary>
    public GameObject m_Group;
    public GameObject m_Group_Hero;
    public GameObject m_Group_Unit;
    public GameObject m_Group_Equip;
    public GameObject m_Group_Item;
    public GameObject m_Object_IsNew;
    public UILabel m_Label_ItemName;
    public UILabel m_Label_ItemCount;

    public UISprite m_Sprite_HeroIcon;
    public UISprite m_Sprite_HeroBG;
    public UISprite m_Sprite_HeroFrame;
    public UISprite m_Sprite_Unit;
    public UISprite m_Sprite_UnitType;
    public UILabel m_Label_Cost;

    /// <summary>
    /// After any SetData call at most one of the four info references is non-null, because each
    /// overload clears the other three. OnButton_Info and the sound choice in WatingItem test these
    /// references in a fixed order.
    /// </summary>
    private RecvHeroInfo m_HeroInfo = null;
    private RecvUnitInfo m_UnitInfo = null;
    private RecvItemInfo m_ItemInfo = null;
    public UISprite m_Sprite_ItemIcon;

    public UISprite m_Sprite_EquipIcon;
    public UISprite m_Sprite_EquipBG;
    public UISprite m_Sprite_EquipFrame;


    public GameObject m_Group_Item_Get_Effect;
    public GameObject m_Group_Gacha_Ten_Effect;
    public GameObject m_Group_Effect_Result_Normal;
    public GameObject m_Group_Effect_Result_Rare;
    public GameObject m_Group_Effect_Result_Super;
    /// <summary>
    /// Effect tier: 0 shows the normal group, 1 shows the rare group and any other value shows the
    /// super group. Only the ItemInfo overload sets 0 to 2 from the count. The other overloads
    /// leave -1, which GetItemEffect and SetGacha_Ten treat as super.
    /// </summary>
    private int m_EffectResultType = -1;

    private RecvEquipInfo m_EquipInfo = null;
    public TweenScale m_Tween_Scale;
    public TweenAlpha m_Tween_Alpha_Item;
    public TweenAlpha m_Tween_Alpha_BG;
    /// <summary>
    /// Count shown as xN and returned by GetItemCount; the hero, summon and equipment overloads
    /// always set it to 1.
    /// </summary>
    private int m_ItemCount = 0;
    /// <summary>
    /// Long-press state: OnButton_Press sets it, and it is cleared on release or when Update fires
    /// the info tooltip.
    /// </summary>
    private bool isPressed = false;
    private float timer = 0.0f; // 눌려있는 시간

    public override void UpdateData(IReuseCellData CellData)
    {
        // Cell data of another type leaves the cell as it is; otherwise every group and effect is
        // hidden until a SetData overload and a reveal call run.
        var recvData = CellData as UIListItem_ItemCellData;
        if (recvData == null)
            return;

        SetView();
    }
    /// <summary>
    /// The non-gacha path shows the get effect at once and the content after 0.5 s. The gacha path
    /// skips the get effect because SetGacha_Ten has already shown its own effect and waited 1 s,
    /// so the content appears about 1.1 s after SetGacha_Ten.
    /// </summary>
    public void ViewItem(bool effectSound, bool viewName, bool gacha)
    {
        if (gacha)
            StartCoroutine(WatingItem(effectSound, viewName, 0.1f));
        else
        {
            GetItemEffect();
            StartCoroutine(WatingItem(effectSound, viewName, 0.5f));
        }
    }

    public int GetItemCount()
    {
        return m_ItemCount;
    }

    /// <summary>
    /// Setting from, to and duration and then calling ResetToBeginning replays each tween from its
    /// start. A reused cell therefore scales from 0.8 to 1 over 0.5 s and fades in over 1 s on
    /// every reveal.
    /// </summary>
    private IEnumerator WatingItem(bool effectSound, bool viewName, float delayTime)
    {
        yield return new WaitForSeconds(delayTime);

        m_Group.SetActive(true);
        m_Label_ItemName.gameObject.SetActive(viewName);

        m_Tween_Scale.from = new Vector3(0.8f, 0.8f, 0.8f);
        m_Tween_Scale.to = new Vector3(1f, 1f, 1f);
        m_Tween_Scale.duration = 0.5f;
        m_Tween_Scale.enabled = true;
        m_Tween_Scale.ResetToBeginning();

        m_Tween_Alpha_Item.from = 0f;
        m_Tween_Alpha_Item.to = 1f;
        m_Tween_Alpha_Item.duration = 1f;
        m_Tween_Alpha_Item.enabled = true;
        m_Tween_Alpha_Item.ResetToBeginning();

        // Hero and summon rewards end the coroutine with no sound. Equipment of grade 4 plays the
        // legend sound, and any other item, equipment or an empty cell plays the normal sound.
        if (effectSound)
        {
            if (m_HeroInfo != null)
                yield break;
            else if (m_UnitInfo != null)
                yield break;
            else if (m_ItemInfo != null)
                SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_GetItem_Normal, false);
            else if (m_EquipInfo != null)
            {
                if (m_EquipInfo.GetData_Grade().Equals(4))
                    SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_GetItem_Legend, false);
                else
                    SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_GetItem_Normal, false);
            }
            else
                SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_GetItem_Normal, false);
        }
    }

    /// <summary>
    /// Hides the content group and all five effect groups, so a reused cell starts with nothing
    /// visible.
    /// </summary>
    public void SetView()
    {
        m_Group.SetActive(false);
        m_Group_Item_Get_Effect.SetActive(false);
        m_Group_Gacha_Ten_Effect.SetActive(false);
        m_Group_Effect_Result_Normal.SetActive(false);
        m_Group_Effect_Result_Rare.SetActive(false);
        m_Group_Effect_Result_Super.SetActive(false);
    }

    /// <summary>
    /// Turns on the ten-pull effect with one tier group, chosen by the same rule as GetItemEffect,
    /// and reveals the content one second later through WaitingGacha_Ten.
    /// </summary>
    public void SetGacha_Ten(bool effectSound, bool viewName)
    {
        // 10회 뽑기

        if (m_EffectResultType.Equals(0))
        {
            m_Group_Gacha_Ten_Effect.SetActive(true);
            m_Group_Effect_Result_Normal.SetActive(true);
            m_Group_Effect_Result_Rare.SetActive(false);
            m_Group_Effect_Result_Super.SetActive(false);
        }
        else if (m_EffectResultType.Equals(1))
        {
            m_Group_Gacha_Ten_Effect.SetActive(true);
            m_Group_Effect_Result_Normal.SetActive(false);
            m_Group_Effect_Result_Rare.SetActive(true);
            m_Group_Effect_Result_Super.SetActive(false);
        }
        else
        {
            m_Group_Gacha_Ten_Effect.SetActive(true);
            m_Group_Effect_Result_Normal.SetActive(false);
            m_Group_Effect_Result_Rare.SetActive(false);
            m_Group_Effect_Result_Super.SetActive(true);
        }

        StartCoroutine(WaitingGacha_Ten(effectSound, viewName));
    }

    /// <summary>
    /// Unlike SetGacha_Ten, this shows the single-get effect group and leaves the ten-pull group as
    /// it was.
    /// </summary>
    public void GetItemEffect()
    {
        // 아이템 획득
        m_Group_Item_Get_Effect.SetActive(true);

        if (m_EffectResultType.Equals(0))
        {
            m_Group_Effect_Result_Normal.SetActive(true);
            m_Group_Effect_Result_Rare.SetActive(false);
            m_Group_Effect_Result_Super.SetActive(false);
        }
        else if (m_EffectResultType.Equals(1))
        {
            m_Group_Effect_Result_Normal.SetActive(false);
            m_Group_Effect_Result_Rare.SetActive(true);
            m_Group_Effect_Result_Super.SetActive(false);
        }
        else
        {
            m_Group_Effect_Result_Normal.SetActive(false);
            m_Group_Effect_Result_Rare.SetActive(false);
            m_Group_Effect_Result_Super.SetActive(true);
        }
    }

    private IEnumerator WaitingGacha_Ten(bool effectSound, bool viewName)
    {
        yield return new WaitForSeconds(1f);

        ViewItem(effectSound, viewName, true);
    }

    // 일반 아이템
    public void SetData(ItemInfo info)
    {
        // The new marker and the other three info references are cleared first, so a reused cell
        // keeps nothing from its previous reward.
        m_Object_IsNew.SetActive(false);
        m_HeroInfo = null;
        m_UnitInfo = null;
        m_EquipInfo = null;

        m_ItemInfo = new RecvItemInfo(info);

        if (m_ItemInfo != null)
        {
            m_Object_IsNew.SetActive(m_ItemInfo.m_IsNew);

            // Branch order matters: a hero token uses the hero group even if it also has a unit
            // icon. Only after that does a non-empty unit icon select the unit group, and
            // everything else falls to the generic item group.
            if (m_ItemInfo.GetItemType_HeroToken())
            {
                m_Group_Hero.SetActive(true);
                m_Group_Unit.SetActive(false);
                m_Group_Equip.SetActive(false);
                m_Group_Item.SetActive(false);

                m_Sprite_HeroIcon.spriteName = m_ItemInfo.GetHeroToken_HeroIcon();
                m_Label_ItemName.text = m_ItemInfo.GetData_Name();
                m_Label_ItemCount.text = string.Format("x{0}", m_ItemInfo.m_nCount);
                m_ItemCount = m_ItemInfo.m_nCount;
            }
            else if (m_ItemInfo.GetUnit_Icon() != string.Empty)
            {
                m_Group_Hero.SetActive(false);
                m_Group_Unit.SetActive(true);
                m_Group_Equip.SetActive(false);
                m_Group_Item.SetActive(false);

                m_Sprite_Unit.spriteName = m_ItemInfo.GetUnit_Icon();
                // The class badge sprite is looked up from the unit type, and the cost label shows
                // the unit cost as a plain number.
                m_Sprite_UnitType.spriteName = CommonDefine.UI.Hero.GetJobClass_SpriteName(m_ItemInfo.GetUnit_Type());
                m_Label_Cost.text = m_ItemInfo.GetUnit_Cost().ToString();
                m_Label_ItemName.text = m_ItemInfo.GetData_UnitName();
                m_Label_ItemCount.text = string.Format("x{0}", m_ItemInfo.m_nCount);
                m_ItemCount = m_ItemInfo.m_nCount;
            }
            else
            {
                m_Group_Hero.SetActive(false);
                m_Group_Unit.SetActive(false);
                m_Group_Equip.SetActive(false);
                m_Group_Item.SetActive(true);

                // 보상 아이콘  

                string iconName = CommonDefine.UI.GetMailItemIconName(info.c);
                m_Sprite_ItemIcon.spriteName = iconName;

                // 보상 이름  
                m_Label_ItemName.text = string.Format(LocalizationManager.Instance.GetTextValue(739, LanguageDefine.Type.Common, LanguageDefine.StringType.name)
                    , LocalizationManager.Instance.GetTextValue(info.c, LanguageDefine.Type.Item, LanguageDefine.StringType.name), info.t);
                // The name set just above uses common text 739 as a format string, filled with the
                // localized item name for info.c and then info.t.
                m_Label_ItemCount.text = string.Format("x{0}", m_ItemInfo.m_nCount);
                m_ItemCount = m_ItemInfo.m_nCount;
            }

            // 연출
            m_EffectResultType = -1;

            // Tier from count: 2 or less gives 0, 3 or 4 gives 1, and 5 or more gives 2. For
            // example, x3 shows the rare effect and x7 the super effect.
            if (m_ItemInfo.m_nCount <= 2)
                m_EffectResultType = 0;
            else if (m_ItemInfo.m_nCount <= 4)
                m_EffectResultType = 1;
            else m_EffectResultType = 2;

            m_Group.SetActive(false);
        }
        
    }

    // 영웅 확률형
    public void SetData(HeroInfo info)
    {
        m_UnitInfo = null;
        m_ItemInfo = null;
        m_EquipInfo = null;

        m_HeroInfo = new RecvHeroInfo(info);
        m_EffectResultType = -1;

        // The icon name is built from the model code name; for example, a model code name M gives
        // Square_M.
        m_Sprite_HeroIcon.spriteName = string.Format("Square_{0}", m_HeroInfo.GetData_ModelCodeName());
        m_Label_ItemName.text = m_HeroInfo.GetData_FullName();
        m_Label_ItemCount.text = "x1";
        m_ItemCount = 1;

        m_Group_Hero.SetActive(true);
        m_Group_Unit.SetActive(false);
        m_Group_Equip.SetActive(false);
        m_Group_Item.SetActive(false);
        m_Group.SetActive(false);
    }

    // 영웅 소환권
    public void SetData(int code)
    {
        m_HeroInfo = null;
        m_ItemInfo = null;
        m_EquipInfo = null;

        // Summon ticket data is shown in the hero group, with its icon name built the same way as
        // in the hero overload.
        m_UnitInfo = new RecvUnitInfo(code, 5);
        m_EffectResultType = -1;

        m_Sprite_HeroIcon.spriteName = string.Format("Square_{0}", m_UnitInfo.GetData_ModelCodeName());
        m_Label_ItemName.text = m_UnitInfo.GetData_Name();
        m_Label_ItemCount.text = "x1";
        m_ItemCount = 1;

        m_Group_Hero.SetActive(true);
        m_Group_Unit.SetActive(false);
        m_Group_Equip.SetActive(false);
        m_Group_Item.SetActive(false);
        m_Group.SetActive(false);
    }

    // 장비
    public void SetData(EquipInfo info)
    {
        m_HeroInfo = null;
        m_UnitInfo = null;
        m_ItemInfo = null;

        m_EquipInfo = new RecvEquipInfo(info);
        m_EffectResultType = -1;

        // Frame and background names come from the grade; for example, grade 4 gives
        // Weapone_Frame_4 and Item_Bg_4. Grade 4 is also the grade that gets the legend sound in
        // WatingItem.
        m_Sprite_EquipFrame.spriteName = string.Format("Weapone_Frame_{0}", m_EquipInfo.GetData_Grade());
        m_Sprite_EquipBG.spriteName = string.Format("Item_Bg_{0}", m_EquipInfo.GetData_Grade());
        m_Sprite_EquipIcon.spriteName = m_EquipInfo.GetData_Icon();
        m_Label_ItemName.text = m_EquipInfo.GetData_Name();
        m_Label_ItemCount.text = "x1";
        m_ItemCount = 1;

        m_Group_Hero.SetActive(false);
        m_Group_Unit.SetActive(false);
        m_Group_Equip.SetActive(true);
        m_Group_Item.SetActive(false);
        m_Group.SetActive(false);
    }

    public void OnButton_Info()
    {
        // Checks hero, unit, equipment and item in that order. Each SetData clears the others, so
        // at most one branch matches, and a cell with no data does nothing.
        if (m_HeroInfo != null)
        {
            OnHeroInfo();
        }
        else if (m_UnitInfo != null)
        {
            OnUnitInfo();
        }
        else if (m_EquipInfo != null)
        {
            OnEquipInfo();
        }
        else if (m_ItemInfo != null)
        {
            OnItemInfo();
        }

    }

    private void OnHeroInfo()
    {
        // The touch sound plays before the null check. The lambda reads m_HeroInfo when the panel
        // callback runs, so the tooltip shows whatever the cell holds at that moment.
        SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch, false);
        if (m_HeroInfo != null)
        {
            UI.SetVisiblePanel<UIPanel_Tooltip>(true, (UIPanel_Tooltip uiPanel) =>
            {
                if (uiPanel != null)
                {
                    uiPanel.SetHeroInfo(m_HeroInfo, false, false);
                }
            });
        }
    }

    private void OnUnitInfo()
    {
        SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch, false);
        if (m_UnitInfo != null)
        {
            UI.SetVisiblePanel<UIPanel_Tooltip>(true, (UIPanel_Tooltip uiPanel) =>
            {
                if (uiPanel != null)
                {
                    uiPanel.SetUnitInfo(m_UnitInfo, false, true);
                }
            });
        }
    }

    private void OnEquipInfo()
    {
        SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch, false);
        if (m_EquipInfo != null)
        {
            // Equipment and general items share the item tooltip panel but use different SetData
            // overloads of it.
            UI.SetVisiblePanel<UIPanel_Tooltip_Item>(true, (UIPanel_Tooltip_Item uiPanel) =>
            {
                if (uiPanel != null)
                {
                    uiPanel.SetData(m_EquipInfo, true, false, false);
                }
            });
        }
    }

    private void OnItemInfo()
    {
        SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch, false);
        if (m_ItemInfo != null)
        {
            UI.SetVisiblePanel<UIPanel_Tooltip_Item>(true, (UIPanel_Tooltip_Item uiPanel) =>
            {
                if (uiPanel != null)
                {
                    uiPanel.SetData(m_ItemInfo);
                }
            });
        }
    }

    public void OnButton_Press()
    {
        // The hold timer restarts at zero so each press is timed on its own.
        isPressed = true;
        timer = 0;
    }

    public void OnButton_Release()
    {
        isPressed = false;
    }

    private void Update()
    {
        // 버튼이 눌려있을때 
        if (isPressed)
        {
            // Time only builds up while the button is held. Releasing before the threshold clears
            // isPressed, and then no tooltip opens.
            timer += Time.deltaTime;
            // 누른시간이 일정시간 이상일 경우
            if (timer > CommonDefine.UI.Button_Press_Time)
            {
                isPressed = false;   // 버튼에서 손을 뗀 것으로 간주(버튼 클릭막기)
                OnButton_Info();     // 메뉴 활성화 ~~ 
            }
        }
    }
}

/// <summary>
/// Cell data for the reusable list: Index exposes the cell position, and the item info travels with
/// it.
/// </summary>
public class UIListItem_ItemCellData : IReuseCellData
{
    public int m_Index;
    public RecvItemInfo m_ItemInfo;

    public UIListItem_ItemCellData(int index, RecvItemInfo data)
    {
        m_Index = index;
        m_ItemInfo = data;
    }

    public int Index
    {
        get
        {
            return m_Index;
        }
        set
        {
            m_Index = value;
        }
    }
}
