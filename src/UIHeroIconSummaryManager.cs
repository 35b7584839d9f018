/*
 * Fills up to three hero summary icons for one side. The left-side manager shows the user's
 * heroes; the other shows heroes of any other player type. Awake finds the frames and subscribes
 * to five world events. Only GAME_HERO_SYSTEM_INIT changes the icons.
 */
using System;
using UnityEngine;

public class UIHeroIconSummaryManager : MonoBehaviour
{
  /// <summary>
  /// Static and shared by every instance; it sets both the array size and the loop bound.
  /// </summary>
  static int m_nHeroMaxNum = 3;
  public UIHeroIconSummary[] m_objChild;

  /// <summary>
  /// Set in the inspector; it decides which player's hero system this manager accepts.
  /// </summary>
  public bool    bLeftSide;

  void	Awake()
  {
	m_objChild = new UIHeroIconSummary[m_nHeroMaxNum];
	for(int i = 0 ; i < m_nHeroMaxNum ; i++)
	{
	  // Frames are 1-based: slot 0 looks up "Group_Frame_1".
	  m_objChild[i] = UnityUtil.FindChildComponent<UIHeroIconSummary>(gameObject, "Group_Frame_" + (i+1));
	}
	AddEventListeners();
  }

  void	Start()
  {
	
  }

  void	Update()
  {
  }

  public void	AddEventListeners()
  {
	GameWorldEventManager.Get().AddListener(WORLD_EVENT_TYPE.GAME_STATE_CHANGE, 		WorldEventListener); // 사용하지 않습니.
	GameWorldEventManager.Get().AddListener(WORLD_EVENT_TYPE.HERO_CREATE_COMMAND, 	WorldEventListener);  //만들려고 하는 시도
	GameWorldEventManager.Get().AddListener(WORLD_EVENT_TYPE.HERO_CREATE, 			WorldEventListener);
	GameWorldEventManager.Get().AddListener(WORLD_EVENT_TYPE.HERO_DIE, 				WorldEventListener); // 사용하지않음
	GameWorldEventManager.Get().AddListener(WORLD_EVENT_TYPE.GAME_HERO_SYSTEM_INIT,	WorldEventListener); // 영웅 카드 유아이 초기화 시키는 곳임
  }


  public void WorldEventListener(WORLD_EVENT_TYPE eEventType, object param1, object param2)
  {
	switch(eEventType)
	{
	case WORLD_EVENT_TYPE.GAME_HERO_SYSTEM_INIT:  // 주인공 카드 초기화
	  HeroManageSystem 	manageSystemParam = (HeroManageSystem)param1;

	  // Each init event fills at most one side: the user's system goes only to the left manager,
	  // and any other system only to the right one.
	  if(manageSystemParam.ePlayerType == GameWorld.Get().eUserPlayerType && bLeftSide == true)
	  {
		for(int i = 0 ; i < m_nHeroMaxNum ; i++)
		{
		  // Slots past the hero count are deactivated.
		  if(i < manageSystemParam.listPlayerHeroInfo.Count)
			m_objChild[i].SetData(manageSystemParam.listPlayerHeroInfo[i]);
		  else
			m_objChild[i].gameObject.SetActive(false);
		}
	  }
	  else if(manageSystemParam.ePlayerType != GameWorld.Get().eUserPlayerType && bLeftSide == false)
	  {
		for(int i = 0 ; i < m_nHeroMaxNum ; i++)
		{
		  if(i < manageSystemParam.listPlayerHeroInfo.Count)
			m_objChild[i].SetData(manageSystemParam.listPlayerHeroInfo[i]);
		  else
			m_objChild[i].gameObject.SetActive(false);
		}
	  }
	  break;

	case WORLD_EVENT_TYPE.GAME_STATE_CHANGE:
	  GameManager.GameState eState = (GameManager.GameState)param1;
	  switch(eState)
	  {
	  case GameManager.GameState.PREPARE:
		
		break;

	  case GameManager.GameState.UNIT_INIT_DEPLOY:

		break;

	  case GameManager.GameState.PLAY:
		break;

	  case GameManager.GameState.GAMEOVER:
		break;

	  }
	  break;
	case WORLD_EVENT_TYPE.HERO_CREATE_COMMAND:
	  break;
	case WORLD_EVENT_TYPE.HERO_CREATE:
	  break;
	default:
	  break;
	}
  }


}
