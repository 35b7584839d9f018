/*
 * Creates the deck unit slot items and fills them, either from a received deck or from a flat
 * list. The total cost is shown against the deck's max cost using localized format 206.
 * SetData_DeckUnit creates GetDeckUnitSlotCount items in one row, or two rows when there are more
 * than five, and invokes the callback in both branches. Each fill method first clears every slot
 * with code 0 and count 0, then fills slots in order and sums unit cost times count. All fill
 * methods index m_SlotItem_Unit, so SetData_DeckUnit must have completed first.
 */
using UnityEngine;
using System.Collections.Generic;

public class UISlot_DeckUnit : MonoBehaviour {
	
	public	GameObject					m_SlotItem_DeckUnit;			//!< 아이템 슬롯
		/// <summary>
		/// Created once by SetData_DeckUnit, with one entry per deck unit slot.
		/// </summary>
		UISlotItem_DeckUnit[]		m_SlotItem_Unit;			//!< 아이템 슬롯
 
	public	UILabel						m_Label_Cost;				//!< 비용

	public void SetData_DeckUnit( UnityEngine.Events.UnityAction callback ){

		if (this.m_SlotItem_DeckUnit == null) {
			string assetBundle = "UISlotItem_DeckUnit";
			AssetBundleManager.LoadUI (assetBundle, (GameObject m_SlotItem_DeckUnit) => {
				int deckUnitSlotCount = CommonDefine.CommonInfo.GetDeckUnitSlotCount ();
				if (m_SlotItem_DeckUnit != null && m_SlotItem_Unit == null) {
					m_SlotItem_Unit = new UISlotItem_DeckUnit[deckUnitSlotCount];

					for (int nIdx = 0; nIdx < deckUnitSlotCount; nIdx++) {
						GameObject obj = Instantiate (m_SlotItem_DeckUnit, transform);
						obj.transform.localScale = Vector3.one;
						// Up to five slots form one centered row. For 5 slots, x is -280, -140, 0,
						// 140 and 280.
						if (deckUnitSlotCount <= 5) {
							obj.transform.localPosition = new Vector3 (nIdx * 140 - ((deckUnitSlotCount - 1) * 70), 0f, 0f);
						} else {
							// index is the last slot in the top row, and the top row takes the
							// extra slot when the count is odd. For 7 slots, index is 3, giving
							// four slots on top and three on the bottom row at y -125.
							int index = (deckUnitSlotCount / 2) - 1;
							if( deckUnitSlotCount % 2 == 1) {
								index++;
							}
							if (nIdx > index) {
								// This branch spaces slots 130 apart with a 65 offset, so 8 slots
								// put both rows at x -195, -65, 65 and 195. The prefab branch uses
								// 140 and 70 instead.
								obj.transform.localPosition = new Vector3 ((nIdx - (index+1)) * 130 - ((index) * 65), -125f, 0f);
							} else {
								obj.transform.localPosition = new Vector3 (nIdx * 130 - ( (index) * 65), 0f, 0f);
							}
						}
						obj.name = string.Format("SlotItem_DeckUnit_{0}", nIdx);
						this.m_SlotItem_Unit [nIdx] = obj.GetComponent<UISlotItem_DeckUnit>();
					}
				}
				callback();
			});
		}else{
			if( this.m_SlotItem_Unit == null )
			{
				int deckUnitSlotCount = CommonDefine.CommonInfo.GetDeckUnitSlotCount ();
				this.m_SlotItem_Unit = new UISlotItem_DeckUnit[deckUnitSlotCount];

				for (int nIdx = 0; nIdx < deckUnitSlotCount; nIdx++) {
					GameObject obj = Instantiate (this.m_SlotItem_DeckUnit, transform);
					obj.transform.localScale = Vector3.one;
					if (deckUnitSlotCount <= 5) {
						obj.transform.localPosition = new Vector3 (nIdx * 140 - ((deckUnitSlotCount - 1) * 70), 0f, 0f);
					} else {
						int index = (deckUnitSlotCount / 2) - 1;
						if( deckUnitSlotCount % 2 == 1) {
							index++;
						}
						if (nIdx > index) {
							// The bottom row restarts at the same left x as the top row, so a
							// shorter bottom row is left-aligned.
							obj.transform.localPosition = new Vector3 ((nIdx - (index+1)) * 140 - ((index) * 70), -125f, 0f);
						} else {
							obj.transform.localPosition = new Vector3 (nIdx * 140 - ( (index) * 70), 0f, 0f);
						}
					}
					obj.name = string.Format("SlotItem_DeckUnit_{0}", nIdx);
					this.m_SlotItem_Unit [nIdx] = obj.GetComponent<UISlotItem_DeckUnit>();
				}
			}
			callback ();
		}
	}

