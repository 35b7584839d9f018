/*
 * Shows the terms screen shown before login. A left grid of term entries and a right text block
 * are both built from the localized Term list, each filtered by its own key range. Pressing select
 * opens a confirmation popup with a date taken from the system data's epoch time, and confirming
 * stores OptionManager.Policy and continues login through LoadingManager.
 */
using UnityEngine;

public class UIPanel_Policy : UI_Panel
{
    public UIReuseGrid m_Grid;
    public UIPanel m_ScrollView_Left;
    public UIPanel m_ScrollView_Right;
    public UILabel m_Label_Left;
    public UILabel m_Label_Right;
    public Transform m_Transform_RightButton;
    public GameObject m_Popup;
    public UILabel m_Label_Popup;

    bool m_isInvalidateState = false;

    protected override void OnAwake()
    {
        UI.AddPanel(this);
        EnableFade(0f, 0.15f);

        // The popup starts hidden and is opened only by OnButton_Select.
        m_Popup.SetActive(false);
    }

    void OnEnable()
    {
        m_isInvalidateState = false;
        Invalidate();
    }

    protected override void OnInvalidate()
    {
        m_isInvalidateState = true;
        if (IsVisible())
        {
            RefreshSetting();
        }
    }

    void RefreshSetting()
    {
        ResetDescPos();
        SetLeft();
        SetRight();
    }

    public void ResetDescPos()
    {
        if (m_ScrollView_Left == null)
            return;

        SpringPanel panel = m_ScrollView_Left.GetComponent<SpringPanel>();
        if (panel != null)
            panel.strength = 0;

        m_ScrollView_Left.transform.localPosition = new Vector3(0, 0, 0);
        m_ScrollView_Left.clipOffset = new Vector2(0, 0);

        // A null left view returns early, so the right view is then not reset either.
        if (m_ScrollView_Right == null)
            return;

        SpringPanel panel2 = m_ScrollView_Right.GetComponent<SpringPanel>();
        if (panel2 != null)
            panel2.strength = 0;

        m_ScrollView_Right.transform.localPosition = new Vector3(0, 0, 0);
        m_ScrollView_Right.clipOffset = new Vector2(0, 0);
    }

    void SetLeft()
    {
        var dicStringFont = LocalizationManager.Instance.GetTextList(LanguageDefine.Type.Term);

        m_Grid.ClearItem();

        int count = 0;

        foreach (var language in dicStringFont)
        {
            // Keys 9950000 to 9951191 inclusive go to the grid; count rises only on a match, so
            // the cells are numbered 0, 1, 2 with no gaps.
            if (language.Key >= 9950000 && language.Key <= 9951191)
            {
                UIListItem_PolicyCellData data = new UIListItem_PolicyCellData(count, language.Value.name);
                m_Grid.AddItem(data);
                count++;
            }
        }

        m_Grid.UpdateAllCellData();
    }

    void SetRight()
    {
        var dicStringFont = LocalizationManager.Instance.GetTextList(LanguageDefine.Type.Term);
        string stringFont = string.Empty;
        foreach (var language in dicStringFont)
        {
            // Keys 9952000 to 9952022 inclusive form the right text, one name per line.
            if (language.Key >= 9952000 && language.Key <= 9952022)
            {
                stringFont += string.Format("{0}\n",language.Value.name);
            }
        }
        m_Label_Right.text = stringFont;
        // Puts the button below the text by the label's height; a label 400 pixels tall places it
        // at y = -400.
        m_Transform_RightButton.localPosition = new Vector3(0, m_Label_Right.height * -1, 0);
    }

    public void OnButton_DetailView()
    {
        UI.SetVisiblePanel<UIPanel_Withdraw>(true, (panel) =>
        {
            if (panel != null)
            {
                panel.SetPolicy();
            }
        });
    }

    public void OnButton_Select()
    {
        // Year, month and day are passed as format arguments 0, 1 and 2 to text 9910301.
        string date = string.Format(LocalizationManager.Instance.GetTextValue(9910301), DataManager.Instance.m_RecvSystemData.GetEpochtime().Year, DataManager.Instance.m_RecvSystemData.GetEpochtime().Month, DataManager.Instance.m_RecvSystemData.GetEpochtime().Day);
        m_Label_Popup.text = date;
        m_Popup.SetActive(true);
    }

    public void OnButton_PopupOK()
    {
        OptionManager.Policy = true;
        SetVisible(false);
        // The policy flag is stored before login continues.
        LoadingManager.Get().SetLogin();
    }
}
