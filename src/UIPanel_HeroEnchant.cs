/*
 * Lets the player spend hero tokens, with essence as a fallback, to raise a selected hero's
 * enchant level. SetSelectHero or RefreshData supply the hero. RefreshSetting then rebuilds the
 * token grid, which also decides how many matching tokens are used by default, and redraws the
 * gold, token and essence displays. SlotPushHeroToken and SlotPullHeroToken add or remove one used
 * token. UseEnssence covers the remaining need with essence, and OnButton_Enchant checks gold,
 * elixir and essence before sending the upgrade request.
 */
using UnityEngine;
using UnityEngine.Events;

#region HeroEnchant
//========================================================================================================
public class UIPanel_HeroEnchant : UI_Panel
{
	public UIReuseGrid m_HeroToken_Grid = null;
	public UIPanel m_ScrollView = null;
	public UIMainUI_Topbar m_TopBar_Info = null;
	public UIHeroEnchant_HeroInfo m_Enchant_HeroInfo;
	public UILabel m_Label_NeedGold = null;
	public UISprite m_Sprite_TokenGauge = null;
	public UISprite m_Sprite_EssenceGauge = null;
	public UILabel m_Label_SelectToken = null;
	public UILabel m_Label_SelectToken_Info = null;
	private UIListItem_HeroToken[] m_ListItem_HeroToken = null;

	/// <summary>
	/// Owned count of the hero's own token, filled in while building the grid. It is shown in the
	/// label when tokens alone cover the need.
	/// </summary>
	private int m_SelectTokenCount = 0;
	/// <summary>
	/// Tokens committed to the upgrade. SetList_HeroToken and the push and pull methods keep it
	/// between 0 and the hero's token amount.
	/// </summary>
	private int m_UseTokenCount = 0;
	/// <summary>
	/// Essence cost chosen for the remaining tokens, set by RefreshSetting and UseEnssence.
	/// </summary>
	private int m_UseEssenceCount = 0;

	private RecvHeroInfo m_Select_HeroInfo = null;
	/// <summary>
	/// Item that last pushed a token. SlotPullHeroToken updates its count, and choosing a new hero
	/// clears it.
	/// </summary>
	private UIListItem_HeroToken m_Select_ListItem = null;

	
	private bool m_isInvalidateState = false;

	public UIPanel_HeroEnchant()
	{
	}    
	
	//-----------------------------------------------------------------------------	
	protected override void OnAwake()
	{
		UI.AddPanel(this);
		EnableFade(0.2f,0.15f);			
	}
	
	public void SetEnableFade(float inDelay, float outDelay)
	{
		EnableFade(inDelay,outDelay);
	}
	
	protected override void OnInvalidate()
	{
		// This flag is what lets RefreshSetting run. It is set here and cleared by OnEnable.
		m_isInvalidateState = true;
		if(IsVisible() == true)
			RefreshSetting();
	}

	public void ResetPos()
	{
		if(m_ScrollView == null)
			return;
		
		SpringPanel panel = m_ScrollView.GetComponent<SpringPanel>();
		if(panel != null)
		{
			panel.strength = 0.0f;
		}
		
		m_ScrollView.transform.localPosition = new Vector3(0, 0, 0);
		m_ScrollView.clipOffset = new Vector2(0, 0);
	}


	void OnEnable()
	{
		m_isInvalidateState = false;
		// Invalidate is requested only while the panel is visible.
		if(IsVisible() == true)
			Invalidate();		
	}

	/// <summary>
	/// RefreshSetting returns early until OnInvalidate has set the flag, so this call may only
	/// store the hero. The hero info view is updated below either way.
	/// </summary>
	public void RefreshData(RecvHeroInfo info)
	{
		m_Select_HeroInfo = info;
		RefreshSetting();
		
		m_Select_ListItem = null;
		
		if(m_Enchant_HeroInfo != null)
			m_Enchant_HeroInfo.SetHeroInfo(m_Select_HeroInfo);
	}


