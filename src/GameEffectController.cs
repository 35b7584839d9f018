/*
 * Controls one spawned visual effect from start until it is handed back. Awake finds the particle
 * system on a child named Play, puts the object on an effect layer and caches a child tween's
 * target; each Play variant then positions or aims the effect and starts the particles. Update
 * keeps it on a followed transform and turns missile-type effects along their motion. It calls
 * ReturnResource when a set duration expires or, with none set, once the particles are no longer
 * alive. ReturnResource clears the state and passes the object to the effect system's Remove.
 */
using UnityEngine;

public class GameEffectController : InGameResourceFactoryItem
{
    [SerializeField]
    public EFFECT_LAYER_TYPE eLayerType;

    [SerializeField]
    public EFFECT_POSITION_TYPE eEffectPositionType;

    [SerializeField]
    public bool bSyncPosition;

    [SerializeField]
    public bool bSyncRotation;

    [SerializeField]
    public bool bSyncScale;

    [SerializeField]
    public UNIT_EFFECT_POSITION_TYPE ePositionType;

    [SerializeField]
    public EFFECT_START_ROTATION_TYPE eStartRotationType;
    
    [SerializeField]
    public int nRandomRangeY;

    // PRIVATE 변수
    private Transform m_EffectTransform;
    /// <summary>
    /// Position from the previous frame, used only by MISSILE rotation to find the direction of
    /// travel.
    /// </summary>
    private Vector3 m_lastPosition;
    /// <summary>
    /// The child tween's authored end point, kept so each tweened play offsets Y from this base
    /// instead of from the previous random value.
    /// </summary>
    private Vector3 m_initTweenToPos;

    private GameEffectSystem m_EffectSystem;
    private float m_fDuration;
    /// <summary>
    /// True means the lifetime is a countdown in m_fDuration; false means the effect lives until
    /// its particles die.
    /// </summary>
    private bool m_bDuration;

    private ParticleSystem effectParticle;

    /// <summary>
    /// Every play path calls this first, so a countdown left from a previous use never ends the new
    /// one early.
    /// </summary>
    void InitDuration()
    {
        m_bDuration = false;
        m_fDuration = 0f;
    }

    private GameEffectSystem EffectSystem
    {
        get 
        {
            if( m_EffectSystem == null )
            {
                m_EffectSystem = GameEffectSystem.Get();
            }

            return m_EffectSystem;
        }
    }

    void Awake()
    {
        // If neither a Play nor a play child has a ParticleSystem, effectParticle stays null and
        // the effect only ends through a duration or Stop.
        this.effectParticle = UnityUtil.FindChildComponent<ParticleSystem>(this.gameObject, "Play");

        if (this.effectParticle == null)
            this.effectParticle = UnityUtil.FindChildComponent<ParticleSystem>(this.gameObject, "play");

		GameWorldEventManager.Get ().AddListener( WORLD_EVENT_TYPE.PVE_NEXT_STEP_WORLD, WorldEventListener);
      
        if( eLayerType == EFFECT_LAYER_TYPE.EFFECT )
        {
            this.gameObject.layer = LayerMask.NameToLayer("EffectCamera");
            NGUITools.SetChildLayer( this.gameObject.transform, LayerMask.NameToLayer("EffectCamera") );
        }
        else
        {
            NGUITools.SetChildLayer(this.gameObject.transform, LayerMask.NameToLayer("Effect"));
            this.gameObject.layer = LayerMask.NameToLayer("Effect");               
        }

        TweenPosition tween = UnityUtil.FindChildComponent<TweenPosition>(this.gameObject, "Play");

        if( tween != null )
        {
            m_initTweenToPos = tween.to;
        }

        InitDuration();
    }

	void Update () 
    {
        // m_EffectTransform is set only by Play(Transform, Transform), so point-based plays never
        // follow anything.
        if ( m_EffectTransform != null && eEffectPositionType != EFFECT_POSITION_TYPE.POSITION)
        {
            if (bSyncPosition)
            {
                this.gameObject.transform.position = m_EffectTransform.transform.position;
            }

            if (bSyncRotation)
            {
                this.gameObject.transform.rotation = m_EffectTransform.rotation;
            }
        }


        if(eStartRotationType == EFFECT_START_ROTATION_TYPE.MISSILE)
        {
            // Mirrors the previous position through the current one to get a point one step ahead:
            // last (0,0,0) and now (1,0,0) give (2,0,0), so the effect faces +X.
            Vector3 worldV = (this.gameObject.transform.position - m_lastPosition) + this.gameObject.transform.position;

            this.gameObject.transform.LookAt(worldV);

            m_lastPosition = this.gameObject.transform.position;
        }

        if( m_bDuration == true )
        {
            m_fDuration -= Time.deltaTime;
	
            // With SetEffectDuration(1.5f), the effect returns on the first frame after about 1.5
            // seconds have elapsed.
            if( m_fDuration < 0 )
	        {
                this.ReturnResource();
	        }
        }
        else
        {
            if (effectParticle != null)
            {
                // IsAlive(true) also checks child particle systems, so the effect stays until
                // every one of them has finished.
                if (!effectParticle.IsAlive(true))
                {
                    ReturnResource();
                }
            }
        }
	}

