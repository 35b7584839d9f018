/*
 * Drives a starting-character picker with three fixed candidates. It loads each candidate's
 * portrait and shows details and a model for the selected one. RefreshSetting runs on every
 * invalidation: it toggles the selection markers, then hides and reloads each portrait by a
 * hard-coded name per index, loading from an asset bundle asynchronously or from Resources
 * immediately. SetCharacter builds hero data from CommonDefine.UI.SelectCharterCode at the
 * selected index, then fills the labels, icons and description and opens the hero model. The
 * select buttons change the index and rebuild the details, and OnButton_SelectHero moves on to the
 * user name panel.
 */
using UnityEngine;

public class UIPanel_CharacterSelect : UI_Panel
{
    public GameObject[] m_Character_Select;
    public UITexture[] m_Texture_Character;
    public UISprite m_Sprite_Class;
    public UISprite m_Sprite_Type;

    public UILabel m_Label_Name;
    public UILabel m_Label_Class;
    public UILabel m_Label_Type;
    public UILabel m_Label_Desc;

    private bool m_isInvalidateState;
    /// <summary>
    /// Index into SelectCharterCode and the per-candidate arrays. It starts at 0, so the first
    /// candidate is selected on first display.
    /// </summary>
    private int m_Select;

    protected override void OnAwake()
    {
        UI.AddPanel(this);
        EnableFade(0.2f, 0.15f);
    }

    void OnEnable()
    {
        m_isInvalidateState = false;
        Invalidate();
    }

    protected override void OnInvalidate()
    {
        m_isInvalidateState = true;
        // Unlike the guarded panels, this calls RefreshSetting whether or not the panel is
        // visible.
        RefreshSetting();
    }

    void RefreshSetting()
    {
        if (m_isInvalidateState == false)
        {
            return;
        }

        // The loop runs over SelectCharterCode's length, so both m_Character_Select and
        // m_Texture_Character need at least that many entries.
        for (int i = 0; i < CommonDefine.UI.SelectCharterCode.Length; i++)
        {
            if (m_Select.Equals(i))
            {
                m_Character_Select[i].SetActive(true);
            }
            else
            {
                m_Character_Select[i].SetActive(false);
            }

            // Each portrait is hidden first and shown again only once its texture is assigned.
            // With asset bundles this happens in the callback, after the load finishes.
            m_Texture_Character[i].gameObject.SetActive(false);

            // Indices 0, 1 and 2 each have a fixed portrait name. Any index above 2 stays hidden.
            if (i.Equals(0))
            {
                if (ResourceManager.Get().m_UseAssetBundle)
                {                    
                    string strTexName = "Hero_Warrior_P";
                    AssetBundleManager.LoadTexture(strTexName,
                        (tex) => {
                            m_Texture_Character[0].mainTexture = tex;
                            m_Texture_Character[0].gameObject.SetActive(true);
                        }
                        );
                }
                else
                {
                    string strTexName = "Texture/HeroPortrait/Hero_Warrior_P";

                    Texture tex = Resources.Load(strTexName) as Texture;
                    m_Texture_Character[0].mainTexture = tex;
                    m_Texture_Character[0].gameObject.SetActive(true);
                }
                
            }
            else if (i.Equals(1))
            {
                if (ResourceManager.Get().m_UseAssetBundle)
                {
                    string strTexName = "Hero_Archer_002_P";
                    AssetBundleManager.LoadTexture(strTexName,
                        (tex) => {
                            m_Texture_Character[1].mainTexture = tex;
                            m_Texture_Character[1].gameObject.SetActive(true);
                        }
                        );
                }
                else
                {
                    string strTexName = "Texture/HeroPortrait/Hero_Archer_002_P";

                    Texture tex = Resources.Load(strTexName) as Texture;
                    m_Texture_Character[1].mainTexture = tex;
                    m_Texture_Character[1].gameObject.SetActive(true);
                }
            }
            else if(i.Equals(2))
            {
                if (ResourceManager.Get().m_UseAssetBundle)
                {
                    string strTexName = "Hero_Cleric_P";
                    AssetBundleManager.LoadTexture(strTexName,
                        (tex) => {
                            m_Texture_Character[2].mainTexture = tex;
                            m_Texture_Character[2].gameObject.SetActive(true);
                        }
                        );
                }
                else
                {
                    string strTexName = "Texture/HeroPortrait/Hero_Cleric_P";

                    Texture tex = Resources.Load(strTexName) as Texture;
                    m_Texture_Character[2].mainTexture = tex;
                    m_Texture_Character[2].gameObject.SetActive(true);
                }
            }
        }

        // Details and the model follow the portraits, so the first display already shows the
        // selected candidate.
        SetCharacter();        
    }

    private void SetCharacter()
    {
        RecvHeroInfo heroinfo;
        // The hero data is built from the selected candidate's code, and is not read from the
        // player's owned heroes.
        heroinfo = new RecvHeroInfo(CommonDefine.UI.SelectCharterCode[m_Select], true);
        if (heroinfo != null)
        {
            if (m_Label_Name != null)
            {
                m_Label_Name.text = heroinfo.GetData_FullName();
            }

            if (m_Label_Class != null)
            {
                m_Label_Class.text = CommonDefine.UI.Hero.GetRacial_Name(heroinfo.GetData_Race());
            }

            if (m_Label_Type != null)
            {
                m_Label_Type.text = CommonDefine.UI.Hero.GetJobClass_Name(heroinfo.GetData_Type());
            }

            if (m_Sprite_Class != null)
            {
                m_Sprite_Class.spriteName = CommonDefine.UI.Hero.GetRacial_Icon(heroinfo.GetData_Race());
            }

            if (m_Sprite_Type != null)
            {
                m_Sprite_Type.spriteName = CommonDefine.UI.Hero.GetJobClass_Icon(heroinfo.GetData_Type());
            }

            // The description is fetched with the hero code as its localization key.
            string heroDesc = LocalizationManager.Instance.GetTextValue(heroinfo.m_nCode, LanguageDefine.Type.Common, LanguageDefine.StringType.name);
            
            if (m_Label_Desc != null)
            {
                m_Label_Desc.text = heroDesc;
            }

            // Opens the model of the selected hero through UI_CharacterManager. Every selection
            // change calls this again with the new model name.
            UI_CharacterManager.Instance.OpenInventoryHero(heroinfo.GetData_ModelCodeName(), true, true, false);
        }


        // The markers are toggled again, so button selections update them without a full
        // RefreshSetting.
        for (int i = 0; i < m_Character_Select.Length; i++)
        {
            if (m_Select.Equals(i))
            {
                m_Character_Select[i].SetActive(true);
            }
            else
            {
                m_Character_Select[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Lets other panels read which candidate is currently chosen.
    /// </summary>
    public int GetSelectIndex()
    {
        return m_Select;
    }

    public void OnButton_Select_1()
    {
        // Pressing the already selected candidate does nothing, which avoids reopening the same
        // model.
        if (m_Select != 0)
        {
            m_Select = 0;
            SetCharacter();
        }
    }

    public void OnButton_Select_2()
    {
        if (m_Select != 1)
        {
            m_Select = 1;
            SetCharacter();
        }
    }

    public void OnButton_Select_3()
    {
        if (m_Select != 2)
        {
            m_Select = 2;
            SetCharacter();
        }
    }

    public void OnButton_SelectHero()
    {
        // Only the user name panel is opened here. The chosen index stays available through
        // GetSelectIndex.
        UI.SetVisiblePanel<UIPanel_SetUserName>(true, null);
    }

}