	public void SetSelectHero(RecvHeroInfo info)
	{
		m_Select_HeroInfo = info;
		m_Select_ListItem = null;
		
		if(m_Enchant_HeroInfo != null)
			m_Enchant_HeroInfo.SetHeroInfo(m_Select_HeroInfo);		
	}


	public RecvHeroInfo GetSelectHero()
	{
		return m_Select_HeroInfo;		
	}
	

	/// <summary>
	/// m_Select_HeroInfo must be set before this runs, since its table data and token amount are
	/// read without a null check.
	/// </summary>
	public void RefreshSetting()
	{
		if(m_isInvalidateState == false)
			return;
		
		if(m_TopBar_Info != null) m_TopBar_Info.SetData();
		if(m_Enchant_HeroInfo != null) m_Enchant_HeroInfo.SetHeroInfo(m_Select_HeroInfo);

		// The counts are zeroed before SetList_HeroToken, which sets m_SelectTokenCount and
		// m_UseTokenCount from the matching token stack.
		m_SelectTokenCount = 0;
		m_UseTokenCount = 0;
		m_UseEssenceCount = 0;

		SetList_HeroToken();

		// Zero is handled separately because the format "#,###" renders zero as an empty string. A
		// positive cost such as 12500 shows as "12,500".
		if(m_Select_HeroInfo.m_TableData.enhanceGold <= 0)
		{
			m_Label_NeedGold.text = "0";
		}
		else
		{
			m_Label_NeedGold.text = string.Format("{0:#,###}", m_Select_HeroInfo.m_TableData.enhanceGold);
		}

		m_Label_SelectToken_Info.text = string.Empty;
		m_Sprite_TokenGauge.fillAmount = 0f;
		m_Sprite_EssenceGauge.fillAmount = 0f;

		// Tokens alone cover the cost, so only the token gauge is filled. For example, 10 used of
		// 10 gives a full bar.
		if(m_Select_HeroInfo.GetData_TokenAmount() <= m_UseTokenCount)
		{
			m_Label_SelectToken_Info.text = string.Format(LocalizationManager.Instance.GetTextValue(478, LanguageDefine.Type.Common, LanguageDefine.StringType.name), m_UseTokenCount);
			m_Label_SelectToken.text = string.Format("{0} / {1}", m_SelectTokenCount, m_Select_HeroInfo.GetData_TokenAmount());
			if(m_UseTokenCount <= 0)
				m_Sprite_TokenGauge.fillAmount = 0f;
			else
			{
				float value = (float)m_UseTokenCount / m_Select_HeroInfo.GetData_TokenAmount();
				m_Sprite_TokenGauge.fillAmount = value;
			}
		}
		else // 토큰보다 모자를 경우 에센스 가능하면 에센스로 표시
		{
			// Essence needed for the missing tokens is (amount minus used) times the
			// essence-per-token rate. For example, 10 needed and 4 used at a rate of 10 gives 60.
			int UseEssenceToken = (m_Select_HeroInfo.GetData_TokenAmount() - m_UseTokenCount) * CommonDefine.Hero.EssenceToToken();
			if(DataManager.Instance.m_RecvUserData.m_Essence >= UseEssenceToken)
			{
				m_Label_SelectToken.text = string.Format("{0} / {1}", m_UseTokenCount, UseEssenceToken, m_Select_HeroInfo.GetData_TokenAmount());
				m_UseEssenceCount = UseEssenceToken;
				// With some tokens used, the essence gauge is drawn on top of the token fraction.
				// With 4 of 10 tokens used, it starts from 0.4.
				if(m_UseTokenCount > 0)
				{
					m_Label_SelectToken.text = string.Format("{0} / {1}", m_SelectTokenCount + UseEssenceToken, m_Select_HeroInfo.GetData_TokenAmount());

					float value = 0f;
					if(m_UseTokenCount <= 0)
						m_Sprite_TokenGauge.fillAmount = 0f;
					else
					{
						value = (float)m_UseTokenCount / m_Select_HeroInfo.GetData_TokenAmount();
						m_Sprite_TokenGauge.fillAmount = value; 
					}
					m_Label_SelectToken_Info.text = string.Format(LocalizationManager.Instance.GetTextValue(474, LanguageDefine.Type.Common, LanguageDefine.StringType.name),  m_UseTokenCount, UseEssenceToken);

					if(UseEssenceToken <= 0)
						value = value;
					else
						value += (float)UseEssenceToken / m_Select_HeroInfo.GetData_TokenAmount(); 

					m_Sprite_EssenceGauge.fillAmount = value;
				}
				else
				{
					m_Label_SelectToken.text = string.Format("{0} / {1}", UseEssenceToken, m_Select_HeroInfo.GetData_TokenAmount());
					float value = 0f;
					if(UseEssenceToken <= 0)
						value = value;
					else
						value = (float)UseEssenceToken / m_Select_HeroInfo.GetData_TokenAmount();

					m_Sprite_EssenceGauge.fillAmount = value;

					m_Label_SelectToken_Info.text = string.Format(LocalizationManager.Instance.GetTextValue(473, LanguageDefine.Type.Common, LanguageDefine.StringType.name), UseEssenceToken);
				}
			}
			else
			{
				// Not enough essence to finish. The gauge adds essence converted to tokens using
				// float division, while the label uses integer division. Example: 4 of 10 tokens
				// and 25 essence at rate 10 gives gauges of 0.4 and 0.65 and the label "6 / 10".
				float value = 0f;
				if(m_UseTokenCount <= 0)
					value = value;
				else
					value = (float)m_UseTokenCount / m_Select_HeroInfo.GetData_TokenAmount();
				m_Sprite_TokenGauge.fillAmount = value;
				
				// Here essence is converted to tokens at the essence rate and added onto the token
				// fraction.
				value += (float)DataManager.Instance.m_RecvUserData.m_Essence / CommonDefine.Hero.EssenceToToken() / m_Select_HeroInfo.GetData_TokenAmount();
				m_Sprite_EssenceGauge.fillAmount = value;
				m_Label_SelectToken.text = string.Format("{0} / {1}", m_UseTokenCount + DataManager.Instance.m_RecvUserData.m_Essence / CommonDefine.Hero.EssenceToToken(), m_Select_HeroInfo.GetData_TokenAmount());

				m_Label_SelectToken_Info.text = LocalizationManager.Instance.GetTextValue(475, LanguageDefine.Type.Common, LanguageDefine.StringType.name);
			}
		}

		// The cost text turns red when the table gold exceeds the player's gold, and white
		// otherwise.
		if(m_Select_HeroInfo.m_TableData.enhanceGold > DataManager.Instance.m_RecvUserData.m_nGold)
			m_Label_NeedGold.color = new Color32(255, 27, 27, 255);
		else
			m_Label_NeedGold.color = new Color32(255, 255, 255, 255);
	}
	

