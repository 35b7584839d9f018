/*
 * Runs the PVE match flow. It listens for hero and state-switch world events from construction,
 * enters UNIT_INIT_DEPLOY on Start, and moves to PLAY once the PVE mission flags allow it.
 * GAME_STATE_SWITCH lets other code set any state through ChangeGameState, and DestroyManager
 * removes the four listeners added in the constructor.
 */
using UnityEngine;

public class GameManagerPVE : GameManager
{
    /// <summary>
    /// Listeners are registered at construction, before Start, and stay until DestroyManager.
    /// </summary>
    public GameManagerPVE()
    {
        GameWorldEventManager.Get().AddListener(WORLD_EVENT_TYPE.HERO_DIE, WorldEventListener);

        GameWorldEventManager.Get().AddListener(WORLD_EVENT_TYPE.HERO_CREATE_COMMAND, WorldEventListener);

        GameWorldEventManager.Get().AddListener(WORLD_EVENT_TYPE.HERO_CREATE, WorldEventListener);

        GameWorldEventManager.Get().AddListener(WORLD_EVENT_TYPE.GAME_STATE_SWITCH, WorldEventListener);
    }

    public override void Start(GameWorldData data)
    {
        base.Start(data);

        // If the state is already UNIT_INIT_DEPLOY, ChangeGameState returns early and this NONE
        // remains the previous state; otherwise ChangeGameState overwrites it.
        m_ePreGameState = GameState.NONE;

        ChangeGameState(GameState.UNIT_INIT_DEPLOY);
    }

    public override void DestroyManager()
    {
        GameWorldEventManager.Get().RemoveListener(WORLD_EVENT_TYPE.HERO_DIE, WorldEventListener);

        GameWorldEventManager.Get().RemoveListener(WORLD_EVENT_TYPE.HERO_CREATE_COMMAND, WorldEventListener);

        GameWorldEventManager.Get().RemoveListener(WORLD_EVENT_TYPE.HERO_CREATE, WorldEventListener);

        GameWorldEventManager.Get().RemoveListener(WORLD_EVENT_TYPE.GAME_STATE_SWITCH, WorldEventListener);

        base.DestroyManager();
    }

    protected override void ChangeStateCallBack(GameState eCurState, GameState ePreState)
    {
        switch (eCurState)
        {

            case GameState.UNIT_INIT_DEPLOY:
                break;
            case GameState.PLAY:
                Debug.Log("GamePlayStart");
                break;

            case GameState.GAMEOVER:

                break;
            case GameState.PVE_PAUSE:



                break;
        }
    }

    protected override void UpdateGameState(GameState eCurState)
    {

        switch (m_eGameState)
        {
            case GameState.UNIT_INIT_DEPLOY:
                // PVE 배치종료
                if (GameWorldInterface.Get().m_eMultiType == GameWorldInterface.GameMultiType.PVE &&
                    GameWorld.Get().GetPveInfo().MISSION && GameWorld.Get().GetPveInfo().STEPSTART && GameWorld.Get().m_eGameMode == 0)
                {
                    // PLAY is entered only in PVE multi type, when the PVE info reports both
                    // MISSION and STEPSTART and m_eGameMode is 0; until then the check repeats
                    // every tick.
                    ChangeGameState(GameState.PLAY);
                }

                break;
            case GameState.PLAY:
                break;

            case GameState.GAMEOVER:

                break;

            case GameState.PVE_PAUSE:

                break;
        }
    }

    public void WorldEventListener(WORLD_EVENT_TYPE eEventType, object param1, object param2)
    {
        switch (eEventType)
        {
            case WORLD_EVENT_TYPE.HERO_DIE:
                {

                }
                break;

            case WORLD_EVENT_TYPE.HERO_CREATE:
                {

                }
                break;

            case WORLD_EVENT_TYPE.HERO_CREATE_COMMAND:
                {

                }
                break;

            case WORLD_EVENT_TYPE.GAME_STATE_SWITCH:
                {
                    // param1 must hold a GameState. A request for the current state is ignored by
                    // ChangeGameState.
                    GameState eState = (GameState)param1;

                    ChangeGameState(eState);

                }
                break;
        }

    }
}
