/*
 * Fills a hero tooltip from a RecvHeroInfo and handles its buttons. SetData is the entry point: it
 * chooses between a token-collection view for an unowned hero and an enchant view for an owned
 * one, stores the hero in m_HeroInfo, resets scrolling and tabs, then writes the stat, text, icon
 * and equipment widgets. The button handlers later read m_HeroInfo, so they act on whichever hero
 * SetData received last, and the previous/next handlers feed a neighbouring hero back through the
 * tooltip panel. Hero management and hero making either switch panels or send a request, with a
 * local shortcut while a tutorial is running.
 */
using UnityEngine;
using System.Collections.Generic;

public class UITooltip_HeroInfo : MonoBehaviour
{
	public UIPanel m_ScrollView;

	/// <summary>
	/// Tab highlight objects: index 0 marks the normal-info tab and index 1 the detail-info tab,
	/// and only the selected index is left active after SetData or a tab switch.
	/// </summary>
	public GameObject[] m_Button_Tab;

	public UITooltip_HeroIcon m_HeroIcon;

	//  Enchant
	public GameObject[]		m_Object_Enchant;
	public GameObject		m_Object_Notice;
	public GameObject		m_Group_NoHero;
	public GameObject		m_Group_Hero;
	public UILabel			m_Label_NeedGetHeroToken;
	public UISprite			m_Sprite_NeedGetHeroToken;
	public GameObject		m_Button_NeedGetHeroToken_Disable;
	public GameObject		m_Button_Enchant;
	public GameObject		m_Button_Enchant_Max;

	public UILabel m_Label_Name;

	public UILabel m_Label_Tribe;
	public UILabel m_Label_Type;
	public UISprite m_Sprite_Tribe_Icon;
	public UISprite m_Sprite_Type_Icon;
	public UILabel m_Label_Attack;
	public UILabel m_Label_Defence;
	public UILabel m_Label_HP;
	public UILabel m_Label_DeployTime;
	public UILabel m_Label_MoveSpeed;
	public UILabel m_Label_AttackSpeed;
	public UILabel m_Label_CritChance;
	public UILabel m_Label_CritMod;
	public UILabel m_Label_AttakRange;
	public UILabel m_Label_Attack_Add;
	public UILabel m_Label_Defence_Add;
	public UILabel m_Label_HP_Add;
	public UILabel m_Label_DeployTime_Add;
	public UILabel m_Label_CritChance_Add;
	public UILabel m_Label_CritMod_Add;

	public UILabel m_Label_Feature;
	public UILabel m_Label_Story;
	public Transform m_Pos_Story;

	public GameObject m_Group_NormalInfo;
	public GameObject m_Group_DetailInfo;

	public UITooltip_DetailInfo m_DetailInfo;

	public UITooltip_HeroItemIcon[] m_HeroItemIcon;	//  0 : weapon, 1: armor, 2: ring, 3: acce

	public GameObject[] m_Object_New;

	public UISprite m_EnableEquip_Weapon;
	public UISprite m_EnableEquip_Armor;
	public UISprite m_EnableEquip_Ring;
	public UISprite m_EnableEquip_Acce;

	public GameObject		m_Object_Management;
	public GameObject		m_Group_ArrowButton;


	public UILabel			m_Label_NeedToken;

	public UILabel			m_Label_OwnEssence;

	public UILabel			m_Label_Tribe2;
	public UILabel			m_Label_Type2;
	public UISprite			m_Sprite_Tribe_Icon2;
	public UISprite			m_Sprite_Type_Icon2;

	/// <summary>
	/// Chooses which story-label layout SetData uses: true gives the management-screen offsets,
	/// false the tooltip offsets.
	/// </summary>
	public bool m_IsHeroManage = false;

	/// <summary>
	/// Hero last passed to SetData, read by the tab, navigation, management and make handlers; the
	/// navigation and make handlers skip their work while it is still null.
	/// </summary>
	RecvHeroInfo m_HeroInfo;
	/// <summary>
	/// Returns the scroll view to its start by zeroing its local position and clip offset together,
	/// with the spring component's strength set to zero first.
	/// </summary>
	public void ResetPos()
	{
		
		if (m_ScrollView == null)
			return;

		SpringPanel panel = m_ScrollView.GetComponent<SpringPanel>();
		if (panel != null)
		{
			panel.strength = 0;
		}

		m_ScrollView.transform.localPosition = new Vector3 (0, 0, 0);
		m_ScrollView.clipOffset = new Vector2 (0, 0);
	}

