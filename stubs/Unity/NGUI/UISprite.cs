// Stand-in for NGUI's UISprite: keeps the sprite name and the grey-scale switch; nothing is drawn.
using UnityEngine;

public class UISprite : UIBasicSprite
{
	[HideInInspector][SerializeField] string mSpriteName;

	bool mGrayScale;

	public string spriteName
	{
		get { return mSpriteName; }
		set { mSpriteName = value; }
	}

	// Draws the sprite in grey (true) or in its colours (false).
	public void GrayScale(bool gray)
	{
		mGrayScale = gray;
	}
}
