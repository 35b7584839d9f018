/*
 * Fills the main-screen top bar from the user data and PVP info held by DataManager, and routes
 * its currency buttons to the shop panel. SetData reads DataManager.Instance.m_RecvUserData once
 * per field, looks up the level cap and the experience needed in TableManager tables, and skips
 * any widget reference left unassigned. The shop buttons play a touch sound and open UIPanel_Shop
 * on a tab. Two of them also hide open unit-management or hero-enchant panels and hand those
 * panels to UI.PushQueuePanel.
 */
using UnityEngine;
using System;

// 메인화면 상단 UI창
public class UIMainUI_Topbar : MonoBehaviour 
{
	public UILabel					m_Label_Name;
	public UILabel					m_Label_Level;
	public UILabel					m_Label_Exp;
	public UISlider					m_Slider_Exp;
	public UISprite					m_Sprite_Picture_Icon;
	public UISprite					m_Sprite_Nation_Icon;
	public UISprite					m_Sprite_PVPGrade;
	public UILabel					m_Label_Gold;
	public UILabel					m_Label_Cash;
	public UILabel					m_Label_Elixir;
	public UILabel					m_Label_Essence;
	public UILabel					m_Label_Honor;
	public UILabel					m_Label_PVPGrade;

	// 데이터 설정
	public void SetData()
	{
		// Stays 0 when no user data has arrived, so the level label shows "Lv.0" and the other
		// fields keep their previous values.
		int level = 0;
		// The level label is written before the null check below, so it updates even when nothing
		// else can.
		if(DataManager.Instance.m_RecvUserData != null)
		{
			level = DataManager.Instance.m_RecvUserData.m_nLevel;
		}

		// 레벨
		if(m_Label_Level != null)
		{
			m_Label_Level.text = string.Format("Lv.{0}", level);
		}

		// Every field below needs user data, so the method stops here once the level label is set.
		if(DataManager.Instance.m_RecvUserData == null)
		{
			return;
		}

		// 이름
		if(m_Label_Name != null)
		{
			m_Label_Name.text = DataManager.Instance.m_RecvUserData.m_strUserName;
		}
		
		// 프로필 사진
		if(m_Sprite_Picture_Icon != null)
		{
			m_Sprite_Picture_Icon.spriteName = CommonDefine.UI.GetPictureName(DataManager.Instance.m_RecvUserData.m_nIconNumber);
		}

		// 국가 아이콘
		if(m_Sprite_Nation_Icon != null)
		{
			m_Sprite_Nation_Icon.spriteName =CommonDefine.UI.GetNationName(DataManager.Instance.m_RecvUserData.m_nIconNation);
		}

		// 보유 골드
		if(m_Label_Gold != null)
		{
			// The "#,###" custom format prints zero as an empty string, so zero and negative
			// amounts are written as "0" explicitly. 1234567 becomes "1,234,567". The same guard
			// repeats for each currency below.
			if(DataManager.Instance.m_RecvUserData.m_nGold <= 0)
			{
				m_Label_Gold.text = "0";
			}
			else
			{
				m_Label_Gold.text = string.Format("{0:#,###}", DataManager.Instance.m_RecvUserData.m_nGold);
			}
		}

		// 보유 다이아
		if(m_Label_Cash != null)
		{
			if(DataManager.Instance.m_RecvUserData.m_nCash <= 0)
			{
				m_Label_Cash.text = "0";
			}
			else
			{
				m_Label_Cash.text = string.Format("{0:#,###}", DataManager.Instance.m_RecvUserData.m_nCash);
			}
		}

		// 보유 엘릭서
		if(m_Label_Elixir != null)
		{
			if(DataManager.Instance.m_RecvUserData.m_nElixir <= 0)
			{
				m_Label_Elixir.text = "0";
			}
			else
			{
				m_Label_Elixir.text = string.Format("{0:#,###}", DataManager.Instance.m_RecvUserData.m_nElixir);
			}
		}

		// 보유 에센스
		if(m_Label_Essence != null)
		{
			if(DataManager.Instance.m_RecvUserData.m_Essence <= 0)
			{
				m_Label_Essence.text = "0";
			}
			else
			{
				m_Label_Essence.text = string.Format("{0:#,###}", DataManager.Instance.m_RecvUserData.m_Essence);
			}
		}

		// 보유 명예
		if(m_Label_Honor != null)
		{
			if(DataManager.Instance.m_RecvUserData.m_nHonor <= 0)
			{
				m_Label_Honor.text = "0";
			}
			else
			{
				m_Label_Honor.text = string.Format("{0:#,###}", DataManager.Instance.m_RecvUserData.m_nHonor);
			}
		}

		// 경험치
		if(m_Slider_Exp != null)
		{	
			bool finish = false;

			commonInfo commonData = null;
			// Row 1 of the common info table is read as the level cap. If that row is missing, the
			// bar falls through to the experience-table path.
			TableManager.Get().m_CommonInfoTable.GetData(1, out commonData);
			if(commonData != null)
			{
				// At or past the cap, the bar is filled and the label shows localized common text
				// 1005 instead of numbers.
				if( level >= commonData.param )
				{
					m_Slider_Exp.value = 1.0f;
					// Max
					m_Label_Exp.text = LocalizationManager.Instance.GetTextValue(1005, LanguageDefine.Type.Common, LanguageDefine.StringType.name);
					finish = true;
				}
			}

			if( finish == false)
			{
				playerExpInfo pInfo = null;
				// The experience table is keyed by the current level. For example, 150 exp against
				// a row needing 600 gives a slider value of 0.25 and the label "150 / 600". With
				// no row for the level, the slider and label keep their old values.
				TableManager.Get().m_PlayerExpInfoTable.GetData(level, out pInfo);
				if(pInfo != null)
				{
					float value = (float)DataManager.Instance.m_RecvUserData.m_nExp / (float)pInfo.exp;
					m_Slider_Exp.value = value;
					m_Label_Exp.text = string.Format("{0} / {1}", DataManager.Instance.m_RecvUserData.m_nExp, pInfo.exp);
				}
			}
		}

		// The PVP info grade takes priority. A value of 0 or less falls back to the grade stored
		// in the user data.
		int grade = DataManager.Instance.m_RecvPvpInfo.m_nGrade;
		if(grade <= 0)
		{
			grade = DataManager.Instance.m_RecvUserData.m_nGrade;
		}

		// pvp 포인트
		if(m_Label_PVPGrade != null)
		{
			// Win points use the same fallback: a value of 0 or less in the PVP info is replaced
			// by the user-data value.
			int winPoint = DataManager.Instance.m_RecvPvpInfo.m_nWinPoint;
			if(winPoint <= 0)
			{
				winPoint = DataManager.Instance.m_RecvUserData.m_nWinPoint;
			}
			
			m_Label_PVPGrade.text = winPoint.ToString();
		}

		// PVP 마크
		if(m_Sprite_PVPGrade != null)
		{
			// The sprite index is one above the grade, so grade 0 selects "Challenge_Class_1".
			m_Sprite_PVPGrade.spriteName = string.Format("Challenge_Class_{0}", (grade + 1));
		}
	}

