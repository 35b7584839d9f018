/*
 * Shows a message box with a title, a body and either one or two buttons. It keeps an optional
 * callback, reports the chosen button through it once, and then asks UI to close the box.
 */
using UnityEngine;

public class UIPanel_StageClearMessage : UI_Panel
{
	public UILabel m_Label_Title;
	public UILabel m_Label_Message;
	public UILabel m_Label_Title2;

	public GameObject m_Group_SingleButton;
	public GameObject m_Group_CoupleButton;

	public GameObject symbol1;
	public GameObject symbol2;

	private UnityEngine.Events.UnityAction<bool> m_Callback;

	protected override void OnAwake()
	{
		UI.AddPanel(this);
		EnableFade(0.2f, 0.15f);

		// When created under the in-game mode parent named here, the panel starts hidden.
		if (base.gameObject.transform.parent.name.Equals("UI_InGame_Main_Mode1(Clone)"))
		{
			base.gameObject.SetActive(false);
		}
	}

	private void OnDestroy()
	{
	}

	public void SetMessage(string title, string message, bool singleButton = true, UnityEngine.Events.UnityAction<bool> callback = null)
	{
		m_Label_Title.text = title;
		m_Label_Message.text = message;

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

	//------------------------------------------------------------------------------
    public void SetMessage(string title, string message, string title2, bool singleButton = true, UnityEngine.Events.UnityAction<bool> callback = null)
    {
        // title2 must not be null, since its Length is read. A non-empty title2 replaces the main
        // title and hides both symbols; an empty one restores them.
        m_Label_Title.text = title;
		m_Label_Title2.text = title2;
        m_Label_Message.text = message;

		if (title2.Length > 0)
		{
			m_Label_Title2.gameObject.SetActive(true);
			m_Label_Title.gameObject.SetActive(false);
			
			symbol1.SetActive(false);
			symbol2.SetActive(false);
		}
		else
		{
			m_Label_Title2.gameObject.SetActive(false);

			symbol1.SetActive(true);
			symbol2.SetActive(true);
			m_Label_Title.gameObject.SetActive(true);
		}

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

	public void OnButton_OK()
	{
		if (m_Callback != null)
		{
			m_Callback(true);
			// Cleared after the call so a repeated press cannot invoke the callback twice.
			m_Callback = null;
		}

		UI.OnClose_StageClearMessageBox(false);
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
		// The close button follows the layout: with one button it acts as OK and passes true, and
		// with two it acts as NO and passes false.
		if (m_Group_SingleButton.activeSelf == true)
			OnButton_OK();
		else
			OnButton_NO();
	}
}
