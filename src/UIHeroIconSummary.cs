/*
 * Shows a summary icon for one hero and redraws only when the hero's state changes. SetData binds
 * a HeroInfo, sets sprites and records the current state. Update compares the live state with
 * eCurState and calls ChangeIconState on a change, which maps the hero state to NORMAL or DEATH.
 * On USING it also registers an entity callback that switches to the USING look once the entity
 * reaches DEPLOY.
 */
using System;
using UnityEngine;

public class UIHeroIconSummary : MonoBehaviour
{
  /// <summary>
  /// Each member name matches a child object name, which Awake looks up with Enum.GetName; MAX is
  /// the count, 2.
  /// </summary>
  private enum	CHILD_OBJECT
  {
	Sprite_Effect = 0,
	Sprite_Death,
	MAX	= 2,
  };
  private GameObject[] m_objChild;

  public enum STATE
  {
	NORMAL = 0,
	DEATH,
	USING,
	MAX,
  }

  private STATE m_eState;

  private HeroManageSystem.HeroInfo    m_heroManageInfo;
  public UISprite		m_spriteCharacter	= null;
  public UISprite		m_spriteClassIcon	= null;

  public GameObject		effectDeath			= null;

  private HeroManageSystem.HERO_STATE  eCurState;
  
  void	Awake()
  {
	m_heroManageInfo = null;
	m_objChild = new GameObject[(int)CHILD_OBJECT.MAX];
	for(int i = 0 ; i < (int)CHILD_OBJECT.MAX ; i++)
	  m_objChild[i] = UnityUtil.FindChildGameObject(gameObject, Enum.GetName(typeof(CHILD_OBJECT), i));
 
	// The inspector-assigned death effect is hidden here and shown by DEATH. NORMAL and USING do
	// not touch it.
	effectDeath.SetActive(false);
  }

  void Start()
  {
	SetState(STATE.NORMAL);
  }


  public void	SetData(HeroManageSystem.HeroInfo	heroManageInfo)
  {
	m_heroManageInfo = heroManageInfo;

	heroInfo heroInfo;
	TableManager.Get().m_HeroInfoTable.GetData(m_heroManageInfo.lHeroCode, out heroInfo);

	modelInfo modelInfo;
	TableManager.Get().m_ModelInfoTable.GetData(heroInfo.modelCode, out modelInfo);
	var modelCode = modelInfo.modelCodeName;
	m_spriteCharacter.spriteName      = modelCode;

	m_spriteClassIcon.spriteName	= "Char_Type_" + heroInfo.type;
	
	// The state recorded here is not drawn. Only later changes reach ChangeIconState.
	eCurState    = m_heroManageInfo.eState;
  }

  void Update()
  {
	if(m_heroManageInfo != null)
	{
	  if(m_heroManageInfo.eState != eCurState)		
	  {
		ChangeIconState(m_heroManageInfo.eState);
	  }
	}


  }

  void	ChangeIconState(HeroManageSystem.HERO_STATE	eState)
  {

	eCurState = eState;

	switch(eCurState)
	{
	case HeroManageSystem.HERO_STATE.STANDBY:		
	  SetState(STATE.NORMAL);
	  break;

	case HeroManageSystem.HERO_STATE.COOLTIME:		
	  SetState(STATE.NORMAL);
	  break;

	case HeroManageSystem.HERO_STATE.COMMAND_WAIT:		
	  SetState(STATE.NORMAL);
	  break;

	case HeroManageSystem.HERO_STATE.USING:		
	  SetState(STATE.NORMAL);
	  // Registration happens each time the hero state becomes USING.
	  m_heroManageInfo.ettHeroData.RegisterNotifyEventCallback(entityHeroEventListener);
	  break;

	case HeroManageSystem.HERO_STATE.DIE:		
	  SetState(STATE.DEATH);
	  break;
	default:
	  break;
	}


  }


  public void SetState(STATE eState)
  {
	m_eState = eState;

	switch(m_eState)
	{
	
	case	STATE.NORMAL:
	    m_objChild[(int)CHILD_OBJECT.Sprite_Death].SetActive(false);
		m_objChild[(int)CHILD_OBJECT.Sprite_Effect].SetActive(false);

		m_spriteCharacter.color = new Color32(0xff, 0xff, 0xff, 0xff);	
		m_spriteClassIcon.color = new Color32(0xff, 0xff, 0xff, 0xff);	
		
	  break;

	case STATE.DEATH:
	    m_objChild[(int)CHILD_OBJECT.Sprite_Death].SetActive(true);
		m_objChild[(int)CHILD_OBJECT.Sprite_Effect].SetActive(false);

		m_spriteCharacter.color = new Color32(0x46, 0x46, 0x46, 0xff);	
		m_spriteClassIcon.color = new Color32(0x46, 0x46, 0x46, 0xff);	

		effectDeath.SetActive(true);

	  break;
	  
	case STATE.USING:
	    m_objChild[(int)CHILD_OBJECT.Sprite_Death].SetActive(false);
		m_objChild[(int)CHILD_OBJECT.Sprite_Effect].SetActive(true);
		
		m_spriteCharacter.color = new Color32(0xff, 0xff, 0xff, 0xff);	
		m_spriteClassIcon.color = new Color32(0xff, 0xff, 0xff, 0xff);	
	  
	  break;
	default:
	  break;
	}
  }

  /// <summary>
  /// Of the entity events, only STATE_CHANGED with a new state of DEPLOY changes the icon, to the
  /// USING look.
  /// </summary>
  public void	entityHeroEventListener(Entity.ENTITY_EVENT eEventName, object param1 = null, object param2 = null)
  {
	switch(eEventName)
	{
	case Entity.ENTITY_EVENT.STATE_CHANGED: 
	  Entity.STATE eBeforeState = (Entity.STATE)param1;
	  Entity.STATE eCurState	= (Entity.STATE)param2;

	  // 영웅 카드가 Deploy State이면
	  if(Entity.STATE.DEPLOY == eCurState)
	  {
		SetState(STATE.USING);
	  }
	  break;
	}
  }



  public void	OnClickHeroDepolyBtnHandler()
  {
	if(m_heroManageInfo == null)
	  return ;

	// Only heroes in STANDBY send a create request.
	if(HeroManageSystem.HERO_STATE.STANDBY != m_heroManageInfo.eState)
	  return ;

	GameWorldEventManager.Get().PostNotification(WORLD_EVENT_TYPE.UI_INPUT_HERO_CREATE, GameWorldUtil.GetHeroGenPos(GameWorld.Get().eUserPlayerType), m_heroManageInfo.cardData);
  }
}
