/*
 * Lets the user choose a profile picture from a grid holding one cell per profile table row. On
 * enable or invalidate, RefreshSetting takes the user's current picture number as the selection,
 * scrolls back to the start and rebuilds the list. SelectProfile changes only the selection and
 * rebuilds in place. OnButton_Select closes when nothing changed, otherwise it sends the new
 * picture with the current nation.
 */
using UnityEngine;

public class UIPanel_UserProfileChange : UI_Panel 
{
    public UIReuseGrid m_Grid_List;
    public UIPanel m_ScrollView;

    int m_Select_Profile;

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
        m_Select_Profile = DataManager.Instance.m_RecvUserData.m_nIconNumber;
        // Numbers below 100 are replaced by 9200000, the code of the first list entry.
        if(m_Select_Profile < 100)
            m_Select_Profile = 9200000; 

        SetList(true);
    }
    
    public void ResetPos()
    {
        if(m_ScrollView == null)
            return;

        SpringPanel springPanel = m_ScrollView.GetComponent<SpringPanel>();
        if(springPanel != null)
        {
            // Setting the spring strength to zero stops any spring motion so the view stays at the
            // origin set below.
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

        // The reset flag is passed on; SelectProfile passes false so the list is rebuilt without
        // scrolling back.
        m_Grid_List.ClearItem(reset);
        
        for(int i=0; i<TableManager.Get().m_ProfileInfoTable.dataMap.Count; i++)
        {
            // Cell codes are 9200000 plus the row index, so row 4 becomes 9200004, and only the
            // one equal to the selection is marked.
            int profile = 9200000 + i;

            bool select = false;
            if(m_Select_Profile.Equals(profile) == true)
            {
                select = true;
            }

            UIListItem_ProfileCellData itemData = new UIListItem_ProfileCellData(i , profile , select);
            m_Grid_List.AddItem(itemData, false);
        }
        
        m_Grid_List.UpdateAllCellData();
    }

    public void SelectProfile(int code)
    {
        m_Select_Profile = code;

        SetList(false);
    }

    public void OnButton_Select()
    {
        if(DataManager.Instance.m_RecvUserData.m_nIconNumber.Equals(m_Select_Profile) == true)
        {
            SetVisible(false);
            return;
        }

        int nNation = DataManager.Instance.m_RecvUserData.m_nIconNation;

        // The save request carries both values, so the user's nation is sent unchanged.
        WebPacketManager.Instance.Send_Packet_SaveUserPic(m_Select_Profile, nNation);
    }
}
