/*
 * Shows one hero slot of a PvP deck, filled either from the player's received hero data (SetData)
 * or straight from the hero and model tables (SetData_Ranking). Taps are routed by which panel is
 * visible. In deck mode the hero goes to the deck editor, in the battle lobby the deck info panel
 * opens, and while the matching panel is up a message box blocks the action. Holding the press
 * past a time threshold, counted in Update, opens the hero tooltip in deck mode.
 */
using UnityEngine;


//==================================================================================

/// <summary> 
/// @ Pvp Battle Lobby :: Deck Hero슬롯
/// </summary>

//==================================================================================

public class UISlotItem_DeckHero : MonoBehaviour
{
    public GameObject                           m_Object_Empty;
    public GameObject                           m_Object_Used;
    public GameObject                           m_Object_Button;
    public UISprite                             m_Sprite_Hero;
    public UISprite                             m_Sprite_Class;
    public UILabel                              m_Label_Cost;

    private RecvHeroInfo                        m_HeroData;

    private	bool                                isPressed;
    private float                               timer;

    /// <summary>
    /// A missing hero shows the empty object and hides the button; otherwise the button shows only
    /// in deck mode. The icon name is "Square_" plus the model code name, and m_Label_Cost shows
    /// the enchant value.
    /// </summary>
    public			void                       SetData( long heroCode )
    {
        m_HeroData			                    = DataManager.Instance.m_RecvHeroData.GetRecvHeroInfo( heroCode );

        if ( m_HeroData == null )
        {
            m_Object_Empty.SetActive(true);
            m_Object_Used.SetActive(false);
            m_Object_Button.SetActive(false);
        }
        else
        {
            if ( UI.IsVisiblePanel<UIPanel_DeckMode>() )
            {
                m_Object_Button.SetActive(true);
            }
            else
            {
                m_Object_Button.SetActive(false);
            }

            m_Object_Empty.SetActive(false);
            m_Object_Used.SetActive(true);

            m_Sprite_Hero.spriteName    = string.Format( "Square_{0}", m_HeroData.GetData_ModelCodeName() );
            m_Sprite_Class.spriteName   = CommonDefine.UI.Hero.GetJobClass_SpriteName(m_HeroData.GetData_Type(), false);
            m_Label_Cost.text		    = m_HeroData.GetData_Enchant().ToString();
        }
    }

    /// <summary>
    /// Reads only the tables and leaves m_HeroData alone, so the tap handlers keep using whatever
    /// SetData stored. The used object is shown even if the hero lookup fails, and the icon changes
    /// only when the model lookup also succeeds.
    /// </summary>
    public			void	SetData_Ranking( long heroCode )
    {
        m_Object_Button.SetActive(false);
        m_Object_Empty.SetActive(false);
        m_Object_Used.SetActive(true);

        heroInfo data           = null;

        if ( TableManager.Get().m_HeroInfoTable.GetData( heroCode, out data ) )
        {
            m_Sprite_Class.spriteName   = CommonDefine.UI.Hero.GetJobClass_SpriteName( data.type, false );
            m_Label_Cost.text		    = data.enhanced.ToString();

            modelInfo modelinfo         = null;

            if ( TableManager.Get().m_ModelInfoTable.GetData( data.modelCode, out modelinfo ) )
            {
                m_Sprite_Hero.spriteName    = string.Format( "Square_{0}", modelinfo.modelCodeName );
            }
        }
    }

    public			void	OnButton_SlotPutHero()
    {
        SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch);

        // The matching check runs first, so while that panel is visible no deck edit or panel
        // opening happens.
        if ( UI.IsVisiblePanel<UIPanel_PVPBattleMatching>() )
        {
            UI.OpenMessageBox( 10000, 20098, true );
            return;
        }

        if ( UI.IsVisiblePanel<UIPanel_DeckMode>() )
        {
			// is there selected hero
            if ( m_HeroData != null )
            {
                UI.GetPanel<UIPanel_DeckMode>( delegate( UIPanel_DeckMode panel ) 
                {
					if ( panel != null ) panel.SetDeckEdit_SlotPut_Hero( m_HeroData );
                } );
                
                // Cleared after handing the hero to the deck editor, so a second tap does nothing
                // until SetData runs again.
                m_HeroData	= null;
            }
        }
        else if ( UI.IsVisiblePanel<UIPanel_PVPBattleLobby>() )
        {
            if ( m_HeroData != null )
            {
                UI.SetVisiblePanel<UIPanel_DeckInfo>(true, delegate( UIPanel_DeckInfo uiPanel ) 
		        {
		        } );
            }
        }
    }

    public			void	OnButton_HeroInfo()
    {
        SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch);

        if ( UI.IsVisiblePanel<UIPanel_DeckMode>() )
        {
            if ( m_HeroData != null )
            {
                UI.SetVisiblePanel<UIPanel_Tooltip>(true, delegate( UIPanel_Tooltip uiPanel ) 
                { 
                    if ( uiPanel != null ) uiPanel.SetHeroInfo( m_HeroData, false, true ); 
                } );
            }
        }
    }
	
	public			void	OnButton_Press()
	{
		isPressed	= true;
		timer		= 0f;
	}
	public			void	OnButton_Release()
	{
		isPressed	= false;
	}

	/// <summary>
	/// Same long-press timer as the other deck slots: it counts frame time while held, calls
	/// OnButton_HeroInfo once after Button_Press_Time, then clears the flag.
	/// </summary>
	public			void	Update()
	{
		if ( isPressed == true )
		{
			timer	+= Time.deltaTime;

			if ( timer > CommonDefine.UI.Button_Press_Time )
			{
				isPressed	= false;
				OnButton_HeroInfo();
			}
		}
	}
}
