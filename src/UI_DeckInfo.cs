/*
 * Shows one deck page made of hero, unit and crest slots, a page selector, and an editable deck
 * name, all keyed by the zero-based m_DeckIndex. The SetDeckInfo and RefreshDeckInfo variants set
 * that index, move the selector, refresh the name and page backgrounds, and then ask each slot
 * that is present to reload for the index. The Prev and Next buttons check that the current deck
 * has every hero slot filled and at least one unit before leaving it. Inside the deck mode panel
 * they either move directly or defer to that panel's save, and at the last deck Next offers to buy
 * a new deck slot for gold. Deck data is always read from DataManager at call time.
 */
using UnityEngine;
using static CommonDefine;
using System.Collections.Generic;
using LitJson;
using System;
using System.Linq;
using UnityEngine.UI;
using UnityEngine.Events;

public class UI_DeckInfo : MonoBehaviour
{
    [SerializeField]
    public GameObject[] m_Object_Page_BG;
    [SerializeField]
    public UISprite m_Sprite_Page_Prev_Button;
    [SerializeField]
    public UISprite m_Sprite_Page_Next_Button;
    [SerializeField]
    public GameObject m_Group_EditDeck;
    [SerializeField]
    public UISlot_DeckHero m_SlotDeckHero;
    [SerializeField]
    public UISlot_DeckUnit m_SlotDeckUnit;
    [SerializeField]
    public UISlot_DeckCrest m_SlotDeckCrest;
    [SerializeField]
    public Transform m_Transform_Page_Select;
    [SerializeField]
    public UILabel m_Label_DeckName;
    [SerializeField]
    public UIInput m_Input_DeckName;
    [SerializeField]
    public GameObject m_Group_BG;

    /// <summary>
    /// Zero-based index of the shown deck; every slot refresh and name lookup uses it.
    /// </summary>
    private int m_DeckIndex = 0;

    public int GetDeckIndex()
    {
        return m_DeckIndex;
    }
	
	/// <summary>
	/// Opens the page on the user's active deck, with optional name editing and background.
	/// </summary>
	public void SetDeckInfo(bool viewDeckName = true, bool viewBG = true)
	{
        m_Group_EditDeck.SetActive(viewDeckName);
		// m_nUsedDeck is one-based, so a used deck of 1 becomes index 0.
		m_DeckIndex = DataManager.Instance.m_RecvUserData.m_nUsedDeck - 1;
		// The selector moves 24 units per page, starting at -48: index 0 gives -48, index 2 gives
		// 0 and index 4 gives 48.
		m_Transform_Page_Select.localPosition = new Vector3((float)((m_DeckIndex) * 24) - 48, 0, 0);

        SetData_DeckName();

        DeckPageBG(m_DeckIndex);
        m_Group_BG.SetActive(viewBG);

        if (m_SlotDeckHero != null)
		{
            // The lambda reads the m_DeckIndex field when it runs, not when it is created, so a
            // later index change affects it.
            m_SlotDeckHero.SetData_DeckHero(()=>
            {
                m_SlotDeckHero.Refresh_DeckHero(m_DeckIndex);
            });
		}
		if (m_SlotDeckUnit != null)
		{
            m_SlotDeckUnit.SetData_DeckUnit(() =>
            {
                m_SlotDeckUnit.Set_DeckUnit(m_DeckIndex);
            });
        }
        if (m_SlotDeckCrest != null)
        {
            m_SlotDeckCrest.Refresh_DeckCrest(m_DeckIndex);
        }
    }

    /// <summary>
    /// Shows another player's ranked deck from the hero and unit data in userinfo. Name editing is
    /// hidden, and the index, selector and backgrounds are left as they were.
    /// </summary>
    public void SetDeckInfo(PVPRankInfo userinfo)
    {
        m_Group_EditDeck.SetActive(false);

        if (m_SlotDeckHero != null)
        {
            m_SlotDeckHero.SetData_DeckHero(() =>
            {
                m_SlotDeckHero.Refresh_DeckHero(userinfo.hs);
            });
        }

        if (m_SlotDeckUnit != null)
        {
            m_SlotDeckUnit.SetData_DeckUnit(() =>
            {
                m_SlotDeckUnit.Refresh_DeckUnit(userinfo.us);
            });
        }

        if (m_SlotDeckCrest != null)
        {
            m_SlotDeckCrest.Refresh_DeckCrest(userinfo.hs);
        }
    }

