/*
 * Shows a help screen whose topics are picked by buttons. Each handler plays a touch sound, stores
 * a topic index, scrolls the description view back to its start, then activates the menu and
 * description objects at that index and deactivates the rest. m_Group_Menu and m_Group_Desc are
 * matched by position, so entry i of each array belongs to the same topic. When the panel is
 * refreshed while visible, both scroll views are reset and the first topic is shown again, so the
 * chosen topic is not kept between refreshes.
 */
using UnityEngine;
using UnityEngine.Events;

#region Help
public class UIPanel_Help : UI_Panel
{
	/// <summary>
	/// Scroll view for the topic list. Only RefreshSetting resets it, so the topic buttons leave
	/// its scroll position alone.
	/// </summary>
	public UIPanel m_ScrollView_Title = null;
	public UIPanel m_ScrollView_Desc = null;
	/// <summary>
	/// Objects toggled by topic index. If an array is shorter than the chosen index, all of its
	/// objects end up inactive for that topic.
	/// </summary>
	public GameObject[] m_Group_Menu = null;
	public GameObject[] m_Group_Desc = null;
	
	/// <summary>
	/// Current topic index, from 0 for the first button to 8 for the last. It is read only by the
	/// toggle loops that follow each assignment.
	/// </summary>
	private int m_Select_Index = 0;

	
	private bool m_isInvalidateState = false;

	public UIPanel_Help()
	{
	}    
	
	//-----------------------------------------------------------------------------	
	protected override void OnAwake()
	{
		UI.AddPanel(this);
		EnableFade(0.2f,0.15f);			
	}

	protected override void OnInvalidate()
	{
		m_isInvalidateState = true;
		// The refresh runs only while the panel is visible, so invalidating a hidden panel does
		// not touch the scroll views or the selection.
		if(IsVisible() == true)
			RefreshSetting();
	}


	void OnEnable()
	{
		// The flag is cleared before asking the base class to invalidate, so each enable starts
		// from an unset state.
		m_isInvalidateState = false;	
		Invalidate();
	}



	/// <summary>
	/// Runs the full reset: both scroll views go back to the origin and topic 0 is selected. For
	/// example, with four menu objects, entry 0 is switched on and entries 1 to 3 are switched off.
	/// </summary>
	void RefreshSetting()
	{
		ResetTitlePos();
		ResetDescPos();
		
		m_Select_Index = 0;
		for(int i = 0; i < m_Group_Menu.Length; ++i)
		{
			if(m_Select_Index.Equals(i) == true)
				m_Group_Menu[i].SetActive(true);
			else
				m_Group_Menu[i].SetActive(false);
		}
		for(int i = 0; i < m_Group_Desc.Length; ++i)
		{
			if(m_Select_Index.Equals(i) == true)
				m_Group_Desc[i].SetActive(true);
			else
				m_Group_Desc[i].SetActive(false);
		}
	}


    public void ResetTitlePos()
    {
        if(m_ScrollView_Title == null)
            return;
        
        // Zeroing the strength of an NGUI SpringPanel keeps any running spring motion from pulling
        // the view away from the position written below. A view without a SpringPanel is simply
        // moved.
        SpringPanel panel = m_ScrollView_Title.GetComponent<SpringPanel>();
        if(panel != null)
        {
            panel.strength = 0.0f;
        }
        
        // Position and clip offset are both zeroed because an NGUI scroll moves the panel and
        // shifts its clip region the opposite way. Resetting only one would leave the visible
        // content offset.
        m_ScrollView_Title.transform.localPosition = new Vector3(0, 0, 0);
        m_ScrollView_Title.clipOffset = new Vector2(0, 0);
    }

    /// <summary>
    /// Same reset as ResetTitlePos, applied to the description view. Topic buttons call it so each
    /// newly shown description starts at its top.
    /// </summary>
    public void ResetDescPos()
    {
        if(m_ScrollView_Desc == null)
            return;
        
        SpringPanel panel = m_ScrollView_Desc.GetComponent<SpringPanel>();
        if(panel != null)
        {
            panel.strength = 0.0f;
        }
        
        m_ScrollView_Desc.transform.localPosition = new Vector3(0, 0, 0);
        m_ScrollView_Desc.clipOffset = new Vector2(0, 0);
    }	
	//-----------------------------------------------------------------------------	


	public void OnButton_Basic()
	{
		SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch);
		
