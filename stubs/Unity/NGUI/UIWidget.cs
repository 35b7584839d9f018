// Stand-in for NGUI's UIWidget: keeps colour, alpha, size and depth; nothing is drawn.
using UnityEngine;

public class UIWidget : UIRect
{
	[HideInInspector][SerializeField] protected Color mColor = new Color(1f, 1f, 1f, 1f);
	[HideInInspector][SerializeField] protected int mWidth = 100;
	[HideInInspector][SerializeField] protected int mHeight = 100;
	[HideInInspector][SerializeField] protected int mDepth = 0;

	// Set by NGUI once the widget is rendered; nothing renders here, so it stays null.
	[System.NonSerialized] public UIDrawCall drawCall;

	public Color color
	{
		get { return mColor; }
		set { mColor = value; }
	}

	public override float alpha
	{
		get { return mColor.a; }
		set { mColor.a = value; }
	}

	public int width
	{
		get { return mWidth; }
		set { mWidth = value; }
	}

	public int height
	{
		get { return mHeight; }
		set { mHeight = value; }
	}

	public int depth
	{
		get { return mDepth; }
		set { mDepth = value; }
	}

	public virtual Vector2 localSize
	{
		get { return new Vector2(mWidth, mHeight); }
	}

	// Sizes the widget to its art; the art is not held here, so the size stays as set.
	public virtual void MakePixelPerfect()
	{
	}
}
