/*
 * Rebuilds the enemy grid: it clears the items, adds one cell per enemy carrying its list index,
 * and then refreshes all cells once after every item has been added.
 */
using UnityEngine;
using System.Collections.Generic;

public class UISlot_Enemy : MonoBehaviour {

    public UIReuseGrid m_Grid_Enemy; //!< Grid

    public void SetData_Enemy(List<EnemyInfo> enemyList)
    {
        m_Grid_Enemy.ClearItem( true );
        for(int i=0; i < enemyList.Count; i++)
        {
            UIListItem_EnemyCellData cellData = new UIListItem_EnemyCellData(i, enemyList[i]);
            m_Grid_Enemy.AddItem(cellData, false);
        }
        m_Grid_Enemy.UpdateAllCellData();
    }

}
