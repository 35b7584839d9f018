/*
 * Fills the three main hero slots from the user's hero system and hides the whole bar while the
 * user's hero is on the field. Awake finds the slots and subscribes to three world events.
 * WorldEventListener handles slot setup and visibility.
 */
using System;
using UnityEngine;

public class UIHeroIconMainManager : MonoBehaviour
{
  UIHeroIconMain[] m_objChild = new UIHeroIconMain[3];
  int nSlotNum = 3;


  void	Awake()
  {
	for(int i = 0 ; i < nSlotNum ; i++)
	{
	  // Child names are 1-based: slot 0 looks up "Button_Hero_Frame_1".
	  m_objChild[i] = UnityUtil.FindChildComponent<UIHeroIconMain>(gameObject, "Button_Hero_Frame_" + (i+1));
	}

	GameWorldEventManager.Get().AddListener(WORLD_EVENT_TYPE.GAME_HERO_SYSTEM_INIT, 	WorldEventListener);
	GameWorldEventManager.Get().AddListener(WORLD_EVENT_TYPE.HERO_CREATE, 			WorldEventListener);
	GameWorldEventManager.Get().AddListener(WORLD_EVENT_TYPE.HERO_DIE, 				WorldEventListener);
  }

  void	Start()
  {
  }

  void	Update()
  {

  }


  public void WorldEventListener(WORLD_EVENT_TYPE eEventType, object param1, object param2)
  {
	switch(eEventType)
	{
	case WORLD_EVENT_TYPE.GAME_HERO_SYSTEM_INIT:  // 주인공 카드 초기화
	  HeroManageSystem 	manageSystemParam = (HeroManageSystem)param1;

	  if(GameWorld.Get().eUserPlayerType == manageSystemParam.ePlayerType)
	  {
		for(int i = 0 ; i < nSlotNum ; i++)
		{
		  // Slots past the hero count are hidden; with two heroes, the third slot is deactivated.
		  if(i < manageSystemParam.listPlayerHeroInfo.Count)
			m_objChild[i].SetData(manageSystemParam.listPlayerHeroInfo[i]);
		  else
			m_objChild[i].gameObject.SetActive(false);

		}
	  }
	  break;
	case WORLD_EVENT_TYPE.HERO_CREATE:
	  // HERO_CREATE for the user's side hides the bar, and HERO_DIE for that side shows it again.
	  if(GameWorld.Get().eUserPlayerType == (param1 as Entity).GetPlayerType())
	  {
		gameObject.SetActive(false);
	  }
	  break;
	case WORLD_EVENT_TYPE.HERO_DIE:
	  if(GameWorld.Get().eUserPlayerType == (param1 as Entity).GetPlayerType())
	  {
		gameObject.SetActive(true);
	  }
	  break;
	default:
	  break;
	}
  }



}
