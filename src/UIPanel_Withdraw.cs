/*
 * Shows one scrolling text page filled from the Term localization list: either the withdrawal text
 * or the policy text. Enabling or invalidating the panel clears the title and body and scrolls
 * back to the top. If SetWithdraw or SetPolicy runs before OnEnable, its text is wiped; call it
 * after the panel is enabled.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIPanel_Withdraw : UI_Panel
{
	public UIPanel m_ScrollView;

	public UILabel label;

	private bool m_isInvalidateState;

	public UILabel m_Label_Title;

	protected override void OnAwake()
	{
		UI.AddPanel(this);
		EnableFade(0.2f, 0.15f);
	}

	protected override void OnInvalidate()
	{
		m_isInvalidateState = true;
		RefreshSetting();
	}

	private void OnEnable()
	{
		m_isInvalidateState = false;
		RefreshSetting();
	}

	public void ResetDescPos()
	{
		if (m_ScrollView != null)
		{
			SpringPanel component = m_ScrollView.GetComponent<SpringPanel>();
			if (component != null)
			{
				// Setting the spring strength to zero stops any spring motion so the view stays at
				// the origin set below.
				component.strength = 0f;
			}
			m_ScrollView.transform.localPosition = new Vector3(0f, 0f, 0f);
			m_ScrollView.clipOffset = new Vector2(0f, 0f);
		}
	}

	private void RefreshSetting()
	{
		ResetDescPos();
		m_Label_Title.text = string.Empty;
		label.text = string.Empty;
	}

	public void SetWithdraw()
	{
		// The title uses the default text lookup, while SetPolicy asks the Term list for its
		// title.
		m_Label_Title.text = LocalizationManager.Instance.GetTextValue(9910300L);
		if (label != null)
		{
			Dictionary<long, LanguageString> textList = LocalizationManager.Instance.GetTextList(LanguageDefine.Type.Term);
			if (textList != null)
			{
				string text = string.Empty;
				{
					foreach (KeyValuePair<long, LanguageString> item in textList)
					{
						// The range is inclusive at both ends. Lines are joined in the
						// dictionary's enumeration order, each followed by a newline, so an empty
						// range leaves the body blank.
						if (item.Key >= 9954000 && item.Key <= 9954021)
						{
							text += $"{item.Value.name}\n";
						}
					}
					label.text = text;
				}
			}
		}
	}

	public void SetPolicy()
	{
		m_Label_Title.text = LocalizationManager.Instance.GetTextValue(9952000L, LanguageDefine.Type.Term);
		if (label != null)
		{
			Dictionary<long, LanguageString> textList = LocalizationManager.Instance.GetTextList(LanguageDefine.Type.Term);
			if (textList != null)
			{
				string text = string.Empty;
				{
					foreach (KeyValuePair<long, LanguageString> item in textList)
					{
						// This range is separate from the withdrawal range, so the two pages never
						// share lines.
						if (item.Key >= 9953000 && item.Key <= 9953067)
						{
							text += $"{item.Value.name}\n";
						}
					}
					label.text = text;
				}
			}
		}
	}

	public override void OnButtonClose()
	{
		// Closing plays the cancel sound instead of the touch sound used elsewhere.
		SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Cancel);
		SetVisible(false);
	}
}
