/*
 * A draggable unit card in the deck bar. Awake finds the child widgets and subscribes to mana-init
 * and game-state events. SetData binds the card data and mana system and reads model and class
 * names from tables. Every Update works out the card state from count, mana and use check, then
 * redraws the cost and cooldown. Dragging shows a preview model at the raycast deploy point. A
 * click posts a create request whose spawn point depends on the player's side. Entering the PLAY
 * state removes the preview and clears interactable.
 */
using UnityEngine;

public class UIDeckCardDrag : UIDragDropItem
{
  /// <summary>
  /// Reads m_data, so it is only valid after SetData has run.
  /// </summary>
  public int nCost
  {
	get { return m_data.nCost; }
  }

  private GameObject m_unitModel;
  private long m_lUnitCode;
  private string m_strUnitModelCode;
  private bool bDragAble;

  private UnitCardData m_data;
  private GameManaSystem m_ManaSystem;

  private string strClassIconName;
  private string strCostIcon;
  private UILabel m_labelCost;
  private UISprite m_spriteCharacterIcon;
  private UISprite m_spriteClassIcon;
  private UISprite m_spriteCostIcon;
  private UISprite m_spriteDeath;
  private UISprite m_spriteCostNoneBG;
  private UNIT_MODEL_TYPE eModelType;

  private GameObject m_objCoolTIme;
  private UISprite m_spriteCollTimeGauge;
  private UILabel m_labelCoolTimeLabel;
  private GameObject m_objGroupInfo;	


  /// <summary>
  /// Drives the cost icon, the no-cost background, the death sprite and the cost effect color.
  /// Update recomputes it every frame.
  /// </summary>
  private enum STATE
  {
	STANDBY = 0,
	LEAK_MANA = 1,
	USED = 2,
  };




  protected override void Awake()
  {
	base.Awake();

	m_objGroupInfo = gameObject;
	m_spriteCharacterIcon 	= UnityUtil.FindChildComponent<UISprite>(m_objGroupInfo, "Sprite_Unit_Character");
	m_spriteClassIcon	= UnityUtil.FindChildComponent<UISprite>(m_objGroupInfo, "Sprite_Type_Class");
	m_spriteDeath		= UnityUtil.FindChildComponent<UISprite>(m_objGroupInfo, "Sprite_Death");
	m_spriteCostIcon    = UnityUtil.FindChildComponent<UISprite>(m_objGroupInfo, "Sprite_Cost");
	m_spriteCostNoneBG  = UnityUtil.FindChildComponent<UISprite>(m_objGroupInfo, "Sprite_Cost_None");
	m_labelCost         = UnityUtil.FindChildComponent<UILabel>(m_objGroupInfo, 	"Label_Cost");
	m_objCoolTIme		= UnityUtil.FindChildGameObject(m_objGroupInfo, "Sprite_CoolTime");
	m_spriteCollTimeGauge= UnityUtil.FindChildComponent<UISprite>(m_objCoolTIme, "Sprite_Gauge");
	m_labelCoolTimeLabel = UnityUtil.FindChildComponent<UILabel>(m_objCoolTIme, "Label_Time");
	strCostIcon		    = "Char_Type_Cost";
	// Filled later, either by SetData or by a GAME_MANA_SYSTEM_INIT event for the user's player
	// type.
	m_ManaSystem = null;

	GameWorldEventManager.Get().AddListener(WORLD_EVENT_TYPE.GAME_MANA_SYSTEM_INIT,	WorldEventListener);
	GameWorldEventManager.Get().AddListener(WORLD_EVENT_TYPE.GAME_STATE_CHANGE,			WorldEventListener);

  }

  /// <summary>
  /// Removes the same two listeners that Awake adds, so the event manager keeps no callback to a
  /// destroyed card.
  /// </summary>
  private void OnDestroy()
  {
	GameWorldEventManager.Get().RemoveListener(WORLD_EVENT_TYPE.GAME_MANA_SYSTEM_INIT,	WorldEventListener);
	GameWorldEventManager.Get().RemoveListener(WORLD_EVENT_TYPE.GAME_STATE_CHANGE,		WorldEventListener);
	
  }


  protected override void Start()
  {
	bDragAble = true;

	base.Start();	

	// Stays in LEAK_MANA until Update has both the data and a mana system.
	SetState(STATE.LEAK_MANA);
  }