    /// <summary>
    /// With lastDeck set, jumps to the newest deck, for example index 3 when four decks exist.
    /// Otherwise it redraws the current index.
    /// </summary>
    public void RefreshDeckInfo(bool lastDeck)
    {
        m_Group_EditDeck.SetActive(true);
        if(lastDeck)
        {
            m_DeckIndex = DataManager.Instance.m_RecvDeckData.GetListRecvDeckInfoCount() - 1;
        }
        m_Transform_Page_Select.localPosition = new Vector3((float)((m_DeckIndex) * 24) - 48, 0, 0);

        SetData_DeckName();

        DeckPageBG(m_DeckIndex);

        if (m_SlotDeckHero != null)
        {
            m_SlotDeckHero.Refresh_DeckHero(m_DeckIndex);
        }
        if (m_SlotDeckUnit != null)
        {
            m_SlotDeckUnit.Set_DeckUnit(m_DeckIndex);
        }
        if (m_SlotDeckCrest != null)
        {
            m_SlotDeckCrest.Refresh_DeckCrest(m_DeckIndex);
        }
    }

    /// <summary>
    /// Shows the deck at the given index, moving the selector as well as refreshing the name,
    /// backgrounds and slots.
    /// </summary>
    public void SaveAfterDeckInfo(int index)
    {
        m_Group_EditDeck.SetActive(true);
        m_DeckIndex = index;
        m_Transform_Page_Select.localPosition = new Vector3((float)((m_DeckIndex) * 24) - 48, 0, 0);

        SetData_DeckName();

        DeckPageBG(m_DeckIndex);

        if (m_SlotDeckHero != null)
        {
            m_SlotDeckHero.Refresh_DeckHero(m_DeckIndex);
        }
        if (m_SlotDeckUnit != null)
        {
            m_SlotDeckUnit.Set_DeckUnit(m_DeckIndex);
        }
        if (m_SlotDeckCrest != null)
        {
            m_SlotDeckCrest.Refresh_DeckCrest(m_DeckIndex);
        }
    }

    /// <summary>
    /// Hides the background cover for each page that has a deck and shows it for pages beyond the
    /// deck count. It then restyles the Prev and Next buttons.
    /// </summary>
    private void DeckPageBG(int deckIndex)
    {
        int deckCount = DataManager.Instance.m_RecvDeckData.GetListRecvDeckInfoCount();

        for (int i = 0; i < m_Object_Page_BG.Length; i++)
        {
            if (i < deckCount)
            {
                m_Object_Page_BG[i].SetActive(false);
            }
            else
            {
                m_Object_Page_BG[i].SetActive(true);
            }
        }

        // Both buttons are reset to opaque first, so a dim from an earlier call never lingers.
        m_Sprite_Page_Prev_Button.color = new Color32(0xFF, 0xFF, 0xFF, 0xFF);
        m_Sprite_Page_Next_Button.color = new Color32(0xFF, 0xFF, 0xFF, 0xFF);

        // Shows the plus sprite when the current deck is the last existing one and the maximum is
        // not reached. For example, with 3 decks, index 2 and a maximum of 5, the check 3 <= 3 and
        // 3 < 5 holds.
        if (deckCount <= deckIndex + 1 && deckIndex + 1 < CommonInfo.GetDeckMaxDeckCount())
        {
            m_Sprite_Page_Next_Button.spriteName = "Common_Btn_Deck_Plus";
        }
        else
        {
            m_Sprite_Page_Next_Button.spriteName = "Common_Btn_Deck_Next";
        }

        // Alpha 0x78 dims the button. Because of the else, Prev is only dimmed when Next is not.
        if (deckIndex + 1 >= CommonInfo.GetDeckMaxDeckCount())
        {
            m_Sprite_Page_Next_Button.color = new Color32(0xFF, 0xFF, 0xFF, 0x78);
        }
        else if (deckIndex <= 0)
        {
            m_Sprite_Page_Prev_Button.color = new Color32(0xFF, 0xFF, 0xFF, 0x78);
        }
    }

