/*
 * Sets an equipment icon's frame, background and item sprites. All three overloads build the frame
 * and background names from the grade and use the icon string as-is, so grade 3 gives
 * "Weapone_Frame_3" and "Item_Bg_3".
 */
using UnityEngine;

// 장비 정보 표시
public class UITooltip_EquipIcon : MonoBehaviour 
{
	public UISprite					m_Sprite_Item;
	public UISprite					m_Sprite_ItemBG;
	public UISprite					m_Sprite_Frame;
	public UILabel					m_Label_Level;
	public GameObject				m_Object_Use;

	//--------------------------------------------------------------------------------------------------
	public void SetData(RecvEquipInfo info)
	{
		m_Sprite_Frame.spriteName = string.Format("Weapone_Frame_{0}", info.GetData_Grade());
		m_Sprite_ItemBG.spriteName = string.Format("Item_Bg_{0}", info.GetData_Grade());
		m_Sprite_Item.spriteName = info.GetData_Icon();
	}

	public void SetData(equipInfo info)
	{
		m_Sprite_Frame.spriteName = string.Format("Weapone_Frame_{0}", info.grade);
		m_Sprite_ItemBG.spriteName = string.Format("Item_Bg_{0}", info.grade);
		m_Sprite_Item.spriteName = info.icon;
	}

	public void SetData(int grade, string icon)
	{
		m_Sprite_Frame.spriteName = string.Format("Weapone_Frame_{0}", grade);
		m_Sprite_ItemBG.spriteName = string.Format("Item_Bg_{0}", grade);
		m_Sprite_Item.spriteName = icon;
	}
}