    /// <summary>
    /// Besides filling the slots, this writes each unit's count back into its received unit info
    /// through SetUnitCount.
    /// </summary>
    public void Set_DeckUnit(int deckIndex)
    {
        RecvDeckInfo var_RecvDeckInfo = DataManager.Instance.m_RecvDeckData.GetListRecvDeckInfo(deckIndex);
        
        //슬롯 초기화
        for (int nIdx = 0; nIdx < this.m_SlotItem_Unit.Length; nIdx++)
        {
            // The clearing loop does not null-check slots, although the fill loop below does.
            this.m_SlotItem_Unit[nIdx].SetData(nIdx, 0L, 0);
        }

        int nCost = 0;
        
        if (var_RecvDeckInfo != null)
        {
            //슬롯갱신
            for (int nIdx = 0; nIdx < var_RecvDeckInfo.m_ListUnitInfo.Count; nIdx++)
            {
                long var_Code = var_RecvDeckInfo.m_ListUnitInfo[nIdx].unitCode;
                int count = var_RecvDeckInfo.m_ListUnitInfo[nIdx].unitCount;
                int cost = 0;

                if (this.m_SlotItem_Unit[nIdx] != null)
                {
                    this.m_SlotItem_Unit[nIdx].SetData(nIdx, var_Code, count);
                }
                // Code 0, or a unit missing from received data, adds zero cost. For example, cost
                // 3 x2 plus cost 5 x1 gives 11.
                if (!var_Code.Equals(0L)) {
					RecvUnitInfo var_Info = DataManager.Instance.m_RecvUnitData.GetRecvUnitInfo(var_Code);
					if (var_Info != null) {
						cost = var_Info.GetData_Cost();
						var_Info.SetUnitCount(count);
					}
				}

                nCost = nCost + cost * count;
            }
        }

        if (this.m_Label_Cost != null)
        {
            m_Label_Cost.text = string.Format(LocalizationManager.Instance.GetTextValue(206), nCost, CommonDefine.CommonInfo.GetDeckUnitMaxCost());
        }
    }

    /// <summary>
    /// Cost comes from each slot's GetUnitCost after SetData. Counts are not written back, and
    /// m_Label_Cost must be assigned.
    /// </summary>
    public void Refresh_DeckUnit( int deckIndex ){

		RecvDeckInfo var_RecvDeckInfo = DataManager.Instance.m_RecvDeckData.GetListRecvDeckInfo(deckIndex);

		//슬롯 초기화
		for (int nIdx = 0; nIdx < this.m_SlotItem_Unit.Length; nIdx++) {
			this.m_SlotItem_Unit [nIdx].SetData (nIdx, 0L, 0);
		}

		int nCost = 0;

		if (var_RecvDeckInfo != null) {
			//슬롯갱신
			for (int nIdx = 0; nIdx < var_RecvDeckInfo.m_ListUnitInfo.Count; nIdx++) {
				long var_Code = var_RecvDeckInfo.m_ListUnitInfo [nIdx].unitCode;
				int count = var_RecvDeckInfo.m_ListUnitInfo [nIdx].unitCount;


				this.m_SlotItem_Unit [nIdx].SetData (nIdx, var_Code, count);
				nCost = nCost + (this.m_SlotItem_Unit [nIdx].GetUnitCost () * count);
			}
		}

		this.m_Label_Cost.text = string.Format (LocalizationManager.Instance.GetTextValue (206), nCost, CommonDefine.CommonInfo.GetDeckUnitMaxCost ());
	}

    /// <summary>
    /// unitList is a flat sequence of code and count pairs. For example, [101, 2, 205, 1] fills
    /// slot 0 with 101 x2 and slot 1 with 205 x1.
    /// </summary>
    public void Refresh_DeckUnit(List<long> unitList)
    {
        //슬롯 초기화
        for (int nIdx = 0; nIdx < this.m_SlotItem_Unit.Length; nIdx++)
        {
            this.m_SlotItem_Unit[nIdx].SetData(nIdx, 0L, 0);
        }

        int nCost = 0;

        //슬롯갱신
        for (int nIdx = 0; nIdx < unitList.Count / 2; nIdx++)
        {
            if(this.m_SlotItem_Unit.Length > nIdx && this.m_SlotItem_Unit[nIdx] != null)
            {
                long var_Code = unitList[nIdx * 2];
                int count = (int)unitList[nIdx * 2 + 1];
                // SetData_Ranking returns the unit cost used for the total.
                nCost += this.m_SlotItem_Unit[nIdx].SetData_Ranking(nIdx, var_Code, count) * count;
            }
        }

        if (this.m_Label_Cost != null)
        {
            m_Label_Cost.text = string.Format(LocalizationManager.Instance.GetTextValue(206), nCost, CommonDefine.CommonInfo.GetDeckUnitMaxCost());
        }
    }
}
