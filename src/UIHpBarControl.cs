/*
 * Draws a health bar that follows one game entity on screen, in a pooled UI object. Awake caches
 * one child group per bar style and hides them all. SetEntity binds an entity and shows the group
 * for its side and kind. For heroes it also builds tick marks and a barrier overlay. Update then
 * polls the entity each frame for health, barrier and position. ReturnResource unbinds the entity
 * and hands the object back to the pool of the current game mode, either on death, recall or unit
 * change, or on a PVP game over.
 */
using System;
using UnityEngine;

public class UIHpBarControl : InGameResourceFactoryItem                                          //체력바 컨트롤
{
    /// <summary>
    /// Each name except MAX must match a child object's name, because Awake looks the children up
    /// by these enum names.
    /// </summary>
    private enum CHILD_OBJECT { Group_Hero_Me, Group_Unit_Me, Group_Hero_enemy, Group_Unit_enemy, Group_Boss, MAX };

    private long   m_nMaxHealthPoint           =   0;
    private long   m_nCurHealthPoint           =   0;
    private Entity m_ettUnit;
    private GameObject[] objChild;
    private UISprite m_spriteHPBar;
    private UILabel  m_labelLevel;
    private bool   m_bSetData                  =   false;

    /// <summary>
    /// Only hero bars use this, and it runs after m_nCurHealthPointBarrier is set, so the first
    /// tick marks use max(current HP, max HP).
    /// </summary>
    private void SetMyHpBar(GameObject obj)
    {
        if(obj == null)
        {
            return;
        }
        myHpBar = obj;
        OnFlush(myHpBar.transform);
    }
    /// <summary>
    /// Walks the whole subtree depth first and caches the tick templates, the tick container, the
    /// bar width and the barrier sprite by object name. It builds the ticks as soon as LineList is
    /// reached.
    /// </summary>
    private void OnFlush(Transform trans)
    {
        switch(trans.name)
        {
            case "Sprite_Line_Big":
                spriteLineBig = trans;
                break;
            case "Sprite_Line_Small":
                spriteLineSmall = trans;
                break;
            case "LineList":
                lineList = trans;
                MakeGraduation(trans);
                break;
            case "Sprite_Hp":
                UISprite hpSprite = trans.GetComponent<UISprite>();
                if (hpSprite != null)
                {
                    // The real sprite width replaces the default of 20 and sets how far apart the
                    // ticks are.
                    m_barMaxWidth = hpSprite.localSize.x;
                }
                break;
            case "Sprite_Hp_Gray":
                barrierGage = trans;
                m_spriteHPBarrierBar = trans.GetComponent<UISprite>();
                break;
        }
        for(int i = 0; i < trans.childCount; i++)
        {
            OnFlush(trans.GetChild(i));
        }
    }
    /// <summary>
    /// Deletes the old ticks, then places one tick every m_hpSmallPoint health across the bar
    /// width. Example: with a scale of 10000 and a width of 200, that gives 5 ticks at x = 0, 40,
    /// 80, 120 and 160. Below 2000 health, no ticks are made.
    /// </summary>
    private void MakeGraduation(Transform trans)
    {
        for(int i = 0; i < trans.childCount; i++)
        {
            Destroy(trans.GetChild(i).gameObject);
        }
        // The scale includes the barrier, so the ticks span health plus shield when the shield
        // pushes past max HP.
        long totalHp = Math.Max(m_nCurHealthPointBarrier, m_nMaxHealthPoint);
        for (int i = 0; i < totalHp / m_hpSmallPoint; i++)
        {
            Transform newTrans = null;
            // Both points are 2000, so the divisor is 1 and every tick uses the big template. A
            // larger m_hpBigPoint would make every Nth tick big.
            if(i % (m_hpBigPoint / m_hpSmallPoint) == 0)
            {
                newTrans = Instantiate(spriteLineBig, trans);
            }
            else
            {
                newTrans = Instantiate(spriteLineSmall, trans);
            }
            newTrans.gameObject.SetActive(true);
            newTrans.name = "line_" + i;
            newTrans.parent = trans;
            // totalHp / m_hpSmallPoint is whole-number division done before the float divide, so
            // leftover health below 2000 adds no extra spacing.
            float distance = m_barMaxWidth / (totalHp / m_hpSmallPoint);
            newTrans.localPosition = new Vector3(distance * i, newTrans.localPosition.y, newTrans.localPosition.z);
        }
    }

