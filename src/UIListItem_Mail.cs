/*
 * Shows one mailbox row: either a mail or, when the index is 0 and the ads flag is set, an
 * ad-reward entry. UpdateData copies the mail, ads flag and index from the cell data, and SetData
 * fills the title, message, reward icon, button text and time label. While a countdown runs,
 * m_Update lets Update refresh the time label about once per second. The button either sends a
 * mail receive packet or, for the ad entry, plays an ad and reports it when it finishes.
 */
using UnityEngine;

public class UIListItem_Mail : UIReuseScrollViewCell
{
    public UISprite m_Sprite_Icon;
    public UILabel m_Label_Title;
    public UILabel m_Label_Message;
    public UILabel m_Label_Limit;
    public UILabel m_Label_Button;

    public UITooltip_EquipIcon m_Item_Info;
    public UITooltip_HeroIcon m_Hero_Info;

    private RecvMailInfo m_MailInfo = null;
    private bool m_Is_Ads = false;
    /// <summary>
    /// Seconds gathered since the last refresh of the time label in Update.
    /// </summary>
    private float currTime = 0f;
    /// <summary>
    /// True while the time label must keep refreshing: the ad cooldown is running, or the mail has
    /// a time limit.
    /// </summary>
    private bool m_Update = false;
    private int m_Index = -1;


    private static GameAdsManager.AdsCallBack s_AdsCallBack;

    public override void UpdateData(IReuseCellData CellData)
    {
        // The cell data must be a UIListItem_MailCellData. The as cast gives null for any other
        // type, and reading its field then throws.
        m_MailInfo = (CellData as UIListItem_MailCellData).m_MailInfo;
        m_Is_Ads = (CellData as UIListItem_MailCellData).m_IsAds;
        m_Index = (CellData as UIListItem_MailCellData).m_Index;

        SetData();
    }

