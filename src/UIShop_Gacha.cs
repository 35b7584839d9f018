/*
 * Runs the shop's draw (gacha) tab. SetData writes fixed price text and the mileage label. Each
 * draw button asks for confirmation, shows the indicator and opens UIPanel_Gacha_Result. The
 * result list is built locally from ItemInfo entries whose c and t are both 1: one entry for the
 * single draw and ten for the ten-draw. A last button opens message box 10000 for subscription
 * withdrawal.
 */
using UnityEngine;
using System.Collections.Generic;

// 상점 - 뽑기
public class UIShop_Gacha : MonoBehaviour
{
	public UILabel					m_Label_GachaOne;
	public UILabel					m_Label_GachaTen;
	public UILabel					m_Label_Mileage;
	public UILabel					m_Label_Mileage_Extinction;
	public UILabel					m_Label_Withdrawal;

	public void SetData()
	{
		// The prices are fixed strings here and are not read from any table.
		m_Label_GachaOne.text = string.Format("60");
		m_Label_GachaTen.text = string.Format("600");

		// The mileage label shows the cash amount. Because of the "#,###" format, zero cash
		// appears as an empty string.
		m_Label_Mileage.text = string.Format("{0:#,###}", DataManager.Instance.m_RecvUserData.m_nCash);
	}

	//--------------------------------------------------------------------------------------------------
	// 1회 뽑기
	public void 	OnButton_GachaOne()
	{
		// The callback ignores the returned state and starts the draw as soon as it is invoked.
		UI.OpenMessageBox("뽑기", "1회 뽑기를 하시겠습니까?", false, 
			(state) =>
			{
				UI.OpenIndicator();
				GachaOne_Start();
			}
		);
	}

	// 10회 뽑기
	public void		OnButton_GachaTen()
	{
		UI.OpenMessageBox("뽑기", "10회 뽑기를 하시겠습니까?", false, 
			(state) =>
			{
				UI.OpenIndicator();
				GachaTen_Start();
			}
		);
	}

	//-------------------------------------------
	void GachaOne_Start()
	{
		UI.SetVisiblePanel<UIPanel_Gacha_Result>(true, 
			(panel)=>
			{
				if(panel != null)
				{
					List<ItemInfo> list = new List<ItemInfo>();
					ItemInfo tempInfo;
					tempInfo = new ItemInfo();
					tempInfo.c = 1;
					tempInfo.t = 1;
					list.Add(tempInfo);
					panel.SetData(list, true);
				}
			}
		);
	}

	void GachaTen_Start()
	{
		UI.SetVisiblePanel<UIPanel_Gacha_Result>(true, 
			(panel)=>
			{
				if(panel != null)
				{
					List<ItemInfo> list = new List<ItemInfo>();
					// Ten identical entries are built, one for each draw.
					for(int i=0; i < 10; i++)
					{
						ItemInfo tempInfo;
						tempInfo = new ItemInfo();
						tempInfo.c = 1;
						tempInfo.t = 1;
						list.Add(tempInfo);
					}
					panel.SetData(list, true);
				}
			}
		);
	}

	//--------------------------------------------------------------------------------------------------
	// 청약 철회
	public void OnButton_Withdrawal_DetailView()
	{
		UI.OpenMessageBox(10000, "청약 철회", true);
	}
}
