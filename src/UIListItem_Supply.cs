/*
 * Drives one cell of the supply list, which shows either a supply slot or a gacha offer depending
 * on which part of its UIListItem_SupplyCellData is set. UpdateData stores the cell data and calls
 * CheckState, which activates one of the plus, box or gacha groups and fills in labels and icons.
 * For a running slot, Update then refreshes the progress bar and time. The button handlers check
 * the needed currency or item count, build a list of Fee entries and send a request through
 * WebPacketManager. Panel lookups and confirmation dialogs run through callbacks, so a request
 * goes out only when its callback fires.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class UIListItem_Supply : UIReuseScrollViewCell
{
    public UILabel      m_Label_Gold;
    public UILabel      m_Label_Elixir;
    public UILabel      m_Label_Hero;
    public UILabel      m_Label_IngTime;
    public UILabel      m_Label_Cash;
    public GameObject   m_Group_Normal;
    public GameObject   m_Group_Ing;
    public GameObject   m_Group_End;
    public GameObject   m_Group_HotTime;
    public UISprite     m_Sprite_Ing;
    public UILabel      m_Label_Ing;
    
    public GameObject   m_Group_Box;
    public GameObject   m_Group_Box_Plus;
    public GameObject   m_Group_Gacha;    

    public UITexture m_Texture_GachaIcon;
    public UISprite m_Sprite_PayIcon;
    public UILabel m_Label_Gacha_Name;
    public UILabel m_Label_Gacha_Value;

    /// <summary>
    /// Set by UpdateData; it is null when the cell data is not a UIListItem_SupplyCellData, and
    /// CheckState then changes nothing.
    /// </summary>
    UIListItem_SupplyCellData m_Info;

    /// <summary>
    /// Seconds accumulated by Update; once the total reaches 1 the time label is rewritten.
    /// </summary>
    float currTime = 0f;

    public override void UpdateData(IReuseCellData CellData)
    {
        // The as cast yields null for any other cell data type instead of throwing.
        m_Info = CellData as UIListItem_SupplyCellData;
        CheckState();
    }

    void CheckState()
    {
        if (m_Info != null)
        {
            if (m_Info.m_SupplyData != null) // 보급 슬롯
            {
                // A negative slot ID marks the extension slot. Its price is looked up for the next
                // slot number that the supply panel reports.
                if (m_Info.m_SupplyData.m_SlotID < 0) // 확장 가능한 슬롯
                {
                    m_Group_Box_Plus.SetActive(true);
                    m_Group_Box.SetActive(false);
                    m_Group_Gacha.SetActive(false);
                    
                    // The panel is fetched through a callback, so the cash label is filled only if
                    // the panel exists; if the panel is null, the label keeps its previous text.
                    UI.GetPanel<UIPanel_Supply>(delegate (UIPanel_Supply panel)
                    {
                        if (panel != null)
                        {
                            int newSlot = panel.GetNewSlot();
                            m_Label_Cash.text = CommonDefine.MakingInfo.GetSlotExtendValue(newSlot).ToString();
                        }
                    });
                }
                else // 이미 임대한 슬롯
                {
                    m_Group_Box_Plus.SetActive(false);
                    m_Group_Box.SetActive(true);
                    m_Group_Normal.SetActive(true);
                    m_Group_Gacha.SetActive(false);

                    // The hot time badge is shown only when the craft equip hot time check returns
                    // exactly 1.
                    if (DataManager.Instance.m_HotTimeInfoData.CheckHotTime_CraftEquipTime() == 1)
                    {
                        m_Group_HotTime.SetActive(true);
                    }
                    else
                    {
                        m_Group_HotTime.SetActive(false);
                    }

                    // An item ID above 0 means the slot is in use: a positive duration means it is
                    // still running, otherwise it is finished. An item ID of 0 or less shows the
                    // idle group with its start costs.
                    if (m_Info.m_SupplyData.m_ItemID > 0)
                    {
                        if (m_Info.m_SupplyData.m_Duration > 0)
                        {
                            // Progress is the inverse of GetPercent. If GetPercent returns 0.25,
                            // the fill is 0.75 and pct becomes 75. The label then reads 75.0%,
                            // because an int formatted with F1 gets one decimal place.
                            double p = 1.0d - m_Info.m_SupplyData.GetPercent();
                            m_Sprite_Ing.fillAmount = (float)p;
                            int pct = (int)(p * 100.0d);
                            m_Label_Ing.text = string.Format("{0}%", pct.ToString("F1"));
                            m_Label_IngTime.text = m_Info.m_SupplyData.GetTime();

                            m_Group_Normal.SetActive(false);
                            m_Group_Ing.SetActive(true);
                            m_Group_End.SetActive(false);
                        }
                        else
                        {
                            m_Group_Normal.SetActive(false);
                            m_Group_Ing.SetActive(false);
                            m_Group_End.SetActive(true);
                        }
                    }
                    else
                    {
                        m_Group_Normal.SetActive(true);
                        m_Group_Ing.SetActive(false);
                        m_Group_End.SetActive(false);
                    }

                    if (m_Label_Gold != null)
                    {
                        // The #,### format groups thousands, so 12000 shows as 12,000; a cost of 0
                        // renders as an empty string.
                        m_Label_Gold.text = string.Format("{0:#,###}", CommonDefine.MakingInfo.GetNormalSupplyNeedGold());
                    }
                    if (m_Label_Elixir != null)
                    {
                        m_Label_Elixir.text = string.Format("{0:#,###}", CommonDefine.MakingInfo.GetNormalSupplyNeedElixir());
                    }
                    if (m_Label_Hero != null)
                    {
                        // Text 800 is used as a format string, and its first placeholder receives
                        // 1.
                        m_Label_Hero.text = string.Format(LocalizationManager.Instance.GetTextValue(800), 1);
                    }
                }
            }
            else if (m_Info.m_GachaInfo != null) // 즉시 구매 가능한 컨텐츠
            {
                m_Group_Box_Plus.SetActive(false);
                m_Group_Box.SetActive(false);
                m_Group_Gacha.SetActive(true);

                // paymentTpe picks the currency icon and its pixel size. A value other than gold,
                // cash or honor leaves the sprite as it was.
                if (m_Info.m_GachaInfo.paymentTpe.Equals("gold"))
                {
                    m_Sprite_PayIcon.spriteName = "Lobby_top_cahs_coin";
                    m_Sprite_PayIcon.width = 80;
                    m_Sprite_PayIcon.height = 80;
                }
                else if (m_Info.m_GachaInfo.paymentTpe.Equals("cash"))
                {
                    m_Sprite_PayIcon.spriteName = "Lobby_top_cash_diamond";
                    m_Sprite_PayIcon.width = 82;
                    m_Sprite_PayIcon.height = 82;
                }
                else if (m_Info.m_GachaInfo.paymentTpe.Equals("honor"))
                {
                    m_Sprite_PayIcon.spriteName = "Shop_Honor";
                    m_Sprite_PayIcon.width = 80;
                    m_Sprite_PayIcon.height = 80;
                }

                // The gacha code also serves as the localization key for the offer's name.
                m_Label_Gacha_Name.text = LocalizationManager.Instance.GetTextValue(m_Info.m_GachaInfo.code);
                m_Label_Gacha_Value.text = string.Format("{0:#,###}", m_Info.m_GachaInfo.price);

                // With asset bundles the icon arrives later through a callback. Without them it is
                // loaded synchronously from Resources under Texture/Texture/.
                if (ResourceManager.Get().m_UseAssetBundle)
                {
                    AssetBundleManager.LoadTexture(m_Info.m_GachaInfo.icon, (Texture tex) => {
                        m_Texture_GachaIcon.mainTexture = tex;
                    });
                }
                else
                {
                    string TexturePath = "Texture/Texture/" + m_Info.m_GachaInfo.icon;

                    Texture image = Resources.Load(TexturePath) as Texture;
                    m_Texture_GachaIcon.mainTexture = image;
                }
            }
        }
    }

    void Update()
    {
        // This runs only while the in-progress group is visible for an occupied slot, so idle,
        // finished and gacha cells skip it.
        if (m_Group_Ing.activeSelf == true && (m_Info.m_SupplyData != null && m_Info.m_SupplyData.m_ItemID > 0))
        {
            // Unlike CheckState, this check still counts a duration of exactly 0 as running; only
            // a negative duration switches the cell to the finished group.
            if (m_Info.m_SupplyData.m_Duration >= 0)
            {
                currTime += Time.deltaTime;
                // Once currTime passes one second, the time label is rewritten on this frame and
                // later ones. The progress text below is updated on every frame.
                if (currTime >= 1f)
                {
                    m_Label_IngTime.text = m_Info.m_SupplyData.GetTime();
                }

                double p = 1.0d - m_Info.m_SupplyData.GetPercent();
                m_Sprite_Ing.fillAmount = (float)p;
                // Here the percentage stays a double, so 0.7534 shows as 75.3%, whereas CheckState
                // prints a whole number.
                double d = p * 100.0d;
                m_Label_Ing.text = string.Format("{0}%", d.ToString("F1"));
            }
            else
            {
                m_Group_Normal.SetActive(false);
                m_Group_Ing.SetActive(false);
                m_Group_End.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Starts a normal supply on this slot. Only gold is checked and charged: the cost goes out as
    /// fee code 101, the same code the gold branch of OnButton_Gacha uses, and the request carries
    /// the slot ID.
    /// </summary>
    public void OnButton_SupplyRequest()
    {
        SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch);

        // 보급 조합
        if (m_Info == null) return;
        if (m_Info.m_SupplyData == null) return;

        int itemCode = 201;
        int itemUseCount = 1;
        int useGold = CommonDefine.MakingInfo.GetNormalSupplyNeedGold();
        int useElixir = CommonDefine.MakingInfo.GetNormalSupplyNeedElixir();
        int useHeroPoint = 20073;

        if (DataManager.Instance.m_RecvUserData.m_nGold < useGold)
        {
            // When gold is short, the notice is shown and nothing is sent; the supply sound below
            // plays only after this check passes.
            UI.OpenToastNotice(20045);
            return;
        }

        SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Supply_Normal);

        List<Fee> fees = new List<Fee>();
        fees.Add(Fee.Create(101, useGold));

        WebPacketManager.Instance.Send_Packet_Supply_Request(m_Info.m_SupplyData.m_SlotID, fees);
    }

    public void OnButton_SupplyIng()
    {
        SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch);

        if (m_Info == null) return;
        if (m_Info.m_SupplyData == null) return;

        // Finishing a running supply early costs tickets. Slot type 1 uses the hero supply ticket
        // count, and any other type uses the normal one.
        int useTicket = CommonDefine.MakingInfo.GetNormalSupplyImmediateCommitTicket();
        if (m_Info.m_SupplyData.m_SlotType.Equals(1))
        {
            useTicket = CommonDefine.MakingInfo.GetHeroSupplyImmediateCommitTicket();
        }

        string content = string.Format(LocalizationManager.Instance.GetTextValue(20075), useTicket);
        // The message text includes the ticket count. The inventory check runs inside the confirm
        // callback, so it sees the item count at the moment the player accepts.
        UI.OpenMessageBox(10000, content, false, true, false, delegate (bool state)
        {
            if (state)
            {
                // 가용 여부 파악.
                RecvItemInfo item = DataManager.Instance.m_RecvItemData.GetItemInfo(203L);
                // A missing item 203 record is treated the same as having too few tickets.
                if (item == null || item.m_nCount < useTicket)
                {
                    UI.OpenToastNotice(20071);
                    return;
                }

                // 사용시 필요한 재화
                List<Fee> fees = new List<Fee>();
                fees.Add(Fee.Create(203, useTicket));

                // 패킷 요청 
                WebPacketManager.Instance.Send_Packet_Supply_Complete(m_Info.m_SupplyData.m_SlotID, fees);
            }
        });
    }

    public void OnButton_SupplyEnd()
    {
        SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch);

        if (m_Info == null) return;

        // 패킷 요청 
        
        List<Fee> fees = new List<Fee>();

        // A finished supply is collected with an empty fee list, so nothing is charged.
        WebPacketManager.Instance.Send_Packet_Supply_Complete(m_Info.m_SupplyData.m_SlotID, fees);
    }

    /// <summary>
    /// Buys the next supply slot, priced by GetSlotExtendValue for the slot number the panel
    /// reports. Cash is checked before the confirmation box opens, so a player who cannot pay never
    /// sees the box.
    /// </summary>
    public void OnButton_SupplySlotExtend()
    {
        SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch);

        if (m_Info == null) return;  

        UI.GetPanel<UIPanel_Supply>(delegate (UIPanel_Supply panel)
        {
            if (panel != null)
            {                
                int newSlot = panel.GetNewSlot();
                int cash = CommonDefine.MakingInfo.GetSlotExtendValue(newSlot);
                if (DataManager.Instance.m_RecvUserData.m_nCash < cash)
                {
                    UI.OpenToastNotice(740);
                    return;
                }

                UI.OpenMessageBox(10000, LocalizationManager.Instance.GetTextValue(20076), false, true, false, delegate (bool state)
                {
                if (state)
                    {
                        // 사용시 필요한 재화
                        List<Fee> fees = new List<Fee>();
                        // Cash is sent as fee code 103, matching the cash branch of
                        // OnButton_Gacha. newSlot and cash are captured by the closure, so the
                        // extend request uses the values read before the dialog opened.
                        fees.Add(Fee.Create(103, cash));

                        // 패킷 요청 
                        WebPacketManager.Instance.Send_Packet_Supply_Extend(newSlot, fees);
                    }
                });
            }
        });
    }

    public void OnButton_Gacha()
    {
        SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch);

        if (m_Info == null) return;
        if (m_Info.m_GachaInfo == null) return;

        List<Fee> fees = new List<Fee>();
        // During a tutorial no request is sent. A fixed one-item result is written into the local
        // item data and shown directly in the result panel.
        if(TutorialManager.Get() != null && TutorialManager.Get().isPlay())
        {
			ItemInfo item;
			item = new ItemInfo ();
			item.c = 6002100;
			item.t = 1;
			List<ItemInfo> items = new List<ItemInfo> ();
			items.Add (item);

			DataManager.Instance.m_RecvItemData.SetData (items, false, false);
			
			UI.SetVisiblePanel<UIPanel_Gacha_Result> (true, delegate (UIPanel_Gacha_Result panel) {
				if (panel != null) {
					panel.SetData (items, true);
				}
			});            
        }
        else
        {
            // Each payment type checks its own balance and adds one fee: gold 101, cash 103, honor
            // 104. The long price is cast to int for Fee.Create.
            if (m_Info.m_GachaInfo.paymentTpe.Equals("gold"))
            {
                long gold = m_Info.m_GachaInfo.price;
                if (DataManager.Instance.m_RecvUserData.m_nGold < gold)
                {
                    UI.OpenToastNotice(20045);
                    return;
                }
                fees.Add(Fee.Create(101, (int)gold));
            }
            else if (m_Info.m_GachaInfo.paymentTpe.Equals("cash"))
            {
                long cash = m_Info.m_GachaInfo.price;
                if (DataManager.Instance.m_RecvUserData.m_nCash < cash)
                {
                    UI.OpenToastNotice(740);
                    return;
                }
                fees.Add(Fee.Create(103, (int)cash));
            }
            else if (m_Info.m_GachaInfo.paymentTpe.Equals("honor"))
            {
                long honor = m_Info.m_GachaInfo.price;
                if (DataManager.Instance.m_RecvUserData.m_nHonor < honor)
                {
                    UI.OpenToastNotice(741);
                    return;
                }
                fees.Add(Fee.Create(104, (int)honor));
            }

            // If paymentTpe matches none of the three types, fees stays empty and the request is
            // still sent with no cost attached.
            WebPacketManager.Instance.Send_Packet_Gacha(m_Info.m_GachaInfo.code, fees);
        }
    }
}
