// Stand-in for NGUI's UIButton: a click runs its onClick delegates while the button is enabled.
using System.Collections.Generic;

public class UIButton : UIButtonColor
{
	// The button whose onClick delegates are running.
	public static UIButton current;

	public List<EventDelegate> onClick = new List<EventDelegate>();

	bool mIsEnabled = true;

	public bool isEnabled
	{
		get { return enabled && mIsEnabled; }
		set { mIsEnabled = value; }
	}

	// NGUI's click message (a tap on the button).
	public virtual void OnClick()
	{
		if (current == null && isEnabled)
		{
			current = this;
			try
			{
				EventDelegate.Execute(onClick);
			}
			finally
			{
				current = null;
			}
		}
	}
}
