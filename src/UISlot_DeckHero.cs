/*
 * Builds a row of hero slot items and fills it for one deck page. SetData_DeckHero creates
 * GetDeckHeroSlotCount items from the assigned prefab or from an asynchronously loaded bundle, and
 * it invokes the callback in both branches. Refresh_DeckHero(int) fills the slots from a received
 * deck, moves the page marker, sets the deck name and updates the page backgrounds and buttons
 * through DeckPageBG. The list overload only fills the slots with ranking data. Both refreshes
 * index m_SlotItem_Hero, so SetData_DeckHero must have completed first.
 */
using UnityEngine;
using System.Collections.Generic;

public class UISlot_DeckHero : MonoBehaviour {

	public	GameObject					m_SlotItem_DeckHero;		//!< 아이템 슬롯
        /// <summary>
        /// Created once by SetData_DeckHero, with one entry per deck hero slot.
        /// </summary>
        UISlotItem_DeckHero[]		m_SlotItem_Hero;			//!< 아이템 슬롯
	public	UILabel						m_Label_DeckName;			//!< 덱 이름
	public	Transform					m_Transform_Page_Select;	//!< 선택된 페이지

	public	GameObject[]				m_Object_Page_BG;			//!< 페이지 배경
	public	UISprite					m_Sprite_Page_Prev_Button;	//!< 페이지 이동 버튼
	public	UISprite					m_Sprite_Page_Next_Button;	//!< 페이지 이동 버튼

    public void SetData_DeckHero( UnityEngine.Events.UnityAction callback ){
		
		if (this.m_SlotItem_DeckHero == null) {
			string assetBundle = "UISlotItem_DeckHero";
			AssetBundleManager.LoadUI (assetBundle, (GameObject m_SlotItem_DeckHero) => {
				if (m_SlotItem_DeckHero != null && m_SlotItem_Hero == null) {
					this.m_SlotItem_Hero = new UISlotItem_DeckHero[CommonDefine.CommonInfo.GetDeckHeroSlotCount ()];

					for (int nIdx = 0; nIdx < this.m_SlotItem_Hero.Length; nIdx++) {
						GameObject obj = Instantiate (m_SlotItem_DeckHero, transform);
						obj.transform.localScale = Vector3.one;
						// Slots sit 140 apart starting at -140, which gives -140, 0 and 140 for
						// three slots.
						obj.transform.localPosition = new Vector3 (nIdx * 140 - 140, 0f, 0f);
						obj.name = string.Format("SlotItem_DeckHero_{0}", nIdx);
						this.m_SlotItem_Hero [nIdx] = obj.GetComponent<UISlotItem_DeckHero>();
					}
				}
				callback ();
			});
		} else {
			// 아이템 슬롯
			if (this.m_SlotItem_Hero == null) {
				this.m_SlotItem_Hero = new UISlotItem_DeckHero[CommonDefine.CommonInfo.GetDeckHeroSlotCount ()];

				for (int nIdx = 0; nIdx < this.m_SlotItem_Hero.Length; nIdx++) {
					GameObject obj = Instantiate (this.m_SlotItem_DeckHero, transform);
					obj.transform.localScale = Vector3.one;
					obj.transform.localPosition = new Vector3 (nIdx * 140 - 140, 0f, 0f);
					obj.name = string.Format("SlotItem_DeckHero_{0}", nIdx);
					this.m_SlotItem_Hero [nIdx] = obj.GetComponent<UISlotItem_DeckHero>();
				}
			}
			callback ();
		}
	}

	public void Refresh_DeckHero( int deckIndex ){

		RecvDeckInfo var_RecvDeckInfo = DataManager.Instance.m_RecvDeckData.GetListRecvDeckInfo(deckIndex);
		if (var_RecvDeckInfo != null) {
            // 아이템 슬롯
            for (int nIdx = 0; nIdx < var_RecvDeckInfo.m_ListHeroTableID.Count; nIdx++) {
				if (this.m_SlotItem_Hero [nIdx] != null) {
					long var_Code = var_RecvDeckInfo.m_ListHeroTableID [nIdx];
					this.m_SlotItem_Hero [nIdx].SetData (var_Code);
				}
			}

			// 선택된 페이지
			if (this.m_Transform_Page_Select != null) {
				// The marker moves 24 units per deck, so deck 0 is at -48 and deck 2 is at 0.
				m_Transform_Page_Select.localPosition = new Vector3 (deckIndex * 24 - 48, 0f, 0f);
			}

			if (this.m_Label_DeckName != null) {
				this.m_Label_DeckName.text = var_RecvDeckInfo.m_DeckName;
			}

			this.DeckPageBG (deckIndex);
		}
	}

    /// <summary>
    /// Unlike the deck overload, this leaves the name, page marker and buttons untouched.
    /// </summary>
    public void Refresh_DeckHero(List<long> heroList)
    {
        // 아이템 슬롯
        for (int nIdx = 0; nIdx < heroList.Count; nIdx++)
        {
            if (this.m_SlotItem_Hero[nIdx] != null)
            {
                long var_Code = heroList[nIdx];
                this.m_SlotItem_Hero[nIdx].SetData_Ranking(var_Code);
            }
        }
    }

    /// <summary>
    /// Backgrounds at indexes below the received deck count are hidden, and the rest are shown as
    /// empty pages. Both buttons are reset to opaque before one of them is dimmed to alpha 120.
    /// </summary>
    void DeckPageBG( int deckIndex ){
		
		int pageCount = DataManager.Instance.m_RecvDeckData.GetListRecvDeckInfoCount ();
		for (int nIdx = 0; nIdx < this.m_Object_Page_BG.Length; nIdx++) {
			if (nIdx < pageCount) {
				this.m_Object_Page_BG [nIdx].SetActive (false);
			} else {
				this.m_Object_Page_BG [nIdx].SetActive (true);
			}
		}
		
		if (this.m_Sprite_Page_Prev_Button != null) {
			this.m_Sprite_Page_Prev_Button.color = new Color32 (255, 255, 255, 255);
		}
		if (this.m_Sprite_Page_Next_Button != null) {
			this.m_Sprite_Page_Next_Button.color = new Color32 (255, 255, 255, 255);
		}
		// With 3 decks, index 2 dims Next and index 0 dims Prev. With only one deck, just Next is
		// dimmed because of the else-if.
		if (deckIndex + 1 >= pageCount) {
			if (this.m_Sprite_Page_Next_Button != null) {
				this.m_Sprite_Page_Next_Button.color = new Color32 (255, 255, 255, 120);
			}
		} else if (deckIndex <= 0) {
			if (this.m_Sprite_Page_Prev_Button != null) {
				this.m_Sprite_Page_Prev_Button.color = new Color32 (255, 255, 255, 120);
			}
		}
	}
}
