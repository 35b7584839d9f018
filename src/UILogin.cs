/*
 * Drives the login screen. On start it restores the saved account ID and password into the inputs.
 * On confirm it validates the ID, stores both values, gathers device and locale details, and hands
 * them to WebPacketManager as a new-login packet. The server button opens a server picker whose
 * result comes back through Callbakc_SelectServer.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;
using LitJson;

public class UILogin : MonoBehaviour
{
    public UIInput          UIInputID;                  // 입력받은 ID
    public UIInput          UIInputPassword;            // 입력받은 Password
    public UILabel          m_Label_Server;               // 서버 이름 

    private string          m_strID;                    // ID
    private string          m_strPassword;              // Password

    /// <summary>
    /// Runs the server callback with an empty name before filling the inputs from the values the
    /// last successful confirm saved.
    /// </summary>
    private void Start()
    {
        Callbakc_SelectServer(string.Empty);
        UIInputID.value = OptionManager.GetString("Account_ID");
        UIInputPassword.value = OptionManager.GetString("Account_Password");
    }

    public void OnClidk_CompleteLogin()
    {
        SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch, true);
        // If UIInputID is null, m_strID keeps whatever it held before, so the empty check below
        // tests that older value.
        if (UIInputID != null)
        {
            m_strID = UIInputID.value;
        }

        // Returns before the indicator opens, so an empty ID leaves no indicator on screen.
        if (string.IsNullOrEmpty(m_strID))
        {
            UI.OpenLoginMessageBox(LocalizationManager.Instance.GetTextValue(10000), LocalizationManager.Instance.GetTextValue(20015), true, null);
            return;
        }

        UI.OpenIndicator();

        // 비밀번호는 고유번호와 동일하게 설정
        m_strPassword = m_strID;

        // 로컬에 저장
        OptionManager.SetString("Account_ID", m_strID);
        OptionManager.SetString("Account_Password", m_strPassword);

        int loginType = 1;
        // Truncates the offset to whole hours, so a +5:30 zone is sent as 5 and -3:30 as -3.
        int timZone = (int)TimeZoneInfo.Local.GetUtcOffset(DateTime.Now).TotalHours;
        // Produces a pair such as the system language name, a comma, and the country code.
        string language = string.Format("{0},{1}" , Application.systemLanguage , GCMReceiver.CountryCode);
        // Only the text before the first '/' of the OS description is sent; a string without '/'
        // is sent whole.
        string[] opSplit = SystemInfo.operatingSystem.Split('/');
        string osSplit = opSplit[0];
        string deviceModel = SystemInfo.deviceModel;

        // Desktop builds send the device type name instead of the hardware model string.
        if (SystemInfo.deviceType.Equals(DeviceType.Desktop))
        {
            deviceModel = SystemInfo.deviceType.ToString();
        }

        WebPacketManager.Instance.Send_Packet_NewLogin(loginType, m_strID, timZone, language, osSplit, deviceModel);
    }

    public void OnClick_Server()
    {
        SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch, false);
        // The picker receives Callbakc_SelectServer as its result callback.
        UI.OpenSelectServer(Callbakc_SelectServer);
    }

    public void Callbakc_SelectServer(string server)
    {
    }
}