	void SetList_HeroToken()
	{	
		// The grid is rebuilt from scratch: an essence cell first, then one cell per owned token
		// stack.
		m_HeroToken_Grid.ClearItem(false);

		// 에센스 처리
		ItemInfo info_0;
		info_0 = new ItemInfo();
		// Essence is shown as an item cell with code 105, with the player's essence as its count.
		// It is passed with index 0 and no default use.
		info_0.c = 105;
		info_0.t = DataManager.Instance.m_RecvUserData.m_Essence;
		UIListItem_HeroTokenCellData essenceData = new UIListItem_HeroTokenCellData(0, new RecvItemInfo(info_0), 0);	
		m_HeroToken_Grid.AddItem(essenceData, true);

		
		// The token list in DataManager is sorted in place, so its order changes for every other
		// reader of that list.
		DataManager.Instance.m_RecvItemData.m_List_HeroToken.Sort(new Sort.Sort_Token(false, m_Select_HeroInfo.GetData_TokenCode()));



		int nDataIndex = 0;
		for(int i = 0; i < DataManager.Instance.m_RecvItemData.m_List_HeroToken.Count; ++i)
		{
			RecvItemInfo data = DataManager.Instance.m_RecvItemData.m_List_HeroToken[i];
			// Stacks with a zero count are skipped. Each cell keeps index i in the sorted list,
			// not its position in the grid.
			if(data.m_nCount > 0)
			{
				int defCount = 0;
				if(data.m_nCode.Equals(m_Select_HeroInfo.GetData_TokenCode()) == true)
				{
					m_SelectTokenCount = data.m_nCount;
					
					// Default use is the smaller of the owned count and the required amount. For
					// example, 7 owned with 5 needed gives 5.
					if(m_Select_HeroInfo.GetData_TokenAmount() >= data.m_nCount)
					{
						defCount = data.m_nCount;
					}
					else
					{
						defCount = m_Select_HeroInfo.GetData_TokenAmount();
					}
					if(defCount < 0)
						defCount = 0;
					
					m_UseTokenCount = defCount;
				}
				
				UIListItem_HeroTokenCellData cellData = new UIListItem_HeroTokenCellData(i, data, defCount);
				m_HeroToken_Grid.AddItem(cellData, false);
				++nDataIndex;
			}
		}
		
		m_HeroToken_Grid.UpdateAllCellData();
	}