    /// <summary>
    /// Unlike the other refresh paths, this one does not move the selector; the Prev and Next
    /// handlers set its position before calling it.
    /// </summary>
    public void RefreshDeckInfo(int index)
    {
        m_Group_EditDeck.SetActive(true);
        m_DeckIndex = index;
        SetData_DeckName();
        DeckPageBG(m_DeckIndex);
            
        if (m_SlotDeckHero != null)
        {
            m_SlotDeckHero.Refresh_DeckHero(m_DeckIndex);
        }

		if (m_SlotDeckUnit != null)
		{
            m_SlotDeckUnit.Set_DeckUnit(m_DeckIndex);
        }

        if (m_SlotDeckCrest != null)
        {
            m_SlotDeckCrest.Refresh_DeckCrest(m_DeckIndex);
        }
    }

    /// <summary>
    /// Clears any typed name. The label is only updated when a deck exists at the index; otherwise
    /// it keeps its previous text.
    /// </summary>
    public void SetData_DeckName()
    {
        RecvDeckInfo recvDeckInfo = DataManager.Instance.m_RecvDeckData.GetListRecvDeckInfo(m_DeckIndex);
        m_Input_DeckName.value = string.Empty;
        if (recvDeckInfo != null)
        {
            m_Label_DeckName.text = recvDeckInfo.m_DeckName;
        }
    }

    /// <summary>
    /// Falls back to the label text when no deck exists at the current index.
    /// </summary>
    public string GetData_DeckName()
    {
        RecvDeckInfo recvDeckInfo = DataManager.Instance.m_RecvDeckData.GetListRecvDeckInfo(m_DeckIndex);
        if (recvDeckInfo != null)
        {
            return recvDeckInfo.m_DeckName;
        }
        else
        {
            return m_Label_DeckName.text;
        }
    }

    /// <summary>
    /// Updates the index and refreshes the hero and crest slots together. The unit slots, name and
    /// selector are left alone.
    /// </summary>
    public void RefreshDeckInfo_Hero(int index)
    {
        m_DeckIndex = index;

        if (m_SlotDeckHero != null)
        {
            m_SlotDeckHero.Refresh_DeckHero(m_DeckIndex);
        }

        if (m_SlotDeckCrest != null)
        {
            m_SlotDeckCrest.Refresh_DeckCrest(m_DeckIndex);
        }
    }

    public void RefreshDeckInfo_Unit(int index)
    {
        m_DeckIndex = index;

        if (m_SlotDeckUnit != null)
        {
            m_SlotDeckUnit.Set_DeckUnit(m_DeckIndex);
        }
    }

    public void RefreshDeckInfo_Crest(int index)
    {
        m_DeckIndex = index;

        if (m_SlotDeckCrest != null)
        {
            m_SlotDeckCrest.Refresh_DeckCrest(m_DeckIndex);
        }
    }

    /// <summary>
    /// Validates the typed name against the stored one, and only a changed, valid name is stored
    /// locally and sent to the server.
    /// </summary>
    public void SetDeckEdit_Name()
    {
        RecvDeckInfo recvDeckInfo = DataManager.Instance.m_RecvDeckData.GetListRecvDeckInfo(m_DeckIndex);
        if (recvDeckInfo != null)
        {
            // 덱 이름이 변경되지 않았으면 리턴
            if (recvDeckInfo.m_DeckName.Equals(m_Input_DeckName.value))
            {
                return;
            }

            // 입력된 덱 이름이 없거나 공백이 있다면
            if (m_Input_DeckName.value.Equals(string.Empty) || m_Input_DeckName.value.Contains(" "))
            {
                m_Input_DeckName.value = string.Empty;
                m_Label_DeckName.text = string.Empty;
                UI.OpenToastNotice(20402);
                return;
            }
            // 덱 이름이 2글자 미만이거나 6글자를 넘으면
            if (m_Input_DeckName.value.Length < 2 || m_Input_DeckName.value.Length > 6)
            {
                m_Input_DeckName.value = recvDeckInfo.m_DeckName;
                m_Label_DeckName.text = recvDeckInfo.m_DeckName;
                UI.OpenToastNotice(20403);
                return;
            }

            // The local deck is renamed before the packet is sent, so the label and data agree
            // even while the request is pending.
            recvDeckInfo.SetDeckName(m_Input_DeckName.value);
            m_Label_DeckName.text = m_Input_DeckName.value;
            WebPacketManager.Instance.Send_Packet_SaveDeckName(recvDeckInfo);
        }
    }