    Transform spriteLineBig; Transform spriteLineSmall; Transform barrierGage;
    Transform lineList;
    /// <summary>
    /// Tick spacing uses this placeholder width until OnFlush finds Sprite_Hp.
    /// </summary>
    float m_barMaxWidth = 20f;
    int m_hpSmallPoint = 2000;
    int m_hpBigPoint = 2000;
    /// <summary>
    /// The gray that the barrier overlay fades back to after its flash.
    /// </summary>
    Color destColor = new Color(0.76f, 0.76f, 0.76f);
    /// <summary>
    /// A countdown before the barrier color starts fading. It is reset to 0.1 seconds when a new
    /// barrier appears.
    /// </summary>
    float m_waitColorTime = 2f;

    GameObject myHpBar = null;
    UISprite m_spriteHPBarrierBar = null;
    long m_nCurHealthPointBarrier = 0;

    /// <summary>
    /// The health-scale maximum that the current ticks were built for. Ticks are rebuilt only when
    /// this value changes.
    /// </summary>
    long m_nCurHealthPointBarrierTemp = 0;
    /// <summary>
    /// The child group chosen in SetEntity. Damage events and deploy state toggle it.
    /// </summary>
    GameObject ActiveObject = null;
    void Awake ()
    {
        // One slot per child group, indexed by CHILD_OBJECT.
        objChild = new GameObject[(int)CHILD_OBJECT.MAX];

        string[] strArrEnumName = Enum.GetNames(typeof(CHILD_OBJECT));

        for (int i = 0; i < (int)CHILD_OBJECT.MAX; i++)
        {
            objChild[i] = UnityUtil.FindChildGameObject(gameObject, strArrEnumName[i]);
            objChild[i].SetActive(false);
        }

        m_bSetData = false;

        // The listener stays registered while the object sits in the pool, so a pooled bar still
        // hears game-state changes. It is removed only when the object is destroyed.
        GameWorldEventManager.Get().AddListener(WORLD_EVENT_TYPE.GAME_STATE_CHANGE, WorldEventListener);
    }

    void OnDestroy()
    {
        GameWorldEventManager.Get().RemoveListener(WORLD_EVENT_TYPE.GAME_STATE_CHANGE, WorldEventListener);
    }

