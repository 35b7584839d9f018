/*
 * Shows a title-and-message dialog with either one button or a pair of buttons, and reports the
 * player's choice through a one-shot callback. SetMessage fills the labels, picks the button group
 * and stores the callback. The OK, NO and background-close handlers then read that state, invoke
 * the callback at most once and ask UI to close the message box.
 */
using UnityEngine;
using UnityEngine.Events;
using System;

public class UIPanel_Message : UI_Panel
{
    //==========================================
    // Public Member Variable
    //==========================================
    public UILabel m_Label_Title;
    public UILabel m_Label_Message;

    public GameObject m_Group_SingleButton;
    public GameObject m_Group_CoupleButton;

    //==========================================
    // Member Variable
    //==========================================
    private UnityAction<bool> m_Callback;

    /// <summary>
    /// Lets a tap on the background answer the dialog. SetMessage sets it back to true, so
    /// SetBoxBackGround must be called after SetMessage to turn it off.
    /// </summary>
    private bool m_BackGround_Click = true;

    //==========================================
    // Private Member Function
    //==========================================
    protected override void OnAwake()
    {
        UI.AddPanel(this);

        EnableFade(0.2f, 0.15f);

        // Instances created under this parent start hidden. Unity appends "(Clone)" to the names
        // of instantiated prefabs, so the name is matched with that suffix.
        if (base.gameObject.transform.parent.name.Equals("UI_InGame_Main_Mode1(Clone)"))
            base.gameObject.SetActive(false);
    }

    #region Unity Member Function
    private void OnDestroy()
    {

    }

    #endregion
    #region Member Function
    public void SetMessage(string title, string message, bool singleButton = true, UnityAction<bool> callback = null)
    {
        m_Label_Title.text = title;
        m_Label_Message.text = message;
        m_BackGround_Click = true;
        if (singleButton)
        {
            m_Group_SingleButton.SetActive(true);
            m_Group_CoupleButton.SetActive(false);
        }
        else
        {
            m_Group_SingleButton.SetActive(false);
            m_Group_CoupleButton.SetActive(true);
        }
        m_Callback = callback;
    }

    public void SetBoxBackGround(bool state)
    {
        m_BackGround_Click = state;
    }
    #endregion
    #region Button Event
    public void OnButton_OK()
    {
        if (m_Callback != null)
        {
            m_Callback(true);
            // Cleared after the call, so a second OK or NO before the panel closes reaches no
            // callback.
            m_Callback = null;
        }

        UI.OnClose_MessageBox(false);
    }

    public void OnButton_NO()
    {
        if (m_Callback != null)
        {
            m_Callback(false);
            m_Callback = null;
        }

        UI.OnClose_MessageBox(true);
    }

    public void OnButton_Close()
    {
        // The background tap answers as the visible buttons would: it counts as OK when the
        // single-button group is active, and as NO otherwise.
        if (m_BackGround_Click)
        {
            // Yes
            if (m_Group_SingleButton.activeSelf)
            {
                OnButton_OK();
            }
            // No
            else
            {
                OnButton_NO();
            }
        }
    }
    #endregion
}