    /// <summary>
    /// Result of the buy-deck confirmation; state false does nothing.
    /// </summary>
    public void Callback_AddDeckSlot(bool state)
    {
        if (state)
        {
            // Uses the same cost index, m_DeckIndex - 1, as the prompt in OnButton_Deck_Next, so
            // the checked price matches the shown price.
            if (DataManager.Instance.m_RecvUserData.m_nGold < CommonInfo.GetDeckAddNeedGold(m_DeckIndex - 1))
            {
                UI.OpenToastNotice(20045);
                return;
            }
            RecvDeckInfo deck = DataManager.Instance.m_RecvDeckData.GetListRecvDeckInfo(m_DeckIndex);
            // The purchase is offered when the current deck is the last one, so the new deck's
            // one-based number is m_DeckIndex + 2. For example, index 2 (the third deck) names the
            // new deck 4.
            string name = string.Format(LocalizationManager.Instance.GetTextValue(10011, LanguageDefine.Type.Common, LanguageDefine.StringType.name), m_DeckIndex + 2);
            // The new deck starts as a copy of the current deck and only differs in name.
            RecvDeckInfo addDeck = new RecvDeckInfo(deck);
            addDeck.SetDeckName(name);
            var listFee = new List<Fee>();
            listFee.Add(Fee.Create(EnumPayType.Gold, CommonInfo.GetDeckAddNeedGold(m_DeckIndex - 1)));
            WebPacketManager.Instance.Send_Packet_AddDeckInfo(addDeck, listFee);
        }
    }

    /// <summary>
    /// Trims the typed name to a weight of 12, where Hangul syllables (U+AC00 to U+D7AF) count 2
    /// and every other character counts 1.
    /// </summary>
    public void onChangeInput()
    {
        string kr = m_Input_DeckName.value;
        string str = string.Empty;
        int len = 0;
        
        foreach (char ch in kr)
        {
            if (ch >= 44032 && ch <= 55215)
            {
                // 한글인경우
                len += 2;
            }
            else
            {
                len++;
            }
            // Once the total passes 12 it only grows, so every later character is dropped. Six
            // Hangul syllables reach exactly 12 and are kept, while a seventh would make 14 and is
            // cut.
            if (len <= 12)
            {
                str += ch;
            }
        }
        m_Input_DeckName.value = str;
    }

    /// <summary>
    /// Moves one page back, provided the deck being left passes the hero and unit checks.
    /// </summary>
    public void OnButton_Deck_Prev()
    {
        SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch, false);

        if (m_DeckIndex <= 0)
        {
            return;
        }

        int index = 0;

        // Any hero slot holding table ID 0 counts as empty, and the deck's ID is shown in the
        // message.
        for (int i = 0; i < DataManager.Instance.m_RecvDeckData.GetListRecvDeckInfo(m_DeckIndex).m_ListHeroTableID.Count; i++)
        {
            if (DataManager.Instance.m_RecvDeckData.GetListRecvDeckInfo(m_DeckIndex).m_ListHeroTableID[i] == 0)
            {
                index = DataManager.Instance.m_RecvDeckData.GetListRecvDeckInfo(m_DeckIndex).m_nDeckID;
                break;
            }
        }

        if (index != 0 )
        {
            UI.OpenMessageBox(10000, string.Format(LocalizationManager.Instance.GetTextValue(20040), index), true, true);
            return;
        }

        // A deck with no units is also blocked, with a different message.
        if (DataManager.Instance.m_RecvDeckData.GetListRecvDeckInfo(m_DeckIndex).m_ListUnitInfo.Count <= 0)
        {   
            index =  DataManager.Instance.m_RecvDeckData.GetListRecvDeckInfo(m_DeckIndex).m_nDeckID;
        }

        if (index != 0)
        {
            UI.OpenMessageBox(10000, string.Format(LocalizationManager.Instance.GetTextValue(20087), index), true, false);
            return;
        }

