/*
 * Shows an item slot from a type and a code. Code 0 hides it; otherwise it shows the owned count
 * from the received item data. The type and code are kept for the two getters.
 */
using UnityEngine;

//==================================================================================
// @ 아이템
//==================================================================================

public class UISlotItem_Item : MonoBehaviour
{
    public UISprite                         m_Sprite_Item;
    public UISprite                         m_Sprite_Frame;
    public UISprite                         m_Sprite_ItemBG;
    public UILabel                          m_Label_ItemCount;

    private int                             m_nItem_Type; // 아이템의 종류
    private long                            m_nItem_Code; // 아이템의 코드번호

    public			void	                SetData( int type, long itemCode )
    {
        m_nItem_Type                        = type;
        m_nItem_Code                        = itemCode;

        if (itemCode.Equals(0L))
        {
            // Type and code are stored before this check, so a hidden slot still reports code 0.
            gameObject.SetActive(false);
        } else {
            gameObject.SetActive(true);

            // 아이템 소켓정보에는 item의 개수가 없고, item은 따로 DB에 저장된다. 그값을 보여주는 형식.
            RecvItemInfo itemInfo           = DataManager.Instance.m_RecvItemData.GetItemInfo(itemCode);
            // When the item is not in the received data, the count label keeps its earlier text.
            if (itemInfo != null)
            {
                m_Label_ItemCount.text      = itemInfo.m_nCount.ToString();
            }
        }
    }

    public			int		                GetItemType()
    {
        return m_nItem_Type;
    }
    public			long	                GetitemCode()
    {
        return m_nItem_Code;
    }
}