	//--------------------------------------------------------------------------------------------------
	// 상점이동(골드)
	public void OnButton_ShopGold()
	{
		SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch);
		//상점창으로
		UI.SetVisiblePanel<UIPanel_Shop>(true, true,
			(panel) =>
			{
				// This runs only after the shop panel is shown. Each other panel is closed and
				// queued only if it is currently visible.
				panel.OpenResourceShop();
				// 유닛메니지 창이 켜져 있다면
				UIPanel_UnitManage subPanel = UI.GetPanel<UIPanel_UnitManage>();
				if(subPanel != null && subPanel.IsVisible() == true)
				{
					// 유닛 메니지 창 닫기
					UI.SetVisiblePanel<UIPanel_UnitManage>(false, false,
						(ObjectInPanel) => 
						{
							if(ObjectInPanel != null)
							{
								// 인벤토리 캐릭터 닫기 연출
								UI_CharacterManager.Instance.CloseInventoryHero();

								// 유닛 업그레이드 창이 켜져있다면 끄기
								UI.SetVisiblePanel<UIPanel_UnitUpgrade>(false);

								// 유닛 메니지 창 넣기
								UI.PushQueuePanel(ObjectInPanel);
							}
						});	
				}

				// 영웅 각인 창이 켜져 있다면
				UIPanel_HeroEnchant subPanel_2 = UI.GetPanel<UIPanel_HeroEnchant>();
				if(subPanel_2 != null && subPanel_2.IsVisible() == true)
				{
					// 영웅 각인 창 닫기
					UI.SetVisiblePanel<UIPanel_HeroEnchant>(false, false,
						(ObjectInPanel) => 
						{
							if(ObjectInPanel != null)
							{
								// 유닛 메니지 창 넣기
								UI.PushQueuePanel(ObjectInPanel);
							}
						});	
				}
			}
		);
	}

	// 상점이동(엘릭서)
	public void OnButton_ShopElixir()
	{
		SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch);
		//상점창으로
		UI.SetVisiblePanel<UIPanel_Shop>(true, true,
			(panel) =>
			{
				// Unlike the gold and diamond buttons, this path leaves other open panels as they
				// are.
				panel.OpenResourceShop();
			}
		);
	}

	// 상점이동(다이아)
	public void OnButton_ShopCash()
	{
		SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch);
		//상점창으로
		UI.SetVisiblePanel<UIPanel_Shop>(true, true,
			(panel) =>
			{
				// Only the unit-management panel is closed here; a visible hero-enchant panel
				// stays open.
				panel.OpenDiamondShop();
				// 유닛메니지 창이 켜져 있다면
				UIPanel_UnitManage subPanel = UI.GetPanel<UIPanel_UnitManage>();
				if(subPanel != null && subPanel.IsVisible() == true)
				{
					// 유닛 메니지 창 닫기
					UI.SetVisiblePanel<UIPanel_UnitManage>(false, false,
						(ObjectInPanel) => 
						{
							if(ObjectInPanel != null)
							{
								// 인벤토리 캐릭터 닫기 연출
								UI_CharacterManager.Instance.CloseInventoryHero();

								// 유닛 업그레이드 창이 켜져있다면 끄기
								UI.SetVisiblePanel<UIPanel_UnitUpgrade>(false);

								// 유닛 메니지 창 넣기
								UI.PushQueuePanel(ObjectInPanel);
							}
						});	
				}
			}
		);
	}
}
