/*
 * Shows how much grow gold has piled up against its cap, next to an ad button that shows the
 * m_Percent value. On each enable the panel reloads m_Percent from the common info table and
 * invalidates itself. OnInvalidate then runs CheckGrowResource when the panel is visible, which
 * fills the bar, the percent and amount labels and the button text. While the ad is on cooldown,
 * that method sets m_Update so OnUpdate keeps the countdown text current until the ad becomes
 * available. The two buttons either send the GetGrow packet or play the gold ad and report it with
 * the ViewADS packet.
 */
using System;

using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UIPanel_Message_IAA : UI_Panel
{
    //==========================================
    // Public Member Variable
    //==========================================
    public UILabel m_Label_Percent;
    public UILabel m_Label_Message;
    public UISprite m_Sprite_Percent;
    public UILabel m_Label_Button;

    public float m_Percent; // 보상 비율

    //==========================================
    // Member Variable
    //==========================================
    private bool m_isInvalidateState = false;

    private float currTime = 0f;

    /// <summary>
    /// True while the ad button shows a cooldown countdown; OnUpdate does work only while it is
    /// set.
    /// </summary>
    private bool m_Update = false;

    //==========================================
    // Private Member Function
    //==========================================
    protected override void OnAwake()
    {
        UI.AddPanel(this);
        EnableFade(0.2f, 0.15f);
    }

    #region Unity Member Function
    protected override void OnInvalidate()
    {
        m_isInvalidateState = true;

        if (IsVisible())
        {
            CheckGrowResource();
        }
    }

    private void OnEnable()
    {
        m_isInvalidateState = false;

        Invalidate();

        // Default value, replaced when common info 901 exists: param is scaled by 0.001 and added
        // to 1. A param of 500 gives 1.5, and 2000 gives 3.
        m_Percent = 1.5f;

        commonInfo ci = null;
        if (TableManager.Get().m_CommonInfoTable.GetData(901, out ci))
            m_Percent = (ci.param * 0.001f) + 1;
    }
    #endregion

    #region Member Function
    /// <summary>
    /// Total grow gold is the server value plus the client-side value. Reaching or passing the cap
    /// shows a full bar, 100% and the cap itself; otherwise the panel shows the actual ratio and
    /// the total.
    /// </summary>
    public void CheckGrowResource()
    {
        if (DataManager.Instance.m_RecvUserData.m_nGrowMaxGold <= (DataManager.Instance.m_RecvUserData.m_nGrowGold +
            DataManager.Instance.m_RecvUserData.m_nClientGrowGold))
        {
            m_Sprite_Percent.fillAmount = 1;
            m_Label_Percent.text = string.Format("{0}%", 100);
            m_Label_Message.text = string.Format(LocalizationManager.Instance.GetTextValue(21004), DataManager.Instance.m_RecvUserData.m_nGrowMaxGold);

            // CheckAdsTime false means the ad is not yet available, so the button shows the
            // remaining time and OnUpdate is armed. When it is true, the button shows the text
            // formatted with m_Percent instead.
            if (DataManager.Instance.m_RecvUserData.CheckAdsTime() == false)
            {
                m_Update = true;
                m_Label_Button.text = DataManager.Instance.m_RecvUserData.GetAdvTime_String();
            }
            else
            {
                m_Update = false;
                m_Label_Button.text = string.Format(LocalizationManager.Instance.GetTextValue(21002), m_Percent);
            }
        }
        else
        {
            float resourcePercent = 0f;
            int percent = 0;

            // Both sides must be positive, which keeps the division off a zero cap and shows 0%
            // for an empty total.
            if ((DataManager.Instance.m_RecvUserData.m_nGrowGold + DataManager.Instance.m_RecvUserData.m_nClientGrowGold
                > 0) && DataManager.Instance.m_RecvUserData.m_nGrowMaxGold > 0)
            {
                resourcePercent = (DataManager.Instance.m_RecvUserData.m_nGrowGold + DataManager.Instance.m_RecvUserData.m_nClientGrowGold)
                    / (float)DataManager.Instance.m_RecvUserData.m_nGrowMaxGold;
                // The cast truncates toward zero: 300 + 200 against a cap of 1000 gives 0.5 and
                // 50, while 999 of 1000 shows 99% rather than 100%.
                percent = (int)(resourcePercent * 100);
            }
            else
            {
                resourcePercent = 0;
                percent = 0;
            }

            m_Sprite_Percent.fillAmount = resourcePercent;
            m_Label_Percent.text = string.Format("{0}%", percent);
            m_Label_Message.text = string.Format(LocalizationManager.Instance.GetTextValue(21004),
                (DataManager.Instance.m_RecvUserData.m_nGrowGold + DataManager.Instance.m_RecvUserData.m_nClientGrowGold));

            if (DataManager.Instance.m_RecvUserData.CheckAdsTime() == false)
            {
                m_Update = true;
                m_Label_Button.text = DataManager.Instance.m_RecvUserData.GetAdvTime_String();
            }
            else
            {
                m_Update = false;
                m_Label_Button.text = string.Format(LocalizationManager.Instance.GetTextValue(21002), m_Percent);
            }
        }
    }
    #endregion

    #region Button Event
    public void OnButton_GetGrow_Gold()
    {
        // A non-positive cap shows toast 20046 and stops. With a cap but nothing accumulated,
        // toast 20049 appears instead and no packet is sent.
        if (DataManager.Instance.m_RecvUserData.m_nGrowMaxGold <= 0)
        {
            UI.SetVisiblePanel<UIPanel_ToastNotice>(true, (panel) =>
            {
                if (panel != null)
                {
                    panel.SetMessage(20046);
                }
            });

            return;
        }

        if ((DataManager.Instance.m_RecvUserData.m_nGrowGold + DataManager.Instance.m_RecvUserData.m_nClientGrowGold) <= 0)
        {
            UI.SetVisiblePanel<UIPanel_ToastNotice>(true, (panel) =>
            {
                if (panel != null)
                {
                    panel.SetMessage(20049);
                }
            });
        }
        else
        {
            WebPacketManager.Instance.Send_Packet_GetGrow(0);
        }
    }

    public void OnButton_ViewAds()
    {
        if (DataManager.Instance.m_RecvUserData.CheckAdsTime() == true)
        {
            // With no ad manager the tap does nothing, and a failure code other than "No ads" also
            // sends nothing.
            if (GameAdsManager.Get() != null)
            {
                GameAdsManager.Get().Play(GameAdsManager.MAIN_GOLD, (how, code) =>
                {
                    if (how)
                    {
                        WebPacketManager.Instance.Send_Packet_ViewADS(GameAdsManager.MAIN_GOLD + 1);
                    }
                    else if(code.Equals("No ads"))
                    {
                        // When no ad is available, the player sees a message and a view-ads packet
                        // is still sent, with the gold ad id plus one.
                        UI.OpenMessageBox(10000, 21000, true, false, null);
                        WebPacketManager.Instance.Send_Packet_ViewADS(GameAdsManager.MAIN_GOLD + 1);
                    }
                });
            }
        }
        else
        {
            // Reached while the ad is on cooldown, so only a toast is shown.
            UI.OpenToastNotice(21011);
        }
    }
    #endregion

    protected override void OnUpdate()
    {
        if (m_Update)
        {
            if (DataManager.Instance.m_RecvUserData.CheckAdsTime() == false)
            {
                currTime += Time.deltaTime;
                // The countdown label is rewritten once the accumulated frame time reaches one
                // second.
                if (currTime >= 1f)
                {
                    m_Label_Button.text = DataManager.Instance.m_RecvUserData.GetAdvTime_String();
                }
            }
            else
            {
                // The cooldown has ended, so ticking stops and the button switches to the
                // m_Percent text, matching what CheckGrowResource shows in the same state.
                m_Update = false;
                m_Label_Button.text = string.Format(LocalizationManager.Instance.GetTextValue(21002), m_Percent);
            }
        }
    }
}
