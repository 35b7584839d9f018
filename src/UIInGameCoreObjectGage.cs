/*
 * Drives four gate HP gauges in the in-game HUD: the user's two gates and the opponent's two.
 * AutoSwap fills the Clone arrays from the inspector arrays according to the user's player side,
 * so it has to run before SetEntityLink and Update read them. SetEntityLink puts each gate entity
 * in a slot and hands it to the matching hit effect. Update then fills each linked sprite with
 * current HP over buffed max HP and fades a gauge out once when its gate reaches zero. Game-state
 * events fade the gauges that are still standing in at play start and out at game over.
 */
using UnityEngine;

// 인게임에 사용되는 코어오브젝트게이지에 대해 처리를 담당하는 컴포넌트
public class UIInGameCoreObjectGage : MonoBehaviour
{
    //--------------------------------------------------------------------------------------------
    public UISprite[]                    GateGageSprite      = new UISprite[(int)COREGAGE.MAX];   // 게이트게이지 sprite
    /// <summary>
    /// Reordered view of GateGageSprite, filled by AutoSwap; Update and SetTweenAlpha read this
    /// array, never the public one.
    /// </summary>
    private UISprite[]                    GateGageSpriteClone = new UISprite[(int)COREGAGE.MAX];   // 게이트게이지 sprite
    public UIInGameHpHitEffect[]        GateGageHitEffect      = new UIInGameHpHitEffect[(int)COREGAGE.MAX];   // 게이트게이지 hititem
    private UIInGameHpHitEffect[]        GateGageHitEffectClone = new UIInGameHpHitEffect[(int)COREGAGE.MAX];   // 게이트게이지 hititem

    /// <summary>
    /// Slots 0–1 hold the user's gates and slots 2–3 the opponent's, each chosen by GateNum; Update
    /// skips a slot that is still null.
    /// </summary>
    private Entity[]                    m_gageSlot = new Entity[(int)COREGAGE.MAX];             // 게이트 엔티티 정보를 리링크하기 위한 배열
    private int                            m_objectCount = (int)COREGAGE.MAX;                     // 계산에 사용되는 게이트게이지 sprite객체 수
    private static UIInGameCoreObjectGage    m_Instance = null;

    /// <summary>
    /// Slot indices; MAX gives the size of every per-gauge array here.
    /// </summary>
    public enum COREGAGE
    {
        BLUE1 = 0,
        BLUE2 = 1,
        RED1 = 2,
        RED2 = 3,
        MAX = 4
    }


    // 타워파괴후 게이지를 제거시키지 않기 위해 flag사용
    private bool[] destoryTower = new bool[(int)COREGAGE.MAX] { false, false, false, false };

    //--------------------------------------------------------------------------------------------
    public static UIInGameCoreObjectGage Get()
    {
        // Returns the instance stored by the most recent Awake, or null if no Awake has run yet.
        return m_Instance;
    }
    public void AutoSwap()
    {
        // For PLAYER1 the inspector order is kept as is; for any other side each pair is swapped
        // (0↔1 and 2↔3) in both the sprite and hit-effect clones.
        if (GameWorld.Get().eUserPlayerType == Hero.PLAYERTYPE.PLAYER1)
        {
            for (int i = 0; i < (int)COREGAGE.MAX; ++i)
            {
                GateGageSpriteClone[i] = GateGageSprite[i];
                GateGageHitEffectClone[i] = GateGageHitEffect[i];
            }
        }
        else
        {
            GateGageSpriteClone[0] = GateGageSprite[1]; GateGageHitEffectClone[0] = GateGageHitEffect[1];
            GateGageSpriteClone[1] = GateGageSprite[0]; GateGageHitEffectClone[1] = GateGageHitEffect[0];
            GateGageSpriteClone[2] = GateGageSprite[3]; GateGageHitEffectClone[2] = GateGageHitEffect[3];
            GateGageSpriteClone[3] = GateGageSprite[2]; GateGageHitEffectClone[3] = GateGageHitEffect[2];
        }

        // Clears the destroyed flags so every gauge can be refreshed, faded in and faded out
        // again.
        for (int i = 0; i < destoryTower.Length; ++i)
        {
            destoryTower[i] = false;
        }
    }
    private void Awake()
    {
        // The most recently woken instance becomes the one returned by Get.
        if (m_Instance != this)
        {
            m_Instance = this;
        }

        // 이벤트 델리게이트 등록
        GameWorldEventManager.Get().AddListener(WORLD_EVENT_TYPE.GAME_STATE_CHANGE, WorldEventListener);
    }

