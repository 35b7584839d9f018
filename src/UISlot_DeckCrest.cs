/*
 * Builds and fills a deck crest panel. SetData_DeckCrest blanks the title, sets every info label
 * to localized text 20065, creates one crest slot item under this transform, and then invokes the
 * callback. The slot item comes from the assigned prefab or from a UI asset bundle that loads
 * asynchronously. The Refresh_DeckCrest overloads write deck-buff skill descriptions into the info
 * labels, where the label index is the hero's position. SetInfo puts a crest's localized name in
 * the title.
 */
using UnityEngine;
using System.Collections.Generic;

public class UISlot_DeckCrest : MonoBehaviour {

	public	GameObject					m_SlotItem_DeckCrest;		//!< 아이템 슬롯
		/// <summary>
		/// Instance created by SetData_DeckCrest. While it is non-null, no further instance is
		/// made.
		/// </summary>
		UISlotItem_DeckCrest			m_SlotItem_Crest;			//!< 아이템 슬롯
	public	UILabel						m_Label_Title;				//!< 이름
	public	UILabel[]					m_Label_Info;				//!< 정보 배열
	
	public void SetData_DeckCrest( UnityEngine.Events.UnityAction callback ){

        // 제목
		this.m_Label_Title.text = string.Empty;

        // 상세정보
        for (int nIdx = 0; nIdx < m_Label_Info.Length; nIdx++) {
			this.m_Label_Info [nIdx].text = LocalizationManager.Instance.GetTextValue(20065);
		}

        // With no prefab assigned, the bundle is loaded on every call. The m_SlotItem_Crest check
        // inside the lambda still keeps it to one instance, and the callback runs even if the load
        // returns null.
        if (this.m_SlotItem_DeckCrest == null) {
			string assetBundle = "UISlotItem_DeckCrest";
			// The lambda parameter shadows the field and is the loaded prefab. The field itself
			// stays null.
			AssetBundleManager.LoadUI (assetBundle, (GameObject m_SlotItem_DeckCrest) => {
				if (m_SlotItem_DeckCrest != null && this.m_SlotItem_Crest == null) {
					GameObject obj = Instantiate (m_SlotItem_DeckCrest, transform);
					obj.transform.localScale = Vector3.one;
					obj.transform.localPosition = new Vector3 (-3f, 10f, 0f);
					this.m_SlotItem_Crest = obj.GetComponent<UISlotItem_DeckCrest> ();
				}
				callback ();
			});
		} else {
			// In this branch the callback runs only when the instance is created here, so a repeat
			// call does not invoke it.
			if (this.m_SlotItem_Crest == null) {
				GameObject obj = Instantiate (this.m_SlotItem_DeckCrest, transform);
				obj.transform.localScale = Vector3.one;
				obj.transform.localPosition = new Vector3 (-3f, 10f, 0f);
				this.m_SlotItem_Crest = obj.GetComponent<UISlotItem_DeckCrest> ();
                callback();
            }
		}
	}
	
	/// <summary>
	/// Labels are first reset to gray placeholder text so that unused positions show it. Hero i
	/// writes label i, so the deck must not hold more heroes than there are labels.
	/// </summary>
	public void Refresh_DeckCrest( int deckIndex ){

        // 상세정보
        for (int nIdx = 0; nIdx < this.m_Label_Info.Length; nIdx++) {
			this.m_Label_Info [nIdx].text = LocalizationManager.Instance.GetTextValue(20065);
			this.m_Label_Info [nIdx].color = new Color32 (168, 168, 168, 255);
		}

		// A null deck leaves every label on the placeholder.
		RecvDeckInfo var_RecvDeckInfo = DataManager.Instance.m_RecvDeckData.GetListRecvDeckInfo(deckIndex);
		if (var_RecvDeckInfo != null) {
			for (int nIdx = 0; nIdx < var_RecvDeckInfo.m_ListHeroTableID.Count; nIdx++) {
				RecvHeroInfo var_RecvHeroInfo = DataManager.Instance.m_RecvHeroData.GetRecvHeroInfo(var_RecvDeckInfo.m_ListHeroTableID[nIdx]);
				if (var_RecvHeroInfo != null) {
					List<long> deckBuffSkill = var_RecvHeroInfo.GetDeckBuffSkill();
					// Each skill overwrites the same label. For a hero with skills [A, B], the
					// label ends up showing B's description in white.
					for (int j = 0; j < deckBuffSkill.Count; j++) {
						LanguageString languageString = LocalizationManager.Instance.GetTextAllValue(deckBuffSkill[j], LanguageDefine.Type.Skill);
						this.m_Label_Info[nIdx].text = languageString.desc;
						this.m_Label_Info[nIdx].color = new Color32(255, 255, 255, 255);
					}
				} else {
					// An unknown hero gets text 20034 but keeps the gray color.
					this.m_Label_Info[nIdx].text = LocalizationManager.Instance.GetTextValue(20034);
				}
			}
		}
	}

    /// <summary>
    /// Heroes are read from the hero table rather than from received data. A hero that is not found
    /// keeps the placeholder text.
    /// </summary>
    public void Refresh_DeckCrest(List<long> heroList)
    {
        
        // 상세정보
        for (int nIdx = 0; nIdx < this.m_Label_Info.Length; nIdx++)
        {
            this.m_Label_Info[nIdx].text = LocalizationManager.Instance.GetTextValue(20065);
            this.m_Label_Info[nIdx].color = new Color32(168, 168, 168, 255);
        }

        for (int i = 0; i < heroList.Count; i++)
        {
            heroInfo heroInfo = null;
            if (TableManager.Get().m_HeroInfoTable.GetData(heroList[i], out heroInfo))
            {

                List<long> deckBuffSkill = heroInfo.deckSkill;
                for (int j = 0; j < deckBuffSkill.Count; j++)
                {
                    LanguageString languageString = LocalizationManager.Instance.GetTextAllValue(deckBuffSkill[j], LanguageDefine.Type.Skill);
                    this.m_Label_Info[i].text = languageString.desc;
                    this.m_Label_Info[i].color = new Color32(255, 255, 255, 255);
                }

            }
        }
    }


    /// <summary>
    /// The crest code is resolved as a Rune language entry, and only its name is used.
    /// </summary>
    public void SetInfo(RecvCrestInfo info)
    {
        LanguageString languageString = LocalizationManager.Instance.GetTextAllValue(info.m_nCode, LanguageDefine.Type.Rune);
        m_Label_Title.text = languageString.name;
    }
}
