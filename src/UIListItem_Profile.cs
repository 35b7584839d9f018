/*
 * Shows one selectable profile picture per reusable list cell. The check mark follows m_Select,
 * and the sprite comes from the code through GetPictureName. Pressing the cell marks it checked
 * and passes its code to the profile-change panel.
 */
using UnityEngine;
using System;

public class UIListItem_Profile : UIReuseScrollViewCell
{
	public GameObject m_Group_Use;
	public GameObject m_Group_Check;

	public UISprite m_Sprite_Icon;

	UIListItem_ProfileCellData m_Item;

	public override void UpdateData(IReuseCellData CellData)
	{
		m_Item = CellData as UIListItem_ProfileCellData;
		if (m_Item == null) {
			return;
		}

		m_Group_Check.SetActive (m_Item.m_Select);
		m_Sprite_Icon.spriteName = CommonDefine.UI.GetPictureName (m_Item.code);
	}

	public void OnButton_Select()
	{
		// Only this cell's check mark is turned on here. Nothing in this class clears the marks of
		// other cells.
		m_Group_Check.SetActive (true);

		UI.GetPanel<UIPanel_UserProfileChange> (delegate(UIPanel_UserProfileChange panel) { 
			if (panel != null && m_Item != null) {
				panel.SelectProfile (m_Item.code);
			}
		});
	}
}

public class UIListItem_ProfileCellData : IReuseCellData
{
	public int m_Index = 0;
	/// <summary>
	/// The default of 1 is always overwritten by the constructor.
	/// </summary>
	public int code = 1;
	public bool m_Select = false;

	public UIListItem_ProfileCellData(int index, int code, bool select)
	{
		m_Index = index;
		this.code = code;
		m_Select = select;
	}
		
	public int Index { get { return m_Index; } set { m_Index = value; } } 
}
