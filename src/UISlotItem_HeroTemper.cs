/*
 * Shows one talent slot of a hero: its icon, a "now/max" points label, a lock overlay and an
 * optional temper or skill tag. SetData reads the level and enchant from the HeroTemper panel's
 * target hero and caps the points at the talent depth. ResetData takes the points straight from
 * the caller. Both end in RefreshInfo, which redraws everything from the stored fields.
 */
using UnityEngine;

//==================================================================================
// @ 영웅 :: 특성 슬롯
//==================================================================================

public class UISlotItem_HeroTemper : MonoBehaviour
{
    public UISprite                         m_Sprite_Icon;
    public UISprite                         m_Sprite_Frame;
    public UILabel                          m_Label_Point;
    public GameObject                       m_Object_Lock;

    public UISprite                         m_Sprite_Skill_Tag;
    public UISprite                         m_Sprite_Temper_Tag;

        /// <summary>
        /// Points shown on the label and returned by GetTemperPoint. The default maximum of 2 is
        /// replaced by the talent depth in both SetData and ResetData.
        /// </summary>
        private int                         m_Now_Point                     = 0;
        private int                         m_Max_Point                     = 2;

        private talentInfo                  m_TalentInfo                    = null;
        private int                         m_TalentLevel                   = 0;    // 현재 캐릭터의 해당 특성 레벨
        /// <summary>
        /// Compared with m_Tier to decide the lock. Only SetData writes it, so after ResetData it
        /// keeps the value from the last SetData.
        /// </summary>
        private int                         m_HeroEnchant                   = 0;
        private int                         m_Tier                          = 0;

