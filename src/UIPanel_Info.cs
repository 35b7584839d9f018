/*
 * Shows a reward's localized name and description at a local position in the panel. The position
 * is applied even when info is null, and in that case the labels keep their previous text.
 */
using UnityEngine;

/// <summary>
/// A reward's name and description shown beside it (pos).
/// </summary>
public class UIPanel_Info : UI_Panel
{
	public Transform m_Transform_Pos;
	public UILabel m_Label_Name;
	public UILabel m_Label_Desc;

	protected override void OnAwake()
	{
		UI.AddPanel(this);
		EnableFade(0.2f, 0.15f);
	}

	public void SetData(Vector3 pos, RewardItemInfo info)
	{
		m_Transform_Pos.localPosition = pos;
		if (info == null)
			return;
		LanguageString text = LocalizationManager.Instance.GetTextAllValue(info.code, LanguageDefine.Type.Item);
		m_Label_Name.text = text.name;
		m_Label_Desc.text = text.desc;
	}
}
