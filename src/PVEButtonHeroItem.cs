/*
 * Drives one hero-slot button in PVE play: it shows a hero's portrait, grade icon and level, dims
 * the portrait by cooldown, and turns a click into a hero-deploy event. Awake sets the two tint
 * colors and then calls InitializeElement, which finds the child widgets and binds the button's
 * click to OnClickHero. SetData attaches a HeroInfo and slot index and fills the sprites from the
 * hero and model tables. After that, Update reads the same HeroInfo every frame to drive the
 * portrait fill. OnClickHero and AutoCall post UI_INPUT_HERO_CREATE with a position chosen by game
 * mode and set the selection flag that GetSelected reports.
 */
using System;
using UnityEngine;


public class PVEButtonHeroItem : MonoBehaviour
{
    public GameObject _heroCostObject;
    public UILabel _heroCostLabel;

    // Grade image
    public GameObject _heroTypeObject;
    public UISprite _heroTypeSprite;

    // Death layer
    public GameObject _heroDeath;

    // Portrait
    public UISprite _heroPortraitSprite;
    public UISprite _heroPortraitSpriteUnable;

    /// <summary>
    /// Awake overwrites both tint colors, so values set in the Inspector do not survive.
    /// </summary>
    public Color _enableColor;
    public Color _unableColor;

    /// <summary>
    /// Null until SetData runs; Update and OnClickHero skip while it is null, but GetHeroState
    /// reads it directly, so that call needs SetData first.
    /// </summary>
    private HeroManageSystem.HeroInfo m_heroManageInfo = null;
    private int _heroSlotIndex;
    private bool _selectHeroSlot;