    void Start()
    {

    }
    // Update is called once per frame
    void Update()
    {
        int barrier = 0;
        // The bar stays idle until SetEntity binds an entity, and again after ReturnResource.
        if (m_bSetData == false)
        {
            return;
        }
        // Hero bars are hidden while the hero is in the DEPLOY state and shown otherwise.
        if(ActiveObject != null && m_ettUnit.eEntityType == ENTITY_TYPE.HERO)
        {
            if(m_ettUnit.GetCurrentState() == Entity.STATE.DEPLOY)
            {
                ActiveObject.SetActive(false);
            }
            else
            {
                ActiveObject.SetActive(true);
            }
        }
        m_nCurHealthPoint               =   m_ettUnit.nCurHP;
        m_nMaxHealthPoint               =   m_ettUnit.GetParameterDataWithBuff(EntityParameter.NAME.MaxHealthPoint);
        
        // The denominator uses the barrier total stored before this frame's hero update. For
        // non-heroes it stays at the HP seen in SetEntity, so the scale is max(HP at bind, max
        // HP).
        m_spriteHPBar.fillAmount        =   (float)m_nCurHealthPoint / (float)Math.Max(m_nCurHealthPointBarrier, m_nMaxHealthPoint);
        if (m_ettUnit.eEntityType == ENTITY_TYPE.HERO)
        {
            ContinuousSkillComponent component = m_ettUnit.GetComponent(GameWorldObject.COMPONENT.SKILL_CONTINUOUSE) as ContinuousSkillComponent;
            if (component != null)
            {
                barrier = component.GetBarrier();
            }
            // Example: 800 HP and a 400 barrier give 1200. With a max HP of 1000 the scale is
            // 1200, so the barrier fill is 1.0 and the health fill is about 0.67.
            m_nCurHealthPointBarrier = m_nCurHealthPoint + barrier;
            m_spriteHPBarrierBar.fillAmount = (float)m_nCurHealthPointBarrier / (float)Math.Max(m_nCurHealthPointBarrier, m_nMaxHealthPoint);
            if(Math.Max(m_nCurHealthPointBarrier, m_nMaxHealthPoint) != m_nCurHealthPointBarrierTemp)
            {
                m_nCurHealthPointBarrierTemp = Math.Max(m_nCurHealthPointBarrier, m_nMaxHealthPoint);
                if(lineList != null)
                {
                    MakeGraduation(lineList);
                }
            }
            // The entity raises this flag when a barrier is created. The bar clears it, flashes
            // orange and shortens the delay before fading.
            if(m_ettUnit.m_bMakeBarrier)
            {
                m_ettUnit.m_bMakeBarrier = false;
                m_spriteHPBarrierBar.color = new Color(1f, 0.51f , 0f, 1f);
                m_waitColorTime = 0.1f;
            }
            m_waitColorTime -= Time.deltaTime;
            if(m_waitColorTime <= 0)
            {
                // Each frame moves 10% of the remaining distance toward gray. Example: red 1.0
                // becomes 1.0 + (0.76 - 1.0) * 0.1 = 0.976.
                float gapR = m_spriteHPBarrierBar.color.r + (destColor.r - m_spriteHPBarrierBar.color.r) * 0.1f;
                float gapG = m_spriteHPBarrierBar.color.g + (destColor.g - m_spriteHPBarrierBar.color.g) * 0.1f;
                float gapB = m_spriteHPBarrierBar.color.b + (destColor.b - m_spriteHPBarrierBar.color.b) * 0.1f;
                m_spriteHPBarrierBar.color = new Color(gapR, gapG, gapB, 1f);
            }
        }
        SyncPosition();
        // Any of these conditions returns the bar to the pool at once. m_bSetData is then false,
        // so later frames stop early.
        if (m_nCurHealthPoint <= 0 || m_ettUnit.GetCurrentState() == Entity.STATE.RECALL || m_ettUnit.GetCurrentState() == Entity.STATE.DEATH || m_ettUnit.GetCurrentState() == Entity.STATE.CHANGE_UNIT)
        {
            ReturnResource();
        }
    }

    void SyncPosition()
    {
        Vector3 vecPos;
        // Prefers the first effect anchor of the entity's controller, so the bar sits at that
        // point and not at the entity's base position.
        if (m_ettUnit.objEntityController != null)
        {
            vecPos = m_ettUnit.objEntityController.m_listBaseEffectPosition[0].position;
        }
        else
        {
            vecPos = m_ettUnit.Position.vec3Position;
        }
        transform.position  = UnityUtil.GetWorldToUIPosition(vecPos);
        Vector3 vec         = this.transform.localPosition;
        this.transform.localPosition = vec;
    }

