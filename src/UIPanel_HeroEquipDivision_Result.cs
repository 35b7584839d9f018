/*
 * Shows the items a disassembly produced, one instantiated cell per result under the grid. SetData
 * destroys the previous cells first, so calling it again replaces the cells rather than appending.
 * A null list leaves the grid empty.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The items a disassembly gave, one UIListItem_Item each under m_Transform_Grid.
/// </summary>
public class UIPanel_HeroEquipDivision_Result : UI_Panel
{
	public GameObject m_Prefab_Item;
	public Transform m_Transform_Grid;

	private List<UIListItem_Item> m_ListItem = new List<UIListItem_Item>();

	protected override void OnAwake()
	{
		UI.AddPanel(this);
		EnableFade(0.2f, 0.15f);
	}

	public void SetData(List<ItemInfo> newitems)
	{
		for (int i = 0; i < m_ListItem.Count; ++i)
		{
			if (m_ListItem[i] != null)
				Destroy(m_ListItem[i].gameObject);
		}
		m_ListItem.Clear();

		if (newitems == null)
			return;
		for (int i = 0; i < newitems.Count; ++i)
		{
			GameObject obj = Instantiate(m_Prefab_Item, m_Transform_Grid);
			UIListItem_Item item = obj.GetComponent<UIListItem_Item>();
			if (item == null)
				continue;
			m_ListItem.Add(item);
			item.SetView();
			item.SetData(newitems[i]);
			item.ViewItem(i == 0, true, false);
		}
	}
}
