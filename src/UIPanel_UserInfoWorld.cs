/*
 * Lets the user choose a nation from a grid holding one cell per country table row. On enable or
 * invalidate, RefreshSetting takes the user's current nation code as the selection, scrolls back
 * to the start and rebuilds the list. SelectNation changes only the selection and rebuilds in
 * place. OnButton_Select either closes when nothing changed or sends the new nation together with
 * the current picture number.
 */
using UnityEngine;

public class UIPanel_UserInfoWorld : UI_Panel 
{
    public UIReuseGrid m_Grid_List;
    public UIPanel m_ScrollView;

    int m_Select_Nation;

    private bool m_isInvalidateState = false;

    protected override void OnAwake()
    {
        UI.AddPanel(this);

        EnableFade( 0.2f , 0.15f);
    }

    void OnEnable()
    {
        m_isInvalidateState = false;

        Invalidate();
    }
    
    protected override void OnInvalidate()
    {
        m_isInvalidateState = true;

        RefreshSetting();
    }

    void RefreshSetting()
    {
        m_Select_Nation = DataManager.Instance.m_RecvUserData.m_nIconNation;
        // Codes below 100 are replaced by 9210000, the code of the first list entry.
        if(m_Select_Nation < 100)
            m_Select_Nation = 9210000; 

        SetList(true);
    }
    
    public void ResetPos()
    {
        if(m_ScrollView == null)
            return;

        SpringPanel springPanel = m_ScrollView.GetComponent<SpringPanel>();
        if(springPanel != null)
        {
            // Setting the spring strength to zero stops any spring motion before the view is moved
            // back to its origin.
            springPanel.strength = 0.0f;
        }

        m_ScrollView.transform.localPosition = new Vector3(0.0f , 0.0f , 0.0f);
        m_ScrollView.clipOffset = new Vector2(0.0f , 0.0f );
    }

    void SetList(bool reset)
    {
        if(reset == true)
        {
            ResetPos();
        }

        // The reset flag is passed on; SelectNation passes false so the list is rebuilt without
        // scrolling back.
        m_Grid_List.ClearItem(reset);
        
        for(int i=0; i<TableManager.Get().m_CountyInfoTable.dataMap.Count; i++)
        {
            // Cell codes are 9210000 plus the row index, so a table of 3 rows gives 9210000
            // through 9210002, and only the matching code is marked selected.
            int nation = 9210000 + i;

            bool select = false;
            if(m_Select_Nation.Equals(nation) == true)
            {
                select = true;
            }

            UIListItem_WorldCellData itemData = new UIListItem_WorldCellData(i , nation , select);
            m_Grid_List.AddItem(itemData, false);
        }
        
        m_Grid_List.UpdateAllCellData();
    }

    public void SelectNation(int code)
    {
        m_Select_Nation = code;

        SetList(false);
    }

    public void OnButton_Select()
    {
        if(DataManager.Instance.m_RecvUserData.m_nIconNation.Equals(m_Select_Nation) == true)
        {
            SetVisible(false);
            return;
        }

        int nIcon = DataManager.Instance.m_RecvUserData.m_nIconNumber;

        // The save request carries both picture and nation, so the current picture number is sent
        // unchanged.
        WebPacketManager.Instance.Send_Packet_SaveUserPic(nIcon, m_Select_Nation);
    }
}
