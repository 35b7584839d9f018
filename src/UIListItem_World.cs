/*
 * Shows one country icon in a world selection list and forwards a tap to the user info world
 * panel, paired with the cell data class that holds the index, code and selection flag.
 */
using UnityEngine;

public class UIListItem_World : UIReuseScrollViewCell
{
    public UISprite m_Sprite_Icon;

    public GameObject m_Group_Select;

    UIListItem_WorldCellData m_Item;

    public override void UpdateData(IReuseCellData CellData)
    {
        m_Item = CellData as UIListItem_WorldCellData;
        if (m_Item == null)
        {
            return;
        }

        m_Group_Select.SetActive(m_Item.m_Select);

        // The icon is looked up by 9210000 plus the cell index, so index 5 reads row 9210005; if
        // the row is missing, the previous icon stays.
        long code = 9210000 + m_Item.m_Index;
        countryInfo data;
        if (TableManager.Get().m_CountyInfoTable.GetData(code, out data))
        {
            m_Sprite_Icon.spriteName = data.icon;
        }
    }

    public void OnButton_Select()
    {
        UI.GetPanel<UIPanel_UserInfoWorld>(delegate (UIPanel_UserInfoWorld panel)
        {
            if (panel != null && m_Item != null)
            {
                // The selection sends the cell's code field, not the index used for the icon
                // lookup.
                panel.SelectNation(m_Item.code);
            }
        });
    }
}

public class UIListItem_WorldCellData : IReuseCellData
{
    public int m_Index;
    public bool m_Select;
    /// <summary>
    /// Defaults to 1, but the constructor always overwrites it.
    /// </summary>
    public int code = 1;

    public UIListItem_WorldCellData(int index, int code, bool select)
    {
        this.m_Index = index;
        this.code = code;
        this.m_Select = select;
    }

    public int Index
    {
        get { return this.m_Index; }
        set { this.m_Index = value; }
    }
}
