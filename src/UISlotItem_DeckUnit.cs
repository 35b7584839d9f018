/*
 * Shows one unit slot of a PvP deck with icon, class, cost and a count label. It is filled from
 * the player's received unit data (SetData) or directly from the unit and model tables
 * (SetData_Ranking). The slot index is kept so that a tap in deck mode tells the deck editor which
 * slot the unit came from. Costs are returned by GetUnitCost and by SetData_Ranking. A held press,
 * timed in Update, opens the unit tooltip in deck mode, and the matching panel blocks slot edits.
 */
using UnityEngine;


//==================================================================================

/// <summary> 
/// @ Pvp Battle Lobby :: Deck Unit슬롯
/// </summary>

//==================================================================================

public class UISlotItem_DeckUnit : MonoBehaviour
{
    /// <summary>
    /// Position of this slot, passed along with the unit to the deck editor's
    /// SetDeckEdit_SlotPut_Unit.
    /// </summary>
    private int                                 m_Slot_Index;
    public GameObject                           m_Object_Empty;
    public GameObject                           m_Object_Used;
    public GameObject                           m_Object_Button;
    public UISprite                             m_Sprite_Unit;
    public UISprite                             m_Sprite_Class;
    public UILabel                              m_Label_Cost;
    public UILabel                              m_Label_Count;

    private RecvUnitInfo                        m_UnitData;

    private	bool                                isPressed;
    private float                               timer;

    /// <summary>
    /// The index is stored even when the unit is not found. A count equal to GetDeckUnitMaxCount
    /// gets the FFC600FF color tag and any other count gets FFFFFFFF. For example, with a maximum
    /// of 3, "x3" uses the first tag and "x2" the second.
    /// </summary>
    public			void                        SetData( int index, long unitCode, int unitCount )
    {
        m_Slot_Index                    = index;

        m_UnitData			            = DataManager.Instance.m_RecvUnitData.GetRecvUnitInfo( unitCode );

        if ( m_UnitData == null )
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

            m_Sprite_Unit.spriteName    = m_UnitData.GetData_ModelCodeName();
            m_Sprite_Class.spriteName   = CommonDefine.UI.Hero.GetJobClass_SpriteName( m_UnitData.GetData_Type(), false );
            m_Label_Cost.text		    = m_UnitData.GetData_Cost().ToString();

            if ( unitCount.Equals( CommonDefine.CommonInfo.GetDeckUnitMaxCount() ) == true )
            {
		        m_Label_Count.text	    = string.Format("[FFC600FF]x{0}", unitCount);
            }
            else
            {
		        m_Label_Count.text	    = string.Format("[FFFFFFFF]x{0}", unitCount);
            }
        }
    }

    /// <summary>
    /// Returns the table cost, or 0 when the unit code is not in the table. m_UnitData is not set
    /// here, so GetUnitCost and the tap handlers keep whatever SetData stored. The used object is
    /// shown even when the lookup fails.
    /// </summary>
    public			int	SetData_Ranking( int index, long unitCode, int unitCount )
    {
        m_Slot_Index                    = index;

        m_Object_Button.SetActive(false);
        m_Object_Empty.SetActive(false);
        m_Object_Used.SetActive(true);

        unitInfo data                   = null;

        if ( TableManager.Get().m_UnitInfoTable.GetData( unitCode, out data ) )
        {
            m_Sprite_Class.spriteName   = CommonDefine.UI.Hero.GetJobClass_SpriteName( data.type, false );
            m_Label_Cost.text		    = data.cost.ToString();

            modelInfo modelinfo         = null;

            if ( TableManager.Get().m_ModelInfoTable.GetData( data.modelCode, out modelinfo ) )
            {
                m_Sprite_Unit.spriteName    = modelinfo.modelCodeName;
            }

            if ( unitCount.Equals( CommonDefine.CommonInfo.GetDeckUnitMaxCount() ) == true )
            {
		        m_Label_Count.text	    = string.Format("[FFC600FF]x{0}", unitCount);
            }
            else
            {
		        m_Label_Count.text	    = string.Format("[FFFFFFFF]x{0}", unitCount);
            }

            return data.cost;
        }

        return 0;
    }

    /// <summary>
    /// An empty slot reports 0, so it adds nothing when slot costs are summed.
    /// </summary>
    public			int	GetUnitCost()
    {
        if ( m_UnitData == null ) return 0;
        return m_UnitData.GetData_Cost();
    }

    public			void OnButton_SlotPutUnit()
    {
        SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch);

        if ( UI.IsVisiblePanel<UIPanel_PVPBattleMatching>() )
        {
            UI.OpenMessageBox( 10000, 20098, true );
            return;
        }
        
        if ( UI.IsVisiblePanel<UIPanel_DeckMode>() )
        {
            // Unlike the hero and crest slots, the unit is kept after the hand-off, so each tap
            // passes it again with the same slot index.
            if ( m_UnitData != null )
		    {
                UI.GetPanel<UIPanel_DeckMode>( delegate( UIPanel_DeckMode panel ) 
                {
			        if ( panel != null ) panel.SetDeckEdit_SlotPut_Unit( m_Slot_Index, m_UnitData );
                } );
		    }
        }
    }

    public			void OnButton_UnitInfo()
    {
        SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch);
        
        if ( UI.IsVisiblePanel<UIPanel_DeckMode>() )
        {
            if ( m_UnitData != null )
            {
                UI.SetVisiblePanel<UIPanel_Tooltip>(true, delegate( UIPanel_Tooltip uiPanel ) 
                { 
                    if ( uiPanel != null ) uiPanel.SetUnitInfo( m_UnitData, true, true );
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
	/// Long-press timer: frame time accumulates while held, and once it passes Button_Press_Time,
	/// OnButton_UnitInfo runs once and the flag is cleared.
	/// </summary>
	public			void	Update()
	{
		if ( isPressed == true )
		{
			timer	+= Time.deltaTime;

			if ( timer > CommonDefine.UI.Button_Press_Time )
			{
				isPressed	= false;
				OnButton_UnitInfo();
			}
		}
	}
}