        // Inside the deck mode panel, leaving normally goes through that panel's save with false
        // for backward. During PVP matching the page changes directly without saving.
        if (UI.IsVisiblePanel<UIPanel_DeckMode>())
        {
            if (UI.IsVisiblePanel<UIPanel_PVPBattleMatching>())
            {
                m_DeckIndex--;
                m_Transform_Page_Select.localPosition = new Vector3((float)((m_DeckIndex) * 24) - 48, 0, 0);
                RefreshDeckInfo(m_DeckIndex);
            }
            else
            {
                UI.GetPanel<UIPanel_DeckMode>((panel) =>
                {
                    if (panel != null)
                    {
                        // On this path m_DeckIndex is not changed here.
                        panel.OnButton_SaveDeck(m_DeckIndex, false);
                    }
                });
            }
        }
        else
        {
            m_DeckIndex--;
            m_Transform_Page_Select.localPosition = new Vector3((float)((m_DeckIndex) * 24) - 48, 0, 0);
            RefreshDeckInfo(m_DeckIndex);
        }
    }

    /// <summary>
    /// Moves one page forward, or at the last existing deck offers to buy a new one. The same hero
    /// and unit checks run first.
    /// </summary>
    public void OnButton_Deck_Next()
    {
        SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch, false);

        // Stops at the maximum deck count, for example index 4 when the maximum is 5.
        if (m_DeckIndex >= CommonInfo.GetDeckMaxDeckCount() - 1)
        {
            return;
        }

        int index = 0;
        
        for (int i = 0; i < DataManager.Instance.m_RecvDeckData.GetListRecvDeckInfo(m_DeckIndex).m_ListHeroTableID.Count; i++)
        {
            if (DataManager.Instance.m_RecvDeckData.GetListRecvDeckInfo(m_DeckIndex).m_ListHeroTableID[i] == 0)
            {
                index = DataManager.Instance.m_RecvDeckData.GetListRecvDeckInfo(m_DeckIndex).m_nDeckID;
                break;
            }
        }

        if (index != 0)
        {
            UI.OpenMessageBox(10000, string.Format(LocalizationManager.Instance.GetTextValue(20040), index), true, true);
            return;
        }

        if (DataManager.Instance.m_RecvDeckData.GetListRecvDeckInfo(m_DeckIndex).m_ListUnitInfo.Count <= 0)
        {
            index = DataManager.Instance.m_RecvDeckData.GetListRecvDeckInfo(m_DeckIndex).m_nDeckID;
        }

        if (index != 0)
        {
            UI.OpenMessageBox(10000, string.Format(LocalizationManager.Instance.GetTextValue(20087), index), true, false);
            return;
        }

        if (UI.IsVisiblePanel<UIPanel_DeckMode>())
        {
            // At the last owned deck, Next becomes a purchase prompt, except during PVP matching,
            // where it is refused with a message.
            if (m_DeckIndex >= DataManager.Instance.m_RecvDeckData.GetListRecvDeckInfoCount() - 1)
            {
                if (UI.IsVisiblePanel<UIPanel_PVPBattleMatching>())
                {
                    UI.OpenMessageBox(10000, 20098);
                    return;
                }
                int needgold = CommonInfo.GetDeckAddNeedGold(m_DeckIndex - 1);
                var message = LocalizationManager.Instance.GetTextValue(20023);
                // The YES/NO answer is handled by Callback_AddDeckSlot.
                UI.OpenMessageBox_UseGold(MessageBoxStyle.eMESSAGE_BOX_STYLE_TYPE_YESNO, message, needgold, 0, Callback_AddDeckSlot);
            }
            else
            {
                if (UI.IsVisiblePanel<UIPanel_PVPBattleMatching>())
                {
                    m_DeckIndex++;
                    m_Transform_Page_Select.localPosition = new Vector3((float)((m_DeckIndex) * 24) - 48, 0, 0);
                    RefreshDeckInfo(m_DeckIndex);
                }
                else
                {
                    UI.GetPanel<UIPanel_DeckMode>((panel) =>
                    {
                        if (panel != null)
                        {
                            // true tells the panel's save the move is forward.
                            panel.OnButton_SaveDeck(m_DeckIndex, true);
                        }
                    });
                }
            }
        }
        else
        {
            // Outside the deck mode panel, Next simply stops at the last owned deck, and no
            // purchase is offered.
            if (m_DeckIndex >= DataManager.Instance.m_RecvDeckData.GetListRecvDeckInfoCount() - 1)
            {
                return;
            }
            else
            {
                m_DeckIndex++;
                m_Transform_Page_Select.localPosition = new Vector3((float)((m_DeckIndex) * 24) - 48, 0, 0);
                RefreshDeckInfo(m_DeckIndex);
            }
        }
    }
}
