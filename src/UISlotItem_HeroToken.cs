/*
 * Shows one token slot with a hero picture and a count. SetCreate fixes the slot number and
 * empties the slot, and SetData fills it. AddItemCount changes the count in place. A tap on a
 * filled slot passes the slot number to the HeroOmnipotence_Change panel's SetExchangeToken_Minus.
 */
using UnityEngine;

//==================================================================================
// @ 영웅 :: 영혼[토큰] 슬롯
//==================================================================================

public class UISlotItem_HeroToken : MonoBehaviour
{
    public GameObject                       m_Group_Token;

    public UISprite                         m_Sprite_Hero;
    public UILabel                          m_Label_Count;

    private int                             m_SlotNumber;
    private long                            m_ItemCode;
    private int                             m_ItemCount;

    public			void	                SetCreate( int slotNumber )
    {
        m_SlotNumber                        = slotNumber;
        m_ItemCode                          = 0L;
        m_ItemCount                         = 0;

        m_Group_Token.SetActive ( false );
    }

    public			void	                SetData( long itemCode, int count )
    {
        // Code and count are stored even for code 0, which only hides the group.
        m_ItemCode                          = itemCode;
        m_ItemCount                         = count;
        if ( itemCode.Equals(0L) == true )
        {
            m_Group_Token.SetActive ( false );
        }
        else
        {
            m_Group_Token.SetActive ( true );

            // Token
            long heroCode                   = CommonDefine.UI.Item.ConvertTokenToHero(m_ItemCode.ToString());

            // The token code is turned into a hero code through its string form. The picture
            // changes only when both the hero and its model are found; otherwise the earlier
            // sprite stays.
            heroInfo heroinfo               = null;
            if ( TableManager.Get().m_HeroInfoTable.GetData( heroCode, out heroinfo ) )
            {
                modelInfo modelinfo         = null;
                if ( TableManager.Get().m_ModelInfoTable.GetData( heroinfo.modelCode, out modelinfo ) )
                {
                    m_Sprite_Hero.spriteName    = string.Format( "Square_{0}", modelinfo.modelCodeName );
                }
            }

            m_Label_Count.text              = string.Format("X{0}", m_ItemCount );
        }
    }

    public			int		                GetSlotNumber()
    {
        return m_SlotNumber;
    }
    public			long	                GetItemCode()
    {
        return m_ItemCode;
    }
    public			int		                GetItemCount()
    {
        return m_ItemCount;
    }

    /// <summary>
    /// Adds the count as given, so a negative value lowers it, then redraws the label. Example: 3
    /// plus 2 shows "X5".
    /// </summary>
    public			void	                AddItemCount( int count )
    {
        m_ItemCount                         += count;
        m_Label_Count.text                  =  string.Format("X{0}", m_ItemCount );
    }

    public			void	                OnButton_Click()
    {
        if ( m_ItemCode.Equals(0L) == false )
        {
            UI.SetVisiblePanel<UIPanel_HeroOmnipotence_Change>(true, delegate( UIPanel_HeroOmnipotence_Change panel )
            {
                if ( panel != null ) panel.SetExchangeToken_Minus( m_SlotNumber );
            } );
        }
    }
}
