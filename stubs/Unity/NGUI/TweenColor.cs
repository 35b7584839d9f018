// Stand-in for NGUI's TweenColor: tweens the colour of the widget on its object (or the first one below it).
using UnityEngine;

public class TweenColor : UITweener
{
	public Color from = new Color(1f, 1f, 1f, 1f);
	public Color to = new Color(1f, 1f, 1f, 1f);

	Color mColor = new Color(1f, 1f, 1f, 1f);

	UIWidget FindWidget()
	{
		UIWidget widget = GetComponent<UIWidget>();
		if (widget == null)
			widget = GetComponentInChildren<UIWidget>();
		return widget;
	}

	public Color value
	{
		get
		{
			UIWidget widget = FindWidget();
			return widget != null ? widget.color : mColor;
		}
		set
		{
			mColor = value;
			UIWidget widget = FindWidget();
			if (widget != null)
				widget.color = value;
		}
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		value = new Color(from.r + (to.r - from.r) * factor, from.g + (to.g - from.g) * factor,
			from.b + (to.b - from.b) * factor, from.a + (to.a - from.a) * factor);
	}
}
