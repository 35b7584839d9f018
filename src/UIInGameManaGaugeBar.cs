/*
 * Draws the user's mana bar: a live gauge, a fill for whole mana, a cur/max label, segment bars
 * and a full-mana effect. Nothing is drawn until the GAME_MANA_SYSTEM_INIT event delivers the mana
 * system whose player type is the user's. After that, Update refreshes the display every frame
 * from that object. INIT and each later GAME_MANA_SYSTEM_DATA_CHANGE rebuild the segment bars from
 * the current maximum.
 */
using UnityEngine;

// 인게임에 사용되는 MP Bar에 대해 처리를 담당하는 
//--------------------------------------------------------------------------------------------
public class UIInGameManaGaugeBar : MonoBehaviour
{
    //--------------------------------------------------------------------------------------------
    private GameManaSystem    m_UserManaSystem;
    

    // 유저 UI
    // 상수값이나, 디자인에 의존한 부분은 어쩔수 없이 하드코딩 해야되리라...
    UILabel        m_labelCost;
    UISprite    m_spriteGauge;
    UISprite    m_spriteGaugeLive;
    UIGrid        m_girdBar;

    // 포우스 이펙트
    public GameObject    effectFull;

    //--------------------------------------------------------------------------------------------
    private void Awake()
    {
        // 이벤트 델리게이트 등록
        GameWorldEventManager.Get().AddListener(WORLD_EVENT_TYPE.GAME_MANA_SYSTEM_INIT, WorldEventListener);
        GameWorldEventManager.Get().AddListener(WORLD_EVENT_TYPE.GAME_MANA_SYSTEM_DATA_CHANGE, WorldEventListener);

        // Component 검색..
        m_labelCost = UnityUtil.FindChildComponent<UILabel>(gameObject, "Label_Cost");
        m_spriteGauge = UnityUtil.FindChildComponent<UISprite>(gameObject, "Sprite_Gauge");
        m_spriteGaugeLive = UnityUtil.FindChildComponent<UISprite>(gameObject, "Sprite_Gauge_Live");
        m_girdBar = UnityUtil.FindChildComponent<UIGrid>(gameObject, "Group_Bar_Small");

        // effectFull has to be assigned in the inspector; it starts hidden and appears only when
        // mana is full.
        effectFull.SetActive(false);
    }

    //--------------------------------------------------------------------------------------------
    // Use this for initialization
    private void Start()
    {
    }

    //--------------------------------------------------------------------------------------------
    // Update is called once per frame
    private void Update()
    {
        // Nothing is shown until INIT stores the user's mana system.
        if (m_UserManaSystem == null)
        {
            return;
        }

        // Gauge
        m_spriteGaugeLive.fillAmount = m_UserManaSystem.fGaugeRatio;
        m_spriteGauge.fillAmount = (float)m_UserManaSystem.nManaCur / (float)m_UserManaSystem.nManaMax;
        m_labelCost.text = string.Format("{0}/{1}", m_UserManaSystem.nManaCur, m_UserManaSystem.nManaMax);

        // The effect shows only at exactly max mana and hides again once any mana is spent.
        if (m_UserManaSystem.nManaCur == m_UserManaSystem.nManaMax)
        {
            effectFull.SetActive(true);
        }
        else
        {
            effectFull.SetActive(false);
        }
    }

    //--------------------------------------------------------------------------------------------
    private void InitManaGaugeBar()
    {
        // Splits the gauge width evenly into one cell per mana point, e.g. 400 px and a max of 10
        // give 40 px cells; Reposition lays the grid out again with the new width.
        int nMainGaugeWidth = m_spriteGauge.width;
        m_girdBar.cellWidth = (float)nMainGaugeWidth / m_UserManaSystem.nManaMax;
        m_girdBar.Reposition();

        // Children Sprite_Bar_1 through Sprite_Bar_40 are looked up by name. The first nManaMax
        // are shown and the rest hidden, so with a max of 10, bars 11–40 are turned off.
        for (int i = 0; i < 40; ++i)
        {
            if (i < m_UserManaSystem.nManaMax)
            {
                UnityUtil.FindChildGameObject(m_girdBar.gameObject, "Sprite_Bar_" + (i + 1)).SetActive(true);
            }
            else
            {
                UnityUtil.FindChildGameObject(m_girdBar.gameObject, "Sprite_Bar_" + (i + 1)).SetActive(false);
            }
        }
    }

    //--------------------------------------------------------------------------------------------
    // 이벤트 관련 Listener
    public void WorldEventListener(WORLD_EVENT_TYPE eEventType, System.Object param1, System.Object param2)
    {
        switch (eEventType)
        {
            case WORLD_EVENT_TYPE.GAME_MANA_SYSTEM_INIT:
                GameManaSystem mana;
                mana = (GameManaSystem)param1;

                // update mana info
                if (GameWorld.Get().eUserPlayerType == mana.ePlayerType)
                {
                    m_UserManaSystem = mana;

                    InitManaGaugeBar();
                }
            break;
            case WORLD_EVENT_TYPE.GAME_MANA_SYSTEM_DATA_CHANGE:
                // Ignored until INIT has set m_UserManaSystem.
                if (m_UserManaSystem != null)
                {
                    InitManaGaugeBar();
                }
            break;
            // The used and added events change nothing here, and Awake does not register them.
            case WORLD_EVENT_TYPE.GAME_MANA_SYSTEM_USED:
            break;
            case WORLD_EVENT_TYPE.GAME_MANA_SYSTEM_ADDED:
            break;
        }
    }
}
