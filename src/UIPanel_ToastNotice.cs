/*
 * Shows a short auto-closing message. Each SetMessage overload replays the background and label
 * tweens and places the box at the origin or a given local position. It also sizes the box by text
 * length and restarts a 1.5-second timer that calls OnButton_Close by name. Overloads taking an
 * int look the text up by localization key, while string overloads show the text as given.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class UIPanel_ToastNotice : UI_Panel
{
    public UISprite m_Sprite_BG;
    public UILabel m_Label_Message;

    public Transform m_Transform_Pos;

    public TweenAlpha m_TweenAlpha_BG;
    public TweenScale m_TweenScale_BG;
    public TweenAlpha m_TweenAlpha_Label;

    /// <summary>
    /// Seconds before OnButton_Close is invoked; each SetMessage call restarts this countdown.
    /// </summary>
    private float m_DelayTime = 1.5f;

    protected override void OnAwake()
    {
        UI.AddPanel(this);
        EnableFade(0.2f, 0.15f);
    }

    /// <summary>
    /// The background fades in and scales over 0.2 s, while the label fades over 0.3 s starting
    /// 0.15 s later, so the text appears after the box. ResetToBeginning lets each new message
    /// replay the tweens from the start. Only the scale tween's duration and delay are set here, so
    /// its from and to values come from the component.
    /// </summary>
    private void SetAnimation()
    {
        m_TweenAlpha_BG.from = 0;
        m_TweenAlpha_BG.to = 1;
        m_TweenAlpha_BG.duration = 0.2f;
        m_TweenAlpha_BG.delay = 0;
        m_TweenAlpha_BG.ResetToBeginning();
        m_TweenAlpha_BG.PlayForward();

        m_TweenScale_BG.duration = 0.2f;
        m_TweenScale_BG.delay = 0f;
        m_TweenScale_BG.ResetToBeginning();
        m_TweenScale_BG.PlayForward();

        m_TweenAlpha_Label.duration = 0.3f;
        m_TweenAlpha_Label.delay = 0.15f;
        m_TweenAlpha_Label.ResetToBeginning();
        m_TweenAlpha_Label.PlayForward();
    }

    public void SetMessage(int message_key)
    {
        SetAnimation();

        string message = LocalizationManager.Instance.GetTextValue(message_key, LanguageDefine.Type.Common, LanguageDefine.StringType.name);

        // Cancelling first gives a message shown over another its full 1.5 s instead of closing on
        // the older timer. The method is named as a string, so renaming OnButton_Close stops the
        // auto close.
        CancelInvoke("OnButton_Close");
        Invoke("OnButton_Close", m_DelayTime);

        m_Transform_Pos.localPosition = Vector3.zero;

        // Under 30 characters the box is fixed at 650 wide with a 600 label. From 30 up, the label
        // gets 20 per character capped at 1000, and the background is 50 wider. For example, 40
        // characters give 800 and 850, and 60 give 1000 and 1050. At exactly 30 the result, 600
        // and 650, matches the short case.
        if (message.Length < 30)
        {
            m_Sprite_BG.width = 650;
            m_Label_Message.width = 600;
        }
        else
        {
            int width = message.Length * 20;
            if (width > 1000)
            {
                width = 1000;
            }
            m_Sprite_BG.width = width + 50;
            m_Label_Message.width = width;
        }
        m_Label_Message.text = message;
    }

    public void SetMessage(string message)
    {
        SetAnimation();

        m_Transform_Pos.localPosition = Vector3.zero;
        m_Label_Message.text = message;

        CancelInvoke("OnButton_Close");
        Invoke("OnButton_Close", m_DelayTime);

        if (message.Length < 30)
        {
            m_Sprite_BG.width = 650;
            m_Label_Message.width = 600;
        }
        else
        {
            int width = message.Length * 20;
            if (width > 1000)
            {
                width = 1000;
            }
            m_Sprite_BG.width = width + 50;
            m_Label_Message.width = width;
        }
    }

    /// <summary>
    /// Same steps as the key-only overload, except the box moves to pos instead of the origin.
    /// </summary>
    public void SetMessage(int message_key, Vector3 pos)
    {
        SetAnimation();

        m_Transform_Pos.localPosition = pos;

        string message = LocalizationManager.Instance.GetTextValue(message_key, LanguageDefine.Type.Common, LanguageDefine.StringType.name);

        CancelInvoke("OnButton_Close");
        Invoke("OnButton_Close", m_DelayTime);

        if (message.Length < 30)
        {
            m_Sprite_BG.width = 650;
            m_Label_Message.width = 600;
        }
        else
        {
            int width = message.Length * 20;
            if (width > 1000)
            {
                width = 1000;
            }
            m_Sprite_BG.width = width + 50;
            m_Label_Message.width = width;
        }
        m_Label_Message.text = message;
    }

    public void SetMessage(string message, Vector3 pos)
    {
        SetAnimation();

        m_Transform_Pos.localPosition = pos;
        m_Label_Message.text = message;

        CancelInvoke("OnButton_Close");
        Invoke("OnButton_Close", m_DelayTime);

        if (message.Length < 30)
        {
            m_Sprite_BG.width = 650;
            m_Label_Message.width = 600;
        }
        else
        {
            int width = message.Length * 20;
            if (width > 1000)
            {
                width = 1000;
            }
            m_Sprite_BG.width = width + 50;
            m_Label_Message.width = width;
        }
    }

    public void OnButton_Close()
    {
        SetVisible(false);
    }
}
