/*
 * Drives two kinds of recycled scroll-list cells, one for heroes and one for hero tokens.
 * UIListItem_Hero takes a UIListItem_HeroCellData in UpdateData and draws the portrait, class
 * icon, greyscale state and enchant notice. It then calls CheckState to mark the hero against a
 * deck, and its buttons and a press-and-hold timer send taps to whichever of the deck-mode or
 * hero-manage panels is visible. UIListItem_HeroToken takes a UIListItem_HeroTokenCellData and
 * shows a token's count and hero portrait. On select it either pushes the token into the enchant
 * panel or opens an exchange panel, depending on which panel is visible.
 */
using System;
using UnityEngine;

using UnityEngine.Events;

using System.Security.Cryptography;

public class UIListItem_Hero : UIReuseScrollViewCell
{
    public GameObject       m_Group_Empty;

    public GameObject       m_Group_Info;
    public UISprite         m_Sprite_Tribe;
    public GameObject       m_Group_NotUse;
    public GameObject       m_Group_Use;

    public GameObject       m_Object_Select;

    public UISprite         m_Sprite_Hero;
    public UISprite         m_Sprite_Class;
    public UISprite         m_Sprite_HeroFrame;
    public UISprite         m_Sprite_ClassFrame;
    public GameObject       m_Object_Notice;

    /// <summary>
    /// Starts at -1 and changes only when UpdateData receives a non-null hero, so a cell that turns
    /// empty keeps the index it had before.
    /// </summary>
    public int              m_ItemIndex = -1;
    /// <summary>
    /// The hero on display; null marks an empty slot, and CheckState and both button handlers do
    /// nothing while it is null.
    /// </summary>
    private RecvHeroInfo    m_HeroInfo;

    private bool            m_Select = false;

    /// <summary>
    /// Cells are reused, so each visual state is set explicitly on every call. Data of any other
    /// cell-data type is ignored and the previous display stays.
    /// </summary>
    public override void UpdateData(IReuseCellData CellData)
    {
        var data = CellData as UIListItem_HeroCellData;

        if (data == null)
            return;

        m_HeroInfo = data.m_HeroInfo;

        // For an empty slot only the two groups are switched; m_Select and m_ItemIndex keep their
        // old values.
        if (m_HeroInfo == null)
        {
            m_Group_Empty.SetActive(true);
            m_Group_Info.SetActive(false);
        }
        else
        {
            // The tribe icon is hidden first so that a reused cell never keeps a stale icon. It is
            // shown again only for sort type 2. Both uses of m_Sprite_Tribe are guarded by a null
            // check.
            if (m_Sprite_Tribe != null)
                m_Sprite_Tribe.gameObject.SetActive(false);
            if (data.m_SortType.Equals(2) && (m_Sprite_Tribe != null))
            {
                m_Sprite_Tribe.spriteName = CommonDefine.UI.Hero.GetRacial_Icon(m_HeroInfo.GetData_Race());
                m_Sprite_Tribe.gameObject.SetActive(true);
            }

            m_Group_Empty.SetActive(false);
            m_Group_Info.SetActive(true);

            m_Select     = data.m_Select;
            m_ItemIndex      = data.m_Index;          

            m_Sprite_Hero.spriteName = string.Format("Square_{0}", m_HeroInfo.GetData_ModelCodeName());

            // Owned heroes are tested against the enchant cost from GetData_TokenAmount, unowned
            // ones against the make cost from GetData_MakeTokenAmount, and unowned heroes are
            // drawn in greyscale.
            int tokenAmount = 0;

            if (m_HeroInfo.m_Is_Have)
            {
                m_Sprite_Class.spriteName = CommonDefine.UI.Hero.GetJobClass_SpriteName(m_HeroInfo.GetData_Type(), false);
                
                m_Sprite_ClassFrame.GrayScale(false);
                m_Sprite_HeroFrame.GrayScale(false);
                m_Sprite_Hero.GrayScale(false);

                tokenAmount = m_HeroInfo.GetData_TokenAmount();
            }
            else
            {
                m_Sprite_Class.spriteName = CommonDefine.UI.Hero.GetJobClass_SpriteName(m_HeroInfo.GetData_Type(), true);

                m_Sprite_ClassFrame.GrayScale(true);
                m_Sprite_HeroFrame.GrayScale(true);
                m_Sprite_Hero.GrayScale(true);

                tokenAmount = m_HeroInfo.GetData_MakeTokenAmount();
            }

            // Hidden first so a reused cell never keeps an old notice; it comes back only below
            // max enchant with enough tokens held.
            m_Object_Notice.SetActive(false);

            if (m_HeroInfo.GetData_Enchant() < CommonDefine.Hero.MaxEnchantLevel())
            {
                RecvItemInfo haveToken = DataManager.Instance.m_RecvItemData.GetItemInfo_Token(m_HeroInfo.GetData_TokenCode());

                // The test is >=, so holding exactly the required amount is enough: with a cost of
                // 30 and 30 tokens held, the notice shows.
                if ((haveToken != null) && (haveToken.m_nCount >= tokenAmount) && (m_Object_Notice != null))
                {
                    m_Object_Notice.SetActive(true);
                }
            }

            // Runs last because it reads m_HeroInfo and m_Select, which are set above.
            CheckState();
        }
    }

