/// <summary>
/// Events posted through GameWorldEventManager. The comment on each names the params the listeners read.
/// </summary>
public enum WORLD_EVENT_TYPE
{
	GAME_STATE_CHANGE,						// (GameManager.GameState cur, GameManager.GameState pre)
	GAME_STATE_SWITCH,						// (GameManager.GameState new)
	GAME_PAUSE,
	GAME_RESUME,
	GAME_DECK_SYSTEM_INIT,					// (InGameDeckData)
	GAME_MANA_SYSTEM_INIT,					// (GameManaSystem)
	GAME_MANA_SYSTEM_DATA_CHANGE,			// (GameManaSystem)
	GAME_MANA_SYSTEM_USED,					// (GameManaSystem, int cost)
	GAME_MANA_SYSTEM_ADDED,					// (GameManaSystem, int amount)
	GAME_HERO_SYSTEM_INIT,					// (HeroManageSystem)
	GAME_HERO_SYSTEM_ALL_DIE,				// (ZALRANEXPlayerType, Entity last hero)
	GAME_COREOBJECT_MANAGER_INIT,			// (GameCoreObjectManager)
	GAME_COREOBJECT_DESTROYED,				// (ZALRANEXPlayerType, Entity)
	GAME_COREOBJECT_ALL_DESTROYED,			// (ZALRANEXPlayerType, Entity)
	GAME_QUEUE_SYSTEM_INIT,					// (ProductionQueueSystem)
	GAME_SUDDEN_DEATH_ENTER,
	GAME_SUDDEN_DEATH_ENTER_COUNT,
	GAME_SYSTEMBUFF_CHANGE,
	GAME_POP_MESSAGE,						// (int type, payload)
	GAME_PVP_LOCKSTEP_DELAY_ACCURED,		// (int lockstep turn)
	GAME_PVP_NETWORK_OTHER_OUT,
	GAME_PVP_NETWORK_OTHER_RECONNECT,
	DIRECTION_REQUEST_PVP_GAMEOVER_HERO_DEAD,
	DIRECTION_REQUEST_PVP_GAMEOVER_TIMEOVER,
	DIRECTION_REQUEST_PVP_GAMEOVER_TOWER_DESTROYED,
	HERO_CREATE_COMMAND,					// (ZALRANEXPlayerType, long code)
	HERO_CREATE,							// (Entity, Entity base)
	HERO_DIE,								// (Entity)
	UNIT_CREATE,							// (Entity, Entity base)
	UNIT_DIE,								// (Entity)
	TOWER_DESTROY,							// (Entity)
	MAP_OBJECT_CREATE,						// (Entity)
	OBJECT_DAMAGE_OCCURE,					// (GameHealDamageManager.GameHealDamageData, int index)
	OBJECT_HEAL_OCCURE,						// (GameHealDamageManager.GameHealDamageData, int index)
	SYSTEM_EFFECT_HERO_ATTACK,				// (Entity)
	SYSTEM_EFFECT_HERO_MOVE,				// (Vector3, bool)
	SYSTEM_EFFECT_HERO_CANT_MOVE_POINT,
	UI_INPUT_SKILL_BTN,						// (int skill index)
	UI_INPUT_SKILL_CANCEL,
	UI_INPUT_GAMEWORLD,						// (TouchData)
	UI_INPUT_UNIT_CREATE,					// (Vector3, UnitCardData)
	UI_INPUT_HERO_CREATE,					// (Vector3, UnitCardData)
	PVE_STAGEINFOSETTING,
	PVE_NEXT_STEP_WORLD,
	PVE_DEFENCEOBJECT_COLLIDER_ENTER,		// (Entity, int object index)
}
