/*
 * Lets the player type a new user name and checks it locally before sending it. It goes out either
 * as the last tutorial step, together with the character chosen on the character-select panel, or
 * as a normal name-save request.
 */
using UnityEngine;

public class UIPanel_SetUserName : UI_Panel
{
	public GameObject m_Group_Info;
	public GameObject m_Group_Overlap;

	public UILabel m_Label_Title;
	public UILabel m_Label_Name;

	public UIInput m_Input_Name;

	protected override void OnAwake()
	{
		UI.AddPanel(this);
		EnableFade(0.2f, 0.15f);
	}

	/// <summary>
	/// Runs each time the panel is shown. The title depends on whether the tutorial is playing, and
	/// any earlier input is discarded.
	/// </summary>
	void OnEnable()
	{
		if (TutorialManager.Get().isPlay())
		{
			m_Label_Title.text = LocalizationManager.Instance.GetTextValue(853, LanguageDefine.Type.Common, LanguageDefine.StringType.name);
		}
		else
		{
			m_Label_Title.text = LocalizationManager.Instance.GetTextValue(850, LanguageDefine.Type.Common, LanguageDefine.StringType.name);
		}
		m_Input_Name.value = string.Empty;
	}

	public void OnButton_Change()
	{
		SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch);

		// The tutorial callback sends this copy rather than the field, and the field is cleared
		// after the send.
		string userName = m_Input_Name.value;
		string myName = DataManager.Instance.m_RecvUserData.m_strUserName;

		// The checks run in this order: same as the current name, then empty or containing a
		// space, then shorter than two characters. Each failure clears both the input and its
		// label before showing its own toast.
		if (myName.Equals(m_Input_Name.value))
		{
			m_Input_Name.value = string.Empty;
			m_Label_Name.text = string.Empty;

			string desc = LocalizationManager.Instance.GetTextValue(2014, LanguageDefine.Type.Error, LanguageDefine.StringType.name);
			UI.OpenToastNotice(desc);
			return;
		}

		if (m_Input_Name.value.Equals(string.Empty) || m_Input_Name.value.Contains(" "))
		{
			m_Input_Name.value = string.Empty;
			m_Label_Name.text = string.Empty;
			UI.OpenToastNotice(20402);
			return;
		}

		// Length counts UTF-16 chars, so a single Hangul syllable fails here even though
		// onChangeInput weighs it as two.
		if (m_Input_Name.value.Length < 2)
		{
			m_Input_Name.value = string.Empty;
			m_Label_Name.text = string.Empty;
			UI.OpenToastNotice(20403);
			return;
		}

		if (TutorialManager.Get().isPlay())
		{
			// In the tutorial the panel stays open. The selected slot on the character-select
			// panel indexes SelectCharterCode to choose the code that is sent, and the input is
			// cleared only if that panel was found.
			UI.GetPanel<UIPanel_CharacterSelect>(delegate (UIPanel_CharacterSelect panel)
			{
				if (panel != null)
				{
					int index = panel.GetSelectIndex();
					long code = CommonDefine.UI.SelectCharterCode[index];

					WebPacketManager.Instance.Send_Packet_TutorialLastStep(100, userName, code);

					m_Input_Name.value = string.Empty;
					m_Label_Name.text = string.Empty;
				}
			});
		}
		else
		{
			// Outside the tutorial the save request is sent and the panel closes at once, without
			// waiting for any reply.
			WebPacketManager.Instance.Send_Packet_SaveUserName(userName);
			OnButtonClose();
		}
	}

	public void OnButton_Close()
	{
		SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch);
		OnButtonClose();
	}

	/// <summary>
	/// Trims the input to a weighted length of 12, counting chars in the Unicode Hangul Syllables
	/// block range as 2 and all others as 1. For example, four syllables plus five letters weigh
	/// 13, so the fifth letter is dropped.
	/// </summary>
	public void onChangeInput()
	{
		string origin = m_Input_Name.value;
		string result = string.Empty;
		int charLen = 0;
		foreach (char value in origin)
		{
			if ((int)value >= 0xAC00 && (int)value <= 0xD7AF)
			{
				charLen += 2;
			}
			else
			{
				charLen += 1;
			}
			// charLen keeps growing after the limit is passed, so once one char is dropped every
			// later char is dropped too, even a narrow one.
			if (charLen <= 12)
			{
				result += value;
			}
		}

		m_Input_Name.value = result;
	}
}