    /// <summary>
    /// Clears both groups, then marks the hero against a deck. In deck mode it scans the deck the
    /// panel is viewing; an entry with the same code shows the Use group, and a different entry
    /// with the same base hero code shows the NotUse group. The first hit of either kind ends the
    /// scan. In hero-manage mode only an exact code match is checked.
    /// </summary>
    private void CheckState()
    {
        if (m_HeroInfo != null)
        {
            m_Group_NotUse.SetActive(false);
            m_Group_Use.SetActive(false);

            if (m_Select)
            {
                m_Object_Select.SetActive(true);
            }
            else
            {
                m_Object_Select.SetActive(false);
            }

            // Default deck index is the used deck number minus one, so used deck 1 reads list
            // entry 0. Deck mode replaces it with the panel's view index.
            int deckIndex = DataManager.Instance.m_RecvUserData.m_nUsedDeck - 1;

            if (UI.IsVisiblePanel<UIPanel_DeckMode>())
            {
                // deckIndex is captured by the callback, and all deck-mode marking happens inside
                // it.
                UI.GetPanel<UIPanel_DeckMode>((UIPanel_DeckMode panel) =>
                {
                    if (panel != null)
                    {
                        deckIndex = panel.GetViewDeckIndex();
                        RecvDeckInfo RecvDeck = DataManager.Instance.m_RecvDeckData.GetListRecvDeckInfo(deckIndex);

                        if (RecvDeck != null)
                        {
                            for (int i = 0; i < RecvDeck.m_ListHeroTableID.Count; i++)
                            {
                                if (RecvDeck.m_ListHeroTableID[i].Equals(m_HeroInfo.m_nCode))
                                {
                                    m_Group_Use.SetActive(true);
                                    m_Group_NotUse.SetActive(false);
                                    break;
                                }
                                else
                                {
                                    // A deck entry that is missing from the hero table is skipped
                                    // without changing either group.
                                    heroInfo heroTableInfo = null;
                                    if (TableManager.Get().m_HeroInfoTable.GetData(RecvDeck.m_ListHeroTableID[i], out heroTableInfo))
                                    {
                                        // A different hero sharing this hero's base code is
                                        // already in the deck, so this cell shows the NotUse
                                        // group.
                                        if (m_HeroInfo.GetData_BaseCode().Equals(heroTableInfo.baseHeroCode))
                                        {
                                            m_Group_NotUse.SetActive(true);
                                            m_Group_Use.SetActive(false);
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                });
            }
            else if (UI.IsVisiblePanel<UIPanel_HeroManage>())
            {
                // Here there is no base-code check and no break; each matching entry just turns
                // the Use group on.
                RecvDeckInfo RecvDeck = DataManager.Instance.m_RecvDeckData.GetListRecvDeckInfo(deckIndex);

                if (RecvDeck != null)
                {
                    for (int i = 0; i < RecvDeck.m_ListHeroTableID.Count; i++)
                    {
                        if (RecvDeck.m_ListHeroTableID[i].Equals(m_HeroInfo.m_nCode))
                        {
                            m_Group_Use.SetActive(true);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// In deck mode it inserts the hero into the deck being edited, unless the PvP matching panel
    /// is also visible. In that case it shows a message box and stops. In hero-manage mode it opens
    /// the lobby background and shows this hero in the manage panel.
    /// </summary>
    public void OnButton_InsertHero()
    {
        SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch, false);

        if (m_HeroInfo != null)
        {
            if (UI.IsVisiblePanel<UIPanel_DeckMode>())
            {                
                if (UI.IsVisiblePanel<UIPanel_PVPBattleMatching>())
                {
                    UI.OpenMessageBox(10000, 20098, true, false, (UnityAction<bool>)null);
                    return;
                }

                UI.GetPanel<UIPanel_DeckMode>((UIPanel_DeckMode panel) =>
                    {
                        if (panel != null)
                        {
                            panel.SetDeckEdit_SlotInsert_Hero(m_HeroInfo);
                        }
                    });
            }
            else if (UI.IsVisiblePanel<UIPanel_HeroManage>())
            {
                UI_CharacterManager.Instance.OpenLobbyBG();

                UI.SetVisiblePanel<UIPanel_HeroManage>(true, (UIPanel_HeroManage uiPanel) =>
                {
                    if (uiPanel != null)
                    {
                        uiPanel.SetHeroInfo(m_HeroInfo, false, false);
                    }
                });
            }
        }
    }

    public void OnButton_HeroInfo()
    {
        SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch, false);

        if (m_HeroInfo != null)
        {
            if (UI.IsVisiblePanel<UIPanel_DeckMode>())
            {
                // Read before the tooltip opens, so the tooltip reflects the Use state that
                // CheckState last left on this cell.
                bool useCheck = m_Group_Use.activeSelf;

                UI.SetVisiblePanel<UIPanel_Tooltip>(true, (UIPanel_Tooltip uiPanel) =>
                {
                    if (uiPanel != null)
                    {
                        uiPanel.SetHeroInfo(m_HeroInfo, useCheck, true);
                    }

                    // Nested in the tooltip callback, so the deck panel is updated only after the
                    // tooltip has received the hero.
                    UI.GetPanel<UIPanel_DeckMode>((UIPanel_DeckMode panel) =>
                    {
                        if (panel != null)
                        {
                            panel.SetData_Hero(false, m_HeroInfo.m_nCode);
                        }
                    });
                });
            }
            else if (UI.IsVisiblePanel<UIPanel_HeroManage>())
            {
                UI_CharacterManager.Instance.OpenLobbyBG();

                UI.SetVisiblePanel<UIPanel_HeroManage>(true, (UIPanel_HeroManage uiPanel) =>
                {
                    if (uiPanel != null)
                    {
                        uiPanel.SetHeroInfo(m_HeroInfo, false, false);
                    }
                });
            }
        }
    }

    /// <summary>
    /// Long-press state: isPressed is set on press and cleared on release or when the hold fires.
    /// isMove is set once a drag starts and pauses the timer. timer counts seconds held.
    /// </summary>
    private bool isPressed;
    private bool isMove;
    private float timer;
    public void OnButton_Press()
    {
        isPressed = true;
        timer = 0.0f;
    }
    public void OnButton_Release()
    {
        isPressed = false;
        isMove = false;
    }
    public void OnButton_MoveStart()
    {
        isMove = true;
    }
    /// <summary>
    /// Adds frame time while the button is held and not dragging, and opens hero info once the
    /// total passes Button_Press_Time. For example, at 60 fps with a 0.5 s threshold it fires after
    /// about 30 frames. A drag pauses the timer without resetting it, and only a release clears
    /// isMove.
    /// </summary>
    void Update()
    {
        if (isPressed)
        {
            if(!isMove)
            {
                timer += Time.deltaTime;
                if (timer > CommonDefine.UI.Button_Press_Time)
                {
                    // Cleared before the call so one hold opens the info panel once instead of
                    // every later frame.
                    isPressed = false;
                    OnButton_HeroInfo();
                }
            }
            
        }
    }
}

/// <summary>
/// Plain data passed to UIListItem_Hero.UpdateData; Index exposes m_Index to the reuse scroll view.
/// </summary>
public class UIListItem_HeroCellData : IReuseCellData
{
    public UIListItem_HeroCellData(int index, RecvHeroInfo data, bool select, int sortType)
    {
        m_Index         = index;
        m_HeroInfo      = data;
        m_Select        = select;
        m_SortType      = sortType;
    }

    public int Index
    {
        get { return m_Index; }
        set { m_Index = value; }
    }

    public int  m_Index;
    public RecvHeroInfo m_HeroInfo;
    public bool m_Select;
    /// <summary>
    /// In UpdateData only the value 2 has an effect.
    /// </summary>
    public int  m_SortType;
}

public class UIListItem_HeroToken : UIReuseScrollViewCell
{
    public GameObject   m_Group_Token;
    public GameObject   m_Group_Essence;
    public UISprite     m_Sprite_Hero;
    public UILabel      m_Label_Count;
    public GameObject   m_Object_None;
    public UILabel      m_Label_EssenceCount;

    /// <summary>
    /// m_Item is the latest cell data. m_HeroData is the hero selected in the enchant panel.
    /// m_MaterialItem is true when the cell was filled through SetData(string), which makes
    /// UseToken pull the token back instead of pushing it.
    /// </summary>
    private UIListItem_HeroTokenCellData    m_Item;
    private RecvHeroInfo                    m_HeroData          = null;
    private bool                            m_MaterialItem      = false;
    public override void UpdateData(IReuseCellData CellData)
    {
        m_Item = CellData as UIListItem_HeroTokenCellData;

        if ( m_Item == null )
            return;

        SetData();
    }

    /// <summary>
    /// With no token it shows the none marker, hides the portrait and prints X0. Code 105 switches
    /// to the essence layout. Any other code shows the count and a portrait resolved from token
    /// code to hero code to model name, then asks the enchant panel whether the token fits the
    /// selected hero.
    /// </summary>
    private void SetData()
    {
        if ( null == m_Item )
            return;

        if ( null == m_Item.m_HeroToken )
        {
            m_Object_None.SetActive( true );
            m_Sprite_Hero.gameObject.SetActive( false );
            m_Label_Count.text = string.Format( "X{0}", "0" );
            return;
        }

        // The essence branch leaves m_Sprite_Hero and m_Object_None as they were.
        if( m_Item.m_HeroToken.m_nCode.Equals(105L))
        {
            m_Group_Token.SetActive(false);
            m_Group_Essence.SetActive(true);
            m_Label_EssenceCount.text = string.Format("X{0}", m_Item.m_HeroToken.m_nCount.ToString());
        }
        else
        {
            m_Sprite_Hero.gameObject.SetActive(true);
            m_Group_Essence.SetActive(false);

            // The token group is switched on only for a positive count and is never switched off
            // here.
            if (m_Item.m_HeroToken.m_nCount > 0)
            {
                m_Group_Token.SetActive(true);
            }

            // Reset so a reused cell that last served as a material slot goes back to push
            // behaviour.
            m_MaterialItem = false;

            m_Label_Count.text = string.Format("X{0}", m_Item.m_HeroToken.m_nCount.ToString());

            //  영웅의 모델 구하기
            long heroCode = CommonDefine.UI.Item.ConvertTokenToHero(m_Item.m_HeroToken.m_nCode.ToString());

            // If the hero or model lookup fails, the portrait keeps its previous sprite name.
            heroInfo heroTable = null;
            if (TableManager.Get().m_HeroInfoTable.GetData(heroCode, out heroTable))
            {
                modelInfo modelTable = null;
                if (TableManager.Get().m_ModelInfoTable.GetData(heroTable.modelCode, out modelTable))
                {
                    m_Sprite_Hero.spriteName = string.Format("Square_{0}", modelTable.modelCodeName);
                }
            }

            UI.GetPanel<UIPanel_HeroEnchant>((UIPanel_HeroEnchant panel) =>
            {
                if (panel != null)
                {             
                    m_HeroData = panel.GetSelectHero();

                    // The none marker appears for tokens that do not belong to the selected hero;
                    // if no panel is returned, the marker keeps its prior state.
                    if (m_HeroData.GetData_TokenCode().Equals(m_Item.m_HeroToken.m_nCode))
                    {
                        m_Object_None.SetActive(false);
                    }
                    else
                    {
                        m_Object_None.SetActive(true);
                    }
                }
            });
        }
        
    }

    /// <summary>
    /// Fills the cell as a material slot showing a single token, and activates its GameObject.
    /// m_Item is left untouched, so RefreshItemCount still works from any earlier data.
    /// </summary>
    public void SetData(string modelCodeName)
    {
        m_MaterialItem = true;
        m_Group_Token.SetActive(true);
        m_Label_Count.text = "X1";
        m_Sprite_Hero.spriteName = string.Format("Square_{0}", modelCodeName);
        m_Object_None.SetActive(false);
        this.gameObject.SetActive(true);
    }

    /// <summary>
    /// Shows stock minus the count placed: with 12 held and 5 placed the label reads X7. The result
    /// is not clamped, so it goes negative if count exceeds the stock.
    /// </summary>
    public void RefreshItemCount( int count )
    {
        if ( null == m_Item )
            return;

        if ( null == m_Item.m_HeroToken )
            return;

        m_Label_Count.text = string.Format( "X{0}", ( m_Item.m_HeroToken.m_nCount - count ).ToString() );
    }

    /// <summary>
    /// A material slot pulls its token back out of the enchant panel and hides itself. A list entry
    /// must belong to the selected hero and still have stock left beyond the tokens already used,
    /// and only then is it pushed. The push result is the new used total when positive; -2 and
    /// other values each get their own message.
    /// </summary>
    private void UseToken()
    {
        SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch, false);
        UI.GetPanel<UIPanel_HeroEnchant>((UIPanel_HeroEnchant panel) =>
        {            
            if (panel != null)
            {                
                if (m_MaterialItem)
                {
                    panel.SlotPullHeroToken();

                    this.gameObject.SetActive(false);
                }
                else
                {
                    if (null == m_Item)
                        return;

                    if (null == m_Item.m_HeroToken)
                        return;

                    if (false == panel.GetSelectHero().GetData_TokenCode().Equals(m_Item.m_HeroToken.m_nCode))
                    {
                        UI.OpenMessageBox(10000, 20081, true, false, (UnityAction<bool>)null);
                        return;
                    }

                    int useTokenCount = panel.GetUseTokenCount();

                    // With 3 held and 3 already used the difference is 0, so the push is refused;
                    // with 2 used it proceeds.
                    if (m_Item.m_HeroToken.m_nCount - useTokenCount <= 0)
                    {
                        UI.OpenMessageBox(10000, 330, true, false, (UnityAction<bool>)null);
                        return;
                    }

                    // The return value replaces the used count, so with 10 held and a return of 4
                    // the label reads X6.
                    useTokenCount = panel.SlotPushHeroToken(this);

                    if (useTokenCount > 0)
                    {
                        m_Label_Count.text = string.Format("X{0}", (m_Item.m_HeroToken.m_nCount - useTokenCount).ToString());
                    }
                    else if (useTokenCount.Equals(-2))
                    {
                        UI.OpenMessageBox(10000, 331, true, false, (UnityAction<bool>)null);
                    }
                    else
                    {
                        UI.OpenMessageBox(10000, 332, true, false, (UnityAction<bool>)null);
                    }
                }
            }
        });
    }

    /// <summary>
    /// Needs a positive count, and the tokens not already committed (count minus m_UseTokenCount)
    /// must reach TokenToEssence. If that returned 10, holding 12 with 5 used leaves 7, so the
    /// message shows and the exchange panel stays closed.
    /// </summary>
    private void ExchangeToken()
    {
        SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch, false);

        if (null == m_Item)
            return;

        if (null == m_Item.m_HeroToken)
            return;

        if ( m_Item.m_HeroToken.m_nCount <= 0 )
        {
            UI.OpenMessageBox( 10000, 333, true, false, (UnityAction<bool>)null );
            return;
        }

        if ( m_Item.m_HeroToken.m_nCount - m_Item.m_UseTokenCount < CommonDefine.Hero.TokenToEssence())
        {
            UI.OpenMessageBox(10000, string.Format("변환할 영웅 토큰이 부족합니다.\n\n만능 조각 변환은 일반 영웅 토큰 {0}개가 필요합니다", CommonDefine.Hero.TokenToEssence()), true, false, false, (UnityAction<bool>)null);
            return;
        }

        UI.SetVisiblePanel<UIPanel_HeroOmnipotence_Change>( true, ( UIPanel_HeroOmnipotence_Change panel ) =>
        {
            if ( panel != null )
            {
                panel.SetExchangeToken_Plus( m_Item.m_HeroToken );
            }
        });
    }

    /// <summary>
    /// The exchange panel is checked first, so it takes priority when both panels are visible.
    /// </summary>
    public void OnButton_Select()
    {
        if ( UI.IsVisiblePanel<UIPanel_HeroOmnipotence_Change>() )
        {
            ExchangeToken();
        }
        else if ( UI.IsVisiblePanel<UIPanel_HeroEnchant>() )
        {
            UseToken();
        }
    }

    /// <summary>
    /// Only reacts while the exchange panel is visible, and needs at least one uncommitted token.
    /// That is looser than the TokenToEssence threshold in ExchangeToken.
    /// </summary>
    public void OnButton_EssenceExchange()
    {
        if (UI.IsVisiblePanel<UIPanel_HeroOmnipotence_Change>())
        {
            SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch, false);

            if (null == m_Item || null == m_Item.m_HeroToken)
                return;

            if (m_Item.m_HeroToken.m_nCount - m_Item.m_UseTokenCount <= 0)
            {
                UI.OpenMessageBox(10000, 333, true, false, (UnityAction<bool>)null);
                return;
            }

            UI.SetVisiblePanel<UIPanel_HeroEnchant_Message>(true, (UIPanel_HeroEnchant_Message panel) =>
                {
                    if (panel != null)
                        panel.SetData(m_Item.m_HeroToken);
                });
        }
    }

    /// <summary>
    /// Forwards to the enchant panel without checking this cell's token.
    /// </summary>
    public void OnButton_SelectEssence()
    {
        SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch, false);

        UI.GetPanel<UIPanel_HeroEnchant>((UIPanel_HeroEnchant panel) =>
        {
            if (panel != null)
            {
                panel.UseEnssence();
            }
        });
    }
}

/// <summary>
/// m_UseTokenCount defaults to 0 and is subtracted from the token count in the exchange checks.
/// </summary>
public class UIListItem_HeroTokenCellData : IReuseCellData
{
    public int              m_Index;
    public RecvItemInfo     m_HeroToken;
    public int              m_UseTokenCount;

    public UIListItem_HeroTokenCellData(int index, RecvItemInfo token, int useCount = 0 )
    {
        m_Index         = index;
        m_HeroToken     = token;
        m_UseTokenCount = useCount;
    }

    public int Index
    {
        get { return m_Index; }
        set { m_Index = value; }
    }    
}
