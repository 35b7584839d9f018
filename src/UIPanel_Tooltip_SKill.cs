/*
 * Shows a hero's skills in a tooltip. SetData stores the hero, fills one active icon per active
 * skill, puts the talent looked up in the skill table into the first passive icon, and writes the
 * deck buff text. RefreshData redraws only the icons from the stored hero.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIPanel_Tooltip_SKill : UI_Panel
{
	public UITooltip_HeroSkillIcon[] m_HeroActiveSkillIcon;

	public UITooltip_HeroSkillIcon[] m_HeroPassiveSkillIcon;

	public UILabel m_Label_Title_DeckBuff;
	public UILabel m_Label_Desc_DeckBuff;

	RecvHeroInfo m_HeroInfo = null;

	protected override void OnAwake()
	{
		UI.AddPanel(this);
		EnableFade(0.2f, 0.15f);
	}

	public void SetData(RecvHeroInfo heroInfo)
	{
		m_HeroInfo = heroInfo;
		
		if (m_HeroInfo != null)
		{
			// m_HeroActiveSkillIcon needs at least as many entries as the hero has active skills.
			for (int i = 0; i < m_HeroInfo.GetListActiveSkill().Count; i++)
			{
				m_HeroActiveSkillIcon[i].SetData(m_HeroInfo.GetActiveSkill(i), 1);
			}

			skillInfo talentInfo = null;
			TableManager.Get().m_SkillInfoTable.GetData(m_HeroInfo.m_TalentCode, out talentInfo);

			m_HeroPassiveSkillIcon[0].SetData(talentInfo, 1);

			List<long> listDeckBuff = m_HeroInfo.GetDeckBuffSkill();

			// Each pass overwrites the same two labels, so only the last deck buff's name and
			// description remain; an empty list leaves the earlier text.
			for (int i = 0; i < listDeckBuff.Count; i++)
			{
				LanguageString string_BuffSkill = LocalizationManager.Instance.GetTextAllValue(listDeckBuff[i], LanguageDefine.Type.Skill);

				m_Label_Title_DeckBuff.text	= string.Format("<{0}>", string_BuffSkill.name);
				m_Label_Desc_DeckBuff.text	= string_BuffSkill.desc;
			}
		}
	}

	public void RefreshData()
	{
		if (m_HeroInfo != null)
		{
			for (int i = 0; i < m_HeroInfo.GetListActiveSkill().Count; i++)
			{
				m_HeroActiveSkillIcon[i].SetData(m_HeroInfo.GetActiveSkill(i), 1);
			}
			
			skillInfo talentInfo = null;
			TableManager.Get().m_SkillInfoTable.GetData(m_HeroInfo.m_TalentCode, out talentInfo);
			
			m_HeroPassiveSkillIcon[0].SetData(talentInfo, 1);
		}
	}

	public void OnButton_ChangeBuff()
	{
		SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch);
		
		// Before SetData has given a hero, only the sound plays.
		if (m_HeroInfo != null)
		{
			UI.SetVisiblePanel<UIPanel_ChangeTemper>(true, delegate(UIPanel_ChangeTemper panel) {
			
				if (panel != null)
				{
					panel.SetPassiveSkill(m_HeroInfo);
				}
			});
		}
	}
}