    private void Update()
    {
        // 일단... 게이트게이지 업데이트...
        for (int i = 0; i < m_objectCount; i++)
        {
            if (m_gageSlot[i] != null && GateGageSpriteClone[i] != null)
            {
                // Current HP is divided by max HP with buffs applied, e.g. 300 of 1200 gives a
                // fill of 0.25. The float casts keep integer division from truncating the ratio to
                // 0.
                float fNewRatio = (float)m_gageSlot[i].nCurHP / (float)m_gageSlot[i].GetParameterDataWithBuff(EntityParameter.NAME.MaxHealthPoint);
                GateGageSpriteClone[i].fillAmount = fNewRatio;

                // The flag makes the fade start only once per gate; without it the tween would
                // restart every frame while HP stays at zero.
                if (m_gageSlot[i].nCurHP <= 0 && !destoryTower[i])
                {
                    destoryTower[i] = true;

                    TweenAlpha ta = null;
                    // The TweenAlpha lives on the sprite's parent, so the fade acts on that parent
                    // object.
                    ta = GateGageSpriteClone[i].transform.parent.GetComponent<TweenAlpha>();
                    ta.enabled = true;
                    ta.delay = 0f;
                    ta.from = 1.0f;
                    ta.to = 0f;
                    ta.duration = 0.5f;
                    // Resetting first restarts the tween from its from value even if it already
                    // played.
                    ta.ResetToBeginning();
                    ta.PlayForward();
                }
            }
        }
    }

    // 제대로된 게이지 슬롯을 찾아서 엔티티링크
    public void SetEntityLink(Entity entity)
    {
        // A gate of the user's side goes to slot GateNum (0 or 1) and an opponent gate to 2 +
        // GateNum, e.g. an enemy gate with GateNum 1 lands in slot 3.
        int slotIndex = 0;
        if (entity.ePlayerType == GameWorld.Get().eUserPlayerType)
        {
            if (entity.GateNum >= 0 && entity.GateNum < 2)
            {
                slotIndex = entity.GateNum;
                m_gageSlot[entity.GateNum] = entity;
            }
        }
        else
        {
            if (entity.GateNum >= 0 && entity.GateNum < 2)
            {
                slotIndex = 2 + entity.GateNum;
                m_gageSlot[2 + entity.GateNum] = entity;
            }
        }

        // hit effect에 entity 정보 넘김
        GateGageHitEffectClone[slotIndex].SetData(entity);
    }
    /// <summary>
    /// Fades every gauge whose gate is not destroyed. Fade-in waits 1 s, then goes from 0 to 1 over
    /// 0.5 s; fade-out goes from 1 to 0 over 0.3 s with no delay. Destroyed gauges are skipped so
    /// they stay hidden after their own fade.
    /// </summary>
    private void SetTweenAlpha(bool fadeIn = true)
    {
        TweenAlpha ta = null;
        for (int i = 0; i < m_objectCount; i++)
        {
            if (GateGageSpriteClone[i] != null)
            {
                if (!destoryTower[i])
                {
                    ta = GateGageSpriteClone[i].transform.parent.GetComponent<TweenAlpha>();

                    if (!fadeIn)
                    {
                        ta.enabled = true;
                        ta.delay = 0f;
                        ta.from = 1.0f;
                        ta.to = 0f;
                        ta.duration = 0.3f;
                    }
                    else
                    {
                        ta.enabled = true;
                        ta.delay = 1.0f;
                        ta.from = 0f;
                        ta.to = 1.0f;
                        ta.duration = 0.5f;
                    }

                    ta.ResetToBeginning();
                    ta.PlayForward();
                }
            }
        }
    }

    // 이벤트 관련 Listener
    public void WorldEventListener(WORLD_EVENT_TYPE eEventType, System.Object param1, System.Object param2)
    {
        switch(eEventType)
        {
            case WORLD_EVENT_TYPE.GAME_STATE_CHANGE:
                // param1 carries the new GameManager.GameState; any state other than PLAY or the
                // three game-over states leaves the gauges as they are.
                GameManager.GameState eGameState = (GameManager.GameState)param1;

                switch(eGameState)
                {
                    case GameManager.GameState.PLAY:
                        SetTweenAlpha();
                        break;
                    case GameManager.GameState.PVP_GAMEOVER_WIN:
                    case GameManager.GameState.PVP_GAMEOVER_LOSE:
                    case GameManager.GameState.PVP_GAMEOVER_DRAW:
                        SetTweenAlpha(false);
                        break;
                }

            break;
        }
    }
}