    public void Play( Vector3 pos )
    {
        InitDuration();

        this.gameObject.transform.position = pos;

        if (effectParticle != null)
            effectParticle.Play(true);
    }

    public void Play( Transform target , Transform lookTarget )
    {
        InitDuration();
     
        m_EffectTransform = target;
        if (m_EffectTransform != null)
        {
            this.gameObject.transform.position = m_EffectTransform.transform.position;

            if (eStartRotationType == EFFECT_START_ROTATION_TYPE.TRANSFORM)
            {
                this.gameObject.transform.rotation = m_EffectTransform.rotation;
            }
            else if(eStartRotationType == EFFECT_START_ROTATION_TYPE.WORLD_ZERO)
            {
                this.gameObject.transform.rotation = Quaternion.identity;
            }
            else if (eStartRotationType == EFFECT_START_ROTATION_TYPE.LOOK_TARGET && lookTarget != null)
            {
                this.gameObject.transform.LookAt( lookTarget );
            }
            else if(eStartRotationType == EFFECT_START_ROTATION_TYPE.MISSILE )
            {
                m_lastPosition = this.gameObject.transform.position;
            }     
        }

        if (effectParticle != null)
            effectParticle.Play(true);
    }

    /// <summary>
    /// Two tweens can run: one on this object moves from startPos to endPos, and one on the Play
    /// child gets a randomized end height. A zero fDuration keeps each tween's own duration and
    /// leaves the lifetime to the particles.
    /// </summary>
    public void PlayWithTweenPositionXZWithY( Vector3 startPos , Vector3 endPos , float fDuration )
    {
        InitDuration();

        TweenPosition tweenPos = GetComponent(typeof(TweenPosition)) as TweenPosition;

        if(tweenPos != null)
        {
            tweenPos.from = startPos;
            tweenPos.to = endPos;

            if (fDuration != 0f)
            {
                SetEffectDuration(fDuration);
                tweenPos.duration = fDuration;
            }

            tweenPos.ResetToBeginning();
            tweenPos.PlayForward();
        }

        tweenPos = UnityUtil.FindChildComponent<TweenPosition>(this.gameObject, "Play");

        if (tweenPos != null)
        {
            // Both bounds are ints, so Range excludes the upper one: with nRandomRangeY 3 the
            // offset is -3 to 2.
            tweenPos.to = m_initTweenToPos + new Vector3( 0 , UnityEngine.Random.Range( -this.nRandomRangeY , this.nRandomRangeY ) , 0 );

            if (fDuration != 0f)
            {
                SetEffectDuration(fDuration);
                tweenPos.duration = fDuration;
            }

            tweenPos.ResetToBeginning();
            tweenPos.PlayForward();
        }

        if( eStartRotationType == EFFECT_START_ROTATION_TYPE.WORLD_ZERO )
        {
            this.gameObject.transform.rotation = Quaternion.identity;
        }
        else if( eStartRotationType == EFFECT_START_ROTATION_TYPE.LOOK_TARGET)
        {
            this.gameObject.transform.LookAt(endPos);
        }
        else if(eStartRotationType == EFFECT_START_ROTATION_TYPE.MISSILE )
        {
            m_lastPosition = this.gameObject.transform.position;
        }

        if (effectParticle != null)
            effectParticle.Play(true);
    }

    public void PlayLineEffect(Vector3 startPos, Vector3 endPos , float fDuration)
    {
        InitDuration();

        // Needs a LineRenderer on a child named Play; the line is drawn between the two given
        // points.
        LineRenderer lineRenderer = UnityUtil.FindChildComponent<LineRenderer>(this.gameObject, "Play");
        lineRenderer.positionCount = 2;
        lineRenderer.SetPosition(0, startPos);
        lineRenderer.SetPosition(1, endPos);

        if (fDuration != 0f)
        {
            SetEffectDuration(fDuration);
        }

        if (effectParticle != null)
            effectParticle.Play(true);
    }

    /// <summary>
    /// Switches the lifetime to a countdown; calling it after a Play variant overrides that play's
    /// particle-driven lifetime.
    /// </summary>
    public void SetEffectDuration( float fDuration )
    {
        m_bDuration = true;
        m_fDuration = fDuration;
    }

    public void Stop()
    {
        if (effectParticle != null)
            effectParticle.Stop(true);

        ReturnResource();
    }

    public void Resume()
    {
        if (effectParticle != null)
            effectParticle.Play(true);
    }

    public void Pause()
    {
        if (effectParticle != null)
            effectParticle.Pause(true);
    }

    /// <summary>
    /// Clearing the followed transform and the countdown first means a reused instance starts
    /// without leftover tracking or timing.
    /// </summary>
    public override void ReturnResource()
    {
        m_EffectTransform = null;
             
        InitDuration();
        EffectSystem.Remove(this);
    }
    public void WorldEventListener( WORLD_EVENT_TYPE eEventType, object param1, object param2 )
    {
    }

}