    void Awake()
    {
        _enableColor     = new Color(1.0f,1.0f,1.0f);
        // Each channel is about 106 of 255, a mid gray used to tint a dead hero's portrait.
        _unableColor     = new Color(0.41568628f, 0.41568628f, 0.41568628f);



        // Must come after the colors are set, because InitializeElement tints the portrait with
        // _enableColor.
        InitializeElement();
        _heroSlotIndex = 0;
        _selectHeroSlot = false;
    }

    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (m_heroManageInfo != null && _heroPortraitSprite != null)
        {
            // The fill grows as the cooldown runs down: with nCoolTime 10 and nRemainCoolTime 4 it
            // is 1 - 0.4 = 0.6, reaching 1 when the remaining time is 0.
            if(m_heroManageInfo.eState == HeroManageSystem.HERO_STATE.COOLTIME){
                // fillAmount 1은 선택이 되어있지 않은 상태
                _heroPortraitSprite.fillAmount = 1.0f - ((float)m_heroManageInfo.nRemainCoolTime / (float)m_heroManageInfo.nCoolTime);
            }
            else{
                _heroPortraitSprite.fillAmount = 1.0f;
            }
        }
    }

    public void InitializeElement()
    {
        // Each path must exist under this transform; a missing child makes Find return null and
        // the member access throws.
        _heroCostObject = transform.Find(PVEPath._herocost).gameObject;
        _heroCostLabel  = transform.Find(PVEPath._herocostlabel).GetComponent<UILabel>();
        _heroTypeObject = transform.Find(PVEPath._herotypeobject).gameObject;
        _heroTypeSprite = transform.Find(PVEPath._herotypesprite).GetComponent<UISprite>();
        _heroDeath      = transform.Find(PVEPath._herodeath).gameObject;
        _heroPortraitSprite = transform.Find(PVEPath._heroportrait2).GetComponent<UISprite>();
        _heroPortraitSpriteUnable = transform.Find(PVEPath._herounableport).GetComponent<UISprite>();

        _heroCostObject.SetActive(false);
        _heroCostLabel.text = "1";

        _heroTypeObject.SetActive(true);

        _heroDeath.SetActive(false);

        _heroPortraitSprite.color  = _enableColor;

        UIButton obj = transform.GetComponent<UIButton>();
        // The handler is bound by its method name as a string, so renaming OnClickHero also needs
        // this string changed. A UIButton must sit on this same object.
        obj.onClick.Add(new EventDelegate(this, "OnClickHero"));
    }

    public void SetData(HeroManageSystem.HeroInfo heroManageInfo,int slotindex)
    {
        //  출전영웅영역 설정
        _heroSlotIndex = slotindex;
        // Binding new data clears any earlier selection of this slot.
        _selectHeroSlot = false;

        m_heroManageInfo = heroManageInfo;

        heroInfo heroinfo;
        TableManager.Get().m_HeroInfoTable.GetData(m_heroManageInfo.lHeroCode,out heroinfo);

        _heroTypeObject.SetActive(true);
        
        _heroCostObject.SetActive(false);
        // The label under the cost object shows the hero's level, while the cost object itself
        // stays hidden.
        _heroCostLabel.text = heroManageInfo.nLevel.ToString();
        
        modelInfo modelinfo;
        // The portrait comes in two steps: the hero table gives modelCode, and the model table
        // gives the sprite name used for both portrait sprites.
        TableManager.Get().m_ModelInfoTable.GetData(heroinfo.modelCode,out modelinfo);

        _heroPortraitSprite.spriteName = modelinfo.modelCodeName;
        _heroPortraitSpriteUnable.spriteName = modelinfo.modelCodeName;
        _heroTypeSprite.spriteName = String.Format(PVEUIString._herotype, 
            heroinfo.type);

        // Rebinding always clears the death overlay and restores the full-color tint.
        AbleState();
    }

    /// <summary>
    /// Showing _heroDeath also blocks clicks, because OnClickHero returns while it is active.
    /// </summary>
    public void DeathState()
    {
        _heroPortraitSprite.color  = _unableColor;
        _heroDeath.SetActive(true);
    }

    public void AbleState()
    {
        _heroPortraitSprite.color  = _enableColor;
        _heroDeath.SetActive(false);
    }

    public bool GetSelected()
    {
        return _selectHeroSlot;
    }

    public int GetSlotIndex()
    {
        return _heroSlotIndex;
    }

    public HeroManageSystem.HERO_STATE GetHeroState()
    {
        return m_heroManageInfo.eState;
    }

    /// <summary>
    /// Runs the extermination deploy without OnClickHero's null, death and READY checks; in other
    /// modes it does nothing.
    /// </summary>
    public void AutoCall()
    {
        print("First call ");
        if (PVEStage.Get().GetGameMode() == PVEGameType.extermination)
        {
            _selectHeroSlot = true;

            // The spawn point is the third fPosition entry of the current step's map, with nID as
            // x, nValue as y and z 0.
            Vector3 heropos = new Vector3((float)GameWorld.Get().GetPveInfo().GetCurStepMapInfo().fPosition[2].nID, (float)GameWorld.Get().GetPveInfo().GetCurStepMapInfo().fPosition[2].nValue, 0);


            // UI에게서 온 메시지를 보내준다.
            GameWorldEventManager.Get().PostNotification(WORLD_EVENT_TYPE.UI_INPUT_HERO_CREATE, heropos, m_heroManageInfo.cardData);
        }
    }

    public void OnClickHero()
    {
        if (m_heroManageInfo == null)
        {
            return;
        }

        // The guards run in order: no data, dead, then not READY. Each returns before the
        // selection flag is set.
        if (_heroDeath.activeSelf == true)
        {
            print("unable hero");
            return;
        }

        print("hero buttton click");

        if (m_heroManageInfo.eState != HeroManageSystem.HERO_STATE.READY)
        {
            return;
        }

        // Modes other than these two fall through without setting the flag or posting anything.
        switch (PVEStage.Get().GetGameMode())
        {
            case PVEGameType.extermination:
            {
                _selectHeroSlot = true;

                Vector3 heropos = new Vector3((float)GameWorld.Get().GetPveInfo().GetCurStepMapInfo().fPosition[2].nID, (float)GameWorld.Get().GetPveInfo().GetCurStepMapInfo().fPosition[2].nValue, 0);


                // UI에게서 온 메시지를 보내준다.
                GameWorldEventManager.Get().PostNotification(WORLD_EVENT_TYPE.UI_INPUT_HERO_CREATE, heropos, m_heroManageInfo.cardData);
            } 
            break;
            case PVEGameType.objectDefense:
            {
                _selectHeroSlot = true;

                // Object defense takes its position from the map manager instead of the step map
                // entry.
                Vector3 heropos = PVEMapManager.Get().GetDeployPos();


                // UI에게서 온 메시지를 보내준다.
                GameWorldEventManager.Get().PostNotification(WORLD_EVENT_TYPE.UI_INPUT_HERO_CREATE, heropos, m_heroManageInfo.cardData);
            }
            break;
        }
    }
}