    public void SetEntity(Entity ettOwner)
    {
        // Pooled objects may still have the group from an earlier entity switched on, so all
        // groups are reset first.
        for (int i = 0; i < (int)CHILD_OBJECT.MAX; i++)
        {
            objChild[i].SetActive(false);
        }

        m_bSetData                  =   true;
        m_ettUnit                   =   ettOwner;
        m_nMaxHealthPoint           =   m_ettUnit.GetParameterDataWithBuff(EntityParameter.NAME.MaxHealthPoint);
        // Starting the barrier total and tick scale at the current HP means the first hero Update
        // rebuilds the ticks only if max HP is larger.
        m_nCurHealthPointBarrierTemp = m_nCurHealthPointBarrier = m_nCurHealthPoint            =   m_ettUnit.nCurHP;

        SyncPosition();

        // The player's side is checked first, so the MONSTER and enemy HERO branches below apply
        // only to other players.
        if (m_ettUnit.GetPlayerType() == GameWorld.Get().eUserPlayerType)   //조건 : 유저 유닛일 경우
        {
            if (m_ettUnit.eEntityType == ENTITY_TYPE.HERO) //영웅
            {
                ActiveObject = objChild[(int)CHILD_OBJECT.Group_Hero_Me];
                objChild[(int)CHILD_OBJECT.Group_Hero_Me].SetActive(true);
                m_spriteHPBar = UnityUtil.FindChildComponent<UISprite>(objChild[(int)CHILD_OBJECT.Group_Hero_Me], "Sprite_Hp");
                m_labelLevel = UnityUtil.FindChildComponent<UILabel>(objChild[(int)CHILD_OBJECT.Group_Hero_Me], "Label_Num");
                SetMyHpBar(objChild[(int)CHILD_OBJECT.Group_Hero_Me]);
            }
            else
            {
                ActiveObject = objChild[(int)CHILD_OBJECT.Group_Unit_Me];
                // Unit bars start hidden. A DAMAGE notification switches them on.
                objChild[(int)CHILD_OBJECT.Group_Unit_Me].SetActive(false);
                m_spriteHPBar = UnityUtil.FindChildComponent<UISprite>(objChild[(int)CHILD_OBJECT.Group_Unit_Me], "Sprite_Hp");
                m_labelLevel = UnityUtil.FindChildComponent<UILabel>(objChild[(int)CHILD_OBJECT.Group_Unit_Me], "Label_Num");
            }
        }
        else if (m_ettUnit.eEntityType == ENTITY_TYPE.MONSTER)  //조건 :  적 몬스터일 경우 (등급이 1보다 높으면 보스)
        {
            // Monsters above rank 1 get the boss bar, which is visible at once.
            if (m_ettUnit.MonsterInfoData.rank > 1)
            {
                ActiveObject = objChild[(int)CHILD_OBJECT.Group_Boss];
                objChild[(int)CHILD_OBJECT.Group_Boss].SetActive(true);
                m_spriteHPBar = UnityUtil.FindChildComponent<UISprite>(objChild[(int)CHILD_OBJECT.Group_Boss], "Sprite_Hp");
                m_labelLevel = UnityUtil.FindChildComponent<UILabel>(objChild[(int)CHILD_OBJECT.Group_Boss], "Label_Num");
            }
            else
            {
                ActiveObject = objChild[(int)CHILD_OBJECT.Group_Unit_enemy];
                objChild[(int)CHILD_OBJECT.Group_Unit_enemy].SetActive(false);
                m_spriteHPBar = UnityUtil.FindChildComponent<UISprite>(objChild[(int)CHILD_OBJECT.Group_Unit_enemy], "Sprite_Hp");
                m_labelLevel = UnityUtil.FindChildComponent<UILabel>(objChild[(int)CHILD_OBJECT.Group_Unit_enemy], "Label_Num");
            }
        }
        else if (m_ettUnit.eEntityType == ENTITY_TYPE.HERO)
        {
            ActiveObject = objChild[(int)CHILD_OBJECT.Group_Hero_enemy];
            objChild[(int)CHILD_OBJECT.Group_Hero_enemy].SetActive(true);
            m_spriteHPBar = UnityUtil.FindChildComponent<UISprite>(objChild[(int)CHILD_OBJECT.Group_Hero_enemy], "Sprite_Hp");
            m_labelLevel = UnityUtil.FindChildComponent<UILabel>(objChild[(int)CHILD_OBJECT.Group_Hero_enemy], "Label_Num");
            // Both hero branches call SetMyHpBar, which supplies the barrier sprite and ticks that
            // Update needs for heroes.
            SetMyHpBar(objChild[(int)CHILD_OBJECT.Group_Hero_enemy]);
        }
        else
        {
            ActiveObject = objChild[(int)CHILD_OBJECT.Group_Unit_enemy];
            objChild[(int)CHILD_OBJECT.Group_Unit_enemy].SetActive(false);
            m_spriteHPBar = UnityUtil.FindChildComponent<UISprite>(objChild[(int)CHILD_OBJECT.Group_Unit_enemy], "Sprite_Hp");
            m_labelLevel = UnityUtil.FindChildComponent<UILabel>(objChild[(int)CHILD_OBJECT.Group_Unit_enemy], "Label_Num");
        }
        if(m_labelLevel != null)
        {
            m_labelLevel.text = m_ettUnit.nLevel.ToString();
        }

        // ReturnResource removes this callback, so each binding must be matched by a return before
        // the object is reused.
        m_ettUnit.RegisterNotifyEventCallback(NotifyEvent);
        // The hit effect is looked up under the chosen group, so each group needs its own
        // Sprite_Target_Effect child.
        SetHitEffect(ActiveObject);
    }

