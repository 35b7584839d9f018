/*
 * Keeps four temper slot items in a row as a fixed pool. SetData creates them once and hides them
 * all, SetData_TemperInfo shows and fills the next hidden slot in order, and the point getters sum
 * over active slots only. SetData must run before the other methods.
 */
using UnityEngine;

public class UISlot_HeroTemper : MonoBehaviour {

	public	GameObject					m_Prefab_HeroTemper;				//!< 아이템 슬롯
	UISlotItem_HeroTemper[]				m_SlotItem_HeroTemper;				//!< 아이템 슬롯

	/// <summary>
	/// Index of the next slot to fill. ResetData sets it back to 0.
	/// </summary>
	int m_UseCount;

	public void SetData(){
		
		if( this.m_SlotItem_HeroTemper == null ){
			this.m_SlotItem_HeroTemper = new UISlotItem_HeroTemper[4];

			for (int nIdx = 0; nIdx < 4; nIdx++) {
				GameObject obj = Instantiate (m_Prefab_HeroTemper, transform);
				obj.transform.localScale = Vector3.one;
				// Slots land at x -250, -125, 0 and 125.
				obj.transform.localPosition = new Vector3 (nIdx * 125 - 250, 0f, 0f);
				obj.name = string.Format("SlotItem_DeckUnit_{0}", nIdx);
				this.m_SlotItem_HeroTemper [nIdx] = obj.GetComponent<UISlotItem_HeroTemper>();
			}
		}

		ResetData ();
	}

	public void ResetData(){
		m_UseCount = 0;
		for (int nIdx = 0; nIdx < m_SlotItem_HeroTemper.Length; nIdx++) {
			this.m_SlotItem_HeroTemper [nIdx].gameObject.SetActive (false);
		}
	}

	public void SetData_TemperInfo(talentInfo info, int tier){
		// Calls after all four slots are in use are ignored.
		if (m_SlotItem_HeroTemper.Length > m_UseCount) {
			this.m_SlotItem_HeroTemper [m_UseCount].gameObject.SetActive (true);
			this.m_SlotItem_HeroTemper [m_UseCount].SetData (info, tier);
			m_UseCount++;
		}
	}

	public int GetTempersPoint(){
		int point = 0;
		for (int nIdx = 0; nIdx < m_SlotItem_HeroTemper.Length; nIdx++) {
			if (m_SlotItem_HeroTemper [nIdx].gameObject.activeSelf) {
				point += m_SlotItem_HeroTemper [nIdx].GetTemperPoint ();
			}
		}
		return point;
	}

	public int GetTempersMaxPoint(){
		int point = 0;
		for (int nIdx = 0; nIdx < m_SlotItem_HeroTemper.Length; nIdx++) {
			if (m_SlotItem_HeroTemper [nIdx].gameObject.activeSelf) {
				point += m_SlotItem_HeroTemper [nIdx].GetTemperMaxPoint ();
			}
		}
		return point;
	}
}
