/*
 * Shows either a hero or a unit tooltip by activating one of two groups and passing the data to
 * the matching child tooltip. The active group then decides which child receives RecvSaveDeck and
 * which deck mode call is made on close.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPanel_Tooltip : UI_Panel
{
    public GameObject m_Group_Hero;
    public GameObject m_Group_Unit;

    public UITooltip_HeroInfo m_Tooltip_HeroInfo;
    public UITooltip_UnitInfo m_Tooltip_UnitInfo;

    protected override void OnAwake()
    {
        UI.AddPanel(this);
        EnableFade(0.2f, 0.15f);
    }

    private void OnEnable()
    {
        Invalidate();
    }

    protected override void OnInvalidate()
    {
        RefreshSetting();
    }

    private void RefreshSetting()
    {

    }

    /// <summary>
    /// Activating the hero group also hides the unit group. A missing child tooltip is skipped, but
    /// the groups still switch.
    /// </summary>
    public void SetHeroInfo(RecvHeroInfo heroInfo, bool use = false, bool viewArrowButton = true)
    {
        m_Group_Hero.SetActive(true);
        m_Group_Unit.SetActive(false);

        if (m_Tooltip_HeroInfo != null)
        {
            m_Tooltip_HeroInfo.SetData(heroInfo, use, viewArrowButton);
        }
    }

    public void SetUnitInfo(RecvUnitInfo unitInfo, bool use = false, bool viewArrowButton = true)
    {
        m_Group_Unit.SetActive(true);
        m_Group_Hero.SetActive(false);

        if (m_Tooltip_UnitInfo != null)
        {
            m_Tooltip_UnitInfo.SetData(unitInfo, use, viewArrowButton);
        }
    }

    /// <summary>
    /// Switches to the unit group and has the unit tooltip reload itself from a code instead of a
    /// passed record.
    /// </summary>
    public void RefreshUnitInfo(long unitCode)
    {
        m_Group_Unit.SetActive(true);
        m_Group_Hero.SetActive(false);

        if (m_Tooltip_UnitInfo != null)
        {
            m_Tooltip_UnitInfo.RefreshData(unitCode);
        }
    }

    /// <summary>
    /// The hero group is checked first; if neither group is active the call does nothing.
    /// </summary>
    public void RecvSaveDeck()
    {
        if (m_Group_Hero.activeSelf)
        {
            m_Tooltip_HeroInfo.RecvSaveDeck();
        }
        else if (m_Group_Unit.activeSelf)
        {
            m_Tooltip_UnitInfo.RecvSaveDeck();
        }
    }

    /// <summary>
    /// When deck mode is visible, it is sent SetData_Hero or SetData_Unit with false and -1,
    /// depending on the active group. The panel closes either way.
    /// </summary>
    public void OnButton_Close()
    {
        if (m_Group_Hero.activeSelf)
        {
            if (UI.IsVisiblePanel<UIPanel_DeckMode>())
            {
                UI.GetPanel<UIPanel_DeckMode>(delegate (UIPanel_DeckMode panel)
                {
                    if (panel != null)
                    {
                        panel.SetData_Hero(false, -1);
                    }
                });
            }
        }
        else if (m_Group_Unit.activeSelf)
        {
            if (UI.IsVisiblePanel<UIPanel_DeckMode>())
            {
                UI.GetPanel<UIPanel_DeckMode>(delegate (UIPanel_DeckMode panel)
                {
                    if (panel != null)
                    {
                        panel.SetData_Unit(false, -1);
                    }
                });
            }
        }


        OnButtonClose();
    }
}