    private void SetData()
    {
        // Ads
        if (m_Index == 0)
        {
            if (m_Is_Ads)
            {
                m_Label_Title.text = LocalizationManager.Instance.GetTextValue(21006, LanguageDefine.Type.Common, LanguageDefine.StringType.name);

                commonInfo tableData = null;
                // Common table row 903 supplies the parameter for the message format; if the row
                // is missing, the message label is not set here.
                if (TableManager.Get().m_CommonInfoTable.GetData(903, out tableData))
                {
                    m_Label_Message.text = string.Format(LocalizationManager.Instance.GetTextValue(21009, LanguageDefine.Type.Common, LanguageDefine.StringType.name), tableData.param);
                }

                // CheckAdsTime returning false means the cooldown is still running, so the label
                // shows the remaining time and Update keeps it current. True shows the ready text.
                if (!DataManager.Instance.m_RecvUserData.CheckAdsTime())
                {
                    m_Update = true;
                    m_Label_Limit.text = DataManager.Instance.m_RecvUserData.GetAdvTime_String();
                }
                else
                {
                    m_Update = false;
                    m_Label_Limit.text = LocalizationManager.Instance.GetTextValue(21010, LanguageDefine.Type.Common, LanguageDefine.StringType.name); ;
                }

                // 보상 아이콘  
                string iconName = CommonDefine.UI.GetMailItemIconName(101);
                m_Sprite_Icon.spriteName = iconName;
                m_Sprite_Icon.gameObject.SetActive(true);
                m_Item_Info.gameObject.SetActive(false);
                m_Hero_Info.gameObject.SetActive(false);

                m_Label_Button.text = LocalizationManager.Instance.GetTextValue(21007, LanguageDefine.Type.Common, LanguageDefine.StringType.name);
            }
        }
        // Mail
        else
        {
            mailTemplateInfo tableData = null;

            // If the template for the mail code is missing, the title, message and icon are not
            // set, but the button and time label below still are.
            if (TableManager.Get().m_mailTemplateInfoTable.GetData(m_MailInfo.m_Code, out tableData))
            {
                string Temp = string.Empty;

                // Each reward adds one formatted line to Temp with no separator between lines. The
                // title is rewritten on every pass, so it holds the value from the last reward.
                // With no rewards the message becomes empty and the title is not set.
                for (int i = 0; i < m_MailInfo.m_Reward.Count; i++)
                {
                    if (tableData.langCode1 == 9920011L)
                    {
                        attendanceInfo attendanceTableData =
                      null;
                        // The attendance title is looked up by the first parameter's c; if no row
                        // is found, the title is cleared. This branch and the next two read
                        // m_Parameters[0], so those mails need at least one parameter.
                        if (TableManager.Get().m_attendanceInfoTable.GetData(m_MailInfo.m_Parameters[0].c
                            , out attendanceTableData))
                        {
                            m_Label_Title.text = LocalizationManager.Instance.GetTextValue(attendanceTableData.langCode1, LanguageDefine.Type.Common, LanguageDefine.StringType.name);
                        }
                        else
                        {
                            m_Label_Title.text = string.Empty;
                        }
                        Temp += string.Format(LocalizationManager.Instance.GetTextValue(tableData.langCode2, LanguageDefine.Type.Common, LanguageDefine.StringType.name)
                        , LocalizationManager.Instance.GetTextValue(m_MailInfo.m_Reward[i].c, LanguageDefine.Type.Item, LanguageDefine.StringType.name), m_MailInfo.m_Reward[i].t);

                    }
                    // 신상품구매 제목
                    else if (tableData.langCode1 == 9920021L)
                    {
                        // The shop item name, taken from the first parameter, is placed into the
                        // template title.
                        string DataName = LocalizationManager.Instance.GetTextValue(m_MailInfo.m_Parameters[0].c, LanguageDefine.Type.Shop, LanguageDefine.StringType.name);
                        m_Label_Title.text = string.Format(LocalizationManager.Instance.GetTextValue(tableData.langCode1, LanguageDefine.Type.Common, LanguageDefine.StringType.name), DataName);

                        Temp += string.Format(LocalizationManager.Instance.GetTextValue(tableData.langCode2, LanguageDefine.Type.Common, LanguageDefine.StringType.name)
                        , LocalizationManager.Instance.GetTextValue(m_MailInfo.m_Reward[i].c, LanguageDefine.Type.Item, LanguageDefine.StringType.name), m_MailInfo.m_Reward[i].t);
                    }
                    // 재고 상품 구매 제목
                    else if (tableData.langCode1 == 9920031L)
                    {
                        string New_ShopData_Name = LocalizationManager.Instance.GetTextValue(m_MailInfo.m_Parameters[0].c, LanguageDefine.Type.Shop, LanguageDefine.StringType.name);
                        m_Label_Title.text = string.Format(LocalizationManager.Instance.GetTextValue(tableData.langCode1, LanguageDefine.Type.Common, LanguageDefine.StringType.name), New_ShopData_Name);

                        // This line uses the first two parameters instead of the current reward,
                        // so the same text is added once per reward. For example, two rewards add
                        // it twice.
                        Temp += string.Format(LocalizationManager.Instance.GetTextValue(tableData.langCode2, LanguageDefine.Type.Common, LanguageDefine.StringType.name)
                            , m_MailInfo.m_Parameters[0].t, LocalizationManager.Instance.GetTextValue(m_MailInfo.m_Parameters[1].c, LanguageDefine.Type.Item, LanguageDefine.StringType.name), m_MailInfo.m_Parameters[1].t);
                    }
                    else
                    {
                        m_Label_Title.text = LocalizationManager.Instance.GetTextValue(tableData.langCode1, LanguageDefine.Type.Common, LanguageDefine.StringType.name);
                        Temp += string.Format(LocalizationManager.Instance.GetTextValue(tableData.langCode2, LanguageDefine.Type.Common, LanguageDefine.StringType.name)
                        , LocalizationManager.Instance.GetTextValue(m_MailInfo.m_Reward[i].c, LanguageDefine.Type.Item, LanguageDefine.StringType.name), m_MailInfo.m_Reward[i].t);
                    }
                }
                m_Label_Message.text = Temp;

                // 보상 아이콘
                string iconName = m_MailInfo.m_Reward.Count > 0 ? CommonDefine.UI.GetMailItemIconName(m_MailInfo.m_Reward[0].c) : null;

                if (iconName == null)
                {
                    m_Sprite_Icon.gameObject.SetActive(false);
                    m_Item_Info.gameObject.SetActive(false);
                    m_Hero_Info.gameObject.SetActive(false);
                }
                else if (iconName.Equals(string.Empty))
                {
                    long itemCode = m_MailInfo.m_Reward[0].c;
                    int count = m_MailInfo.m_Reward[0].t;

                    equipInfo equipInfoTable = null;
                    heroInfo heroInfoTable = null;

                    if (TableManager.Get().m_EquipInfoTable.GetData(itemCode, out equipInfoTable))
                    {
                        m_Sprite_Icon.gameObject.SetActive(false);
                        m_Item_Info.gameObject.SetActive(true);
                        m_Hero_Info.gameObject.SetActive(false);

                        m_Item_Info.SetData(equipInfoTable);
                    }

                    // A hero token code is turned into a hero code before the lookup; the token
                    // count is passed on to the hero icon.
                    long heroItemCode = CommonDefine.UI.Item.ConvertTokenToHero(itemCode.ToString());
                    if (TableManager.Get().m_HeroInfoTable.GetData(heroItemCode, out heroInfoTable))
                    {
                        m_Sprite_Icon.gameObject.SetActive(false);
                        m_Item_Info.gameObject.SetActive(false);
                        m_Hero_Info.gameObject.SetActive(true);

                        m_Hero_Info.SetData(heroInfoTable, count);
                    }
                }
                else
                {
                    // A non-empty name is shown as a plain sprite, and the two tooltip icons are
                    // hidden.
                    m_Sprite_Icon.spriteName = iconName;
                    m_Sprite_Icon.gameObject.SetActive(true);
                    m_Item_Info.gameObject.SetActive(false);
                    m_Hero_Info.gameObject.SetActive(false);
                }
            }

            m_Label_Button.text = LocalizationManager.Instance.GetTextValue(951, LanguageDefine.Type.Common, LanguageDefine.StringType.name);

            // The time label is filled once here; m_Update follows m_LimitState, so only
            // time-limited mail keeps updating.
            m_Label_Limit.text = m_MailInfo.GetTime();
            if (m_MailInfo.m_LimitState)
            {
                m_Update = true;
            }
            else
            {
                m_Update = false;
            }
        }
    }

