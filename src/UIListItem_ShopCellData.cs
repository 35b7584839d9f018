/*
 * Holds the data for one shop list cell: an index plus a ShopItemInfo that turns four kinds of
 * shop table record into one read-only shape. Each ShopItemInfo constructor copies the same
 * fifteen fields from its source. A cell view can then read price, product IDs, reward, sale
 * window, purchase limit and icon without knowing which table the item came from. Only the
 * sShopInfo path marks the item as an event item and carries a daily due value; the other three
 * set those to false and 0.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIListItem_ShopCellData : IReuseCellData
{
    /// <summary>
    /// Setters are private, so values are fixed once a constructor has run, and nothing in this
    /// class changes them afterwards.
    /// </summary>
    public class ShopItemInfo
    {
        public long code { get; private set; }
        public string iosID { get; private set; }
        public string gpID { get; private set; }
        public string name { get; private set; }
        public string pay_type { get; private set; }
        public long price { get; private set; }
        /// <summary>
        /// reward and condition are assigned the source's list instances rather than copies. A
        /// change made to one of those lists through either object is therefore seen through both.
        /// </summary>
        public List<longint> reward { get; private set; }
        public string durStart { get; private set; }
        public string durEnd { get; private set; }
        public int limit { get; private set; }
        public string limitReset { get; private set; }
        public List<long> condition { get; private set; }
        public bool showCondition { get; private set; }
        public string icon_type { get; private set; }
        public string icon_name { get; private set; }
        /// <summary>
        /// is_EventItem and dailyDue are the only fields that differ by source: true and the
        /// source's dailyDue for sShopInfo, false and 0 for the other three.
        /// </summary>
        public bool is_EventItem { get; private set; }
        public int dailyDue { get; private set; }

        /// <summary>
        /// Keep the four constructors in step. A field added to only one of them stays at its
        /// default value for items built from the other tables.
        /// </summary>
        public ShopItemInfo(cShopInfo info)
        {
            this.code           = info.code;
            this.iosID          = info.iosProductID;
            this.gpID           = info.gpProductID;
            // name is filled from the source's dd field.
            this.name           = info.dd;
            this.pay_type       = info.paymentType;
            this.price          = info.price;
            this.reward         = info.reward;
            this.durStart       = info.durStart;
            this.durEnd         = info.durEnd;
            this.limit          = info.limit;
            this.limitReset     = info.limitReset;
            this.condition      = info.condition;
            this.showCondition  = info.showCondition;
            this.icon_type      = info.iconType;
            this.icon_name      = info.icon;
            this.is_EventItem   = false;
            this.dailyDue       = 0;
        }

        public ShopItemInfo(hShopInfo info)
        {
            this.code           = info.code;
            this.iosID          = info.iosProductID;
            this.gpID           = info.gpProductID;
            this.name           = info.dd;
            this.pay_type       = info.paymentType;
            this.price          = info.price;
            this.reward         = info.reward;
            this.durStart       = info.durStart;
            this.durEnd         = info.durEnd;
            this.limit          = info.limit;
            this.limitReset     = info.limitReset;
            this.condition      = info.condition;
            this.showCondition  = info.showCondition;
            this.icon_type      = info.iconType;
            this.icon_name      = info.icon;
            this.is_EventItem   = false;
            this.dailyDue       = 0;
        }

        public ShopItemInfo(dShopInfo info)
        {
            this.code           = info.code;
            this.iosID          = info.iosProductID;
            this.gpID           = info.gpProductID;
            this.name           = info.dd;
            this.pay_type       = info.paymentType;
            this.price          = info.price;
            this.reward         = info.reward;
            this.durStart       = info.durStart;
            this.durEnd         = info.durEnd;
            this.limit          = info.limit;
            this.limitReset     = info.limitReset;
            this.condition      = info.condition;
            this.showCondition  = info.showCondition;
            this.icon_type      = info.iconType;
            this.icon_name      = info.icon;
            this.is_EventItem   = false;
            this.dailyDue       = 0;
        }

        public ShopItemInfo(sShopInfo info)
        {
            this.code           = info.code;
            this.iosID          = info.iosProductID;
            this.gpID           = info.gpProductID;
            this.name           = info.dd;
            this.pay_type       = info.paymentType;
            this.price          = info.price;
            this.reward         = info.reward;
            this.durStart       = info.durStart;
            this.durEnd         = info.durEnd;
            this.limit          = info.limit;
            this.limitReset     = info.limitReset;
            this.condition      = info.condition;
            this.showCondition  = info.showCondition;
            this.icon_type      = info.iconType;
            this.icon_name      = info.icon;
            // This flag is what still tells sShopInfo items apart from the others after they are
            // converted.
            this.is_EventItem   = true;
            this.dailyDue       = info.dailyDue;
        }
    }

    public int m_Index;
    public ShopItemInfo m_Data;
    /// <summary>
    /// The index and data are stored as given; a null data is accepted here, so any reader of
    /// m_Data has to handle it.
    /// </summary>
    public UIListItem_ShopCellData(int index, ShopItemInfo data)
    {
        this.m_Index = index;
        this.m_Data = data;
    }

    /// <summary>
    /// Index is the IReuseCellData accessor over m_Index; setting it changes the same field the
    /// constructor filled.
    /// </summary>
    public int Index
    {
        get { return this.m_Index; }
        set { this.m_Index = value; }
    }
}
