/*
 * Wraps one equipment slot item created from m_Prefab_HeroEquip at 0.9 scale. SetSlotEquipItem
 * must run first; it creates the item once and hides the enchant backgrounds, the pips and the
 * info group. Refresh_EquipInfo passes the slot and code to the item, copies its name and an "n/1"
 * count into the labels, and for a nonzero code shows the info group, the max-enchant backgrounds
 * and the filled pips. The code and info getters return 0 or null before creation.
 */
using UnityEngine;
using System.Collections.Generic;

public class UISlot_HeroEquip : MonoBehaviour {

	public	GameObject					m_Prefab_HeroEquip;					//!< 아이템 슬롯
	UISlotItem_HeroEquip				m_SlotItem_Equip;					//!< 아이템 슬롯
	public	UILabel						m_Label_ItemName;					//!< 아이템 이름
	public	UILabel						m_Label_Item_Count;					//!< 아이템 갯수

	public	GameObject[]				m_Object_Enchant_PointBG;			//!< 아이템 강화 배경
	public	GameObject[]				m_Object_Enchant_Point;				//!< 아이템 강화 수치
	public	Transform					m_Transform_Enchant;				//!< 강화값 중앙위치 조절값
	public	GameObject					m_Group_Info;						//!< 가운데 장비 정보

	/// <summary>
	/// When true, one pip more than the item level is lit.
	/// </summary>
	public	bool						m_HeroEquip_Enchant_After;			//!< 아이템 빌드 후 강화 수치

	public void SetSlotEquipItem(){
		if (m_SlotItem_Equip == null) {
			GameObject obj = Instantiate (this.m_Prefab_HeroEquip, transform);
			obj.transform.localScale = new Vector3 (0.9f, 0.9f, 0.9f);
			obj.transform.localPosition = new Vector3 (0f, 0f, 0f);
			this.m_SlotItem_Equip = obj.GetComponent<UISlotItem_HeroEquip> ();
		}

		for (int nIdx = 0; nIdx < m_Object_Enchant_PointBG.Length; nIdx++) {
			m_Object_Enchant_PointBG [nIdx].SetActive (false);
		}
		for (int nIdx = 0; nIdx < m_Object_Enchant_Point.Length; nIdx++) {
			m_Object_Enchant_Point [nIdx].SetActive (false);
		}

		if (this.m_Group_Info != null) {
			this.m_Group_Info.SetActive (false);
		}
	}

	/// <summary>
	/// Returns the slot item's SetData result, or false if SetSlotEquipItem has not run.
	/// </summary>
	public bool Refresh_EquipInfo(int itemSlot, long itemCode){
		bool bResult = false;
		if (m_SlotItem_Equip != null) {
			bResult = m_SlotItem_Equip.SetData (itemSlot, itemCode, false);

			if (this.m_Label_ItemName != null) {
				if (this.m_SlotItem_Equip != null) {
					this.m_Label_ItemName.text = m_SlotItem_Equip.GetItemName ();
				} else {
					this.m_Label_ItemName.text = string.Empty;
				}
			}
			if (this.m_Label_Item_Count != null) {
				if (this.m_SlotItem_Equip != null) {
					this.m_Label_Item_Count.text = string.Format ("{0}/1", m_SlotItem_Equip.GetSelectItemCount ());
				} else {
					this.m_Label_Item_Count.text = string.Empty;
				}
			}

			// A zero code hides the info group and pips but leaves the backgrounds as they were.
			if (itemCode.Equals (0L)) {
				if (this.m_Group_Info != null) {
					this.m_Group_Info.SetActive (false);
				}
				for (int nIdx = 0; nIdx < m_Object_Enchant_Point.Length; nIdx++) {
					this.m_Object_Enchant_Point [nIdx].SetActive (false);
				}
			} else {
				if (this.m_Group_Info != null) {
					this.m_Group_Info.SetActive (true);
				}
				// Backgrounds are only switched on here, so ones left on from a higher max enchant
				// stay visible until SetSlotEquipItem hides them. nMaxEnchant must not exceed the
				// background count.
				if (this.m_Object_Enchant_PointBG.Length > 0) {
					int nMaxEnchant = 0;
					if (m_SlotItem_Equip.GetItemInfo () != null) {
						nMaxEnchant = m_SlotItem_Equip.GetItemInfo ().GetData_MaxEnchant ();
					}

					for (int nIdx = 0; nIdx < nMaxEnchant; nIdx++) {
						this.m_Object_Enchant_PointBG [nIdx].SetActive (true);
					}
					// The row shifts 15 units left per enchant step, so max 5 puts it at 0 and max
					// 3 at 30.
					int nPosX = 75 - (nMaxEnchant * 15);
					this.m_Transform_Enchant.localPosition = new Vector3 (nPosX, 0f, 0f);
				}

				if (this.m_Object_Enchant_Point.Length > 0) {
					for (int nIdx = 0; nIdx < m_Object_Enchant_Point.Length; nIdx++) {
						// At level 2, pips 0 to 2 light up in this mode and pips 0 to 1 otherwise.
						// If the item info is null, pips stay unchanged.
						if (m_HeroEquip_Enchant_After) {
							if (m_SlotItem_Equip.GetItemInfo () != null) {
								if (m_SlotItem_Equip.GetItemInfo ().m_nLevel + 1 > nIdx) {
									this.m_Object_Enchant_Point [nIdx].SetActive (true);
								} else {
									this.m_Object_Enchant_Point [nIdx].SetActive (false);
								}
							}
						} else {
							if (m_SlotItem_Equip.GetItemInfo () != null) {
								if (m_SlotItem_Equip.GetItemInfo ().m_nLevel > nIdx) {
									this.m_Object_Enchant_Point [nIdx].SetActive (true);
								} else {
									this.m_Object_Enchant_Point [nIdx].SetActive (false);
								}
							}
						}
					}
				}
			}
		}
		return bResult;
	}

	public long GetItemEquipCode(){
		if (m_SlotItem_Equip == null) {
			return 0L;
		}

		return m_SlotItem_Equip.GetItemEquipID ();
	}

	public RecvEquipInfo GetItemEquipInfo(){
		if (m_SlotItem_Equip == null) {
			return null;
		}

		return m_SlotItem_Equip.GetItemInfo ();
	}

	/// <summary>
	/// Unlike the other getters this has no null fallback, so SetSlotEquipItem must have run.
	/// </summary>
	public List<long> GetMaterialEquipList(){
		return m_SlotItem_Equip.GetMaterialEquipID ();
	}
}
