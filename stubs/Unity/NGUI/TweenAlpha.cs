// Stand-in for NGUI's TweenAlpha: tweens the alpha of the widget or panel on its object (or the first one below it).
using UnityEngine;

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	float mAlpha = 1f;

	UIRect FindRect()
	{
		UIRect rect = GetComponent<UIRect>();
		if (rect == null)
			rect = GetComponentInChildren<UIRect>();
		return rect;
	}

	public float value
	{
		get
		{
			UIRect rect = FindRect();
			return rect != null ? rect.alpha : mAlpha;
		}
		set
		{
			mAlpha = value;
			UIRect rect = FindRect();
			if (rect != null)
				rect.alpha = value;
		}
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		value = from + (to - from) * factor;
	}
}