	/// <summary>
	/// Null input returns with the tooltip unchanged; use is only forwarded to the hero icon, and
	/// viewArrowButton only toggles the arrow group.
	/// </summary>
	public void SetData(RecvHeroInfo heroInfo, bool use, bool viewArrowButton = true)
	{ 
		if (heroInfo == null)
			return;

		// The notice starts hidden, so it shows only when one of the token checks below turns it
		// on.
		if (m_Object_Notice != null) {
			m_Object_Notice.SetActive (false);
		}

		// The hero counts as unowned when the owned-hero data has no entry for its prt code; then
		// the token-collection view replaces the enchant view.
		if (DataManager.Instance.m_RecvHeroData.GetRecvHeroInfo_PrtCode (heroInfo.GetData_PrtCode ()) == null) {
			if (m_Group_NoHero != null) {
				m_Group_NoHero.SetActive (true);
			}

			if (m_Group_Hero != null) {
				m_Group_Hero.SetActive (false);
			}

			// A missing token item means zero tokens held, e.g. a make amount of 100 gives
			// "0/100", an empty bar and the disabled overlay.
			RecvItemInfo itemInfo = DataManager.Instance.m_RecvItemData.GetItemInfo_Token (heroInfo.GetData_TokenCode ());
			if (itemInfo == null) {
				//  조각개수가 하나도 없다
				if (m_Label_NeedGetHeroToken != null) {
					m_Label_NeedGetHeroToken.text = string.Format ("0/{0}",heroInfo.GetData_MakeTokenAmount());
				}

				if (m_Sprite_NeedGetHeroToken != null) {
					m_Sprite_NeedGetHeroToken.fillAmount = 0f;
				}

				//  버튼 비활성화
				if (m_Button_NeedGetHeroToken_Disable != null) {
					m_Button_NeedGetHeroToken_Disable.SetActive (true);
				}
			} else {
				//  010/100

				if (m_Label_NeedGetHeroToken != null) {
					m_Label_NeedGetHeroToken.text = string.Format ("{0}/{1}",itemInfo.m_nCount,heroInfo.GetData_MakeTokenAmount());
				}

				//  이상태면 모은것
				if (itemInfo.m_nCount >= heroInfo.GetData_MakeTokenAmount()) {
					if (m_Sprite_NeedGetHeroToken != null) {
						m_Sprite_NeedGetHeroToken.fillAmount = 1f;
					}

					if (m_Button_NeedGetHeroToken_Disable != null) {
						m_Button_NeedGetHeroToken_Disable.SetActive (false);
					}

					if (m_Object_Notice != null) {
						m_Object_Notice.SetActive (true);
					}
				} else {
					// Partial progress as a ratio, e.g. 10 of 100 tokens fills 0.1 of the bar.
					float fAmount = ((float)itemInfo.m_nCount) / ((float)heroInfo.GetData_MakeTokenAmount ());
					if (m_Sprite_NeedGetHeroToken != null) {
						m_Sprite_NeedGetHeroToken.fillAmount = fAmount;
					}

					if (m_Button_NeedGetHeroToken_Disable != null) {
						m_Button_NeedGetHeroToken_Disable.SetActive (true);
					}
				}
			}
		} else {
			if (m_Group_NoHero != null) {
				m_Group_NoHero.SetActive (false);
			}

			if (m_Group_Hero != null) {
				m_Group_Hero.SetActive (true);
			}

			//  최대치면
			if (heroInfo.GetData_Enchant () >= CommonDefine.Hero.MaxEnchantLevel ()) {
				if (m_Button_Enchant != null) {
					m_Button_Enchant.SetActive (false);
				}
				if (m_Button_Enchant_Max != null) {
					m_Button_Enchant_Max.SetActive (true);
				}
			} else {
				//  최대치가 아니면
				if (m_Button_Enchant != null) {
					m_Button_Enchant.SetActive (true);
				}
				if (m_Button_Enchant_Max != null) {
					m_Button_Enchant_Max.SetActive (false);
				}

				// Below the maximum, the notice lights when held tokens reach GetData_TokenAmount,
				// the enchant cost, which is read separately from the make cost used above.
				RecvItemInfo itemInfo = DataManager.Instance.m_RecvItemData.GetItemInfo_Token (heroInfo.GetData_TokenCode ());
				if (itemInfo != null) {
					if (itemInfo.m_nCount >= heroInfo.GetData_TokenAmount ()) {
						if (m_Object_Notice != null) {
							m_Object_Notice.SetActive (true);
						}
					}
				}
            }
		}
		// reset position
		ResetPos();

		// Stored after ResetPos and before the widgets below read it.
		m_HeroInfo = heroInfo;

		if (m_Group_ArrowButton != null) {
			m_Group_ArrowButton.SetActive(viewArrowButton);
		}

		//  일반 정보
		if (m_Group_NormalInfo != null)
		{
			m_Group_NormalInfo.SetActive(true);
		}

		//  세부정보
		if (m_Group_DetailInfo != null)
		{
			m_Group_DetailInfo.SetActive(false);
		}

		// Tab 0 is selected and the normal group shown, so each new hero opens on the normal-info
		// view.
		for (int i = 0; i < m_Button_Tab.Length; i++)
		{
			if (i.Equals(0))
			{
				m_Button_Tab[i].SetActive(true);
			}
			else
			{
				m_Button_Tab[i].SetActive(false);
			}
		}

		// Each equip index feeds the icon of the same index (0 weapon, 1 armor, 2 ring, 3
		// accessory); the loop only handles indices that m_Object_New also has, and the new
		// markers are hidden.
		for(int i = 0; i < m_HeroInfo.GetListEquip().Count; i++)
		{
			if(m_Object_New.Length > i)
			{
				bool bVisible = m_HeroItemIcon[i].SetData(m_HeroInfo.GetEquip(i));

					m_Object_New[i].SetActive(false);
			}
		}

		//  강화정보
		for (int i = 0; i < m_Object_Enchant.Length; i++)
		{
			if (m_HeroInfo.GetData_Enchant() > i)
			{
				m_Object_Enchant[i].SetActive(true);
			}
			else
			{
				m_Object_Enchant[i].SetActive(false);
			}
		}

		//	영웅 정보
		if (m_HeroIcon != null)
        {
			m_HeroIcon.SetData(m_HeroInfo, use);
		}

		// Equipment speed totals are added to a base of 100000 and passed with the hero's base
		// speed to GetMultipleRatio; the results pick speed names rather than numbers.
		int total_movespeed = 100000 + m_HeroInfo.GetEquipTotal_MoveSpeed();
		int total_attackspeed = 100000 + m_HeroInfo.GetEquipTotal_AtkSpeed();

		// 실제 움직이는 속도
		int total_movespeed2 = GameWorldUtil.GetMultipleRatio(m_HeroInfo.GetData_MoveSpeed(), total_movespeed );
		int total_attackspeed2 = GameWorldUtil.GetMultipleRatio(m_HeroInfo.GetData_AttackSpeed(), total_attackspeed);

		int critChance = m_HeroInfo.GetData_CritialChance();
		int critChanceArm = m_HeroInfo.GetEquipTotal_CriChance ();
		int critMod = m_HeroInfo.GetData_CritialMod ();
		int critModArm = m_HeroInfo.GetEquipTotal_CriMod ();

		//  이름													
		if (m_Label_Name != null)
		{
			m_Label_Name.text = heroInfo.GetData_FullName ();
		}

		//	공격력
		//  증가공격력
		if (m_Label_Attack != null)
		{
			m_Label_Attack.text = string.Format ("{0}",heroInfo.GetData_Attack());
		}
		if (m_Label_Attack_Add != null)
		{
			// Flat and percent attack bonuses are summed, e.g. 50 and 10 give "+60"; a sum of zero
			// or less blanks the label.
			if ((heroInfo.GetEquipTotal_Attack () + heroInfo.GetEquipTotal_AttackPercent ()) <= 0)
				m_Label_Attack_Add.text = string.Empty;
			else
				m_Label_Attack_Add.text = string.Format ("+{0}", heroInfo.GetEquipTotal_Attack () + heroInfo.GetEquipTotal_AttackPercent ());
		}

		if (m_Label_Defence != null)
		{
			m_Label_Defence.text = string.Format ("{0}",heroInfo.GetData_Defence());
		}
		if (m_Label_Defence_Add != null)
		{
			if ((heroInfo.GetEquipTotal_Defence ()) <= 0)
				m_Label_Defence_Add.text = string.Empty;
			else
				m_Label_Defence_Add.text = string.Format ("+{0}", heroInfo.GetEquipTotal_Defence ());
		}
		if (m_Label_HP != null)
		{
			m_Label_HP.text = string.Format ("{0}",heroInfo.GetData_HP());
		}
		if (m_Label_HP_Add != null)
		{
			if ((heroInfo.GetEquipTotal_HP () + heroInfo.GetEquipTotal_HPPercent ()) <= 0)
				m_Label_HP_Add.text = string.Empty;
			else
				m_Label_HP_Add.text = string.Format ("+{0}", heroInfo.GetEquipTotal_HP () + heroInfo.GetEquipTotal_HPPercent ());		
		}
		if (m_Label_DeployTime != null)
		{
			m_Label_DeployTime.text = string.Format ("{0}",heroInfo.GetData_DeployTime());
		}
		if (m_Label_DeployTime_Add != null)
		{
			if ((heroInfo.GetEquipTotal_DeployTime ()) <= 0)
				m_Label_DeployTime_Add.text = string.Empty;
			else
				m_Label_DeployTime_Add.text = string.Format ("+{0}", heroInfo.GetEquipTotal_DeployTime ());
		}
		if (m_Label_MoveSpeed != null)
		{
			m_Label_MoveSpeed.text = CommonDefine.UI.GetMoveSpeedName (total_movespeed2);
		}
		if (m_Label_AttackSpeed != null)
		{
			m_Label_AttackSpeed.text = CommonDefine.UI.GetAttackSpeedName (total_attackspeed2);
		}

		if (m_Label_CritChance != null)
		{
			// Critical values are scaled by 0.001 before the % sign, so 15000 shows as "15.0%"; F1
			// keeps one decimal.
			m_Label_CritChance.text = string.Format ("{0:F1}%", ((float)(critChance)) * 0.001f);
		}
		if (m_Label_CritChance_Add != null)
		{
			// Bonus labels appear only for a positive equipment total, as with the other add
			// labels.
			if (critChanceArm > 0) {
				m_Label_CritChance_Add.text = string.Format ("+{0:F1}%", ((float)(critChanceArm)) * 0.001f);
			}
			else {
				m_Label_CritChance_Add.text = string.Empty;
			}
		}
		if (m_Label_CritMod != null)
		{
			m_Label_CritMod.text = string.Format ("{0:F1}%", ((float)(critMod)) * 0.001f);
		}
		if (m_Label_CritMod_Add != null)
		{
			if (critModArm > 0) {
				m_Label_CritMod_Add.text = string.Format ("+{0:F1}%", ((float)(critModArm)) * 0.001f);
			}
			else {
				m_Label_CritMod_Add.text = string.Empty;
			}
		}

		if (m_Label_AttakRange != null)
		{
			m_Label_AttakRange.text = CommonDefine.UI.GetAttackRangeName (heroInfo.GetData_MaxAttackRange ());			
		}

		// desc3 fills the feature label and desc the story label, both from the hero's localized
		// entry.
		LanguageString str = LocalizationManager.Instance.GetTextAllValue(m_HeroInfo.m_nCode,LanguageDefine.Type.Hero);
		if (m_Label_Feature != null)
		{
			// The feature text is split on backslashes only to count its lines; each segment
			// pushes the story 30 units lower, e.g. three segments in the management layout put it
			// at y -487.
			string[] sArray = str.desc3.Split('\\');
			if (m_IsHeroManage == true)
				m_Pos_Story.localPosition = new Vector3(4, -397 - sArray.Length * 30, 0);
			else
				m_Pos_Story.localPosition = new Vector3(-80, -650 - sArray.Length * 30, 0);
			m_Label_Feature.text = str.desc3;			
		}

		if (m_Label_Story != null)
		{
			m_Label_Story.text = str.desc;
		}

		if (m_Label_Tribe != null)
		{
			m_Label_Tribe.text = CommonDefine.UI.Hero.GetRacial_Name(heroInfo.GetData_Race());
		}

		if (m_Label_Type != null)
		{
			m_Label_Type.text = CommonDefine.UI.Hero.GetJobClass_Name(heroInfo.GetData_Type());
		}

		if(m_Sprite_Type_Icon != null)
		{
			m_Sprite_Type_Icon.spriteName = CommonDefine.UI.Hero.GetJobClass_Icon(m_HeroInfo.GetData_Type());
		}

		if(m_Sprite_Tribe_Icon != null)
		{
			m_Sprite_Tribe_Icon.spriteName = CommonDefine.UI.Hero.GetRacial_Icon(m_HeroInfo.GetData_Race());
		}

		// 2-1 업데이트 팀, 직업 표시
		if (m_Label_Tribe2 != null)
		{
			m_Label_Tribe2.text = CommonDefine.UI.Hero.GetRacial_Name(heroInfo.GetData_Race());
		}

		if (m_Label_Type2 != null)
		{
			m_Label_Type2.text = CommonDefine.UI.Hero.GetJobClass_Name(heroInfo.GetData_Type());
		}

		if(m_Sprite_Type_Icon2 != null)
		{
			m_Sprite_Type_Icon2.spriteName = CommonDefine.UI.Hero.GetJobClass_Icon(m_HeroInfo.GetData_Type());
		}

		if(m_Sprite_Tribe_Icon2 != null)
		{
			m_Sprite_Tribe_Icon2.spriteName = CommonDefine.UI.Hero.GetRacial_Icon(m_HeroInfo.GetData_Race());
		}

		//  장착 가능 영웅
		if (m_EnableEquip_Weapon != null)
		{
			m_EnableEquip_Weapon.gameObject.SetActive(false);

			// Only the first allowed weapon type is shown; an empty list leaves the icon hidden.
			List<string> item_type = heroInfo.GetData_EnableWeapon();
			if (item_type.Count > 0)
			{
				m_EnableEquip_Weapon.gameObject.SetActive(true);
				m_EnableEquip_Weapon.spriteName = CommonDefine.Equip.GetItemType_SpriteName(item_type[0]);
			}
		}
		if (m_EnableEquip_Armor != null)
		{
			m_EnableEquip_Armor.gameObject.SetActive(false);
			
			List<string> item_type = heroInfo.GetData_EnableArmor();
			if (item_type.Count > 0)
			{
				m_EnableEquip_Armor.gameObject.SetActive(true);
				m_EnableEquip_Armor.spriteName = CommonDefine.Equip.GetItemType_SpriteName(item_type[0]);
			}
		}

		// Ring and accessory icons are shown for every hero without a lookup.
		if (m_EnableEquip_Ring != null)
		{
			m_EnableEquip_Ring.gameObject.SetActive (true);
		}

		if (m_EnableEquip_Acce != null)
		{
			m_EnableEquip_Acce.gameObject.SetActive (true);
		}

		//  관리버튼				
		if (m_Object_Management != null)
		{
			// The management button appears only while the deck-mode panel is visible.
			if (UI.IsVisiblePanel<UIPanel_DeckMode>())
			{
				m_Object_Management.SetActive(true);
			}
			else 
			{
				m_Object_Management.SetActive(false);
			}
		}

		//  승급에 필요한 조각개수
		if (m_Label_NeedToken != null){
			// Exact equality with the maximum shows the max text; otherwise the label reads held
			// over required tokens, with the held count wrapped in a color tag when the item is
			// missing or the count is short.
			if (heroInfo.GetData_Enchant ().Equals (CommonDefine.Hero.MaxEnchantLevel())) {
				m_Label_NeedToken.text = LocalizationManager.Instance.GetTextValue (62);//최대 강화입니다.
			} else {
				RecvItemInfo itemInfo = DataManager.Instance.m_RecvItemData.GetItemInfo_Token (heroInfo.GetData_TokenCode ());
				if (itemInfo == null) {
					m_Label_NeedToken.text = string.Format ("{0} : [DE0000FF]{1}[-] / {2}", LocalizationManager.Instance.GetTextValue (60), 0, heroInfo.GetData_TokenAmount ());
				} else if (heroInfo.GetData_TokenAmount () <= itemInfo.m_nCount) {
					m_Label_NeedToken.text = string.Format ("{0} : {1} / {2}", LocalizationManager.Instance.GetTextValue (60), itemInfo.m_nCount, heroInfo.GetData_TokenAmount ());
				} else {
					m_Label_NeedToken.text = string.Format ("{0} [DE0000FF]{1}[-] / {2}", LocalizationManager.Instance.GetTextValue (60), itemInfo.m_nCount, heroInfo.GetData_TokenAmount ());
				}
			}
		}

		//  보유한 새의 정수개수
		if (m_Label_OwnEssence != null)
		{
			m_Label_OwnEssence.text = string.Format("{0} : {1}",LocalizationManager.Instance.GetTextValue(61),DataManager.Instance.m_RecvUserData.m_Essence);
		}
	}

