/*
 * Rebuilds the reward grid: it clears the items, adds one cell per reward carrying its list index,
 * and refreshes all cells once after the last add.
 */
using UnityEngine;
using System.Collections.Generic;

public class UISlot_RewardItem : MonoBehaviour {


    public UIReuseGrid m_Grid_RewardItem;  //!< Grid 아이템리스트


    /// <summary>
    /// 보상아이템
    /// </summary>
    public void SetData_RewardItem(List<RewardItemInfo> itemList)
    {

        m_Grid_RewardItem.ClearItem(false);
        for (int i = 0; i < itemList.Count; i++)
        {
            UIListItem_RewardItemCellData itemCellData = new UIListItem_RewardItemCellData(i, itemList[i]);
            m_Grid_RewardItem.AddItem(itemCellData, false);
        }
        m_Grid_RewardItem.UpdateAllCellData();
    }
}
