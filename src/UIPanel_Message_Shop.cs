/*
 * Shows the details of one shop product before purchase and reports the player's answer through a
 * one-shot callback. OpenShopItem searches the cash, diamond, honor and event shop tables in that
 * order and wraps the first match in a common ShopItemInfo. From that object the panel fills the
 * name and title, picks one of three icon displays by icon_type and shows the price according to
 * pay_type. OK and NO invoke the stored callback with true or false, clear it, and close the
 * panel.
 */
using UnityEngine;
using UnityEngine.Events;
using System;
using System.Text;

public class UIPanel_Message_Shop : UI_Panel
{
    //==========================================
    // Public Member Variable
    //==========================================
    public UITexture m_Texture_Item_Icon = null;
    public UITooltip_EquipIcon m_Item_Info = null;
    public UITooltip_HeroIcon m_Hero_Info = null;

    public UISprite m_Sprite_PayIcon = null;

    public UILabel m_Label_Title = null;
    public UILabel m_Label_Name = null;
    public UILabel m_Label_Value = null;

    //==========================================
    // Member Variable
    //==========================================
    private UnityAction<bool> m_Callback;

    private bool m_isInvalidateState = false;

    //==========================================
    // Private Member Function
    //==========================================
    protected override void OnAwake()
    {
        UI.AddPanel(this);

        EnableFade(0.2f, 0.15f);
    }

    #region Unity Member Function
    protected override void OnInvalidate()
    {
        m_isInvalidateState = true;

        if (IsVisible())
        {
            RefreshSetting();
        }
    }

    private void OnEnable()
    {
        // 최초 할당 시 갱신
        m_isInvalidateState = false;
        Invalidate();
    }
    #endregion
    #region Member Function
    private void RefreshSetting()
    {

    }