	/// <summary>
	/// When the PVP matching panel is visible this goes straight to hero management; otherwise it
	/// only asks the deck-mode panel to save, and RecvSaveDeck holds the same panel switch.
	/// </summary>
	public void OnButton_Management()
	{
		SoundManager.Get().PlayEffect (ZALRANEXEffectType.UI_Touch);

		//  팀배치창에서 온경우
		if (UI.IsVisiblePanel<UIPanel_PVPBattleMatching>()) {

			//  패널 닫고 팀배치창으로
			UI.SetVisiblePanel<UIPanel_Tooltip>(false, null);
			// Tooltip and deck-mode panels are closed and the lobby hero and main UI hidden before
			// hero management opens; its callback receives the stored hero as the target.
			UI.SetVisiblePanel<UIPanel_DeckMode>(false, null);

			UI_CharacterManager.Instance.CloseLobbyHero();
			UI.SetVisiblePanel<UIPanel_MainUI>(false);







			UI.SetVisiblePanel<UIPanel_HeroManage>(true, delegate(UIPanel_HeroManage uiPanel) 
				{
					if(uiPanel != null)
					{
						uiPanel.SetTargetHero(m_HeroInfo);
					}
				});

			return;
		}
		UI.GetPanel<UIPanel_DeckMode>(delegate(UIPanel_DeckMode panel) {
			if (panel != null) {
				panel.OnButton_Save();
			}
		});
	}

