/*
 * Shows one player's name on one side of the HUD and keeps the core object manager for that side.
 * The bLeftSide inspector flag picks the side: left stands for the user, right for the opponent.
 * Start writes the matching nickname, and the GAME_COREOBJECT_MANAGER_INIT listener registered in
 * Awake stores a manager only when its player type matches that side.
 */
using UnityEngine;

public class UIInGameMainObjectHPManager : MonoBehaviour
{
    //--------------------------------------------------------------------------------------------
    public bool bLeftSide;

    UILabel        labelUserName;
    UISprite    spriteMainObjectHPGauge;

    private GameCoreObjectManager m_CoreObjectData;

    //--------------------------------------------------------------------------------------------
    private void Awake()
    {
        m_CoreObjectData = null;
        // Both children are found by path under this object, so renaming them in the prefab breaks
        // these lookups.
        labelUserName = UnityUtil.FindChildComponent<UILabel>(gameObject, "Sprite_Name_Bg/Label_Name");
        spriteMainObjectHPGauge = UnityUtil.FindChildComponent<UISprite>(gameObject, "Sprite_Gauge");

        // 이벤트 델리게이트 등록
        GameWorldEventManager.Get().AddListener(WORLD_EVENT_TYPE.GAME_COREOBJECT_MANAGER_INIT, WorldEventListener);
    }

    //--------------------------------------------------------------------------------------------
    private void Start()
    {
        if (bLeftSide == false)
        {
            SetData(GameWorldInterface.Get().GameWorldData.GetEnemyNickName());
        }
        else
        {
            SetData(GameWorldInterface.Get().GameWorldData.GetUserNickName());
        }
    }

    //--------------------------------------------------------------------------------------------
    public void SetData(string UserName)
    {
        labelUserName.text = UserName;
    }

    //--------------------------------------------------------------------------------------------
    // 이벤트 관련 Listener
    public void WorldEventListener(WORLD_EVENT_TYPE eEventType, System.Object param1, System.Object param2)
    {
        switch (eEventType)
        {
            case WORLD_EVENT_TYPE.GAME_COREOBJECT_MANAGER_INIT:
                // param1 is cast to GameCoreObjectManager, and the cast throws if the event
                // carries another type.
                GameCoreObjectManager pCoreObjectManager = (GameCoreObjectManager)param1;

                //--------------------------------------------------------------------
                if ( ( pCoreObjectManager.ePlayerType == GameWorld.Get().eUserPlayerType ) && ( bLeftSide == true ) )
                {
                    m_CoreObjectData = pCoreObjectManager;

                }
                else if ( ( pCoreObjectManager.ePlayerType != GameWorld.Get().eUserPlayerType ) && ( bLeftSide == false ) )
                {
                    m_CoreObjectData = pCoreObjectManager;

                }

                break;
        }
    }
}
