/*
 * Builds a static square collider on the map for the given player side and adds itself to the game
 * world. When an entity from a side other than the local user's touches it, it posts a PVE
 * defence-object event carrying that entity and its own game index.
 */
using UnityEngine;

public class BaseDefenceObject : GameWorldObject
{
    private int m_thisObjectGameIndex;

    public BaseDefenceObject(GameWorldPosition pos, int nCollSize, ZALRANEXPlayerType ePlayertype)
    {
        Position = pos;
        PhysicsComponent phComponent = PhysicsComponent.CreateEntityPhysicsComponent(this, nCollSize, nCollSize, PhysicsComponent.TYPE.COLLIDER);
        m_ePlayerType = ePlayertype;
        phComponent.SetCategory(PhysicsComponent.CATEGORY.MAP_OBJECT);
        phComponent.AddLayer(PhysicsComponent.CATEGORY.PLAYER1_GROUND | PhysicsComponent.CATEGORY.PLAYER2_GROUND);
        AddComponent(phComponent);
        // Registration comes last, so the object joins the world with its collider already
        // attached.
        GameWorld.Get().AddGameWorldObject(this);
    }

    public override GameWorldObject.Type GetGameWorldObjectType()
    {
        return GameWorldObject.Type.GameObject;
    }

    public override void UpdateGameWorld(int nDeltaMilliSec)
    {
        
    }

    public void SetGameIndex(int index)
    {
        m_thisObjectGameIndex = index;
    }

    public override void CollisionEventListener(GameWorldObject objCollision)
    {
        Entity ett = objCollision as Entity;

        // Colliders that are not entities and entities of the local user's side are ignored. The
        // event carries the index given to SetGameIndex, which is 0 if that was never called.
        if (ett != null && ett.GetPlayerType() != GameWorld.Get().eUserPlayerType)
        {
            GameWorldEventManager.Get().PostNotification(WORLD_EVENT_TYPE.PVE_DEFENCEOBJECT_COLLIDER_ENTER, ett, m_thisObjectGameIndex);
        }
    }
}
