// Stand-in for NGUI's UITexture: keeps the texture it shows; nothing is drawn.
using UnityEngine;

public class UITexture : UIBasicSprite
{
	Texture mTexture;

	public Texture mainTexture
	{
		get { return mTexture; }
		set { mTexture = value; }
	}
}
