using UnityEngine;

/// <summary>
/// A talent that cannot be raised (locked or at its last level): its name, description and tier.
/// </summary>
public class UIPanel_HeroTemper_Info : UI_Panel
{
	public UILabel m_Label_Name;
	public UILabel m_Label_Desc;
	public UILabel m_Label_Tier;

	protected override void OnAwake()
	{
		UI.AddPanel(this);
		EnableFade(0.2f, 0.15f);
	}

	public void SetData(talentInfo info, int tier)
	{
		m_Label_Name.text = LocalizationManager.Instance.GetTextValue(info.code, LanguageDefine.Type.Skill, LanguageDefine.StringType.name);
		m_Label_Desc.text = LocalizationManager.Instance.GetTextValue(info.code, LanguageDefine.Type.Skill, LanguageDefine.StringType.desc);
		m_Label_Tier.text = tier.ToString();
	}
}
