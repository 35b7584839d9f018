using UnityEngine;

/// <summary>
/// A skill's icon and name (state 1: the hero has it; CommonDefine.UI.SkillState.Enchant_State: a
/// talent to choose). A null skill leaves the icon empty.
/// </summary>
public class UITooltip_HeroSkillIcon : MonoBehaviour
{
	public UISprite m_Sprite_Icon;
	public UILabel m_Label_Name;

	private skillInfo m_SkillInfo = null;
	private int m_State = 0;

	public void SetData(skillInfo info, int state)
	{
		m_SkillInfo = info;
		m_State = state;
		if (info == null)
		{
			m_Sprite_Icon.spriteName = string.Empty;
			m_Label_Name.text = string.Empty;
			return;
		}
		m_Sprite_Icon.spriteName = info.icon;
		m_Label_Name.text = LocalizationManager.Instance.GetTextValue(info.code, LanguageDefine.Type.Skill, LanguageDefine.StringType.name);
	}
}