    void NotifyEvent(Entity.ENTITY_EVENT eEventName, object param1, object param2)
    {
        switch (eEventName)
        {
            case Entity.ENTITY_EVENT.DAMAGE:
                // On damage the group is shown, which reveals unit bars that started hidden. The
                // hit flash then plays.
                ActiveObject.SetActive(true);
                PlayHitEffect();
                break;
        }
    }

    public override void ReturnResource()
    {
        // ReturnResource can run from Update and from a game-over event. This guard makes a second
        // call skip unregistering.
        if (m_ettUnit != null)
        {
            m_ettUnit.UnRegisterNotifyEventCallback(NotifyEvent);
        }        

        m_bSetData                  =   false;       
        m_ettUnit                   =   null;
        m_nMaxHealthPoint           =   0;
        m_nCurHealthPoint           =   0;

        // In modes other than PVP and PVE the object is cleared but not given back to any pool.
        if (GameWorld.Get().m_eGameMode == ZALRANEXGameMode.GamePVP)
        {
            UIInGame.Get().UIResourceManager.ReturnToPoolGameObject(this);
        }
        else if (GameWorld.Get().m_eGameMode == ZALRANEXGameMode.GamePVE)
        {
            PVEUIManager.Get().UIResourceManager.ReturnToPoolGameObject(this);
        }
    }

    string strHitEffectObjName = "Sprite_Target_Effect";

    GameObject hitEffectObject;
    TweenAlpha hitEffectAlpha;
    TweenScale hitEffectScale;

    void SetHitEffect(GameObject parent)
    {
        hitEffectObject = UnityUtil.FindChildGameObject(parent, strHitEffectObjName);
        // The effect stays hidden until the first hit, and each group has its own effect, tweens
        // and cache.
        hitEffectObject.SetActive(false);

        hitEffectAlpha = hitEffectObject.GetComponent(typeof(TweenAlpha)) as TweenAlpha;
        hitEffectScale = hitEffectObject.GetComponent(typeof(TweenScale)) as TweenScale;
    }

    void PlayHitEffect()
    {
        hitEffectObject.SetActive(true);
        // Rewinding before playing restarts the flash on every hit, even if the previous one
        // hasn't finished.
        hitEffectAlpha.ResetToBeginning();
        hitEffectAlpha.PlayForward();
        hitEffectScale.ResetToBeginning();
        hitEffectScale.PlayForward();
    }


    public void WorldEventListener(WORLD_EVENT_TYPE eEventType, object param1, object param2)
    {
        switch (eEventType)
        {            
            case WORLD_EVENT_TYPE.GAME_STATE_CHANGE:
                // For this event, param1 carries the new GameManager.GameState.
                GameManager.GameState eState = (GameManager.GameState)param1;
                switch (eState)
                {
                    case GameManager.GameState.NONE:
                        {
                            break;
                        }
                    case GameManager.GameState.PREPARE:
                        {

                            break;
                        }
                    case GameManager.GameState.UNIT_INIT_DEPLOY:
                        {

                            break;
                        }
                    case GameManager.GameState.PLAY:
                        {
                            break;
                        }
                    case GameManager.GameState.GAMEOVER:
                        {
                            break;
                        }
                    // Only the PVP result states act. They release the bar whether or not an
                    // entity is still bound.
                    case GameManager.GameState.PVP_GAMEOVER_WIN:
                        {
                            ReturnResource();
                            break;
                        }

                    case GameManager.GameState.PVP_GAMEOVER_LOSE:
                        {
                            ReturnResource();
                            break;
                        }

                }
                break;
        }
    }
}
