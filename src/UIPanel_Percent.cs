/*
 * Shows an informational text panel whose message is every percentInfo localized entry, one per
 * line. The scroll view is reset to the top whenever the panel is enabled or invalidated.
 */
using UnityEngine;

public class UIPanel_Percent : UI_Panel
{
    public UIPanel m_ScrollView;
    public UILabel m_Label_Message;

    bool m_isInvalidateState = false;

    protected override void OnAwake()
    {
        UI.AddPanel(this);
        EnableFade(0.2f, 0.15f);
    }

    void OnEnable()
    {
        m_isInvalidateState = false;
        Invalidate();
    }

    protected override void OnInvalidate()
    {
        m_isInvalidateState = true;
        RefreshSetting();
    }

    void RefreshSetting()
    {
        ResetPos();
        SetMessage();
    }

    void SetMessage()
    {
        var dicStringFont = LocalizationManager.Instance.GetTextList(LanguageDefine.Type.percentInfo);
        string stringFont = string.Empty;
        foreach (var language in dicStringFont)
        {
            // Each name gets a trailing newline, so the text ends with one line break; an empty
            // list gives an empty label.
            stringFont += string.Format("{0}\n",language.Value.name);
        }
        m_Label_Message.text = stringFont;
    }

    public void ResetPos()
    {
        if (m_ScrollView == null)
            return;

        SpringPanel panel = m_ScrollView.GetComponent<SpringPanel>();
        if (panel != null)
            panel.strength = 0;

        m_ScrollView.transform.localPosition = new Vector3(0, 0, 0);
        m_ScrollView.clipOffset = new Vector2(0, 0);
    }
}