  protected override void Update()
  {
	base.Update();

	if(m_data != null && m_ManaSystem != null)
	{
	  // Check order matters: a count of 0 shows USED even when mana would be enough.
	  if(0 == m_data.m_nCount)	
		SetState(STATE.USED);
	  else if(!m_ManaSystem.CheckMana(m_data.nCost) || !m_data.CheckUseCard())
		SetState(STATE.LEAK_MANA);
	  else 
		SetState(STATE.STANDBY);

	  m_labelCost.text = m_data.nCost.ToString();	

	  if(0 < m_data.m_nCoolDown)	
	  {
		m_objCoolTIme.SetActive(true);
		// The gauge fills as the cooldown runs down: 1500 left of 3000 gives 0.5. The label uses
		// integer division plus one, so 1500 shows 2 and 2000 shows 3.
		m_spriteCollTimeGauge.fillAmount= 1.0f - (float)m_data.m_nCoolDown / (float)(m_data.nInitCoolDown);
		m_labelCoolTimeLabel.text	= ((m_data.m_nCoolDown / 1000) + 1).ToString();
	  }
	  else
	  {
		m_objCoolTIme.SetActive(false);		
	  }

	}
  }

  public void	SetData(UnitCardData	data, GameManaSystem	manaSystem)
  {
	 m_data = data;
	 m_ManaSystem = manaSystem;

	 m_lUnitCode = m_data.m_lCode;

	 // For hero cards only the model code is resolved. The icon, model type, cost label and class
	 // icon are set only in the unit branch.
	 if(data.IsHeroCard())
	 {
		modelInfo heroModelInfo = null;
		// Hero cards take their model code from the card's own parameter, not from the unit table.
		TableManager.Get().m_ModelInfoTable.GetData(m_data.m_Parameter.ModelCode, out heroModelInfo);
		m_strUnitModelCode = heroModelInfo.modelCodeName;
	 }
	 else		
	 {
		unitInfo unitInfo = null;
		TableManager.Get().m_UnitInfoTable.GetData(m_lUnitCode, out unitInfo);

		modelInfo modelInfo = null;
		TableManager.Get().m_ModelInfoTable.GetData(unitInfo.modelCode, out modelInfo);
		m_strUnitModelCode = modelInfo.modelCodeName;

		m_spriteCharacterIcon.spriteName	= m_strUnitModelCode;

		// The model type parsed here is what drag preview creation and removal use.
		eModelType = (UNIT_MODEL_TYPE)UnityUtil.GetEnumTypeIndexByString<UNIT_MODEL_TYPE>(m_strUnitModelCode);
		
		m_labelCost.text = nCost.ToString();	

		// The unit type value is appended to "Char_Type_" to form the class sprite name.
		strClassIconName = "Char_Type_" + unitInfo.type;

		m_spriteClassIcon.spriteName	= strClassIconName;


	 }
  }

  private void SetState(STATE eState)
  {
	switch(eState)
	{
	case STATE.STANDBY:
	  m_spriteCostIcon.spriteName	= strCostIcon;
	  m_spriteCostNoneBG.gameObject.SetActive(false);
	  m_spriteDeath.gameObject.SetActive(false);
	  m_spriteClassIcon.spriteName	= strClassIconName;
	  m_labelCost.effectColor		= new Color32(0x60, 0x03, 0x03, 0xff);
	  break;
	case STATE.LEAK_MANA:
	  m_spriteCostIcon.spriteName	= strCostIcon;
	  m_spriteCostNoneBG.gameObject.SetActive(true);
	  m_spriteDeath.gameObject.SetActive(false);
	  m_spriteClassIcon.spriteName	= strClassIconName;
	  m_labelCost.effectColor		= new Color32(0x2b, 0x2b, 0x2b, 0xff);
	  break;
	case STATE.USED:
	  // USED switches to the "_None" variant of the cost icon sprite.
	  m_spriteCostIcon.spriteName	= strCostIcon + "_None";
	  m_spriteCostNoneBG.gameObject.SetActive(true);
	  m_spriteDeath.gameObject.SetActive(true);
	  m_spriteClassIcon.spriteName	= strClassIconName;
	  m_labelCost.effectColor		=new Color32(0x2b, 0x2b, 0x2b, 0xff);
	  break;
	default:
	  break;
	}

  }

