/*
 * Asks the player to confirm spending gold, elixir or both, showing each cost against the amount
 * held. Each SetMessage variant fills the title from a common text key and the message, and writes
 * the cost and held amount with the held amount tinted when it falls short. It then chooses
 * between the single-button and two-button groups, shows the matching resource groups and stores
 * the callback. OK and NO pass true or false to that callback once and then close the panel.
 */
using UnityEngine;
using UnityEngine.Events;
using System;

public class UIPanel_Message_UseGold: UI_Panel
{
	//==========================================
	// Public Member Variable
	//==========================================
    public UIGrid m_Grid;

    public GameObject m_Group_Gold;
    public GameObject m_Group_Elixir;

    public UILabel m_Label_Title;
    public UILabel m_Label_Message;
    public UILabel m_Label_NeedGold;
    public UILabel m_Label_Gold;
    public UILabel m_Label_Elixir;

    public GameObject m_Group_SingleButton;
    public GameObject m_Group_CoupleButton;

	//==========================================
	// Member Variable
	//==========================================
    private UnityAction<bool> m_Callback;

    private bool m_isInvalidateState = false;

    //==========================================
    // Private Member Function
    //==========================================
    protected override void OnAwake()
    {
        UI.AddPanel(this);

        EnableFade(0.2f, 0.15f);
    }

    #region Unity Member Function
    private void OnEnable()
    {
        m_isInvalidateState = false;
        Invalidate();
    }

    protected override void OnInvalidate()
    {
        m_isInvalidateState = true;

        RefreshSetting();
    }
    #endregion
    #region Member Function
    private void RefreshSetting()
    {
        if (m_isInvalidateState == false) return;
    }

    public void SetMessage_Gold(int title_key, string message, int useGold, UnityAction<bool> callback = null)
    {
        m_Label_Title.text = LocalizationManager.Instance.GetTextValue(title_key, LanguageDefine.Type.Common, LanguageDefine.StringType.name);
        m_Label_Message.text = message;

        // Held amounts are read here at call time, so the labels change only on the next
        // SetMessage call.
        int haveGold = DataManager.Instance.m_RecvUserData.m_nGold;

        // [e50000FF] and [FFFFFFFF] are NGUI color tags for the held amount: red when the cost
        // exceeds it, white otherwise.
        if (useGold > haveGold)
        {
            // The #,### format prints zero as an empty string, so a held amount of zero or less is
            // written as a literal 0. For example, useGold 1500 with 0 held gives "1,500 /
            // [e50000FF]0".
            if (haveGold <= 0)
                m_Label_Gold.text = string.Format("{0:#,###} / [e50000FF]0", useGold, haveGold);
            else
                m_Label_Gold.text = string.Format("{0:#,###} / [e50000FF]{1:#,###}", useGold, haveGold);
        }
        else
        {
            m_Label_Gold.text = string.Format("{0:#,###} / [FFFFFFFF]{1:#,###}", useGold, haveGold);
        }

        // Gold always gets both buttons here, even when the cost exceeds the held gold.
        m_Group_SingleButton.SetActive(false);
        m_Group_CoupleButton.SetActive(true);

        m_Group_Gold.SetActive(true);
        m_Group_Elixir.SetActive(false);

        // The grid is vertical when one resource group is shown; the combined variant switches it
        // to horizontal for both.
        m_Grid.arrangement = UIGrid.Arrangement.Vertical;
        m_Grid.enabled = true;

        m_Callback = callback;
    }

    public void SetMessage_Elixir(int title_key, string message, int useElixir, UnityAction<bool> callback = null)
    {
        m_Label_Title.text = LocalizationManager.Instance.GetTextValue(title_key, LanguageDefine.Type.Common, LanguageDefine.StringType.name);
        m_Label_Message.text = message;

        int haveElixir = DataManager.Instance.m_RecvUserData.m_nElixir;
        // Being short on elixir leaves only the single-button group, as in the combined variant.
        if(useElixir > haveElixir)
        {
            m_Label_Elixir.text = string.Format("{0:#,###} / [e50000FF]{1:#,###}", useElixir, haveElixir);
            m_Group_SingleButton.SetActive(true);
            m_Group_CoupleButton.SetActive(false);
        }
        else
        {
            m_Label_Elixir.text = string.Format("{0:#,###} / [FFFFFFFF]{1:#,###}", useElixir, haveElixir);
            m_Group_SingleButton.SetActive(false);
            m_Group_CoupleButton.SetActive(true);
        }

        m_Group_Gold.SetActive(false);
        m_Group_Elixir.SetActive(true);

        m_Grid.arrangement = UIGrid.Arrangement.Vertical;
        m_Grid.enabled = true;

        m_Callback = callback;
    }

    public void SetMessage_GoldElixir(int title_key, string message, int useGold, int useElixir, UnityAction<bool> callback = null)
    {
        m_Label_Title.text = LocalizationManager.Instance.GetTextValue(title_key, LanguageDefine.Type.Common, LanguageDefine.StringType.name);
        m_Label_Message.text = message;

        int haveGold = DataManager.Instance.m_RecvUserData.m_nGold;
        int haveElixir = DataManager.Instance.m_RecvUserData.m_nElixir;

        // The elixir check below keeps the single button when gold is short, so the confirm
        // button only appears when both are affordable.
        if (useGold > haveGold)
        {
            m_Label_Gold.text = string.Format("{0:#,###} / [e50000FF]{1:#,###}", useGold, haveGold);
            m_Group_SingleButton.SetActive(true);
            m_Group_CoupleButton.SetActive(false);
        }
        else
        {
            m_Label_Gold.text = string.Format("{0:#,###} / [FFFFFFFF]{1:#,###}", useGold, haveGold);
            m_Group_SingleButton.SetActive(false);
            m_Group_CoupleButton.SetActive(true);
        }

        if (useElixir > haveElixir)
        {
            m_Label_Elixir.text = string.Format("{0:#,###} / [e50000FF]{1:#,###}", useElixir, haveElixir);
            m_Group_SingleButton.SetActive(true);
            m_Group_CoupleButton.SetActive(false);
        }
        else
        {
            m_Label_Elixir.text = string.Format("{0:#,###} / [FFFFFFFF]{1:#,###}", useElixir, haveElixir);
            // For example, with gold 100 needed and 50 held and elixir 10 needed and 20 held, the
            // gold branch picked the single button and this line keeps it, since 100 > 50.
            m_Group_SingleButton.SetActive(useGold > haveGold);
            m_Group_CoupleButton.SetActive(useGold <= haveGold);
        }

        m_Group_Gold.SetActive(true);
        m_Group_Elixir.SetActive(true);

        // Both resource groups sit side by side.
        m_Grid.arrangement = UIGrid.Arrangement.Horizontal;
        m_Grid.enabled = true;

        m_Callback = callback;
    }
    #endregion

    #region Button Event
    public void OnButton_OK()
    {
        if (m_Callback != null)
        {
            // OK passes true and NO passes false, and the callback is then cleared so it fires at
            // most once.
            m_Callback(true);
            m_Callback = null;
        }

        OnButtonClose();
    }

    public void OnButton_NO()
    {
        if (m_Callback != null)
        {
            m_Callback(false);
            m_Callback = null;
        }

        OnButtonClose();
    }
    #endregion
}
