/*
 * Runs one panel that shows either a server list or a message box. SetSelectServer and
 * SetMessageBox each turn on their own group, turn off the other, and store a callback. The server
 * buttons record the choice in DataManager, pass a server string to the stored callback and hide
 * the panel. The message buttons hide the panel and then report yes or no to their callback.
 * OnInvalidate does nothing, so the server list is rebuilt only when SetSelectServer runs.
 */
using UnityEngine;
using UnityEngine.Events;

public class UIPanel_SelectServer : UI_Panel
{
    private UnityAction<string> m_SelectServer_Callback;
    private UnityAction<bool> m_Message_Callback;    
    public UIReuseGrid m_Grid;
    public GameObject m_Group_SelectServer;

    public GameObject m_Group_Message;
    public UILabel m_Label_Title;
    public UILabel m_Label_Message;
    public GameObject m_Button_Message_Single;
    public GameObject m_Button_Message_Couple;

    protected override void OnAwake()
    {
        UI.AddPanel(this);
    }

    void OnEnable()
    {
        Invalidate();
    }

    protected override void OnInvalidate()
    {

    }

    /// <summary>
    /// Rebuilds the grid from DataManager's server list, one cell per server, tagged with its list
    /// index. An empty list leaves the grid empty. UpdateAllCellData runs once, after every cell
    /// has been added.
    /// </summary>
    private void RefreshSetting()
    {
        m_Grid.ClearItem();

        for (int i = 0; i < DataManager.Instance.m_Server_List.servers.Count; ++i )
        {
            Server_Info server_Info = DataManager.Instance.m_Server_List.servers[i];
            UIListItem_ServerCellData cellData = new UIListItem_ServerCellData(i, server_Info);
            m_Grid.AddItem(cellData);            
        }

        m_Grid.UpdateAllCellData();
   }

    /// <summary>
    /// The callback may be null; each handler checks it before invoking.
    /// </summary>
    public void SetSelectServer(UnityAction<string> callback = null)
    {
        m_Group_SelectServer.SetActive(true);
        m_Group_Message.SetActive(false);

        m_SelectServer_Callback = callback;
        RefreshSetting();        
    }

    /// <summary>
    /// Unlike the server buttons, this leaves m_Select_Server unchanged. When change is true, it
    /// starts the data file check after hiding the panel.
    /// </summary>
    public void OnSelect(bool change)
    {
        // The callback is checked for null here, as in the button handlers, since
        // SetSelectServer may leave it unset.
        if (m_SelectServer_Callback != null)
            m_SelectServer_Callback.Invoke("내부서버");
        SetVisible(false);
        if (change)
        {
            LoadingManager.Get().CheckDataFileStart();
        }
    }

    public void OnButton_Server1()
    {
        SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch, true);

        // The selection is stored before the callback runs, so the callback sees the new value.
        DataManager.Instance.m_Select_Server = 1;

        if(m_SelectServer_Callback != null)
        {
            m_SelectServer_Callback.Invoke("내부서버");
        }

        SetVisible(false);
    }

    public void OnButton_Server2()
    {
        SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch, true);
        DataManager.Instance.m_Select_Server = 2;
        

        if (m_SelectServer_Callback != null)
        {
            m_SelectServer_Callback.Invoke("외부서버");
        }
        SetVisible(false);
    }


    /// <summary>
    /// Only one of the two button sets is active at a time: singleButton true shows the single
    /// button, false shows the pair.
    /// </summary>
    public void SetMessageBox(string title, string message, bool singleButton = true, UnityAction<bool> callback = null)
    {
        m_Group_SelectServer.SetActive(false);
        m_Group_Message.SetActive(true);

        m_Label_Title.text = title;
        m_Label_Message.text = message;

        m_Message_Callback = callback;

        if(singleButton)
        {
            m_Button_Message_Single.SetActive(true);
            m_Button_Message_Couple.SetActive(false);
        }
        else
        {
            m_Button_Message_Single.SetActive(false);
            m_Button_Message_Couple.SetActive(true);
        }
    }

    /// <summary>
    /// The panel is hidden before the callback runs, so whatever the callback opens comes after the
    /// hide.
    /// </summary>
    public void OnButton_Message_Yes()
    {
        SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch, true);

        SetVisible(false);
        if (m_Message_Callback != null)
            m_Message_Callback.Invoke(true);
    }

    public void OnButton_Message_No()
    {
        SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch, true);

        SetVisible(false);
        if (m_Message_Callback != null)
            m_Message_Callback.Invoke(false);
    }


}
