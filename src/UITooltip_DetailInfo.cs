/*
 * Fills the hero detail tooltip. The hero overload stores the hero, fills active-skill icons, one
 * passive icon from the talent code and the deck-buff texts. The unit overload formats stats and
 * the story text. The change-temper button relies on the hero stored by the first overload.
 */
using UnityEngine;
using System.Collections.Generic;

// 영웅 상세 정보
public class UITooltip_DetailInfo : MonoBehaviour 
{
	public UILabel					m_Label_MaxHP;
	public UILabel					m_Label_MoveSpeed;
	public UILabel					m_Label_AttackSpeed;
	public UILabel					m_Label_ContinuityAttack;
	public UILabel					m_Label_CriticalHit_1;
	public UILabel					m_Label_CriticalHit_2;
	public UILabel					m_Label_Evasion;
	public UILabel					m_Label_Time;
	public UILabel					m_Label_Range;
	public UILabel					m_Label_Story;
	public UITooltip_HeroSkillIcon[] m_HeroActiveSkillIcon;
	public UITooltip_HeroSkillIcon[] m_HeroPassiveSkillIcon;
	public UILabel					m_Label_Title_DeckBuff;
	public UILabel					m_Label_Desc_DeckBuff;

	RecvHeroInfo					m_HeroInfo;

	//--------------------------------------------------------------------------------------------------
	public void SetData(RecvHeroInfo heroInfo)
	{
		// On null, the previously stored hero is kept, so the change button still targets it.
		if( heroInfo == null )
		{
			return;
		}

		m_HeroInfo = heroInfo;

		// Only as many skills as there are icons are shown: three active skills with two icons
		// fill just the first two icons.
		for(int i=0; i < m_HeroInfo.GetListActiveSkill().Count; i++)
		{
			if(m_HeroActiveSkillIcon.Length > i)
			{
				m_HeroActiveSkillIcon[i].SetData(m_HeroInfo.GetActiveSkill(i), 1);
			}
		}

		// 패시브 스킬
		skillInfo tempInfo = null;
		// The passive icon is fed from the skill table row matching the hero's talent code.
		TableManager.Get().m_SkillInfoTable.GetData(m_HeroInfo.m_TalentCode, out tempInfo);
		if(m_HeroPassiveSkillIcon.Length > 0)
		{
			m_HeroPassiveSkillIcon[0].SetData(tempInfo, 1);
		}

		// 고유능력
		List<long> deckBuff = m_HeroInfo.GetDeckBuffSkill();
		// Each pass overwrites both labels, so only the last deck-buff skill is shown.
		for(int i=0; i < deckBuff.Count; i++)
		{
			LanguageString skillString = LocalizationManager.Instance.GetTextAllValue(deckBuff[i], LanguageDefine.Type.Skill);
			m_Label_Title_DeckBuff.text = string.Format("{0}", skillString.name);
			m_Label_Desc_DeckBuff.text = skillString.desc;
		}
	}

	/// <summary>
	/// This overload does not set m_HeroInfo, so it has no effect on the change-temper button.
	/// </summary>
	public void SetData(RecvUnitInfo unitInfo)
	{
		long hp = unitInfo.GetData_HP();
		int moveSpeed = unitInfo.GetData_MoveSpeed();
		int attackSpeed = unitInfo.GetData_AttackSpeed();
		long multiAttackChance = unitInfo.GetData_MultiAttackChance();
		long criMod = unitInfo.GetData_CritialChance();
		long criMod2 = unitInfo.GetData_CritialMod();
		long dogdeMod = unitInfo.GetData_DodgeChance();

		// 체력
		if(m_Label_MaxHP != null)
		{
			m_Label_MaxHP.text = string.Format("{0}", hp);
		}
		
		// 이동속도
		if(m_Label_MoveSpeed != null)
		{
			m_Label_MoveSpeed.text = string.Format("{0}", moveSpeed);
		}
		
		// 공격속도
		if(m_Label_AttackSpeed != null)
		{
			m_Label_AttackSpeed.text = string.Format("{0}", attackSpeed);
		}
		
		// 연속공격
		if(m_Label_ContinuityAttack != null)
		{
			// Stored values are scaled by 0.001 and shown with one decimal, so 12345 becomes
			// "12.3%".
			m_Label_ContinuityAttack.text = string.Format("{0:F1}%", multiAttackChance*0.001);
		}
		
		// 치명타 확률
		if(m_Label_CriticalHit_1 != null)
		{
			m_Label_CriticalHit_1.text = string.Format("{0:F1}%", criMod*0.001);
		}
		
		// 치명타 공격력 증가율
		if(m_Label_CriticalHit_2 != null)
		{
			m_Label_CriticalHit_2.text = string.Format("{0:F1}%", criMod2*0.001);
		}
		
		// 회피율
		if(m_Label_Evasion != null)
		{
			// Evasion uses the same scaling but is printed without a percent sign.
			m_Label_Evasion.text = string.Format("{0:F1}", (dogdeMod*0.001) );
		}
		
		// 전장 등장 시간
		if(m_Label_Time != null)
		{
			m_Label_Time.text = string.Format("{0}s", unitInfo.GetData_DeployTime());
		}

		// 공격 적정 사거리
		if(m_Label_Range != null)
		{
			m_Label_Range.text = string.Format("{0} ~ {1}", unitInfo.GetData_MinAttackRange(), unitInfo.GetData_MaxAttackRange());
		}

		// 스토리
		if(m_Label_Story != null)
		{
			LanguageString tempString = LocalizationManager.Instance.GetTextAllValue(unitInfo.m_nCode, LanguageDefine.Type.Hero);
			m_Label_Story.text = tempString.desc;
		}
	}

	//--------------------------------------------------------------------------------------------------
	// 성향 변경
	public void OnButton_ChangeBuff()
	{
		SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch);
		if( m_HeroInfo != null)
		{
			// The button does nothing until the hero overload of SetData has stored a hero.
			UI.SetVisiblePanel<UIPanel_ChangeTemper>(true,
				(panel) =>
				{
					if(panel != null)
					{
						panel.SetPassiveSkill(m_HeroInfo);
					}
				}
			);
		}
	}
}
