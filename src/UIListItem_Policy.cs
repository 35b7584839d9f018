/*
 * Shows one text message per reusable list cell. UpdateData copies the cell data's m_Message into
 * the label and ignores cell data of any other type.
 */
using UnityEngine;
using System;

public class UIListItem_Policy : UIReuseScrollViewCell
{
	public UILabel m_Label_Policy;

	UIListItem_PolicyCellData item;

	public override void UpdateData(IReuseCellData CellData)
	{
		item = CellData as UIListItem_PolicyCellData;
		if (item == null) {
			return;
		}

		m_Label_Policy.text = item.m_Message;
	}
}

public class UIListItem_PolicyCellData : IReuseCellData
{
	public int m_Index = 0;
	public string m_Message;

	public UIListItem_PolicyCellData(int index, string data)
	{
		m_Index = index;
		m_Message = data;
	}

	public int Index { get { return m_Index; } set { m_Index = value; } } 
}
