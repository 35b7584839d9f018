/*
 * Shows one equipped item in a hero tooltip slot: SetData stores the item, hides the slot group
 * for null, and otherwise fills level, icon, grade background and a max marker.
 */
using UnityEngine;

public class UITooltip_HeroItemIcon : MonoBehaviour
{
	public UISprite		m_Sprite_Icon;
	public UISprite		m_Sprite_Class;
	public GameObject	m_Group_Item;
	public UILabel		m_Label_Level;
	public GameObject	m_Object_Max;
	public Transform	m_Transform_Target;

	RecvEquipInfo		m_TargetInfo;

	/// <summary>
	/// Returns whether an item is shown; the max marker appears only when level equals max level,
	/// e.g. "+10" at max 10.
	/// </summary>
	public bool SetData (RecvEquipInfo equipInfo)
	{
		m_TargetInfo = equipInfo;

		if (equipInfo == null)
		{
			m_Group_Item.SetActive (false);
			return false;
		}
		
		m_Group_Item.SetActive (true);

		if (equipInfo.m_nLevel == equipInfo.m_Max_Level) {
			m_Object_Max.SetActive (true);
		} else {
			m_Object_Max.SetActive (false);
		}
		m_Label_Level.text = string.Format ("+{0}", equipInfo.m_nLevel);
		m_Sprite_Icon.spriteName = equipInfo.GetData_Icon ();
		m_Sprite_Class.spriteName = string.Format ("Item_Bg_{0}", equipInfo.GetData_Grade ());

		return true;
	}

	public void OnButton_ItemInfo ()
	{
	}
}
