/*
 * Displays one reward slot in a reusable scroll list, either as an equipment icon or as an item
 * icon with a count, plus a completed marker. UpdateData takes a RewardItemInfo from the cell
 * data, and SetData does the same job from a longint code and count pair. Both choose their branch
 * by whether the code is found in the equipment table. Only UpdateData stores the cell data, which
 * OnButton_Info later hands to UIPanel_Info; SetData leaves the stored data untouched.
 */
using UnityEngine;

public class UIListItem_RewardItem : UIReuseScrollViewCell
{
	// 컨트롤 된 UIWidget 들
	public GameObject   m_Group_Item		= null;	// [Group] 아이템
	public UISprite     m_Sprite_ItemFrame	= null;	// 아이템 프레임
	public UISprite     m_Sprite_ItemIcon	= null;	// 아이템 아이콘
	public UISprite     m_Sprite_ItemBG		= null;	// 아이템 배경
	public GameObject   m_Group_Equip		= null;	// [Group] 장착
	public UISprite     m_Sprite_EquipFrame	= null;	// 장착 프레임
	public UISprite     m_Sprite_EquipIcon	= null;	// 장착 아이콘
	public UISprite     m_Sprite_EquipBG    = null;	// 장착 배경

	public GameObject	m_Object_Complete	= null;	// 획득완료
	public UILabel		m_Label_Count		= null;	// 아이템 수량

	/// <summary>
	/// This is assigned only in UpdateData. It stays null until matching cell data arrives, and
	/// OnButton_Info does nothing while it is null.
	/// </summary>
	private UIListItem_RewardItemCellData   m_CellData  = null;

	// 데이터를 변경하도록 한다.
	// [인자] CellData : UpdateCell()에서 인자로 넘어오는 데이터
	public override void UpdateData( IReuseCellData CellData )
	{
		// 타입이 맞는지 검사
		UIListItem_RewardItemCellData tUIListItem_RewardItemCellData = CellData as UIListItem_RewardItemCellData;

		if ( null == tUIListItem_RewardItemCellData )
			return;

		m_CellData = tUIListItem_RewardItemCellData;

		m_Object_Complete.SetActive(m_CellData.m_RewardItem_Info.complete);

		equipInfo resultInfo;
		// A code found in the equipment table is shown as equipment, with a frame and background
		// chosen by its grade and a fixed count of X1. Any other code falls through to the item
		// branch.
		if (TableManager.Get().m_EquipInfoTable.GetData(m_CellData.m_RewardItem_Info.code, out resultInfo))
		{
			m_Group_Item.SetActive(false);
			m_Group_Equip.SetActive(true);
			m_Sprite_EquipFrame.spriteName = string.Format("Weapone_Frame_{0}", resultInfo.grade);
			m_Sprite_EquipBG.spriteName = string.Format("Item_Bg_{0}", resultInfo.grade);
			m_Sprite_EquipIcon.spriteName = resultInfo.icon;
			m_Label_Count.text = "X1";
		}
		else
		{
			// The code and piece count are wrapped in an ItemInfo so that RecvItemInfo can supply
			// the hero icon, the job-class background and the count shown as "X{count}".
			RecvItemInfo itemInfo = new RecvItemInfo(new ItemInfo() { c = (int)m_CellData.m_RewardItem_Info.code, t = m_CellData.m_RewardItem_Info.piece });
			m_Group_Item.SetActive(true);
			m_Group_Equip.SetActive(false);
			m_Group_Item.SetActive(true);
			m_Group_Equip.SetActive(false);
			m_Sprite_ItemIcon.spriteName = itemInfo.GetHeroToken_HeroIcon();
			m_Sprite_ItemBG.spriteName = CommonDefine.UI.Hero.GetJobClass_SpriteName(itemInfo.GetHeroToken_HeroType(), false);
			m_Label_Count.text = string.Format("X{0}", itemInfo.m_nCount);
		}
	}

	public void SetData(longint info, bool complete)
	{
		m_Object_Complete.SetActive(complete);
		equipInfo resultInfo;
		// This uses the same equipment-or-item split as UpdateData, but the code comes from lValue
		// and the count from nValue. A non-equipment icon is looked up as a mail item icon instead
		// of through a hero token.
		if(TableManager.Get().m_EquipInfoTable.GetData(info.lValue, out resultInfo))
		{
			m_Group_Item.SetActive(false);
			m_Group_Equip.SetActive(true);
			m_Sprite_EquipFrame.spriteName = string.Format("Weapone_Frame_{0}", resultInfo.grade);
			m_Sprite_EquipBG.spriteName = string.Format("Item_Bg_{0}", resultInfo.grade);
			m_Sprite_EquipIcon.spriteName = resultInfo.icon;
			m_Label_Count.text = "X1";
		}
		else
		{
			m_Group_Item.SetActive(true);
			m_Group_Equip.SetActive(false);
			m_Group_Item.SetActive(true);
			m_Group_Equip.SetActive(false);
			m_Sprite_ItemIcon.spriteName = CommonDefine.UI.GetMailItemIconName((int)info.lValue);
			m_Label_Count.text = string.Format("X{0}", info.nValue);
		}
	}

	public void OnButton_Info()
	{
		// Nothing happens until UpdateData has stored cell data. Once the panel is shown, it
		// receives this slot's reward info at Vector3.zero.
		if(m_CellData != null)
		{
			UI.SetVisiblePanel<UIPanel_Info>(true, 
			(UIPanel_Info uiPanel) => 
			{
				if (uiPanel != null)
				{
					uiPanel.SetData(Vector3.zero, m_CellData.m_RewardItem_Info);
				}
			});
		}

	}
}

public class RewardItemInfo
{
	public int rewardType;
	public long code;
	public int piece;
	public bool complete;

	public RewardItemInfo(int itemRewardType, long itemCode, int itemPiece, bool rewardComplete)
	{
		rewardType = itemRewardType;
		code = itemCode;
		piece = itemPiece;
		complete = rewardComplete;
	}
}

/// <summary>
/// ReuseScrollView에서 Cell에 넘겨주는 데이터 UIListItem_RewardItemCellData 구현부
/// </summary>
public class UIListItem_RewardItemCellData : IReuseCellData
{
	// 인덱스
	public int m_Index = -1;
	public RewardItemInfo    m_RewardItem_Info = null;

	public UIListItem_RewardItemCellData( int index, RewardItemInfo info)
	{
		this.m_Index = index;
	    m_RewardItem_Info = info;
	}

	public int Index
	{
		get
		{
			return this.m_Index;
		}

		set
		{
			this.m_Index = value;
		}
	}
}
