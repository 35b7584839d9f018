/*
 * Shows one talent's name, description, level and next-level gold cost for the hero picked in
 * UIPanel_HeroTemper, and asks the server to raise it. The hero is looked up from that panel on
 * every call rather than stored, so this panel relies on that one being present. The cost set in
 * SetData is the one checked against gold on upgrade, and Callback_Upgrade closes the panel once
 * the server confirms.
 */
using UnityEngine;

/// <summary>
/// Raising one talent of the hero shown by UIPanel_HeroTemper by a level: its name, level and gold
/// cost (talentInfo.cost of the next level); OnButton_Upgrade sends hero/settalent.
/// </summary>
public class UIPanel_HeroTemper_Upgrade : UI_Panel
{
	public UILabel m_Label_Name;
	public UILabel m_Label_Desc;
	public UILabel m_Label_Level;
	public UILabel m_Label_Cost;

	private talentInfo m_TalentInfo = null;
	private int m_Tier = 0;
	private int m_Cost = 0;

	protected override void OnAwake()
	{
		UI.AddPanel(this);
		EnableFade(0.2f, 0.15f);
	}

	private RecvHeroInfo GetHero()
	{
		UIPanel_HeroTemper panel = UI.GetPanel<UIPanel_HeroTemper>();
		return panel != null ? panel.GetTargetHeroInfo() : null;
	}

	public void SetData(talentInfo info, int tier)
	{
		m_TalentInfo = info;
		m_Tier = tier;

		RecvHeroInfo hero = GetHero();
		int level = hero != null ? hero.GetTalentLevel(info.code) : 0;
		// cost[level] is the price of going from level to level+1; at or past the last entry the
		// cost is 0. Example: level 3 with three costs gives 0.
		m_Cost = level < info.cost.Count ? info.cost[level] : 0;

		m_Label_Name.text = LocalizationManager.Instance.GetTextValue(info.code, LanguageDefine.Type.Skill, LanguageDefine.StringType.name);
		m_Label_Desc.text = LocalizationManager.Instance.GetTextValue(info.code, LanguageDefine.Type.Skill, LanguageDefine.StringType.desc);
		m_Label_Level.text = string.Format("{0}/{1}", level, info.depth);
		m_Label_Cost.text = string.Format("{0}", m_Cost);
	}

	public void OnButton_Upgrade()
	{
		SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch);

		RecvHeroInfo hero = GetHero();
		if (m_TalentInfo == null || hero == null)
			return;
		// Gold is checked here with a toast, so no request is sent when the player cannot afford
		// it.
		if (DataManager.Instance.m_RecvUserData.m_nGold < m_Cost)
		{
			UI.OpenToastNotice(20045);
			return;
		}
		WebPacketManager.Instance.Send_Packet_Hero_SetTalent(hero.m_nCode, m_TalentInfo.code);
	}

	/// <summary>
	/// The talent was raised.
	/// </summary>
	public void Callback_Upgrade()
	{
		SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Upgrade_Hero, false);
		SetVisible(false);
	}
}
