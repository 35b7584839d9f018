/*
 * Singleton component that spawns pooled effect objects by effect type and starts them playing at
 * a point, on a transform, or moving from a start to an end point. Awake publishes the static
 * instance and builds the effect table, and Start creates the factory, so no Play method can run
 * before Start. Each Play method asks the factory for an object, looks up its GameEffectController
 * and, where a transform is given, lets the controller's own position type choose the source.
 * Remove hands a controller back to the same factory.
 */
using UnityEngine;
public class GameEffectSystem : MonoBehaviour {
    /// <summary>
    /// Set in Awake, so Get returns null before any Awake has run, and afterwards the instance
    /// whose Awake ran last.
    /// </summary>
    private static GameEffectSystem m_Instance = null;
    public static GameEffectSystem Get()
    {
        return m_Instance;
    }

    /// <summary>
    /// Static, so a later Awake replaces the table built by an earlier one.
    /// </summary>
    private static GameEffectEnum m_EffectData;

    /// <summary>
    /// Created in Start, not Awake, so every Play overload and Remove depend on Start having run
    /// first.
    /// </summary>
    private InGameResourceFactory m_EffectFactory;

    void Awake()
    {
        m_Instance = this;
        m_EffectData = new GameEffectEnum();
    }

    // Use this for initialization
    void Start()
    {
        // Unity runs every Awake before any Start, so the GameEffectEnum constructed in Awake
        // already exists when the factory is built here.
        m_EffectFactory = new InGameResourceFactory(this.gameObject, GameEffectEnum.Get());
    }
    
    // Update is called once per frame
    void Update()
    {
    }

    //------------------------------------------------------------------------------------------
    // vecPos 위치에 재생 
    public GameEffectController Play(EFFECT_TYPE eEffectType, Vector3 vecPos)
    {
        // The enum value cast to int is the index the factory creates from.
        GameObject newGameObject = m_EffectFactory.CreateResource((int)eEffectType, false);

        var controller = newGameObject.GetComponent(typeof(GameEffectController)) as GameEffectController;
        // If the spawned object has no GameEffectController, nothing plays and null is returned,
        // so callers must check the result.
        if (controller != null)
        {
            controller.Play(vecPos);
        }
        return controller;
    }

    //------------------------------------------------------------------------------------------
    // 현재 Effect Controller의 ePositionType에 비례해서 위치가 바뀜.
    // UNIT_POINT 인 경우(head, body, foot) unitTransformPoint 위치에서
    // TRANSFORM 인 경우 trasform 위치에서
    public GameEffectController Play(EFFECT_TYPE eEffectType, Transform transform, Transform[] unitTransformPoint, Transform lookTarget = null)
    {
        GameObject newGameObject = m_EffectFactory.CreateResource((int)eEffectType, false);

        var controller = newGameObject.GetComponent(typeof(GameEffectController)) as GameEffectController;
        if (controller != null)
        {
            // The spawned prefab decides which argument is used. A position type not listed here
            // leaves the effect unplayed but still returns the controller.
            switch(controller.eEffectPositionType)
            {
                case EFFECT_POSITION_TYPE.UNIT_POINT:
                    // ePositionType indexes the caller's array, so a value of 2 picks the third
                    // transform. The array must be long enough for every type in use.
                    controller.Play(unitTransformPoint[(int)controller.ePositionType], lookTarget);
                    break;
                case EFFECT_POSITION_TYPE.TRANSFORM:
                    controller.Play(transform, lookTarget);
                    break;
                case EFFECT_POSITION_TYPE.POSITION:
                    // Only the current position is passed, so the effect does not follow the
                    // transform and lookTarget is ignored.
                    controller.Play(transform.position);
                    break;
            }
        }
        return controller;
    }

    //------------------------------------------------------------------------------------------
    // 현재 Effect Controller의 ePositionType에 비례해서 이동함. XZWithY
    // startPos 에서 endPos로 fDuration시간동안 이동함.
    public GameEffectController PlayWithTweenPositionXZWithY(EFFECT_TYPE eEffectType, Transform transform, Transform[] unitTransformPoint, Vector3 endPos, float fDuration = 0f)
    {
        GameObject newGameObject = m_EffectFactory.CreateResource((int)eEffectType, false);

        var controller = newGameObject.GetComponent(typeof(GameEffectController)) as GameEffectController;
        if (controller != null)
        {
            if (controller.eEffectPositionType == EFFECT_POSITION_TYPE.UNIT_POINT)
            {
                // The start is read once as a world position. TRANSFORM and POSITION both start
                // from transform.position, so neither follows the transform during the move.
                controller.PlayWithTweenPositionXZWithY(unitTransformPoint[(int)controller.ePositionType].position, endPos, fDuration);
            }
            else if (controller.eEffectPositionType == EFFECT_POSITION_TYPE.TRANSFORM)
            {
                controller.PlayWithTweenPositionXZWithY(transform.position, endPos, fDuration);
            }
            else if (controller.eEffectPositionType == EFFECT_POSITION_TYPE.POSITION)
            {
                controller.PlayWithTweenPositionXZWithY(transform.position, endPos, fDuration);
            }
        }
        return controller;
    }

    // startPos 에서 endPos로 fDuration시간동안 이동함.
    public GameEffectController PlayWithTweenPositionXZWithY(EFFECT_TYPE eEffectType, Vector3 startPos, Vector3 endPos, float fDuration = 0f)
    {
        // The caller gives the start directly, so the controller's position type is not consulted.
        GameObject newGameObject = m_EffectFactory.CreateResource((int)eEffectType, false);

        var controller = newGameObject.GetComponent(typeof(GameEffectController)) as GameEffectController;
        if (controller != null)
        {
            controller.PlayWithTweenPositionXZWithY(startPos, endPos, fDuration);
        }
        return controller;
    }

    //------------------------------------------------------------------------------------------
    public GameEffectController PlayLineEffect(EFFECT_TYPE eEffectType, Transform transform, Transform[] unitTransformPoint, Vector3 endPos, float fDuration)
    {
        GameObject newGameObject = m_EffectFactory.CreateResource((int)eEffectType, false);

        var controller = newGameObject.GetComponent(typeof(GameEffectController)) as GameEffectController;
        if (controller != null && controller != null)
        {
            // Chooses the line's start point the same way the tween overload chooses its start: a
            // unit point for UNIT_POINT, otherwise transform.position.
            if (controller.eEffectPositionType == EFFECT_POSITION_TYPE.UNIT_POINT)
            {
                controller.PlayLineEffect(unitTransformPoint[(int)controller.ePositionType].position, endPos, fDuration);
            }
            else if (controller.eEffectPositionType == EFFECT_POSITION_TYPE.TRANSFORM)
            {
                controller.PlayLineEffect(transform.position, endPos, fDuration);
            }
            else if (controller.eEffectPositionType == EFFECT_POSITION_TYPE.POSITION)
            {
                controller.PlayLineEffect(transform.position, endPos, fDuration);
            }
        }
        return controller;
    }
    //------------------------------------------------------------------------------------------
    public void Remove(GameEffectController effectController)
    {
        // Takes the controller that a Play method returned and gives its object back to the
        // factory that created it.
        m_EffectFactory.ReturnToPoolGameObject(effectController);
    }
}