    public void OnButton_Recv()
    {
        // A null mail is treated as the ad entry when the ads flag is set; otherwise it shows
        // message 954 and sends nothing.
        if (m_MailInfo == null)
        {
            if(m_Is_Ads)
            {
                OnButton_ViewAds();
                return;
            }

            UI.OpenMessageBox(10000, 954, true);

            return;
        }

        // Sends the receive request with the mail id; this cell does not change anything after
        // sending it.
        WebPacketManager.Instance.Send_Packet_Mail_Recv(m_MailInfo.m_Id);
    }

    public void OnButton_ViewAds()
    {
        // Ads are offered only when CheckAdsTime is true; during the cooldown a toast appears
        // instead.
        if(DataManager.Instance.m_RecvUserData.CheckAdsTime())
        {
            // If no ad manager exists, the button does nothing and shows no message.
            if (GameAdsManager.Get() != null)
            {
                // A finished ad reports the MAILBOX slot + 1. When no ads are available, the
                // player is told so and the same code is sent.
                GameAdsManager.Get().Play(GameAdsManager.MAILBOX, (bool how, string code) =>
                {
                    if (how)
                    {
                        WebPacketManager.Instance.Send_Packet_ViewADS(GameAdsManager.MAILBOX + 1);
                    }
                    else if (code.Equals("No ads"))
                    {
                        UI.OpenMessageBox(10000, 21000, true);
                        WebPacketManager.Instance.Send_Packet_ViewADS(GameAdsManager.MAILBOX + 1);
                    }
                });
            }
        }
        else
        {
            UI.OpenToastNotice(21011);
        }
        
    }

    /// <summary>
    /// Refreshes are throttled: deltaTime builds up until it reaches 1 s, then the label is
    /// rewritten and the counter goes back to 0. For example, 1.02 s becomes 0, so the leftover
    /// fraction is dropped.
    /// </summary>
    private void Update()
    {
        if (m_Update)
        {
            if (m_Is_Ads)
            {
                // Once the cooldown ends, updating stops and the label switches to the ready text
                // 21010.
                if (!DataManager.Instance.m_RecvUserData.CheckAdsTime())
                {
                    currTime += Time.deltaTime;

                    if (currTime >= 1f)
                    {
                        m_Label_Limit.text = DataManager.Instance.m_RecvUserData.GetAdvTime_String();
                        currTime = 0f;
                    }
                    
                }
                else
                {
                    m_Update = false;
                    m_Label_Limit.text = LocalizationManager.Instance.GetTextValue(21010, LanguageDefine.Type.Common, LanguageDefine.StringType.name); ;
                }
            }
            else if (m_MailInfo != null)
            {
                // When the mail's limit state turns false, updating stops and the last time text
                // stays on the label.
                if (m_MailInfo.m_LimitState)
                {
                    currTime += Time.deltaTime;

                    if (currTime >= 1f)
                    {
                        m_Label_Limit.text = m_MailInfo.GetTime();
                        currTime = 0f;
                    }
                }
                else
                {
                    m_Update = false;
                }
            }
        }
    }
}

/// <summary>
/// Row data for the mailbox list: m_IsAds defaults to false, and the ad layout is used only when it
/// is true and the index is 0.
/// </summary>
public class UIListItem_MailCellData : IReuseCellData
{
    public int m_Index;
    public RecvMailInfo m_MailInfo;
    public bool m_IsAds;

    public UIListItem_MailCellData(int index, RecvMailInfo info, bool ads = false)
    {
        m_Index = index;
        m_MailInfo = info;
        m_IsAds = ads;
    }

    public int Index
    {
        get
        {
            return m_Index;
        }
        set
        {
            m_Index = value;
        }
    }
}