	public void UseEnssence()
	{
		// Nothing to do when the used tokens already meet the amount.
		if(m_Select_HeroInfo.GetData_TokenAmount() <= m_UseTokenCount)
			return;

		if(DataManager.Instance.m_RecvUserData.m_Essence <= 0)
		{
			UI.OpenMessageBox(10000, 476);
			return;
		}

		// Same essence formula as RefreshSetting. When enough essence is held, the gauge and label
		// show the need as fully met.
		int UseEssenceToken = (m_Select_HeroInfo.GetData_TokenAmount() - m_UseTokenCount) * CommonDefine.Hero.EssenceToToken();

		
		if(DataManager.Instance.m_RecvUserData.m_Essence >= UseEssenceToken)
		{
			m_UseEssenceCount = UseEssenceToken;

			m_Label_SelectToken_Info.text = string.Format(LocalizationManager.Instance.GetTextValue(473, LanguageDefine.Type.Common, LanguageDefine.StringType.name), m_UseEssenceCount);

			m_Label_SelectToken.text = string.Format("{0} / {1}", m_Select_HeroInfo.GetData_TokenAmount(), m_Select_HeroInfo.GetData_TokenAmount());

			m_Sprite_EssenceGauge.fillAmount = 1f;
		}
		else
		{
			UI.OpenMessageBox(10000, 476);
		}
	}

	
	public void SlotPullHeroToken()
	{
		// The count never drops below zero, so extra pulls are ignored.
		if(m_UseTokenCount > 0)
			m_UseTokenCount -= 1;

		if(m_Enchant_HeroInfo != null)
			m_Enchant_HeroInfo.RefreshNeedEssence(m_Select_HeroInfo, m_UseTokenCount);
		
		if(m_Select_ListItem != null)
			m_Select_ListItem.RefreshItemCount(m_UseTokenCount);
	}
	