    /// <summary>
    /// A code found in no table changes no label or icon, but the callback is still stored, so OK
    /// and NO still report the answer.
    /// </summary>
    public void OpenShopItem(long shopCode, UnityAction<bool> callback = null)
    {
        m_Callback = callback;

        // 1. Shop Item Data 를 Merge 시킨다.
        UIListItem_ShopCellData.ShopItemInfo shop_merge_info = null;

        cShopInfo cash_shop_item_info = null;
        // The first table holding shopCode wins, so a code present in several tables is shown from
        // the earliest one in the order cash, diamond, honor, event.
        if (TableManager.Get().m_CashShopInfoTable.GetData(shopCode, out cash_shop_item_info))
        {
            shop_merge_info = new UIListItem_ShopCellData.ShopItemInfo(cash_shop_item_info);
        }

        if (shop_merge_info == null)
        {
            dShopInfo dia_shop_item_info = null;
            if (TableManager.Get().m_DiamondShopInfoTable.GetData(shopCode, out dia_shop_item_info))
            {
                shop_merge_info = new UIListItem_ShopCellData.ShopItemInfo(dia_shop_item_info);
            }
        }

        if (shop_merge_info == null)
        {
            hShopInfo honor_shop_item_info = null;
            if (TableManager.Get().m_HonorShopInfoTable.GetData(shopCode, out honor_shop_item_info))
            {
                shop_merge_info = new UIListItem_ShopCellData.ShopItemInfo(honor_shop_item_info);
            }
        }

        if (shop_merge_info == null)
        {
            sShopInfo event_shop_item_info = null;
            if (TableManager.Get().m_EventShopInfo.GetData(shopCode, out event_shop_item_info))
            {
                shop_merge_info = new UIListItem_ShopCellData.ShopItemInfo(event_shop_item_info);
            }
        }

        if (shop_merge_info != null)
        {
            // The name text comes from the desc fields of the shop text for this code; the title
            // is set later from its name field.
            LanguageString text_ls = LocalizationManager.Instance.GetTextAllValue(shop_merge_info.code, LanguageDefine.Type.Shop);

            // Codes from 630000 up to, but not including, 640000 get desc2 on a second line when
            // desc2 is longer than one character and is not the text "hShopInfo". For example,
            // desc2 "x2" gives desc, a newline, then x2, while a one-character desc2 leaves desc
            // alone.
            string text_name;
            // EventSelectData
            if (shop_merge_info.code >= 630000 && 640000 > shop_merge_info.code)
            {
                // 셀프 쇼핑 서브창 제거. 다만 기존 시스템 유지를 위해 Value가 있으면 합침.
                if (0 != string.Compare(text_ls.desc2, "hShopInfo") && 1 < text_ls.desc2.Length)
                    text_name = string.Format("{0}\n{1}", text_ls.desc, text_ls.desc2);
                else
                    text_name = text_ls.desc;
            }
            else
                text_name = text_ls.desc;

            m_Label_Name.text = text_name;

            // 2. Item 보여주는 방법은 icon_type을 보고 결정한다.
            StringBuilder sb = new StringBuilder();

            // Each icon_type enables exactly one of the texture, equipment and hero displays and
            // hides the other two. An unrecognised type leaves all three as an earlier call set
            // them.
            if (shop_merge_info.icon_type.Equals("texture"))
            {
                m_Texture_Item_Icon.gameObject.SetActive(true);
                m_Item_Info.gameObject.SetActive(false);
                m_Hero_Info.gameObject.SetActive(false);


                sb = new StringBuilder();
                // Resources paths get the folder prefix, giving "Texture/Texture/" plus the icon
                // name, while asset bundles are addressed by the bare icon name.
                if (ResourceManager.Get().m_UseAssetBundle == false)
                {
                    sb.Append("Texture/Texture/");
                }
                sb.Append(shop_merge_info.icon_name);

                if (ResourceManager.Get().m_UseAssetBundle)
                {
                    // The texture loads asynchronously, and it is applied and sized pixel-perfect
                    // only when the callback runs, so the icon can keep its earlier texture until
                    // then.
                    AssetBundleManager.LoadTexture(sb.ToString(), (tex) =>
                    {
                        m_Texture_Item_Icon.mainTexture = tex;
                        m_Texture_Item_Icon.MakePixelPerfect();
                    });
                }
                else
                {
                    Texture texture = Resources.Load(sb.ToString()) as Texture;
                    m_Texture_Item_Icon.mainTexture = texture;
                    m_Texture_Item_Icon.MakePixelPerfect();
                }
            }
            else if (shop_merge_info.icon_type.Equals("item"))
            {
                m_Texture_Item_Icon.gameObject.SetActive(false);
                m_Item_Info.gameObject.SetActive(true);
                m_Hero_Info.gameObject.SetActive(false);

                // This branch needs at least one reward. Its lValue is looked up as equipment, and
                // when that fails the icon is built from 0 and icon_name instead.
                long search_id = shop_merge_info.reward[0].lValue;
                equipInfo equip_info = null;
                if (TableManager.Get().m_EquipInfoTable.GetData(search_id, out equip_info))
                {
                    m_Item_Info.SetData(equip_info);
                }
                else
                {
                    m_Item_Info.SetData(0, shop_merge_info.icon_name);
                }
            }
            else if (shop_merge_info.icon_type.Equals("hero"))
            {
                m_Texture_Item_Icon.gameObject.SetActive(false);
                m_Item_Info.gameObject.SetActive(false);
                m_Hero_Info.gameObject.SetActive(true);

                long search_id = shop_merge_info.reward[0].lValue;
                // nValue is passed as the star count. A hero code missing from the table leaves
                // the hero display as it was.
                int search_star = shop_merge_info.reward[0].nValue;
                heroInfo hero_info = null;
                if (TableManager.Get().m_HeroInfoTable.GetData(search_id, out hero_info))
                {
                    m_Hero_Info.SetData(hero_info, search_star);
                }
            }
            else if (shop_merge_info.icon_type.Equals("herotoken"))
            {
                m_Texture_Item_Icon.gameObject.SetActive(false);
                m_Item_Info.gameObject.SetActive(false);
                m_Hero_Info.gameObject.SetActive(true);

                long search_id = shop_merge_info.reward[0].lValue;
                int search_star = shop_merge_info.reward[0].nValue;
                // Token rewards hold a token code, which is converted to a hero code before the
                // same hero lookup.
                long hero_code = CommonDefine.UI.Item.ConvertTokenToHero(search_id.ToString());
                heroInfo hero_info = null;
                if (TableManager.Get().m_HeroInfoTable.GetData(hero_code, out hero_info))
                {
                    m_Hero_Info.SetData(hero_info, search_star);
                }
            }

            // Info 정보를 모두 출력한다.
            m_Label_Title.text = LocalizationManager.Instance.GetTextValue(shop_merge_info.code, LanguageDefine.Type.Shop, LanguageDefine.StringType.name);

            // Cash prices come from the purchaser as text for gpID and stay empty when no
            // purchaser exists. Diamond and honor prices show the table price with their currency
            // sprite, which the cash branch hides.
            if (shop_merge_info.pay_type.Equals("cash"))
            {
                m_Label_Value.text = string.Empty;
                if (InAppPurchaser.Get() != null)
                {
                    m_Label_Value.text = InAppPurchaser.Get().GetPriceString(shop_merge_info.gpID);
                }

                m_Sprite_PayIcon.gameObject.SetActive(false);
            }
            else if (shop_merge_info.pay_type.Equals("diamond"))
            {
                m_Label_Value.text = string.Format("{0}", shop_merge_info.price.ToString());
                m_Sprite_PayIcon.gameObject.SetActive(true);
                m_Sprite_PayIcon.spriteName = "Lobby_top_cash_diamond";
            }
            else if (shop_merge_info.pay_type.Equals("honor"))
            {
                m_Label_Value.text = string.Format("{0}", shop_merge_info.price);
                m_Sprite_PayIcon.gameObject.SetActive(true);
                m_Sprite_PayIcon.spriteName = "Shop_Honor";
            }
        }
    }
    #endregion

    #region Button Event
    public void OnButton_OK()
    {
        if (m_Callback != null)
        {
            // Cleared after the call, so the answer is delivered at most once per OpenShopItem.
            m_Callback(true);
            m_Callback = null;
        }

        OnButtonClose();
    }

    public void OnButton_NO()
    {
        if (m_Callback != null)
        {
            m_Callback(false);
            m_Callback = null;
        }

        OnButtonClose();
    }
    #endregion
}
