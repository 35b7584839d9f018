using System.Collections.Generic;
using UnityEngine;

public class TouchData
{
    public bool bDoubleTap;
    public bool bTouchMap;
    public bool bTouchUnit;

    public float fEventTime;
    public Entity ettTouchedUnit;
    public GameWorldPosition posHit;
}

public class InGameInputManager : MonoBehaviour
{
    public bool bUseDoubleTap;
    public float DoubleTapTime = 0.3f;

    List<TouchData> m_listTouchEvent = new List<TouchData>();

    void Start()
    {

    }

    void Update()
    {
        bool bTouchDown = false;
        Vector3 pos = Vector3.zero;

#if UNITY_EDITOR
        bTouchDown = Input.GetMouseButtonDown(0) ? true : false;
        if (bTouchDown)
        {
            pos = Input.mousePosition;
        }
#else
        bTouchDown = Input.touchCount > 0 ? true : false;
        if( bTouchDown )
        {
            Touch touch = Input.GetTouch(0);
            if( touch.phase == TouchPhase.Began )
            {
                pos = touch.position;
            }
            else
            {
                bTouchDown = false;
            }
        }
#endif
        if( bTouchDown && Camera.main != null && IsRayCheckInGameUI(pos) == false )
        {
            bool bHitMap = false;
            bool bHitUnit = false;
            Vector3 pos_hit = Vector3.zero;
            UnitController unitController_hit = null;
            Entity entity_hit = null;

            // 1. bTouchMap : Walkable 레이어에 부딪힌것
            bHitMap = IsRayCheckMap(out pos_hit, pos);

            // 2. bTouchUnit : Unit 레이어에 부딪힌것
            bHitUnit = IsRayCheckGameObject<UnitController>(out unitController_hit, "Unit", pos);
            if (bHitUnit)
            {
                entity_hit = unitController_hit.ettEntity;
            }


            TouchData td = new TouchData();
            td.bDoubleTap = false;
            td.bTouchMap = bHitMap;
            td.bTouchUnit = bHitUnit;
            td.ettTouchedUnit = entity_hit;
            td.posHit = new GameWorldPosition( pos_hit );
            td.fEventTime = Time.time + DoubleTapTime;

            if (bHitMap == false && bHitUnit == false)
            {
                Vector3 mapOutsidePos;
                if (IsRayCheckMapOutside(out mapOutsidePos, pos))
                {
                    GameWorldEventManager.Get().PostNotification(WORLD_EVENT_TYPE.SYSTEM_EFFECT_HERO_CANT_MOVE_POINT, mapOutsidePos);
                }
            }
            else
            {
                m_listTouchEvent.Add(td);
            }
        }

        if (m_listTouchEvent.Count > 0)
        {
            // 1. DoubleTap 선택점에 대한 입력 이벤트 
            if (bUseDoubleTap)
            {
                // 1-1. listTouchEvent 에 하나뿐일경우라면 DoubleTapTime 이 끝난 상황이니 바로 이벤트 실행
                if (m_listTouchEvent.Count == 1)
                {
                    if (m_listTouchEvent[0].fEventTime < Time.time)
                    {
                        GameWorldEventManager.Get().PostNotification(WORLD_EVENT_TYPE.UI_INPUT_GAMEWORLD, m_listTouchEvent[0]);
                        m_listTouchEvent.RemoveAt(0);
                    }
                }
                // 1-2. 같은 곳임이 보장되고 DoubleTapTime 내로 들어온 경우 DoubleTap
                else
                {
                    m_listTouchEvent[1].bDoubleTap = true;
                    GameWorldEventManager.Get().PostNotification(WORLD_EVENT_TYPE.UI_INPUT_GAMEWORLD, m_listTouchEvent[1]);
                    m_listTouchEvent.RemoveAt(1);
                    m_listTouchEvent.RemoveAt(0);
                }
            }
            // 2. 이벤트 실행
            else
            {
                GameWorldEventManager.Get().PostNotification(WORLD_EVENT_TYPE.UI_INPUT_GAMEWORLD, m_listTouchEvent[0]);
                m_listTouchEvent.RemoveAt(0);
            }
        }
    }

