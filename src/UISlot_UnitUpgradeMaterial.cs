/*
 * Manages three material slots laid out 125 apart from x 0. SetData_SlotItem creates them once and
 * must run first. SetMaterialItem fills them from an item list, while SetUpgradeUnit fills them
 * from received upgrade units; in both, slots past the data are cleared with code 0 and count 0 or
 * with null.
 */
using UnityEngine;
using System.Collections.Generic;

public class UISlot_UnitUpgradeMaterial : MonoBehaviour {
	
	public	GameObject					m_Prefab_Unit_UpgradeMaterial;		//!< 재료 슬롯 프리팹
	UISlotItem_UnitUpgradeMaterial[]	m_SlotItem_UnitUpgradeMaterial;		//!< 재료 슬롯 배열

	public void SetData_SlotItem(){
		if (m_SlotItem_UnitUpgradeMaterial == null) {
			this.m_SlotItem_UnitUpgradeMaterial = new UISlotItem_UnitUpgradeMaterial[3];
			for (int nIdx = 0; nIdx < m_SlotItem_UnitUpgradeMaterial.Length; nIdx++) {
				GameObject obj = Instantiate (m_Prefab_Unit_UpgradeMaterial, transform);
				obj.transform.localScale = Vector3.one;
				obj.transform.localPosition = new Vector3 (nIdx * 125, 0f, 0f);
				this.m_SlotItem_UnitUpgradeMaterial [nIdx] = obj.GetComponent<UISlotItem_UnitUpgradeMaterial>();
			}
		}
	}

	/// <summary>
	/// Entries beyond three are ignored. With one entry, slot 0 is filled and slots 1 and 2 are
	/// cleared.
	/// </summary>
	public void SetMaterialItem(List<intint> list){
		for (int nIdx = 0; nIdx < m_SlotItem_UnitUpgradeMaterial.Length; nIdx++) {
			if (list.Count > nIdx) {
				m_SlotItem_UnitUpgradeMaterial [nIdx].SetData_Item (list [nIdx].nID, list [nIdx].nValue);
			} else {
				m_SlotItem_UnitUpgradeMaterial [nIdx].SetData_Item (0L, 0);
			}
		}
	}

	public void SetUpgradeUnit(){
		for (int nIdx = 0; nIdx < m_SlotItem_UnitUpgradeMaterial.Length; nIdx++) {
			// The count is reread from received unit data on every iteration, and slot i shows the
			// upgrade unit at index i.
			if (DataManager.Instance.m_RecvUnitData.GetListRecvUpgradeUnitInfoCount () > nIdx) {
				m_SlotItem_UnitUpgradeMaterial [nIdx].SetData_Unit (DataManager.Instance.m_RecvUnitData.GetListRecvUpgradeUnitInfo (nIdx));
			} else {
				m_SlotItem_UnitUpgradeMaterial [nIdx].SetData_Unit (null);
			}
		}
	}
}
