/*
 * Displays one crest: its icon, its localized rune name and description, and arrow buttons that
 * step to the previous or next crest by rune table id. Each step reloads this tooltip and passes
 * the new crest code to the deck mode panel; closing passes -1 instead.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class UIPanel_Tooltip_Crest : UI_Panel
{
    public UISprite m_Sprite_Icon;

    public UILabel m_Label_Name;
    public UILabel m_Label_Desc;

    public GameObject m_Group_Use;
    public GameObject m_Object_Button;
    public GameObject m_Group_ArrowButton;

    private RecvCrestInfo m_CrestInfo;

    private RecvItemInfo m_ItemInfo;

    bool m_isInvalidateState = false;

    protected override void OnAwake()
    {
        UI.AddPanel(this);
        EnableFade(0.2f, 0.15f);
    }

    private void OnEnable()
    {
        m_isInvalidateState = false;
        Invalidate();
    }

    protected override void OnInvalidate()
    {
        m_isInvalidateState = true;
        RefreshSetting();
    }

    private void RefreshSetting()
    {
        if (m_isInvalidateState == false)
        {
            return;
        }
    }

    /// <summary>
    /// Stores the crest for later arrow steps. The action button is hidden in both branches, and
    /// the use group is shown only when deck mode is not visible.
    /// </summary>
    public void SetData(RecvCrestInfo crestInfo, bool viewArrowButton = true)
    {
        m_CrestInfo = crestInfo;

        m_Group_ArrowButton.SetActive(viewArrowButton);

        // The icon sprite name is built from the crest code converted to a string.
        string id = crestInfo.m_nCode.ToString();
        m_Sprite_Icon.spriteName = CommonDefine.UI.Crest_IconName(id);

        LanguageString name = LocalizationManager.Instance.GetTextAllValue(crestInfo.m_nCode, LanguageDefine.Type.Rune);

        m_Label_Name.text = name.name;
        m_Label_Desc.text = name.desc;

        if (UI.IsVisiblePanel<UIPanel_DeckMode>())
        {
            m_Object_Button.SetActive(false);
            int deckIndex = DataManager.Instance.m_RecvUserData.m_nUsedDeck - 1;
            RecvDeckInfo deckInfo = DataManager.Instance.m_RecvDeckData.GetListRecvDeckInfo(deckIndex);

            m_Group_Use.SetActive(false);
        }
        else
        {
            m_Object_Button.SetActive(false);
            m_Group_Use.SetActive(true);
        }
    }

    public void OnButton_Management()
    {
        UI.OpenMessageBox(10000, "문장 제작 기능 구현중입니다.", true, false, false);
        OnButtonClose();
    }

    public void OnButton_PrevCrest()
    {
        if (m_CrestInfo != null)
        {
            // The neighbour lookup uses m_nRuneTableID, not m_nCode. A null result leaves both the
            // tooltip and deck mode unchanged.
            RecvCrestInfo info = DataManager.Instance.m_RecvCrestData.GetListRecvCrestInfo_Prev(m_CrestInfo.m_nRuneTableID);
            if (info != null)
            {
                // Arrow buttons stay visible after a step, whatever the first SetData call asked
                // for.
                SetData(info, true);

                UI.GetPanel<UIPanel_DeckMode>(delegate (UIPanel_DeckMode panel)
                {
                    if (panel != null)
                    {
                        panel.SetData_Crest(info.m_nCode);
                    }
                });
            }
        }
    }

    public void OnButton_NextCrest()
    {
        if (m_CrestInfo != null)
        {
            RecvCrestInfo info = DataManager.Instance.m_RecvCrestData.GetListRecvCrestInfo_Next(m_CrestInfo.m_nRuneTableID);
            if (info != null)
            {
                SetData(info, true);

                UI.GetPanel<UIPanel_DeckMode>(delegate (UIPanel_DeckMode panel)
                {
                    if (panel != null)
                    {
                        panel.SetData_Crest(info.m_nCode);
                    }
                });
            }
        }
    }

    /// <summary>
    /// Deck mode receives -1 before this panel closes.
    /// </summary>
    public void OnButton_Close()
    {
        UI.GetPanel<UIPanel_DeckMode>(delegate (UIPanel_DeckMode panel)
        {
            if (panel != null)
            {
                panel.SetData_Crest(-1);
            }
        });

        OnButtonClose();
    }
}
