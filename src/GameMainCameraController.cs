/*
 * Moves and shakes the main game camera in response to world events, from the opening move into
 * battle position to the closing shots of a match. Awake gathers the tween, shake and preset
 * transforms, disables every animator so the camera stays put, and subscribes WorldEventListener.
 * The listener then starts tweens toward fixed or preset targets, starts coroutine-timed shakes
 * that Update applies, or widens the field of view. CameraType decides which side's positions,
 * presets and effect colours are used, and the listener also pauses and resumes animation on every
 * entity.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;	

public class GameMainCameraController : MonoBehaviour {
    
    /// <summary>
    /// Which player this camera views for; it picks the battle position, the preset family for end
    /// walks and the ally or enemy effect.
    /// </summary>
    public ZALRANEXPlayerType CameraType;

    public TweenPosition tweenPosition;
    TweenRotation tweenRotation;
    CameraShake cameraShake;

    /// <summary>
    /// Preset camera poses found by name among the parent's children; end walks tween to their
    /// position and rotation.
    /// </summary>
    Transform Camera_1P_1P_UP;
    Transform Camera_1P_1P_DOWN;
    Transform Camera_2P_1P_UP;
    Transform Camera_2P_1P_DOWN;

    Camera MainCamera;

    readonly Vector3 StartPosition1 = new Vector3(-18f,53f,-45f);
    readonly Vector3 BattlePosition1 = new Vector3(0f,82.5f,-67.3f);

    readonly Vector3 StartPosition2 = new Vector3(18f,53f,45f);
    /// <summary>
    /// The two battle positions mirror each other across the Z axis, one per side.
    /// </summary>
    readonly Vector3 BattlePosition2 = new Vector3(0f,82.5f,67.3f);

    public TweenPosition StartTween;

    /// <summary>
    /// Set when an end walk begins; from then on Update stops applying its own shake, so the shake
    /// does not fight the tweens.
    /// </summary>
    bool bStartEndCameraWalk;

    /// <summary>
    /// Expects a Camera, CameraShake and TweenRotation on this object, tweenPosition and StartTween
    /// assigned, and a parent holding the preset children.
    /// </summary>
    void Awake()
    {
        MainCamera = transform.GetComponent(typeof(Camera)) as Camera;
        cameraShake = transform.GetComponent(typeof(CameraShake)) as CameraShake;
        tweenRotation = transform.GetComponent(typeof(TweenRotation)) as TweenRotation;

        // Every animator starts disabled so nothing moves until an event enables it.
        tweenPosition.enabled = false;
        tweenRotation.enabled = false;
        cameraShake.enabled = false;
        StartTween.enabled = false;

        Camera_1P_1P_UP = transform.parent.Find("CAMERA_1P_1P_UP");
        Camera_1P_1P_DOWN = transform.parent.Find("CAMERA_1P_1P_DOWN");

        Camera_2P_1P_UP = transform.parent.Find("CAMERA_2P_1P_UP");
        Camera_2P_1P_DOWN = transform.parent.Find("CAMERA_2P_1P_DOWN");

	    GameWorldEventManager.Get().AddListener(WORLD_EVENT_TYPE.GAME_STATE_CHANGE, WorldEventListener );
	    GameWorldEventManager.Get().AddListener(WORLD_EVENT_TYPE.HERO_DIE, WorldEventListener );
        GameWorldEventManager.Get().AddListener(WORLD_EVENT_TYPE.GAME_COREOBJECT_DESTROYED, WorldEventListener );
	    GameWorldEventManager.Get().AddListener(WORLD_EVENT_TYPE.DIRECTION_REQUEST_PVP_GAMEOVER_HERO_DEAD, WorldEventListener );
	    GameWorldEventManager.Get().AddListener(WORLD_EVENT_TYPE.DIRECTION_REQUEST_PVP_GAMEOVER_TIMEOVER, WorldEventListener );
        GameWorldEventManager.Get().AddListener(WORLD_EVENT_TYPE.DIRECTION_REQUEST_PVP_GAMEOVER_TOWER_DESTROYED, WorldEventListener);
        GameWorldEventManager.Get().AddListener(WORLD_EVENT_TYPE.GAME_PAUSE, WorldEventListener);
        GameWorldEventManager.Get().AddListener(WORLD_EVENT_TYPE.GAME_RESUME, WorldEventListener);


    }

    void Start() 
    {
    }
	
	// Update is called once per frame
	void Update () 
    {
		// The amplitude decays per frame, not per second: SetShake(3, 0.6, 0.9) gives amplitudes
		// 3, 2.7, 2.43 and so on, and at a steady 60 frames per second the last of about 36 frames
		// is near 0.07.
		if(m_fShakeDuration > 0f && !bStartEndCameraWalk)
		{
			m_fShakeDuration -= Time.deltaTime;
			
			transform.localPosition = vecOriginPos + Random.insideUnitSphere * m_fShakeAmount;
			
			m_fShakeAmount *= m_fFactor;
			if( m_fShakeDuration <= 0f )
			{
				// Restores the rest position on the frame the timer crosses zero; the timer then
				// stays at or below zero, marking the shake as idle.
				transform.localPosition = vecOriginPos;
			}
		}

        if (bCameraOut)
        {
            float currentTime = Time.time - fStartTime;
            // Lerp clamps its factor, so the field of view grows from 28 to 29 over two seconds of
            // scaled time and then holds; after one second it is 28.5.
            MainCamera.fieldOfView = 28 + Mathf.Lerp(0f, 1f, currentTime / 2);

        }
     
	}

    /// <summary>
    /// Tweens from wherever the camera is now to destPos over one second; ResetToBeginning restarts
    /// the tween even if it has played before.
    /// </summary>
    void SetPVPCameraWalk(Vector3 destPos)
    {
        StartTween.from = transform.position;
        StartTween.to   = destPos;        
        StartTween.duration = 1f;
        StartTween.enabled = true;
        
        StartTween.ResetToBeginning();        
    }

    /// <summary>
    /// Frames the dead hero from a fixed offset of 33 units up and 37.5 units along Z toward this
    /// player's side, so a hero at (10,0,5) seen by Player1 gives a target of (10,33,-32.5).
    /// </summary>
    void SetPVPEndHeroDeadCameraWalk(Vector3 posDestroyed)
    {
        bStartEndCameraWalk = true;
        
        tweenPosition.from = transform.position;     
        tweenPosition.duration = 0.6f;

        tweenRotation.from = transform.eulerAngles;
        tweenRotation.duration = 0.6f;

        Vector3 destPos = posDestroyed;
        if(CameraType == ZALRANEXPlayerType.Player1) 
        {
            tweenRotation.to = Camera_1P_1P_UP.rotation.eulerAngles;
            destPos.y += 33f;
            destPos.z -= 37.5f;
        }
        else 
        {
            tweenRotation.to = Camera_2P_1P_UP.rotation.eulerAngles;
            destPos.y += 33f;
            destPos.z += 37.5f;
        }

        tweenPosition.to = destPos;       

        tweenPosition.enabled = true;
        tweenRotation.enabled = true;

        tweenPosition.ResetToBeginning();
        tweenRotation.ResetToBeginning();
    }

    /// <summary>
    /// Chooses one of the four presets from this camera's side and the sign of the destroyed
    /// object's Z, then mirrors its X when Player1 wins. tweenRotation.duration is not set here, so
    /// the rotation keeps whatever duration the component already holds.
    /// </summary>
    void SetPVPEndCameraWalk(ZALRANEXPlayerType eWinPlayer, Vector3 posDestroyed)
    {
        bStartEndCameraWalk = true;

        tweenPosition.from = transform.position;     
        tweenPosition.duration = 1.9f;
        tweenRotation.from = transform.eulerAngles;        

        if(CameraType == ZALRANEXPlayerType.Player1)
        {
            //UP(위쪽카메라 승리하는 경우)
            if(posDestroyed.z > 0)
            {
                //Winner : 내편 :1편
                if(eWinPlayer == ZALRANEXPlayerType.Player1)
                {
                    Vector3 temp = Camera_1P_1P_UP.position;
                    // Mirrors across X: a preset at (12,80,-60) becomes (-12,80,-60).
                    temp.x = -temp.x;

                    tweenPosition.to = temp;                              
                    tweenRotation.to = Camera_1P_1P_UP.rotation.eulerAngles;
                }
                else
                {
                    tweenPosition.to = Camera_1P_1P_UP.position;                            
                    tweenRotation.to = Camera_1P_1P_UP.rotation.eulerAngles;
                }

            }
            //DOWN ( 아래쪽 카메라 승리하는 경우)
            else
            {
                if(eWinPlayer == ZALRANEXPlayerType.Player1)
                {
                    Vector3 temp = Camera_1P_1P_DOWN.position;
                    temp.x = -temp.x;

                    tweenPosition.to = temp;              
                    tweenRotation.to = Camera_1P_1P_DOWN.rotation.eulerAngles;
                }
                else
                {
                    tweenPosition.to = Camera_1P_1P_DOWN.position;
                    tweenRotation.to = Camera_1P_1P_DOWN.rotation.eulerAngles;
                }

            }
        }
        else if(CameraType == ZALRANEXPlayerType.Player2)
        {
            // Player2 picks its UP preset for a negative Z, the opposite sign from Player1's test.
            if(posDestroyed.z < 0)
            {
                if(eWinPlayer == ZALRANEXPlayerType.Player1)
                {
                    Vector3 temp = Camera_2P_1P_UP.position;
                    temp.x = -temp.x;
                    tweenPosition.to = temp;                            
                    tweenRotation.to = Camera_2P_1P_UP.rotation.eulerAngles;
                }
                else
                {
                    tweenPosition.to = Camera_2P_1P_UP.position;
                    tweenRotation.to = Camera_2P_1P_UP.rotation.eulerAngles;
                }

            }
            else
            {
                if(eWinPlayer == ZALRANEXPlayerType.Player1)
                {
                    Vector3 temp = Camera_2P_1P_DOWN.position;
                    temp.x = -temp.x;

                    tweenPosition.to = temp;                              
                    tweenRotation.to = Camera_2P_1P_DOWN.rotation.eulerAngles;
                }
                else
                {
                    tweenPosition.to = Camera_2P_1P_DOWN.position;
                    tweenRotation.to = Camera_2P_1P_DOWN.rotation.eulerAngles;
                }

            }
        }
       
        // Enabling CameraShake restarts its shake sequence from the first entry.
        cameraShake.enabled = true;
        tweenPosition.enabled = true;
        tweenRotation.enabled = true;

        tweenPosition.ResetToBeginning();
        tweenRotation.ResetToBeginning();
    }

	/// <summary>
	/// -1 marks no shake in progress, so the first SetShake captures the rest position.
	/// </summary>
	private float m_fShakeDuration = -1f;
	private float m_fShakeAmount;
	private float m_fFactor;
	private Vector3 vecOriginPos;
	
	/// <summary>
	/// Waits Delay seconds of scaled time, then sets the values Update uses. The rest position is
	/// captured only while the timer is negative, its idle state, so a shake started during another
	/// keeps the original rest point rather than a displaced one.
	/// </summary>
	public IEnumerator SetShake(float fAmount, float fDuration, float fFactor, float Delay = 0.0f )
	{
		yield return new WaitForSeconds( Delay );
		
		if( m_fShakeDuration < 0 )
		{
			vecOriginPos = this.transform.localPosition;
		}
		m_fShakeDuration	= fDuration;
		m_fShakeAmount 		= fAmount;
		m_fFactor			= fFactor;

		yield return null;
	}

    /// <summary>
    /// bCameraOut turns on the field-of-view widening in Update, timed from fStartTime.
    /// </summary>
    bool bCameraOut;
    float fStartTime;
    public void WorldEventListener( WORLD_EVENT_TYPE eEventType, object param1, object param2 )
    {
        switch (eEventType)
        {
            case WORLD_EVENT_TYPE.DIRECTION_REQUEST_PVP_GAMEOVER_HERO_DEAD:
                {
                    // param1 carries the winner and param2 the Entity that died; the casts throw
                    // if other types are passed.
                    ZALRANEXPlayerType eWinPlayer = (ZALRANEXPlayerType)param1;
                    Entity DestroyEntity = (Entity)param2;

                    SetPVPEndHeroDeadCameraWalk(DestroyEntity.Position.vec3Position);  
                    // Halves the game's time scale, which slows every scaled timer, including
                    // WaitForSeconds delays.
                    Time.timeScale = 0.5f;
                }
                break;
            case WORLD_EVENT_TYPE.DIRECTION_REQUEST_PVP_GAMEOVER_TIMEOVER:
                {
                    ZALRANEXPlayerType eWinPlayer = (ZALRANEXPlayerType)param1;
                      
                    bCameraOut = true;
                    fStartTime = Time.time;
                
                 
                }
                break;
            case WORLD_EVENT_TYPE.DIRECTION_REQUEST_PVP_GAMEOVER_TOWER_DESTROYED:
                {
                    ZALRANEXPlayerType eWinPlayer = (ZALRANEXPlayerType)param1;
                    // The losing side is the winner's enemy; its units send effects toward the
                    // destroyed tower.
                    ZALRANEXPlayerType eDestroyedPlayer = GameWorld.Get().GetEnemyUserType(eWinPlayer);
                    Entity DestroyEntity = (Entity)param2;

                    // Ally wins use the 003 effect and enemy wins the 001 effect.
                    bool bAlly = (eWinPlayer == CameraType);

                    EFFECT_TYPE effectType = EFFECT_TYPE.Effect_Common_Soul01_003;

                    if (bAlly)
                    {
                        effectType = EFFECT_TYPE.Effect_Common_Soul01_003;
                    }
                    else
                    {
                        effectType = EFFECT_TYPE.Effect_Common_Soul01_001;
                    }

                    // 카메라 이동
                    SetPVPEndCameraWalk(eWinPlayer, DestroyEntity.Position.vec3Position);

                    // Each effect flies from 3 units above a unit to 5 units above the tower;
                    // towers are skipped, and the zero duration keeps the effect's own timing.
                    Vector3 towerPos = DestroyEntity.Position.vec3Position;
                    towerPos.y += 5;

					List<GameWorldObject> list = GameWorld.Get().GetGamePlayObjectsByPlayerType(eDestroyedPlayer);
					for( int i = 0; i < list.Count; i++ )
                    {
						Entity entity = list[i] as Entity;
						if(entity != null && entity.eEntityType != ENTITY_TYPE.STRUCTURE_TOWER)
                        {
							Vector3 unitPos = entity.Position.vec3Position;
							unitPos.y += 3;

                            GameEffectSystem.Get().PlayWithTweenPositionXZWithY( effectType, unitPos, towerPos , 0 );
                        }
                    }
                }
                break;
            case WORLD_EVENT_TYPE.HERO_DIE:
            {
                // Shakes at once with amplitude 3 for 0.6 seconds, decaying by 0.9 per frame.
                StartCoroutine( SetShake(3f, 0.6f, 0.9f, 0.0f ) );
            }
                break;
            case WORLD_EVENT_TYPE.GAME_COREOBJECT_DESTROYED:
                {
                    SoundManager.Get().PlayEffect(ZALRANEXEffectType.Sound_Common_UI_brokenTower, false);
                    
                    // 타워 파괴 이펙트
                    Entity DestroyEntity = (Entity)param2;
                    // Red by default, blue when the destroyed object belongs to this camera's
                    // player.
                    EFFECT_TYPE type = EFFECT_TYPE.Effect_Gate_Red_Inside_0;
                    if( CameraType == DestroyEntity.GetPlayerType())
                    {
                        type = EFFECT_TYPE.Effect_Gate_Blue_Inside_0;
                    }
                    
                    GameEffectSystem.Get().Play( type, DestroyEntity.Position.vec3Position);
                    

                    // 카메라 흔들림 
                    StartCoroutine( SetShake(3f, 0.6f, 0.9f, 2.7f ));
                }
                break;
            case WORLD_EVENT_TYPE.GAME_STATE_CHANGE:
                {
                    // Only the PLAY state moves the camera, into the battle position for this
                    // side.
                    GameManager.GameState eState = (GameManager.GameState)param1;

                    switch (eState)
                    {
                        case GameManager.GameState.PREPARE:
                            break;
                        case GameManager.GameState.UNIT_INIT_DEPLOY:
                            break;
                        case GameManager.GameState.PLAY:
                            if(CameraType == ZALRANEXPlayerType.Player1)
                            {
                                SetPVPCameraWalk(BattlePosition1);
                            }
                            else
                            {
                                SetPVPCameraWalk(BattlePosition2);
                            }

                            break;                        
                        case GameManager.GameState.PVP_GAMEOVER_WIN:
                            break;
                        case GameManager.GameState.PVP_GAMEOVER_LOSE:
                            break;
                    }
                }
                break;
            case WORLD_EVENT_TYPE.GAME_PAUSE:
                {
                    // Pauses animation on every Entity in the world; other objects in the list are
                    // skipped.
                    List<GameWorldObject> listObject = GameWorld.Get().GetAllGamePlayObjects();
                    for (int i = 0; i < listObject.Count; ++i)
                    {
                        Entity entity = listObject[i] as Entity;
                        if (entity != null)
                        {
                            entity.objEntityController.PauseAnimation();                            
                        }
                    }
                }
                break;
            case WORLD_EVENT_TYPE.GAME_RESUME:
                {
                    List<GameWorldObject> listObject = GameWorld.Get().GetAllGamePlayObjects();
                    for (int i = 0; i < listObject.Count; ++i)
                    {
                        Entity entity = listObject[i] as Entity;
                        if (entity != null)
                        {
                            // Mirrors the pause case, resuming each Entity's animation.
                            entity.objEntityController.ResumeAnimation();
                        }
                    }
                }
                break;
        }
    }


}
