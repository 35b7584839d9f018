/*
 * Shows one item slot item with name and count labels. SetSlotItem creates it once and
 * Refresh_ItemInfo fills it. GetItemCode returns 0 before creation.
 */
using UnityEngine;

public class UISlot_Item : MonoBehaviour {

	public	GameObject					m_Prefab_Item;						//!< 아이템 슬롯
	UISlotItem_Item						m_SlotItem_Item;					//!< 아이템 슬롯
	public	UILabel						m_Label_ItemName;					//!< 아이템 이름
	public	UILabel						m_Label_ItemCount;					//!< 아이템 갯수

	public void SetSlotItem(){
		if (m_SlotItem_Item == null) {
			GameObject obj = Instantiate (m_Prefab_Item, transform);
			obj.transform.localScale = Vector3.one;
			obj.transform.localPosition = new Vector3 (0f, 0f, 0f);
			this.m_SlotItem_Item = obj.GetComponent<UISlotItem_Item> ();
		}
	}

	public void Refresh_ItemInfo(int itemType, longint itemCode){
		if (m_SlotItem_Item != null) {
			// The slot item and the lookup below both use lValue of the longint code.
			m_SlotItem_Item.SetData (itemType, itemCode.lValue);

			RecvItemInfo var_RecvItemInfo = DataManager.Instance.m_RecvItemData.GetItemInfo (itemCode.lValue);
			if (this.m_Label_ItemName != null) {
				// Both labels become empty when this Equals check against 0 matches or no received
				// item info exists. Otherwise the name label shows the item code.
				if (itemCode.Equals (0)) {
					this.m_Label_ItemName.text = string.Empty;
				} else if( var_RecvItemInfo == null ){
					this.m_Label_ItemName.text = string.Empty;
				}else{
					this.m_Label_ItemName.text = var_RecvItemInfo.m_nCode.ToString();
				}
			}
			if (this.m_Label_ItemCount != null) {
				if (itemCode.Equals (0)) {
					this.m_Label_ItemCount.text = string.Empty;
				} else if(  var_RecvItemInfo == null ){
					this.m_Label_ItemCount.text = string.Empty;
				}else{
					int nNeedCount = CommonDefine.CommonInfo.GetItemEnchantNeedCount();	
					// The label shows the needed count first, then the owned count. Needing 5 with
					// 3 owned gives "5 / 3" with the NGUI color tag prefix.
					if (nNeedCount > var_RecvItemInfo.m_nCount) {
						this.m_Label_ItemCount.text = string.Format ("[DE0101FF]{0} / {1}", nNeedCount, var_RecvItemInfo.m_nCount);
					} else {
						this.m_Label_ItemCount.text = string.Format ("{0} / {1}", nNeedCount, var_RecvItemInfo.m_nCount);
					}
				}
			}
		}
	}

	public long GetItemCode(){
		if (m_SlotItem_Item == null) {
			return 0L;
		}

		return m_SlotItem_Item.GetitemCode ();
	}
}
