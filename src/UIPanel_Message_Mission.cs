/*
 * Pops up the rewards of a finished mission: up to three entries for gold, elixir and one item,
 * each scaled in from nothing with a staggered duration. Two SetData overloads share the same
 * steps. One takes raw amounts and an item list; the other reads the reward fields of a mission's
 * daily, season or achievement table row. Each call first hides every entry so rewards from an
 * earlier call don't linger, then shows and animates the positive ones in the fixed order gold,
 * elixir, item, and finally re-enables the grid. OK simply closes the panel.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections.Generic;
using System;

public class UIPanel_Message_Mission: UI_Panel
{
	//==========================================
	// Public Member Variable
	//==========================================
    public UIGrid m_UIGrid = null;

    public GameObject m_Object_Gold = null;
    public GameObject m_Object_Elixir = null;
    public GameObject m_Object_Item = null;

    public UILabel m_Label_Gold = null;
    public UILabel m_Label_Elixir = null;
    public UILabel m_Label_Item = null;

    public TweenScale m_Tween_Scale_Gold = null;
    public TweenScale m_Tween_Scale_Elixir = null;
    public TweenScale m_Tween_Scale_Item = null;

    //==========================================
    // Member Variable
    //==========================================
    private bool m_isInvalidateState = false;

    //==========================================
    // Private Member Function
    //==========================================
    protected override void OnAwake()
    {
        UI.AddPanel(this);

        EnableFade(0.2f, 0.15f);
    }

    #region Unity Member Function
    private void OnEnable()
    {
        // 최초 할당 시 갱신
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
    #endregion
    #region Member Function
    private void RefreshSetting()
    {
        if (m_isInvalidateState == false) return;
    }

    /// <summary>
    /// items must not be null. A gold or elixir amount of zero or less leaves its entry hidden.
    /// </summary>
    public void SetData(int gold, int elixir, List<ItemInfo> items)
    {
        m_Object_Gold.SetActive(false);
        m_Object_Elixir.SetActive(false);
        m_Object_Item.SetActive(false);

        // This is the tween duration for the next shown entry, and it grows by 0.2 after each one.
        // Gold and item with no elixir get 0.5 and 0.7; all three get 0.5, 0.7 and 0.9, so later
        // entries finish later.
        float sec = 0.5f;

        if (gold > 0)
        {
            // Gold is labelled with item name 101 and elixir with item name 102, each followed by
            // a space, X and the amount, so 250 shows as X250 after the name.
            m_Label_Gold.text = string.Format("{0} X{1}", LocalizationManager.Instance.GetTextValue(101, LanguageDefine.Type.Item, LanguageDefine.StringType.name), gold);

            m_Object_Gold.SetActive(true);
            // The position is reset to the origin before the grid is re-enabled at the end, and
            // ResetToBeginning restarts the scale tween from zero.
            m_Object_Gold.transform.localPosition = Vector3.zero;
            m_Tween_Scale_Gold.from = new Vector3(0f, 0f, 0f);
            m_Tween_Scale_Gold.to = new Vector3(1f, 1f, 1f);
            m_Tween_Scale_Gold.duration = sec;
            m_Tween_Scale_Gold.enabled = true;
            m_Tween_Scale_Gold.ResetToBeginning();
            sec += 0.2f;
        }

        if (elixir > 0)
        {
            m_Label_Elixir.text = string.Format("{0} X{1}", LocalizationManager.Instance.GetTextValue(102, LanguageDefine.Type.Item, LanguageDefine.StringType.name), elixir);

            m_Object_Elixir.SetActive(true);
            m_Object_Elixir.transform.localPosition = Vector3.zero;
            m_Tween_Scale_Elixir.from = new Vector3(0f, 0f, 0f);
            m_Tween_Scale_Elixir.to = new Vector3(1f, 1f, 1f);
            m_Tween_Scale_Elixir.duration = sec;
            m_Tween_Scale_Elixir.enabled = true;
            m_Tween_Scale_Elixir.ResetToBeginning();
            sec += 0.2f;
        }

        // Only the first item is shown; any further items in the list are not displayed.
        if (items.Count > 0)
        {
            // 이름이 없으면 숫자값을 이름으로 출력함.
            LanguageString messages = LocalizationManager.Instance.GetTextAllValue(items[0].c, LanguageDefine.Type.Item);
            // When the item lookup returns the code itself as the name, no item name exists, so
            // the name is taken from the unit text for that code instead. Here c is passed as the
            // code and t is printed as the count after X.
            if (messages.name.Equals(items[0].c.ToString()))
            {
                m_Label_Item.text = string.Format("{0} X{1} ", LocalizationManager.Instance.GetTextValue(items[0].c, LanguageDefine.Type.Unit), items[0].t);
            }
            else
            {
                m_Label_Item.text = string.Format("{0} X{1} ", messages.name, items[0].t);
            }

            m_Object_Item.SetActive(true);
            m_Object_Item.transform.localPosition = Vector3.zero;
            m_Tween_Scale_Item.from = new Vector3(0f, 0f, 0f);
            m_Tween_Scale_Item.to = new Vector3(1f, 1f, 1f);
            m_Tween_Scale_Item.duration = sec;
            m_Tween_Scale_Item.enabled = true;
            m_Tween_Scale_Item.ResetToBeginning();
        }

        // Turned back on after the entries change, so the grid arranges the ones now active.
        m_UIGrid.enabled = true;
    }

    /// <summary>
    /// Produces the same display as the other overload, with amounts taken from the table row that
    /// matches m_nType.
    /// </summary>
    public void SetData(RecvMissionInfo info)
    {
        m_Object_Gold.SetActive(false);
        m_Object_Elixir.SetActive(false);
        m_Object_Item.SetActive(false);

        // Both start at zero, so a mission of another type shows no gold or elixir.
        long gold = 0;
        long elixir = 0;
        // Stays empty for a mission type other than the three below, so the items.Count check
        // further down shows no item.
        List<longint> items = new List<longint>();

        if (info.m_nType.Equals(CommonDefine.MissionType.Day))
        {
            gold = info.m_TableData_Daily.rewardGold;
            elixir = info.m_TableData_Daily.rewardElixir;
            items = info.m_TableData_Daily.rewardItem;
        }
        else if (info.m_nType.Equals(CommonDefine.MissionType.Season))
        {
            gold = info.m_TableData_Season.rewardGold;
            elixir = info.m_TableData_Season.rewardElixir;
            items = info.m_TableData_Season.rewardItem;
        }
        else if (info.m_nType.Equals(CommonDefine.MissionType.Achievement))
        {
            gold = info.m_TableData_Achievement.rewardGold;
            elixir = info.m_TableData_Achievement.rewardElixir;
            items = info.m_TableData_Achievement.rewardItem;
        }

        float sec = 0.5f;

        if (gold > 0)
        {
            m_Label_Gold.text = string.Format("{0} X{1}", LocalizationManager.Instance.GetTextValue(101, LanguageDefine.Type.Item, LanguageDefine.StringType.name), gold);

            m_Object_Gold.SetActive(true);
            m_Object_Gold.transform.localPosition = Vector3.zero;
            m_Tween_Scale_Gold.from = new Vector3(0f, 0f, 0f);
            m_Tween_Scale_Gold.to = new Vector3(1f, 1f, 1f);
            m_Tween_Scale_Gold.duration = sec;
            m_Tween_Scale_Gold.enabled = true;
            m_Tween_Scale_Gold.ResetToBeginning();
            sec += 0.2f;
        }

        if (elixir > 0)
        {
            m_Label_Elixir.text = string.Format("{0} X{1}", LocalizationManager.Instance.GetTextValue(102, LanguageDefine.Type.Item, LanguageDefine.StringType.name), elixir);

            m_Object_Elixir.SetActive(true);
            m_Object_Elixir.transform.localPosition = Vector3.zero;
            m_Tween_Scale_Elixir.from = new Vector3(0f, 0f, 0f);
            m_Tween_Scale_Elixir.to = new Vector3(1f, 1f, 1f);
            m_Tween_Scale_Elixir.duration = sec;
            m_Tween_Scale_Elixir.enabled = true;
            m_Tween_Scale_Elixir.ResetToBeginning();
            sec += 0.2f;
        }

        if (items.Count > 0)
        {
            // 이름이 없으면 숫자값을 이름으로 출력함.
            LanguageString messages = LocalizationManager.Instance.GetTextAllValue(items[0].lValue, LanguageDefine.Type.Item);
            // lValue plays the role that c does in the other overload, and nValue plays the role
            // of t.
            if (messages.name.Equals(items[0].lValue.ToString()))
            {
                m_Label_Item.text = string.Format("{0} X{1} ", LocalizationManager.Instance.GetTextValue(items[0].lValue, LanguageDefine.Type.Unit), items[0].nValue);
            }
            else
            {
                m_Label_Item.text = string.Format("{0} X{1} ", messages.name, items[0].nValue);
            }

            m_Object_Item.SetActive(true);
            m_Object_Item.transform.localPosition = Vector3.zero;
            m_Tween_Scale_Item.from = new Vector3(0f, 0f, 0f);
            m_Tween_Scale_Item.to = new Vector3(1f, 1f, 1f);
            m_Tween_Scale_Item.duration = sec;
            m_Tween_Scale_Item.enabled = true;
            m_Tween_Scale_Item.ResetToBeginning();
        }

        m_UIGrid.enabled = true;
    }
    #endregion

    #region Button Event
    /// <summary>
    /// Closes without any callback, because this panel only displays rewards.
    /// </summary>
    public void OnButton_OK()
    {
        OnButtonClose();
    }
    #endregion
}
