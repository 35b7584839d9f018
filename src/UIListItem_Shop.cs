/*
 * Fills one shop entry in a reusable scroll list and runs its purchase flow. UpdateData stores the
 * UIListItem_ShopCellData and sets the limit and condition labels. It then builds the reward text,
 * picks one of three icon widgets by icon_type, and shows the price by pay_type. OnButton_Buy
 * confirms through UIPanel_Message_Shop, then either starts an in-app purchase or checks the
 * balance and sends a shop-buy packet with a diamond or honor fee. PurchaseCallBackResult handles
 * the in-app result: it reports tracking events, sends the receipt to the server and saves it.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Text;

public class UIListItem_Shop : UIReuseScrollViewCell
{
	// 컨트롤 된 UIWidget 들
	public GameObject   	m_Group 				= null;

	public UITexture		m_Texture_Item_Icon		= null;
	public UITooltip_EquipIcon   m_Item_Info				= null;
	public UITooltip_HeroIcon	m_Hero_Info				= null;
	public UISprite			m_Sprite_PayIcon		= null;
	public UILabel      	m_Label_Name			= null;	// 이름
	public UILabel      	m_Label_Value			= null;	// 금액
	public UILabel      	m_Label_Item			= null;	// 아이템 내용
	public UILabel      	m_Label_Limit			= null;	// 구입 조건
	public UILabel      	m_Label_BuyLimit		= null;	// 구입 수량

	/// <summary>
	/// This is set by UpdateData and read by OnButton_Buy and PurchaseCallBackResult, so those
	/// methods need the cell to have been filled first.
	/// </summary>
	private UIListItem_ShopCellData m_CellData = null;

	// 데이터를 변경하도록 한다.
	// [인자] CellData : UpdateCell()에서 인자로 넘어오는 데이터
	public override void UpdateData( IReuseCellData CellData )
	{
		// 타입이 맞는지 검사
		UIListItem_ShopCellData tUIListItem_ShopCellData = CellData as UIListItem_ShopCellData;

		if ( null == tUIListItem_ShopCellData )
			return;

		m_Group.SetActive(true);

		m_CellData = tUIListItem_ShopCellData;
		// With no conditions, the whole condition area (the limit label's parent) is hidden and
		// none of the checks below run. m_Label_BuyLimit is not touched in that case.
		if(tUIListItem_ShopCellData.m_Data.condition.Count <= 0)
		{
			m_Label_Limit.transform.parent.gameObject.SetActive(false);
		}
		else
		{
			// 구매 갯수 제한
			if(tUIListItem_ShopCellData.m_Data.limit <= 0)
			{
				// A limit of zero or less means there is no count cap. Otherwise, format 746
				// receives the count already bought for this code and the limit.
				m_Label_BuyLimit.gameObject.SetActive(false);
			}
			else
			{
				m_Label_BuyLimit.gameObject.SetActive(true);
				m_Label_BuyLimit.text = string.Format(LocalizationManager.Instance.GetTextValue(746),
				                                      DataManager.Instance.m_RecvUserData.CheckLimitItemCount(tUIListItem_ShopCellData.m_Data.code), 
				                                      tUIListItem_ShopCellData.m_Data.limit);
			}

			// 구매 조건이 충족 되었는지
			if(tUIListItem_ShopCellData.m_Data.dailyDue == 0)
			{
				// 리밋 아이템 구매 조건 변경
				if(DataManager.Instance.m_RecvUserData.CheckLimitShop(tUIListItem_ShopCellData.m_Data.code, tUIListItem_ShopCellData.m_Data.limit))
				{
					// 구매할 때 노출해줄 메시지 : 구매완료
					m_Label_Limit.transform.parent.gameObject.SetActive(true);
					// Once CheckLimitShop reports the limit reached, this message takes precedence
					// over any condition.
					m_Label_Limit.text = string.Format(LocalizationManager.Instance.GetTextValue(744)); 
				}
				else if(!tUIListItem_ShopCellData.m_Data.condition[0].Equals(0L))
				{
					shopConditionInfo condition_Info;
					if(TableManager.Get().m_ShopConditionInfoTable.GetData(tUIListItem_ShopCellData.m_Data.condition[0], out condition_Info))
					{
						m_Label_Limit.transform.parent.gameObject.SetActive(true);
						// The area is shown first and hidden again if the requirement is met.
						// PVPRankOver compares the user's grade with parameter1 and names the
						// required grade with text ID 2000 + parameter1; for example, parameter1 5
						// uses text 2005.
						if(condition_Info.type.Equals("PVPRankOver"))
						{
							if(DataManager.Instance.m_RecvUserData.m_nGrade >= condition_Info.parameter1)
							{
								m_Label_Limit.transform.parent.gameObject.SetActive(false);
							}
							else
							{
								// 구매 불가능할 때 노출해줄 메시지 : {0}등급 이상 구매가능
								m_Label_Limit.text = string.Format(LocalizationManager.Instance.GetTextValue(742),
								                                   LocalizationManager.Instance.GetTextValue(2000 + condition_Info.parameter1)); 
							}
						}
						else if(condition_Info.type.Equals("buy"))
						{
							if(tUIListItem_ShopCellData.m_Data.condition[0] == 680002)
							{
								Debug.Log("dd");
							}


							cShopInfo info;
							dShopInfo dInfo;
							hShopInfo hInfo;
							sShopInfo sInfo;
							// For a buy condition, parameter1 is a product code looked up in the
							// cash, diamond, honor and event shop tables in that order, and the
							// first table that holds it decides. The area is hidden once that
							// product's limit is reached; otherwise text 743 shows its dd field. A
							// condition type matching neither case leaves the area visible with
							// its previous text.
							if (TableManager.Get().m_CashShopInfoTable.GetData(condition_Info.parameter1, out info))
							{
								if(DataManager.Instance.m_RecvUserData.CheckLimitShop(info.code, info.limit))
								{
									m_Label_Limit.transform.parent.gameObject.SetActive(false);
								}
								else
								{
									m_Label_Limit.text = string.Format(LocalizationManager.Instance.GetTextValue(743), info.dd); 
								}
							}
							else if(TableManager.Get().m_DiamondShopInfoTable.GetData(condition_Info.parameter1, out dInfo))
							{
								if(DataManager.Instance.m_RecvUserData.CheckLimitShop(dInfo.code, dInfo.limit))
								{
									m_Label_Limit.transform.parent.gameObject.SetActive(false);
								}
								else
								{
									m_Label_Limit.text = string.Format(LocalizationManager.Instance.GetTextValue(743), dInfo.dd); 
								}
							}
							else if(TableManager.Get().m_HonorShopInfoTable.GetData(condition_Info.parameter1, out hInfo))
							{
								if(DataManager.Instance.m_RecvUserData.CheckLimitShop(hInfo.code, hInfo.limit))
								{
									m_Label_Limit.transform.parent.gameObject.SetActive(false);
								}
								else
								{
									m_Label_Limit.text = string.Format(LocalizationManager.Instance.GetTextValue(743), hInfo.dd); 
								}
							}
							else if(TableManager.Get().m_EventShopInfo.GetData(condition_Info.parameter1, out sInfo))
							{
								if(DataManager.Instance.m_RecvUserData.CheckLimitShop(sInfo.code, sInfo.limit))
								{
									m_Label_Limit.transform.parent.gameObject.SetActive(false);
								}
								else
								{
									m_Label_Limit.text = string.Format(LocalizationManager.Instance.GetTextValue(743), sInfo.dd); 
								}
							}
						}

					}
				}
				else
				{
					m_Label_Limit.transform.parent.gameObject.SetActive(false);
				}
			}
			else
			{
				int nValue = DataManager.Instance.m_RecvUserData.CheckDailyItemCount(tUIListItem_ShopCellData.m_Data.code);
				// Any nonzero count shows the area with text 9920033 and the count, while 0 hides
				// it.
				if(nValue == 0)
				{
					m_Label_Limit.transform.parent.gameObject.SetActive(false);
				}
				else
				{
					m_Label_Limit.transform.parent.gameObject.SetActive(true);
					m_Label_Limit.text = string.Format(LocalizationManager.Instance.GetTextValue(9920033), nValue); 
				}
			}


		}


		StringBuilder str = new StringBuilder();
		// Each reward becomes one line built from format 739 with the item name and count. Every
		// line except the last ends with a newline, so two rewards give two lines with no trailing
		// break.
		for(int i = 0; i < tUIListItem_ShopCellData.m_Data.reward.Count; i++)
		{
			if(i + 1 < tUIListItem_ShopCellData.m_Data.reward.Count)
			{
				string rewardString = string.Format("{0}\n"
				                       ,string.Format(LocalizationManager.Instance.GetTextValue(739), 
				               				LocalizationManager.Instance.GetTextValue(tUIListItem_ShopCellData.m_Data.reward[i].lValue, LanguageDefine.Type.Item), 
				               				tUIListItem_ShopCellData.m_Data.reward[i].nValue));
				// For hero entries, the line just built is replaced by the hero's desc2 and name
				// from the hero text table.
				if(tUIListItem_ShopCellData.m_Data.icon_type.Equals("hero"))
				{
					LanguageString ls = LocalizationManager.Instance.GetTextAllValue(tUIListItem_ShopCellData.m_Data.reward[i].lValue, LanguageDefine.Type.Hero);
					rewardString = string.Format("{0} {1}\n", ls.desc2, ls.name);
				}

				str.Append(rewardString);
			}
			else
			{
				string rewardString = string.Format("{0}"
				                       ,string.Format(LocalizationManager.Instance.GetTextValue(739), 
				               				LocalizationManager.Instance.GetTextValue(tUIListItem_ShopCellData.m_Data.reward[i].lValue, LanguageDefine.Type.Item), 
				               				tUIListItem_ShopCellData.m_Data.reward[i].nValue));
				if(tUIListItem_ShopCellData.m_Data.icon_type.Equals("hero"))
				{
					LanguageString ls = LocalizationManager.Instance.GetTextAllValue(tUIListItem_ShopCellData.m_Data.reward[i].lValue, LanguageDefine.Type.Hero);
					rewardString = string.Format("{0} {1}", ls.desc2, ls.name);
				}

				str.Append(rewardString);
			}
		}
		m_Label_Item.text = str.ToString();
		m_Label_Item.gameObject.SetActive(true);

		// Exactly one of the texture, equipment tooltip and hero tooltip widgets is left active.
		// An icon_type matching none of the four cases leaves all three as they were.
		if(m_CellData.m_Data.icon_type.Equals("texture"))
		{
			m_Texture_Item_Icon.gameObject.SetActive(true);
			m_Item_Info.gameObject.SetActive(false);
			m_Hero_Info.gameObject.SetActive(false);

			str = new StringBuilder();
			// Without asset bundles, the texture is loaded synchronously from Resources under
			// Texture/Texture/. With bundles, the bare icon_name is loaded asynchronously, so the
			// old texture stays until the callback runs.
			if (!ResourceManager.Get().m_UseAssetBundle)
			{
				str.Append("Texture/Texture/");
			}
			
			str.Append(m_CellData.m_Data.icon_name);
			
			if (ResourceManager.Get().m_UseAssetBundle)
			{
				AssetBundleManager.LoadTexture(str.ToString(), (Texture tex) =>
				                               {
					m_Texture_Item_Icon.mainTexture = tex;
					m_Texture_Item_Icon.MakePixelPerfect();
				});                               
			}
			else
			{
				Texture tex = Resources.Load(str.ToString()) as Texture;
				m_Texture_Item_Icon.mainTexture = tex;
				m_Texture_Item_Icon.MakePixelPerfect();
			}
		}
		else if(m_CellData.m_Data.icon_type.Equals("item"))
		{
			m_Texture_Item_Icon.gameObject.SetActive(false);
			m_Item_Info.gameObject.SetActive(true);
			m_Hero_Info.gameObject.SetActive(false);

			// The icon follows the first reward, so reward must hold at least one entry here or
			// the indexing throws. An equipment code fills the equipment tooltip; anything else is
			// passed as 0 with icon_name.
			long code = m_CellData.m_Data.reward[0].lValue;
			equipInfo resultInfo = null;
			if ( TableManager.Get().m_EquipInfoTable.GetData(code, out resultInfo) )
			{
				m_Item_Info.SetData(resultInfo);
			}
			else
			{
				m_Item_Info.SetData(0, m_CellData.m_Data.icon_name);
			}
		}
		else if(m_CellData.m_Data.icon_type.Equals("hero"))
		{
			m_Texture_Item_Icon.gameObject.SetActive(false);
			m_Item_Info.gameObject.SetActive(false);
			m_Hero_Info.gameObject.SetActive(true);
			long code = m_CellData.m_Data.reward[0].lValue;
			int cnt = m_CellData.m_Data.reward[0].nValue;

			heroInfo resultInfo = null;
			// If the code is missing from the hero table, the hero tooltip stays active with its
			// previous data.
			if ( TableManager.Get().m_HeroInfoTable.GetData(code, out resultInfo) )
			{
				m_Hero_Info.SetData(resultInfo, cnt);
			}
		}
		else if(m_CellData.m_Data.icon_type.Equals("herotoken"))
		{
			m_Texture_Item_Icon.gameObject.SetActive(false);
			m_Item_Info.gameObject.SetActive(false);
			m_Hero_Info.gameObject.SetActive(true);
			string itemCode = m_CellData.m_Data.reward[0].lValue.ToString();
			int cnt = m_CellData.m_Data.reward[0].nValue;

			// The token's item code is turned into a string for ConvertTokenToHero, and the hero
			// code it returns fills the hero tooltip with the reward count.
			long heroCode = CommonDefine.UI.Item.ConvertTokenToHero(itemCode);
			heroInfo resultInfo = null;
			if ( TableManager.Get().m_HeroInfoTable.GetData(heroCode, out resultInfo) )
			{
				m_Hero_Info.SetData(resultInfo, cnt);
			}
		}

		m_Label_Name.text = LocalizationManager.Instance.GetTextValue(m_CellData.m_Data.code, LanguageDefine.Type.Shop);
		// Cash prices come from the store via gpID and show no pay icon. The label is cleared
		// first so it stays empty when no purchaser exists, and event cash items also hide the
		// reward text.
		if(m_CellData.m_Data.pay_type.Equals("cash"))
		{
			if(m_CellData.m_Data.is_EventItem)
			{
				m_Label_Item.gameObject.SetActive(false);
			}

			m_Label_Value.text = string.Empty;

			if(InAppPurchaser.Get() != null)
			{
				m_Label_Value.text = InAppPurchaser.Get().GetPriceString(m_CellData.m_Data.gpID);
			}


			m_Sprite_PayIcon.gameObject.SetActive(false);	
		}
		else if(m_CellData.m_Data.pay_type.Equals("diamond"))
		{
			m_Label_Value.text = string.Format("{0}", m_CellData.m_Data.price.ToString());
			m_Sprite_PayIcon.gameObject.SetActive(true);
			m_Sprite_PayIcon.spriteName = "Lobby_top_cash_diamond";

			// The pay icon sits left of the price by a fixed offset plus a width per digit; for
			// example, a diamond price of 500 gives -(24 + 3*11) = -57.
			float posX = ((24 + (m_CellData.m_Data.price.ToString().Length * 11)) * -1);
			m_Sprite_PayIcon.transform.localPosition = new Vector3(posX, 0);

		}
		else if(m_CellData.m_Data.pay_type.Equals("honor"))
		{
			// Honor entries hide the reward text and use their own spacing; for example, a price
			// of 1200 gives -(22 + 4*13) = -74.
			m_Label_Item.gameObject.SetActive(false);
			m_Label_Value.text = string.Format("{0}", m_CellData.m_Data.price);
			m_Sprite_PayIcon.gameObject.SetActive(true);
			m_Sprite_PayIcon.spriteName = "Shop_Honor";

			float posX = ((22 + (m_CellData.m_Data.price.ToString().Length * 13)) * -1);
			m_Sprite_PayIcon.transform.localPosition = new Vector3(posX, 0);
		}
	}
	
	public void OnButton_Buy()
	{
		SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch,false);

		// Purchases are refused with message 20098 while the PVP matching panel is visible.
		if(UI.IsVisiblePanel<UIPanel_PVPBattleMatching>())
		{
			UI.OpenMessageBox(SystemMessage.ID.e_MessageBox_Desc, 20098, true, false);
			return;
		}
		
		StringBuilder message = new StringBuilder();
		message.Append(m_Label_Name.text);
		message.Append(LocalizationManager.Instance.GetTextValue(20068));
		// 이전에 영수증 파일을 구매 이력을 전송하지 않은 기록이 있을 때
		if(InAppPurchaser.Get() != null && InAppPurchaser.Get().CheckSaveReceipt())
		{
			// A saved receipt that has not yet been reported blocks new purchases. The callback
			// calls RestorePurchaseSaveFile whatever state it receives.
			UI.OpenMessageBox(SystemMessage.ID.e_MessageBox_Desc, 21200, true, true
			                  , (bool state) =>
			{
				InAppPurchaser.Get().RestorePurchaseSaveFile();
			});

			return;
		}

		UI.SetVisiblePanel<UIPanel_Message_Shop>(true, 
		(UIPanel_Message_Shop panel)=>
		{
			if(panel != null)
			{
				panel.OpenShopItem(m_CellData.m_Data.code,
				                   (bool state) => 
				{
					// Only a confirmed dialog proceeds to payment.
					if(state)
					{
						int nType = 0;
						List<Fee> fee = new List<Fee>();

						long code = m_CellData.m_Data.code;

				                   		if(m_CellData.m_Data.pay_type.Equals("cash"))
				                   		{
							nType = 0;
							// Cash purchases go through the store and finish in
							// PurchaseCallBackResult, which closes the indicator opened here. If
							// no purchaser exists, nothing happens.
							if(InAppPurchaser.Get() != null)
							{
								UI.OpenIndicator();
								InAppPurchaser.Get().BuyProductIDCall(m_CellData.m_Data.code, m_CellData.m_Data.gpID, PurchaseCallBackResult);
							}
						}
				                   		else if(m_CellData.m_Data.pay_type.Equals("diamond"))
						{
							// Diamond and honor purchases check the local balance first and show
							// toast 740 or 741 when it falls short. Otherwise the server gets buy
							// type 1 or 2 with a single fee of the full price cast to int.
							if(DataManager.Instance.m_RecvUserData.m_nCash < m_CellData.m_Data.price)
							{
								UI.OpenToastNotice(740);
								return;
							}

							nType = 1;			
							fee.Add(Fee.Create ((int)FEE.DIAMON, (int)m_CellData.m_Data.price));
							WebPacketManager.Instance.Send_Packet_Shop_Buy(nType, code, fee);
						}
						else if(m_CellData.m_Data.pay_type.Equals("honor"))
						{
							if(DataManager.Instance.m_RecvUserData.m_nHonor < m_CellData.m_Data.price)
							{
								UI.OpenToastNotice(741);
								return;
							}

							nType = 2;
							fee.Add(Fee.Create ((int)FEE.HONOR, (int)m_CellData.m_Data.price));
							WebPacketManager.Instance.Send_Packet_Shop_Buy(nType, code, fee);
						}
					}
				});
			}
		});
	}

	// 인앱 결제 프로세스 결과 처리 
	public void PurchaseCallBackResult(bool how, string receipt, string pid, long code)
	{
		// The indicator is closed on both success and failure.
		UI.CloseIndicator();

		if(how)
		{
			if(AdJustManager.Get() != null)
			{
				// On success, each listed product code reports its own tracking event with a fixed
				// value, and codes that are not listed report nothing. Events are skipped entirely
				// when no tracking manager exists.
				switch (code)
				{
					case 640001:
						AdJustManager.Get().SetEvent("249gcz", 5500.0);
						break;
					case 640002:
						AdJustManager.Get().SetEvent("ntxncu", 33000.0);
						break;
					case 640003:
						AdJustManager.Get().SetEvent("3xbrp5", 3300.0);
						break;
					case 640004:
						AdJustManager.Get().SetEvent("p3em8z", 11000.0);
						break;
					case 640005:
						AdJustManager.Get().SetEvent("nuvfqm", 1100.0);
						break;
					case 640006:
						AdJustManager.Get().SetEvent("rdfqdr", 3300.0);
						break;
					case 640007:
						AdJustManager.Get().SetEvent("87ich8", 5500.0);
						break;
					case 640008:
						AdJustManager.Get().SetEvent("j1bl0x", 11000.0);
						break;
					case 640009:
						AdJustManager.Get().SetEvent("xuh1qu", 33000.0);
						break;
					case 640010:
						AdJustManager.Get().SetEvent("8u4eui", 55000.0);
						break;
					case 640011:
						AdJustManager.Get().SetEvent("k02wgz", 55000.0);
						break;
					case 640012:
						AdJustManager.Get().SetEvent("bxssa2", 110000.0);
						break;
					case 640013:
						AdJustManager.Get().SetEvent("n70irp", 110000.0);
						break;
					case 640014:
						AdJustManager.Get().SetEvent("65db5y", 3300.0);
						break;
					case 640015:
						AdJustManager.Get().SetEvent("eog1ct", 0.0);
						break;
					case 640016:
						AdJustManager.Get().SetEvent("r6dhjz", 55000.0);
						break;
					default:
						break;
				}

				// Codes 610001 to 610006 are matched in a separate switch with their own events,
				// and the range test guards only that switch.
				if(code >= 610001 && code <= 610006)
				{
					switch(code)
					{
						case 610001:
							AdJustManager.Get().SetEvent("8vv2li", 5500.0);
							break;
						case 610002:
							AdJustManager.Get().SetEvent("skg74e", 11000.0);
							break;
						case 610003:
							AdJustManager.Get().SetEvent("a6j6e2", 22000.0);
							break;
						case 610004:
							AdJustManager.Get().SetEvent("y73rlu", 33000.0);
							break;
						case 610005:
							AdJustManager.Get().SetEvent("wnqg1k", 55000.0);
							break;
						case 610006:
							AdJustManager.Get().SetEvent("yvxc1u", 110000.0);
							break;
					}
				}
			}


			List<Fee> fee = new List<Fee>();
			// A non-empty receipt is parsed as JSON, and its Payload is sent to the server with
			// the code and pid. It is also saved to file when CheckPidAndCode accepts the pair. A
			// null or empty receipt instead sends the cell's own code and gpID with "none".
			if(receipt != null && receipt.Length > 0)
			{
				InAppPurchaser.ReceiptSave saveFile = new InAppPurchaser.ReceiptSave();
				InAppPurchaser.ReceiptData data = JsonUtility.FromJson<InAppPurchaser.ReceiptData>(receipt);
				WebPacketManager.Instance.Send_Packet_Shop_BuyInApp(code, pid, data.Payload);

				Debug.Log("[shoplog] code:" + code);
				Debug.Log("[shoplog] pid:" + pid);
				Debug.Log("[shoplog] payload length:" + (data.Payload != null ? data.Payload.Length : 0));
				saveFile.code = code;
				saveFile.id = pid;
				saveFile.Receipt = data.Payload;

				// 영수증 데이터를 파일로 저장해 두고 inappManager에서 체크하고
				// game모듈에다 넘김.
				if(InAppPurchaser.Get() != null && InAppPurchaser.Get().CheckPidAndCode(code, pid)) 
				{	
					InAppPurchaser.Get().MakeReceipt(saveFile);
				}
			}
			else
			{
				WebPacketManager.Instance.Send_Packet_Shop_BuyInApp(m_CellData.m_Data.code, m_CellData.m_Data.gpID, "none");
			}
		}
		else
		{
			// A failed purchase only shows error message 19997.
			UI.OpenMessageBox(SystemMessage.ID.e_MessageBox_Error, 19997, true, false);
		}
	}
}