    #region TutorialEvent
    public void TutoMoveEvent()
    {
        TouchData td = new TouchData();
        td.bDoubleTap = false;
        td.bTouchMap = true;
        td.bTouchUnit = false;
        td.ettTouchedUnit = null;
        td.posHit = new GameWorldPosition( 0, 0 );
        td.fEventTime = Time.time + DoubleTapTime;

        m_listTouchEvent.Add(td);
    }

    public void TutoClickUnitEvent( GameObject obj )
    {
        TouchData td = new TouchData();
        td.bDoubleTap = false;
        td.bTouchMap = false;
        td.bTouchUnit = true;

        Entity entity_hit = null;

        if( obj == null )
        {
            return;
        }

        UnitController unitController_hit = obj.GetComponent<UnitController>();
        if( unitController_hit != null )
        {
            entity_hit = unitController_hit.ettEntity;
        }
        else
        {
            return;
        }
        
        td.ettTouchedUnit = entity_hit;
        td.posHit = new GameWorldPosition( 0, 0 );
        td.fEventTime = Time.time + DoubleTapTime;

        m_listTouchEvent.Add(td);
    }
    #endregion

    #region Raycast Between Camera
    public bool IsRayCheckMapOutside( out Vector3 dest, Vector3 pos )
    {
        // ** 카메라 -'> 마우스 라인 레이캐스트 검사
        Ray camRay = Camera.main.ScreenPointToRay( pos );

        // Editor Debug
        Debug.DrawRay( camRay.origin, camRay.direction * 1000f, Color.yellow );

        RaycastHit hit;
        bool bHit = false;
        dest = Vector3.zero;

        if (Physics.Raycast(camRay, out hit, Mathf.Infinity, 1 << LayerMask.NameToLayer("MapOutside")))
        {
            bHit = true;
            dest = hit.point;
        }

        return bHit;
    }

    public bool IsRayCheckMap( out Vector3 dest, Vector3 pos )
    {
        // ** 카메라 -'> 마우스 라인 레이캐스트 검사
        Ray camRay = Camera.main.ScreenPointToRay( pos );

        // Editor Debug
        Debug.DrawRay( camRay.origin, camRay.direction * 1000f, Color.yellow );

        RaycastHit hit;
        bool bHit = false;
        dest = Vector3.zero;

        if (Physics.Raycast(camRay, out hit, Mathf.Infinity, 1 << LayerMask.NameToLayer("Walkable")))
        {
            bHit = true;
            dest = hit.point;
        }
        
        return bHit;
    }

    public bool IsRayCheckGameObject<T>( out T objHit, string strLayerName, Vector3 pos )
    {
        // ** 카메라 -'> 마우스 라인 레이캐스트 검사
        Ray camRay = Camera.main.ScreenPointToRay( pos );

        // Editor Debug
        Debug.DrawRay( camRay.origin, camRay.direction * 1000f, Color.yellow );

        objHit = default(T);

        RaycastHit hit;
        bool bHit = false;
        if (Physics.Raycast(camRay, out hit, Mathf.Infinity, 1 << LayerMask.NameToLayer(strLayerName)) )
        {
            objHit = hit.transform.GetComponent<T>();
            if( objHit != null )
                bHit = true;
        }

        return bHit;
    }

    public bool IsRayCheckInGameUI(Vector3 pos)
    {
        // ** 카메라 -'> 마우스 라인 레이캐스트 검사
        Ray camRay = UICamera.mainCamera.ScreenPointToRay( pos );

        // Editor Debug
        Debug.DrawRay( camRay.origin, camRay.direction * 1000f, Color.yellow );

        RaycastHit hit;
        bool bHit = false;
        if (Physics.Raycast(camRay, out hit, Mathf.Infinity, 1 << LayerMask.NameToLayer("UI")))
        {
            bHit = true;
        }
        return bHit;
    }
    #endregion
}
