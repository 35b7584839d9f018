// Stand-in for NGUI's UILabel: keeps its text (with NGUI colour markup as written) and effect colour.
using UnityEngine;

public class UILabel : UIWidget
{
	[HideInInspector][SerializeField] string mText = "";
	[HideInInspector][SerializeField] Color mEffectColor = new Color(0f, 0f, 0f, 1f);

	// Null is kept as an empty string, like NGUI.
	public string text
	{
		get { return mText; }
		set { mText = value ?? ""; }
	}

	public Color effectColor
	{
		get { return mEffectColor; }
		set { mEffectColor = value; }
	}
}