	/// <summary>
	/// Repeats the panel switch of the PVP branch of OnButton_Management, without the sound or the
	/// panel check.
	/// </summary>
	public void RecvSaveDeck()
	{
		//  팀배치창으로


		//  패널 닫고 팀배치창으로
		UI.SetVisiblePanel<UIPanel_Tooltip>(false, null);
		UI.SetVisiblePanel<UIPanel_DeckMode>(false, null);

		UI_CharacterManager.Instance.CloseLobbyHero();
		UI.SetVisiblePanel<UIPanel_MainUI>(false);


		UI.SetVisiblePanel<UIPanel_HeroManage>(true, delegate(UIPanel_HeroManage uiPanel) 
			{
				if(uiPanel != null)
				{
					uiPanel.SetTargetHero(m_HeroInfo);
				}
			});
	}

	//  표시전환
	public void OnButton_NormalInfo()
	{
		SoundManager.Get().PlayEffect (ZALRANEXEffectType.UI_Touch);

		// Pressing the tab whose group is already showing hides both groups rather than keeping it
		// open.
		if (m_Group_NormalInfo.activeSelf)
		{
			//  비활성화
			m_Group_NormalInfo.SetActive (false);
			m_Group_DetailInfo.SetActive (false);
		}
		else 
		{
			for (int i = 0; i < m_Button_Tab.Length; i++)
			{
				if (i.Equals(0))
				{
					m_Button_Tab[i].SetActive(true);
				}
				else
				{
					m_Button_Tab[i].SetActive(false);
				}
			}

			m_Group_NormalInfo.SetActive (true);
			m_Group_DetailInfo.SetActive (false);

			// The detail component is refreshed with the stored hero on either tab switch, even
			// when its group stays hidden.
			m_DetailInfo.SetData (m_HeroInfo);
		}
	}

