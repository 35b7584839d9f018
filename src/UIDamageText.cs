/*
 * Shows a floating damage or heal number at a world position and then returns itself to a pool.
 * Awake caches three tweens, the label and an optional "AddBG" child. SetData writes the text,
 * places the object in UI space with extra lift, and restarts all three tweens. When the position
 * tween ends, ReturnResource hands the object to the pool that matches the game mode.
 */
using UnityEngine;


public class UIDamageText : InGameResourceFactoryItem
{
	private UILabel labelDamage = null;
	private UITweener[]	objTweens = null;
	private TweenPosition tweenPos = null;
	private static string strAddBG = "AddBG";
	private GameObject objAddBG = null;



	void Awake()
	{
		// Slot 0 must be the TweenPosition, because SetData retargets it through tweenPos and only
		// its finish event returns the object.
		objTweens = new UITweener[3];
		objTweens[0] = GetComponent(typeof(TweenPosition)) as TweenPosition;
		objTweens[1] = GetComponent(typeof(TweenAlpha)) as TweenAlpha;
		objTweens[2] = GetComponent(typeof(TweenScale)) as TweenScale;

		tweenPos = objTweens[0] as TweenPosition;

		labelDamage = GetComponent(typeof(UILabel)) as UILabel;
	
		objAddBG = UnityUtil.FindChildGameObject(gameObject, strAddBG);

		// Added once in Awake, so each reuse of the pooled object keeps one finish handler.
		objTweens[0].onFinished.Add(new EventDelegate(TweenEndHandler));
		
	}


	public void	SetData(Vector3 startPos, int nDamage, int nDepth, bool bPlus, bool bAddtional, bool bHero)
	{
		if(bPlus == true)
		{
			labelDamage.text = "+" + nDamage.ToString();
		}
		else
		{
			labelDamage.text = nDamage.ToString();
		}
		
		
		// Example: an additional hit on a hero gives 10 + 15 = 25 units of lift, and the tween
		// then rises a further 15.
		int	nMoveHeight = 0;

		if(bAddtional == true)
		{
			nMoveHeight = 10;
			if(objAddBG != null)
			{
				objAddBG.SetActive(true);	
			}
		}
		else
		{
			if(objAddBG != null)
			{
				objAddBG.SetActive(false);
			}
		}

		if(bHero)
		{
			nMoveHeight += 15;
		}
		
		labelDamage.depth = nDepth;
		
		// The world point becomes a UI position first, so the lift below is applied in local UI
		// units.
		transform.position = UnityUtil.GetWorldToUIPosition(startPos);

		Vector3	uiPosition = transform.localPosition;
		uiPosition.y += nMoveHeight;
		transform.localPosition = uiPosition;

		tweenPos.from = uiPosition;
		uiPosition.y += 15;
		tweenPos.to = uiPosition;

		for(int i = 0 ; i < 3 ; i++)
		{
			// Resetting before enabling makes a reused object replay every tween from its start.
			objTweens[i].ResetToBeginning();
			objTweens[i].enabled = true;
			
		}
	}

	public void TweenEndHandler()
	{
		ReturnResource();
	}



	public override void ReturnResource ()
	{
		// Only PVP and PVE modes return the object to a pool; in any other mode it stays where it
		// is.
		if(GameWorld.Get().m_eGameMode == ZALRANEXGameMode.GamePVP)
			UIInGame.Get().UIResourceManager.ReturnToPoolGameObject(this);
		
		if(GameWorld.Get().m_eGameMode == ZALRANEXGameMode.GamePVE)
			PVEUIManager.Get().UIResourceManager.ReturnToPoolGameObject(this);
	}


}
