/*
 * Shows one hero icon in the main in-game bar. SetData binds a HeroInfo and sets sprites from the
 * hero and model tables. Update then redraws the icon every frame from the hero's state: dimmed
 * with a death mark when dead, a cooldown fill while cooling down, and full otherwise. A click
 * posts a hero create request, but only while the hero is in STANDBY.
 */
using UnityEngine;

public class UIHeroIconMain : MonoBehaviour
{
  /// <summary>
  /// The death look tints the character, background and class icon with this color;
  /// SetIconStateAble restores white.
  /// </summary>
  static Color32	DeathColor = new Color32(0x46, 0x46, 0x46, 0xff);
  static Color32	NormalColor = new Color32(0xff, 0xff, 0xff, 0xff);

  UISprite	m_spriteHeroCharacter = null;
  UISprite	m_spriteHeroCharacterBg = null;
  UISprite m_spriteHeroBG	= null;
  UISprite	m_spriteDeathIcon	= null;
  UISprite	m_spriteClassIcon 	= null;

  HeroManageSystem.HeroInfo    m_heroManageInfo;

  void	Awake()
  {
	m_spriteHeroCharacter 	= UnityUtil.FindChildComponent<UISprite>(this.gameObject, "Sprite_Hero_Character");
	m_spriteHeroCharacterBg 	= UnityUtil.FindChildComponent<UISprite>(this.gameObject, "Sprite_Hero_Character_Bg");
	m_spriteHeroBG		= UnityUtil.FindChildComponent<UISprite>(this.gameObject, "Sprite_Hero_Bg");
	m_spriteDeathIcon	= UnityUtil.FindChildComponent<UISprite>(this.gameObject, "Sprite_Death");
	// The class icon is nested under the "Group_Type" child.
	m_spriteClassIcon 	= UnityUtil.FindChildComponent<UISprite>(UnityUtil.FindChildGameObject(this.gameObject, "Group_Type"), "Sprite_Type_Class_1");
  }

	void Start()
	{	
		// Outside a running tutorial, the icon starts in the death look until Update sees bound
		// hero info.
		if(TutorialManager.Get() != null && TutorialManager.Get().isPlay())
		 {
		 } 
		 else
		 {
		 SetIconStateDeath();
		 }

	}

  void Update()
  {
	if(m_heroManageInfo != null && m_spriteHeroCharacter != null)
	{
	  // DIE reapplies the dim colors each frame; the other states reapply the normal colors.
	  if(HeroManageSystem.HERO_STATE.DIE == m_heroManageInfo.eState)
	  {
	    SetIconStateDeath();
	  }
	  else if(HeroManageSystem.HERO_STATE.COOLTIME == m_heroManageInfo.eState)
	  {
		SetIconStateAble();
		// Example: 2000 remaining of 8000 gives a fill of 0.75.
		m_spriteHeroCharacter.fillAmount = 1f - (float)m_heroManageInfo.nRemainCoolTime / (float)(m_heroManageInfo.nCoolTime);
	  }
	  else
	  {
		SetIconStateAble();
		m_spriteHeroCharacter.fillAmount = 1f;
	  }
	}
  }


  public void SetData(HeroManageSystem.HeroInfo	heroManageInfo)
  {
	 m_heroManageInfo = heroManageInfo;

	 heroInfo heroInfo;
	 TableManager.Get().m_HeroInfoTable.GetData(m_heroManageInfo.lHeroCode, out heroInfo);

	 SetIconStateAble();

	 modelInfo modelInfo;
	 TableManager.Get().m_ModelInfoTable.GetData(heroInfo.modelCode, out modelInfo);

	 var modelCode = modelInfo.modelCodeName;
	 m_spriteHeroCharacter.spriteName      = modelCode;
	 // The character and its background both use the same model code sprite.
	 m_spriteHeroCharacterBg.spriteName      = modelCode;

	 m_spriteClassIcon.spriteName = "Char_Type_" + heroInfo.type;
  }

	
  private void	SetIconStateDeath()
  {
	m_spriteHeroCharacter.color = DeathColor;	
	m_spriteHeroBG.color = DeathColor;	
	m_spriteClassIcon.color = DeathColor;	
	m_spriteDeathIcon.gameObject.SetActive(true);

  }

  private void	SetIconStateAble()
  {
	m_spriteHeroCharacter.color = NormalColor;	
	m_spriteHeroBG.color = NormalColor;	
	m_spriteClassIcon.color = NormalColor;	
	m_spriteDeathIcon.gameObject.SetActive(false);	
	
  }

  public void	OnClickHeroDepolyBtnHandler()
  {
	if(m_heroManageInfo == null)
	  return ;

	// The guide event is posted before the state check, so it fires even when the hero cannot
	// deploy.
	if(InGameGuide.Get().Use() == true)
	{
		InGameGuide.Get().SetEvent(EventConditionType.HERO_CARD_SELECT);
	}

	if(HeroManageSystem.HERO_STATE.STANDBY != m_heroManageInfo.eState)
	  return ;

	// The spawn point comes from GetHeroGenPos for the user's side, and the card data goes with
	// the request.
	GameWorldEventManager.Get().PostNotification(WORLD_EVENT_TYPE.UI_INPUT_HERO_CREATE, GameWorldUtil.GetHeroGenPos(GameWorld.Get().eUserPlayerType), m_heroManageInfo.cardData);
  }



}