	public void OnButton_DetailInfo()
	{
		SoundManager.Get().PlayEffect (ZALRANEXEffectType.UI_Touch);

		if (m_Group_DetailInfo.activeSelf)
		{
			//  비활성화
			m_Group_NormalInfo.SetActive (false);
			m_Group_DetailInfo.SetActive (false);
		}
		else
		{
			for (int i = 0; i < m_Button_Tab.Length; i++)
			{
				if (i.Equals(1))
				{
					m_Button_Tab[i].SetActive(true);
				}
				else
				{
					m_Button_Tab[i].SetActive(false);
				}
			}

			m_Group_NormalInfo.SetActive (false);
			m_Group_DetailInfo.SetActive (true);

			m_DetailInfo.SetData (m_HeroInfo);
		}
	}

	// 상세 이동처리
	// -이전 , +다음 
	public void OnButton_PrevHero()
	{
		SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch);

		if(m_HeroInfo != null)
		{ 
			// The neighbour is looked up by hero code; with no neighbour nothing happens.
			RecvHeroInfo prevInfo = DataManager.Instance.m_RecvHeroData.GetListRecvHeroInfo_Prev(m_HeroInfo.m_nCode);
			if(prevInfo != null)
			{
				// The tooltip is refilled with the neighbour and the deck-mode panel is pointed at
				// the same hero code.
				UI.SetVisiblePanel<UIPanel_Tooltip>(true, delegate(UIPanel_Tooltip uiPanel)
					{
						if (uiPanel != null)
						{
							uiPanel.SetHeroInfo(prevInfo, true, true);
						}
					});

				UI.GetPanel<UIPanel_DeckMode>(delegate(UIPanel_DeckMode panel) {
					if (panel != null)
					{
						panel.SetData_Hero(false, prevInfo.m_nCode);
					}
				});

			}
		}
	}

	/// <summary>
	/// Mirrors the previous-hero handler using the next entry.
	/// </summary>
	public void OnButton_NextHero()
	{
		SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch);

		if(m_HeroInfo != null)
		{ 
			RecvHeroInfo nextInfo = DataManager.Instance.m_RecvHeroData.GetListRecvHeroInfo_Next(m_HeroInfo.m_nCode);
			if(nextInfo != null)
			{
				UI.SetVisiblePanel<UIPanel_Tooltip>(true, delegate(UIPanel_Tooltip uiPanel)
					{
						if (uiPanel != null)
						{
							uiPanel.SetHeroInfo(nextInfo, true, true);
						}
					});

				UI.GetPanel<UIPanel_DeckMode>(delegate(UIPanel_DeckMode panel) {
					if (panel != null)
					{
						panel.SetData_Hero(false, nextInfo.m_nCode);
					}
				});
			}
		}
	}

	/// <summary>
	/// Uses the make cost, not the enchant cost: a missing token item returns silently, a short
	/// count opens a message box, and enough tokens either sends the make request or, during a
	/// tutorial, makes the hero locally.
	/// </summary>
	public void OnButton_HeroMake()
	{
		SoundManager.Get().PlayEffect (ZALRANEXEffectType.UI_Touch);

		if (m_HeroInfo != null)
		{ 
			long needTokenCode		= m_HeroInfo.GetData_TokenCode();
			int needTokenCount		= m_HeroInfo.GetData_MakeTokenAmount();

			RecvItemInfo item = DataManager.Instance.m_RecvItemData.GetItemInfo_Token(needTokenCode);
			if(item == null)
			{
				return;
			}

			if(needTokenCount > item.m_nCount)
			{
				UI.OpenMessageBox(10000, 315);	//  수량부족
				return;
			}
            // 튜토리얼 예외처리
            if(TutorialManager.Get() != null && TutorialManager.Get().isPlay())  //  튜토리얼이면
            {

                // Tutorial path: item, hero and unit data are edited on the client and the gacha
                // result panel shows the new hero, with no request sent.
                ItemInfo item___ = new ItemInfo();
                item___.c = 6002100;
                item___.t = 0;
                List<ItemInfo> list_item = new List<ItemInfo>();
                list_item.Add(item___);
                DataManager.Instance.m_RecvItemData.SetData(list_item, false);
                UI.SetVisiblePanel<UIPanel_HeroManage>(false);
                DataManager.Instance.m_RecvItemData.RemoveItem(6010200);
                HeroInfo hero__ = new HeroInfo();
                hero__.c = 1002100;
                DataManager.Instance.m_RecvHeroData.SetData(hero__);

                

                UI.SetVisiblePanel<UIPanel_Gacha_Result>(true, delegate (UIPanel_Gacha_Result panel)
                {
                    if (panel != null)
                    {
                        panel.SetData_HeroMake(hero__);
                    }
                });

                DataManager.Instance.m_RecvUnitData.SetData(2015101, true);
                DataManager.Instance.m_RecvUnitData.SetData(2007101, true);
            } else {
                // Outside the tutorial, the token code and make count go to the server.
                WebPacketManager.Instance.Send_Packet_Hero_Make(needTokenCode, needTokenCount);
            }
		}
	}
}