  protected override void OnDragDropMove(UnityEngine.Vector2 delta)
  {
	if(!bDragAble)
	  return ;

   // The preview model is created on the first drag move and reused until the PLAY state removes
   // it.
   if(m_unitModel == null)
   {
	 m_unitModel = GameWorldInterface.Get().CreateUnitGameObject((int)eModelType);
   }

   Vector3 	result;
   bool 	bResult;

   // Raycasts against the user's deploy area. On a hit the model sits at that point with y fixed
   // at 2.0; otherwise it is hidden.
   bResult = GameWorldUtil.IsRayCheckDepoly(out result, GameWorld.Get().eUserPlayerType);
	
   if(bResult)
   {
	 m_unitModel.SetActive(true);
	 result.y = 2.0f;
	 m_unitModel.transform.position = result;
   }
   else
   {
	 m_unitModel.SetActive(false);
   }
  }

  protected override void OnDragDropEnd()
  {
	// When dragging is off, the base end-of-drag handling is skipped.
	if(!bDragAble)
	  return ;

	base.OnDragDropEnd();
  }


  /// <summary>
  /// Dropping on a surface does nothing in this class.
  /// </summary>
  protected override void OnDragDropRelease(GameObject surface)
  {
  }

  public void	OnClickUnitCard()
  {
	// While the in-game guide is active, a click posts three guide events, unless GetUnitTouch is
	// true, which ends the click.
	if(InGameGuide.Get().Use() == true)
	{
		if(InGameGuide.Get().GetUnitTouch())
			return;

		InGameGuide.Get().SetEvent(EventConditionType.UNIT_CARD_SELECT);
		InGameGuide.Get().SetEvent(EventConditionType.UNIT_CARD_TOUCH);
		InGameGuide.Get().SetEvent(EventConditionType.UNIT_CREATE);
	}

	// While interactable is true, only hero cards go on. Unit cards create by click once PLAY sets
	// interactable to false.
	if(interactable == true && !m_data.IsHeroCard())
	  return ;

	bool	bCheckUseCard	= m_data.CheckUseCard();
	if(!bCheckUseCard)
	  return ;

	// Player type 0 spawns at x = -32.5; any other type spawns at x = 32.5.
	Vector3 createPos = new Vector3(-32.5f, 0.0f, 0);

	Vector3 createPos2 = new Vector3(32.5f, 0.0f, 0);

	if(0 == (int)GameWorld.Get().eUserPlayerType)
	  GameWorldEventManager.Get().PostNotification(WORLD_EVENT_TYPE.UI_INPUT_UNIT_CREATE, createPos, m_data);
	else
	  GameWorldEventManager.Get().PostNotification(WORLD_EVENT_TYPE.UI_INPUT_UNIT_CREATE, createPos2, m_data);
  }


  public void WorldEventListener(WORLD_EVENT_TYPE eEventType, object param1, object param2)
  {
	switch(eEventType)
	{
	case WORLD_EVENT_TYPE.GAME_MANA_SYSTEM_INIT:
	  // Mana systems of other players are ignored; only the user's system is kept.
	  GameManaSystem manasystem = param1 as GameManaSystem;
	  if(manasystem.ePlayerType == GameWorld.Get().eUserPlayerType)
	  {
		m_ManaSystem = manasystem;	
	  }
	  break;

	case WORLD_EVENT_TYPE.GAME_STATE_CHANGE:
	  GameManager.GameState eState = (GameManager.GameState)param1;
	  switch(eState)
	  {
	  case GameManager.GameState.NONE:
	  break;
	  case GameManager.GameState.PLAY:
		// Entering PLAY throws away any leftover drag preview, turns the collider and scroll view
		// back on if present, and clears interactable.
		if(m_unitModel != null)
		{
		  if(mCollider != null)
			 mCollider.enabled = true;
		
		  if(mDragScrollView != null)
			 mDragScrollView.enabled = true;

		  GameWorldInterface.Get().RemoveUnitGameObject((int)eModelType,m_unitModel);
		  m_unitModel = null;
		}
		interactable = false;
		break;
	  case GameManager.GameState.PREPARE:
	  break;
	  case GameManager.GameState.PVP_UNIT_DEPLOY:
		 // The PVP deploy phase turns interactable back on.
		 interactable = true;
	  break;
	  case GameManager.GameState.PVP_GAMEOVER_WIN:

	  break;
	  case GameManager.GameState.PVP_GAMEOVER_LOSE:
	  break;

	  case GameManager.GameState.UNIT_INIT_DEPLOY:
	  break;

	  case GameManager.GameState.GAMEOVER:	
	  break;

	  case GameManager.GameState.PVE_PAUSE:	
	  break;

	  }
	  break;
	}

  }

}