	/// <summary>
	/// Slots the push hero token.
	/// </summary>
	/// <returns>-1: 꽉차있음, -2: 최대값</returns>
	public int SlotPushHeroToken(UIListItem_HeroToken listItem)
	{
		// The item is stored before any check, so a later pull updates it even when this push is
		// refused.
		m_Select_ListItem = listItem;
		
		if(m_Select_HeroInfo.GetData_Enchant().Equals(CommonDefine.Hero.MaxEnchantLevel()) == true)
			return -2;
		
		
		// Example: with an amount of 5 and 3 used, the count becomes 4, the gauge becomes 0.8, and
		// 4 is returned.
		if(m_Select_HeroInfo.GetData_TokenAmount() > m_UseTokenCount)
		{
			m_UseTokenCount += 1;

			m_Label_SelectToken.text = string.Format("{0} / {1}", m_UseTokenCount, m_Select_HeroInfo.GetData_TokenAmount());
			
			float value = (float)m_UseTokenCount / m_Select_HeroInfo.GetData_TokenAmount();
			m_Sprite_TokenGauge.fillAmount = value; 
			
			return m_UseTokenCount;
		}
		
		return -1;
	}


	public int GetUseTokenCount()
	{
		return m_UseTokenCount;
	}
	
	//강화하기
	public void OnButton_Enchant()
	{
		SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch);

		if(m_Select_HeroInfo.GetData_Enchant().Equals(CommonDefine.Hero.MaxEnchantLevel()) == true)
		{
			UI.OpenMessageBox(10000, 316);
			return;
		}
		

		// The 300 defaults are overwritten by the hero's table costs below.
		int needgold = 300;// 강화를 위한 골드
		int eluxer = 300;
		needgold = (int)m_Select_HeroInfo.m_TableData.enhanceGold; 
		eluxer = (int)m_Select_HeroInfo.m_TableData.enhanceElixir;
		if(DataManager.Instance.m_RecvUserData.m_nGold < needgold)
		{
			UI.OpenToastNotice(20045);//골드가 부족합니다.
			return;
		}
		if(DataManager.Instance.m_RecvUserData.m_nElixir < eluxer)
		{
			UI.OpenToastNotice(20069);//엘릭서가 부족합니다.
			return;
		}
		
		// 토큰이 강화에 필요한 요소인 경우
		if(m_Select_HeroInfo.GetData_TokenAmount() == m_UseTokenCount)
		{
			// Exact token coverage sends the upgrade with the full token amount and no essence.
			WebPacketManager.Instance.Send_Packet_Hero_Upgrade(m_Select_HeroInfo.m_nCode, m_Select_HeroInfo.GetData_TokenAmount(), 0);
		}
		else
		{
			// Essence for the shortfall, at the essence-per-token rate.
			int needessence = (m_Select_HeroInfo.GetData_TokenAmount() - m_UseTokenCount) * CommonDefine.Hero.EssenceToToken();

			if(needessence > DataManager.Instance.m_RecvUserData.m_Essence)
			{
				UI.OpenMessageBox(10000, 317);
				return;
			}
			else
			{
				string message = string.Format(LocalizationManager.Instance.GetTextValue(318, LanguageDefine.Type.Common, LanguageDefine.StringType.name), needessence);
				// The callback reads m_Select_HeroInfo and m_UseTokenCount at the moment the
				// player confirms, while needessence is fixed now.
				UI.OpenMessageBox(10000, message, false, true, false,
				                  delegate(bool result)
				                  {		                    
					if(result == true)
						WebPacketManager.Instance.Send_Packet_Hero_Upgrade(m_Select_HeroInfo.m_nCode, m_UseTokenCount, needessence);
				}
				);
			}
		}
	}


	public void OnButton_TokenExchange()
	{
		UI.SetVisiblePanel<UIPanel_HeroOmnipotence_Change>(true, null);
	}
	
	public void OnButton_Close()
	{
		SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch);
		
		// Hiding this panel happens inside the callback, after the hero manage panel receives the
		// current hero.
		UI.SetVisiblePanel<UIPanel_HeroManage>(true, delegate(UIPanel_HeroManage panel) {
			if(panel != null)
				panel.SetHeroInfo(m_Select_HeroInfo, false, false);
			
			SetVisible(false);
		}
		);
	}
}
#endregion
//========================================================================================================