		// Index 0 selects the first entries. The other handlers differ only in this value, from 1
		// for PVP up to 8 for Shop.
		m_Select_Index = 0;
		ResetDescPos();
		for(int i = 0; i < m_Group_Menu.Length; ++i)
		{
			if(m_Select_Index.Equals(i) == true)
				m_Group_Menu[i].SetActive(true);
			else
				m_Group_Menu[i].SetActive(false);
		}
		for(int i = 0; i < m_Group_Desc.Length; ++i)
		{
			if(m_Select_Index.Equals(i) == true)
				m_Group_Desc[i].SetActive(true);
			else
				m_Group_Desc[i].SetActive(false);
		}		
	}

	
	public void OnButton_PVP()
	{
		SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch);
		
		// Example: index 1 turns on m_Group_Menu[1] and m_Group_Desc[1] and turns off every other
		// entry in both arrays.
		m_Select_Index = 1;
		ResetDescPos();
		for(int i = 0; i < m_Group_Menu.Length; ++i)
		{
			if(m_Select_Index.Equals(i) == true)
				m_Group_Menu[i].SetActive(true);
			else
				m_Group_Menu[i].SetActive(false);
		}
		for(int i = 0; i < m_Group_Desc.Length; ++i)
		{
			if(m_Select_Index.Equals(i) == true)
				m_Group_Desc[i].SetActive(true);
			else
				m_Group_Desc[i].SetActive(false);
		}		
	}

	
	public void OnButton_PVE()
	{
		SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch);
		
		m_Select_Index = 2;
		ResetDescPos();
		for(int i = 0; i < m_Group_Menu.Length; ++i)
		{
			if(m_Select_Index.Equals(i) == true)
				m_Group_Menu[i].SetActive(true);
			else
				m_Group_Menu[i].SetActive(false);
		}
		for(int i = 0; i < m_Group_Desc.Length; ++i)
		{
			if(m_Select_Index.Equals(i) == true)
				m_Group_Desc[i].SetActive(true);
			else
				m_Group_Desc[i].SetActive(false);
		}		
	}

	
	public void OnButton_Hero()
	{
		SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch);

		m_Select_Index = 3;
		ResetDescPos();
		for(int i = 0; i < m_Group_Menu.Length; ++i)
		{
			if(m_Select_Index.Equals(i) == true)
				m_Group_Menu[i].SetActive(true);
			else
				m_Group_Menu[i].SetActive(false);
		}
		for(int i = 0; i < m_Group_Desc.Length; ++i)
		{
			if(m_Select_Index.Equals(i) == true)
				m_Group_Desc[i].SetActive(true);
			else
				m_Group_Desc[i].SetActive(false);
		}		
	}

	
	public void OnButton_Unit()
	{
		SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch);
		
		m_Select_Index = 4;
		ResetDescPos();
		for(int i = 0; i < m_Group_Menu.Length; ++i)
		{
			if(m_Select_Index.Equals(i) == true)
				m_Group_Menu[i].SetActive(true);
			else
				m_Group_Menu[i].SetActive(false);
		}
		for(int i = 0; i < m_Group_Desc.Length; ++i)
		{
			if(m_Select_Index.Equals(i) == true)
				m_Group_Desc[i].SetActive(true);
			else
				m_Group_Desc[i].SetActive(false);
		}		
	}

	
	public void OnButton_Craft()
	{
		SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch);
		
		m_Select_Index = 5;
		ResetDescPos();
		for(int i = 0; i < m_Group_Menu.Length; ++i)
		{
			if(m_Select_Index.Equals(i) == true)
				m_Group_Menu[i].SetActive(true);
			else
				m_Group_Menu[i].SetActive(false);
		}
		for(int i = 0; i < m_Group_Desc.Length; ++i)
		{
			if(m_Select_Index.Equals(i) == true)
				m_Group_Desc[i].SetActive(true);
			else
				m_Group_Desc[i].SetActive(false);
		}		
	}

	
	public void OnButton_Mission()
	{
		SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch);
		
		m_Select_Index = 6;
		ResetDescPos();
		for(int i = 0; i < m_Group_Menu.Length; ++i)
		{
			if(m_Select_Index.Equals(i) == true)
				m_Group_Menu[i].SetActive(true);
			else
				m_Group_Menu[i].SetActive(false);
		}
		for(int i = 0; i < m_Group_Desc.Length; ++i)
		{
			if(m_Select_Index.Equals(i) == true)
				m_Group_Desc[i].SetActive(true);
			else
				m_Group_Desc[i].SetActive(false);
		}		
	}

	
	public void OnButton_Resource()
	{
		SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch);
		
		m_Select_Index = 7;
		ResetDescPos();
		for(int i = 0; i < m_Group_Menu.Length; ++i)
		{
			if(m_Select_Index.Equals(i) == true)
				m_Group_Menu[i].SetActive(true);
			else
				m_Group_Menu[i].SetActive(false);
		}
		for(int i = 0; i < m_Group_Desc.Length; ++i)
		{
			if(m_Select_Index.Equals(i) == true)
				m_Group_Desc[i].SetActive(true);
			else
				m_Group_Desc[i].SetActive(false);
		}		
	}

	
	public void OnButton_Shop()
	{
		SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch);
		
		m_Select_Index = 8;
		ResetDescPos();
		for(int i = 0; i < m_Group_Menu.Length; ++i)
		{
			if(m_Select_Index.Equals(i) == true)
				m_Group_Menu[i].SetActive(true);
			else
				m_Group_Menu[i].SetActive(false);
		}
		for(int i = 0; i < m_Group_Desc.Length; ++i)
		{
			if(m_Select_Index.Equals(i) == true)
				m_Group_Desc[i].SetActive(true);
			else
				m_Group_Desc[i].SetActive(false);
		}		
	}	
}
#endregion