    public			void                SetData( talentInfo info, int tier )
    {
        m_TalentInfo                        = info;
        m_Tier                              = tier;

        m_TalentLevel                       = 0;
        // Only m_TalentLevel is zeroed beforehand; the enchant and points keep their earlier
        // values when the panel or its target hero is absent.
        UI.GetPanel<UIPanel_HeroTemper>( delegate( UIPanel_HeroTemper panel )
        {
            if ( panel != null && panel.GetTargetHeroInfo() != null )
            {
                m_TalentLevel               = panel.GetTargetHeroInfo().GetTalentLevel(m_TalentInfo.code);
                m_HeroEnchant               = panel.GetTargetHeroInfo().GetData_Enchant();
                m_Now_Point                 = panel.GetTargetHeroInfo().GetTalentLevel(m_TalentInfo.code);
            }
        } );
        
        m_Max_Point                         = m_TalentInfo.depth;

        // 포인트 합치기 하면 현재포인트가 전체포인트보다 클수있다
        if (m_Now_Point > m_Max_Point)
        {
            // Example: a depth of 3 with a hero level of 5 shows 3/3.
            m_Now_Point                     = m_Max_Point;
        }

        RefreshInfo();
    }
    /// <summary>
    /// Sets nowPoint without the cap SetData applies, and leaves m_TalentLevel and m_HeroEnchant
    /// alone. The tap handler and the lock therefore still use the values from the last SetData.
    /// </summary>
    public			void                ResetData( talentInfo info, int nowPoint, int tier )
    {
        m_TalentInfo                        = info;
        m_Tier                              = tier;
        m_Now_Point                         = nowPoint;

        m_Max_Point                         = m_TalentInfo.depth;

        RefreshInfo();
    }
    public			void                RefreshInfo()
    {
        string strTalentPoint               = string.Empty;
        // Order matters: zero or less is checked first, so depth 0 with 0 points gets the 8BAABAFF
        // tag, not the full one. 2/2 gets FFE349FF and 1/2 gets FFFFFFFF.
        if (m_Now_Point <= 0)
        {
            strTalentPoint                  = string.Format("[8BAABAFF]{0}/{1}", m_Now_Point, m_Max_Point);
        }
        else if (m_Now_Point.Equals(m_Max_Point))
        {
            strTalentPoint                  = string.Format("[FFE349FF]{0}/{1}", m_Now_Point, m_Max_Point);
        }
        else
        {
            strTalentPoint                  = string.Format("[FFFFFFFF]{0}/{1}", m_Now_Point, m_Max_Point);
        }

        m_Label_Point.text                  = strTalentPoint;
        m_Sprite_Icon.spriteName            = m_TalentInfo.icon;
        m_Sprite_Icon.alpha                 = 1.0f;

        m_Sprite_Frame.spriteName           = "Temper_Icon_Box";

        if (m_Object_Lock != null)
        {
            // Locked when the tier is above the hero enchant. Tier 3 with enchant 2 shows the
            // lock; tier 2 with enchant 2 does not.
            if (m_Tier <= m_HeroEnchant)
            {
                m_Object_Lock.SetActive(false);
            }
            else
            {
                m_Object_Lock.SetActive(true);
            }
        }

        if (m_TalentInfo.subIcon.Equals(string.Empty) == true)
        {
            m_Sprite_Temper_Tag.gameObject.SetActive(false);
            m_Sprite_Skill_Tag.gameObject.SetActive(false);
        }
        else
        {
            // Only the part before the first underscore is tested. "Temper" there picks the temper
            // tag, anything else picks the skill tag, and the whole string is the sprite name
            // either way.
            string[] subIcon                    = m_TalentInfo.subIcon.Split('_');
            if (subIcon[0].Equals("Temper"))
            {
                m_Sprite_Temper_Tag.gameObject.SetActive(true);
                m_Sprite_Skill_Tag.gameObject.SetActive(false);

                m_Sprite_Temper_Tag.spriteName      = m_TalentInfo.subIcon;
                m_Sprite_Temper_Tag.MakePixelPerfect();
            }
            else
            {
                m_Sprite_Temper_Tag.gameObject.SetActive(false);
                m_Sprite_Skill_Tag.gameObject.SetActive(true);

                m_Sprite_Skill_Tag.spriteName       = m_TalentInfo.subIcon;
                m_Sprite_Skill_Tag.MakePixelPerfect();
            }
        }

        // The full frame wins over dimming, so depth 0 with 0 points gets the full frame and keeps
        // alpha 1.
        if ( m_Now_Point.Equals(m_Max_Point) )
        {
            m_Sprite_Frame.spriteName       = "Temper_Icon_Full_Box";
        }
        else if ( m_Now_Point.Equals(0) == true )
        {
            m_Sprite_Icon.alpha             = 0.5f;
        }
    }

    public			void    OnButton_Click()
    {
        SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch);

        if ( m_TalentInfo != null )
        {
            // With 3 cost entries, a level of 3 or more opens the info panel and a level of 2
            // opens the upgrade panel.
            if ( m_TalentInfo.cost.Count <= m_TalentLevel )
            {
                UI.SetVisiblePanel<UIPanel_HeroTemper_Info>(true, delegate( UIPanel_HeroTemper_Info uiPanel )
                {
                    if ( uiPanel != null ) uiPanel.SetData( m_TalentInfo, m_Tier ); 
                } );
            }
            else
            {
                UI.SetVisiblePanel<UIPanel_HeroTemper_Upgrade>(true, delegate( UIPanel_HeroTemper_Upgrade uiPanel )
                {
                    if ( uiPanel != null ) uiPanel.SetData( m_TalentInfo, m_Tier );
                } );
            }
        }
    }
    public			void    OnButton_Lock()
    {
        SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch);

        if ( m_TalentInfo != null )
        {
            UI.SetVisiblePanel<UIPanel_HeroTemper_Info>(true, delegate( UIPanel_HeroTemper_Info uiPanel )
            {
                if ( uiPanel != null ) uiPanel.SetData( m_TalentInfo, m_Tier ); 
            } );
        }
    }

    public			int     GetTemperPoint()
    {
        return m_Now_Point;
    }
    public			int     GetTemperMaxPoint()
    {
        return m_Max_Point;
    }
}
