/*
 * Slides this object with its TweenPosition. The tween is disabled on Awake, played forward from
 * its start when the game enters PREPARE, and played backward when a PvP match is won or lost.
 */
using UnityEngine;

public class UIInGameStartEndTween : MonoBehaviour 
{
	TweenPosition m_tweenPosition;
	
	void Awake () 
	{
		m_tweenPosition = (TweenPosition)transform.GetComponent(typeof(TweenPosition));
		m_tweenPosition.enabled = false;
		
		GameWorldEventManager.Get().AddListener( WORLD_EVENT_TYPE.GAME_STATE_CHANGE, WorldEventListener );
	}
	
	public void WorldEventListener( WORLD_EVENT_TYPE eEventType, object param1, object param2 )
	{
		switch( eEventType )
		{
			case WORLD_EVENT_TYPE.GAME_STATE_CHANGE:
			{
				switch( (GameManager.GameState)param1 )
				{
					case GameManager.GameState.PREPARE:
					{
						m_tweenPosition.ResetToBeginning();
						m_tweenPosition.PlayForward();
						break;
					}
					case GameManager.GameState.PVP_GAMEOVER_LOSE:
					{
						// Play(false) reverses from the current position. A draw leaves the object
						// in place.
						m_tweenPosition.Play(false);
						break;
					}
					case GameManager.GameState.PVP_GAMEOVER_WIN:
					{
						m_tweenPosition.Play(false);
						break;
					}
				}
				break;
			}
		}
	}
}
