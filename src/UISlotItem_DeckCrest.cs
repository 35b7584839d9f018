/*
 * Shows one crest slot of a PvP deck and sends taps on it to whichever lobby panel is open.
 * SetData looks the crest code up in the received crest data, switches between the empty and used
 * objects, and keeps the crest for the tap handlers. A short tap in deck mode hands the crest to
 * the deck editor. A press held past a time threshold, counted in Update, opens the crest tooltip
 * instead.
 */
using UnityEngine;


//==================================================================================
// @ Pvp Battle Lobby :: Deck Crest Slot
//==================================================================================
public class UISlotItem_DeckCrest : MonoBehaviour
{
    public GameObject				m_Object_Empty;
    public GameObject				m_Object_Used;
    public GameObject				m_Object_Button;
    public UISprite					m_Sprite_Crest;

    /// <summary>
    /// Crest shown by this slot. It is null when the code was not found or after the crest was
    /// handed to the deck editor, and then the tap handlers do nothing.
    /// </summary>
    private RecvCrestInfo			m_CrestData;

	private	bool					isPressed;
	private float					timer;

    public delegate		void		CallbackFun( RecvCrestInfo info );


    /// <summary>
    /// Returns true only when the crest was found, and only then does the callback run with that
    /// same info object. The put button shows only while the deck mode panel is visible.
    /// </summary>
    public					bool	SetData( long crestCode, CallbackFun callback )
    {
        m_CrestData			= DataManager.Instance.m_RecvCrestData.GetRecvCrestInfo( crestCode );

        bool returnValue	= false;

        if ( m_CrestData == null )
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

            returnValue		= true;

            m_Object_Empty.SetActive(false);
            m_Object_Used.SetActive(true);
            
            string strCrestCode		= m_CrestData.m_nCode.ToString();
            m_Sprite_Crest.spriteName	= CommonDefine.UI.Crest_IconName( strCrestCode );

			if ( callback != null ) callback(m_CrestData);
        }

        return returnValue;
    }

    public			void	OnButton_SlotPutCrest()
    {
        SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch);
        
        if ( UI.IsVisiblePanel<UIPanel_DeckMode>() )
        {
			// is there selected crest
            if ( m_CrestData != null )
            {
				UI.GetPanel<UIPanel_DeckMode>( delegate( UIPanel_DeckMode panel ) 
				{
					if ( panel != null ) panel.SetDeckEdit_SlotPut_Crest( m_CrestData );
				} );
                
                // Cleared after the hand-off, so a second tap finds null and does nothing until
                // SetData runs again.
                m_CrestData	= null;
            }
        }
        else if ( UI.IsVisiblePanel<UIPanel_PVPRanking_Info>() )
        {
            if ( m_CrestData != null )
            {
                UI.SetVisiblePanel<UIPanel_Tooltip_Crest>(true, delegate( UIPanel_Tooltip_Crest uiPanel )
                {
                    if ( uiPanel != null ) uiPanel.SetData( m_CrestData, false );
                } );
            }
        }
    }

    public			void	OnButton_CrestInfo()
    {
        SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch);

        if ( UI.IsVisiblePanel<UIPanel_PVPRanking_Info>() || UI.IsVisiblePanel<UIPanel_DeckMode>() )
        {
            if ( m_CrestData != null )
            {
                UI.SetVisiblePanel<UIPanel_Tooltip_Crest>(true, delegate( UIPanel_Tooltip_Crest uiPanel )
                {
                    if ( uiPanel != null ) uiPanel.SetData( m_CrestData, false );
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
	/// While pressed, frame time adds up until it passes Button_Press_Time. The info action then
	/// fires once, and isPressed is cleared so it does not fire again. Example: with 0.2 s frames
	/// and a 0.5 s threshold, it fires on the third frame, at 0.6 s.
	/// </summary>
	public			void	Update()
	{
		if ( isPressed == true )
		{
			timer	+= Time.deltaTime;

			if ( timer > CommonDefine.UI.Button_Press_Time )
			{
				isPressed	= false;
				OnButton_CrestInfo();
			}
		}
	}
}
