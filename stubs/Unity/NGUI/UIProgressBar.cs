// Stand-in for NGUI's UIProgressBar: keeps a value from 0 to 1; a change runs onChange.
using System.Collections.Generic;
using UnityEngine;

public class UIProgressBar : UIWidgetContainer
{
	// The bar whose onChange delegates are running.
	public static UIProgressBar current;

	public List<EventDelegate> onChange = new List<EventDelegate>();

	[HideInInspector][SerializeField] protected float mValue = 1f;

	public float value
	{
		get { return mValue; }
		set
		{
			float val = value < 0f ? 0f : (value > 1f ? 1f : value);
			if (mValue == val)
				return;
			mValue = val;
			if (current == null)
			{
				current = this;
				try
				{
					EventDelegate.Execute(onChange);
				}
				finally
				{
					current = null;
				}
			}
		}
	}
}
