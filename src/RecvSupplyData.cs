/*
 * Keeps the supply box slots split into two lists by slot type: type 0 goes to the item list and
 * any other type to the hero list. SetData rebuilds both lists from a full slot list.
 * SetRefreshData and the single-slot SetData merge by slot id, updating matching entries in place
 * and appending the rest, and the getters expose counts and indexed access. Full rebuilds and
 * refreshes sort both lists with Sort_Supply; the single-slot merge does not.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class RecvSupplyData
{
    public List<RecvSupplyInfo> m_ListSupplyItemInfo; //보급상자 리스트 정보

    public List<RecvSupplyInfo> m_ListSupplyHeroInfo; //보급상자 리스트 정보

    public RecvSupplyData()
    {
        m_ListSupplyItemInfo = new List<RecvSupplyInfo>();
        m_ListSupplyHeroInfo = new List<RecvSupplyInfo>();
    }

    /// <summary>
    /// 보급 상자 list data 대입
    /// </summary>
    /// <param name="slots"></param>
    public void SetData(List<SupplySlot> slots)
    {
        if (m_ListSupplyItemInfo == null)
        {
            m_ListSupplyItemInfo = new List<RecvSupplyInfo>();
        }
        else
        {
            // Clearing rather than reallocating keeps the same list objects, so anyone holding a
            // reference sees the rebuilt contents.
            m_ListSupplyItemInfo.Clear();
        }

        if (m_ListSupplyHeroInfo == null)
        {
            m_ListSupplyHeroInfo = new List<RecvSupplyInfo>();
        }
        else
        {
            m_ListSupplyHeroInfo.Clear();
        }

        for (int i = 0; i < slots.Count; ++i)
        {
            SupplySlot slot = slots[i];
            // Type 0 means item; any non-zero value goes to the hero list.
            if (slot.t.Equals(0)) //item
            {
                m_ListSupplyItemInfo.Add(new RecvSupplyInfo(slots[i]));
            }
            else
            {
                m_ListSupplyHeroInfo.Add(new RecvSupplyInfo(slots[i]));
            }
        }

        m_ListSupplyItemInfo.Sort(new Sort.Sort_Supply(true));
        m_ListSupplyHeroInfo.Sort(new Sort.Sort_Supply(true));
    }

    /// <summary>
    /// 보급 상자 refresh list data 대입
    /// </summary>
    /// <param name="slots"></param>
    public void SetRefreshData(List<SupplySlot> slots)
    {
        // Unlike SetData, nothing is cleared here: slots absent from this refresh keep their old
        // entries.
        if (m_ListSupplyItemInfo == null)
        {
            m_ListSupplyItemInfo = new List<RecvSupplyInfo>();
        }

        if (m_ListSupplyHeroInfo == null)
        {
            m_ListSupplyHeroInfo = new List<RecvSupplyInfo>();
        }

        for (int i = 0; i < slots.Count; ++i)
        {
            // newUnit becomes true when an entry with the same slot id was found and refreshed;
            // when it stays false, the slot is appended as a new entry.
            bool newUnit = false;
            SupplySlot slot = slots[i];
            if (slot.t.Equals(0)) //item
            {
                // Slot ids are matched only within the list for the slot's own type, so an id
                // first seen as an item and later as a hero creates a second entry rather than
                // moving the first.
                for (int j = 0; j < m_ListSupplyItemInfo.Count; ++j)
                {
                    int slotID = m_ListSupplyItemInfo[j].m_SlotID;
                    if (slotID.Equals(slots[i].s))
                    {
                        m_ListSupplyItemInfo[j].RefreshData(slots[i]);
                        newUnit = true;
                        break;
                    }
                }
            }
            else
            {
                for (int j = 0; j < m_ListSupplyHeroInfo.Count; ++j)
                {
                    int slotID = m_ListSupplyHeroInfo[j].m_SlotID;
                    if (slotID.Equals(slots[i].s))
                    {
                        m_ListSupplyHeroInfo[j].RefreshData(slots[i]);
                        newUnit = true;
                        break;
                    }
                }
            }

            if (!newUnit)
            {
                if (slot.t.Equals(0)) //item
                {
                    m_ListSupplyItemInfo.Add(new RecvSupplyInfo(slots[i]));
                }
                else
                {
                    m_ListSupplyHeroInfo.Add(new RecvSupplyInfo(slots[i]));
                }
            }
        }

        // Sorting after the merge places appended slots in order among the existing ones.
        m_ListSupplyItemInfo.Sort(new Sort.Sort_Supply(true));
        m_ListSupplyHeroInfo.Sort(new Sort.Sort_Supply(true));
    }

    /// <summary>
    /// Performs the same merge as one pass of SetRefreshData but without sorting, so a new slot
    /// stays at the end of its list until the next sort; it also assumes both lists already exist.
    /// </summary>
    public void SetData(SupplySlot slot)
    {
        bool newUnit = false;

        if (slot.t.Equals(0))
        {
            for (int j = 0; j < m_ListSupplyItemInfo.Count; ++j)
            {
                if (m_ListSupplyItemInfo[j].m_SlotID.Equals(slot.s))
                {
                    m_ListSupplyItemInfo[j].RefreshData(slot);
                    newUnit = true;
                    break;
                }
            }
        }
        else
        {
            for (int j = 0; j < m_ListSupplyHeroInfo.Count; ++j)
            {
                if (m_ListSupplyHeroInfo[j].m_SlotID.Equals(slot.s))
                {
                    m_ListSupplyHeroInfo[j].RefreshData(slot);
                    newUnit = true;
                    break;
                }
            }
        }

        if (!newUnit)
        {
            if (slot.t.Equals(0)) //item
            {
                m_ListSupplyItemInfo.Add(new RecvSupplyInfo(slot));
            }
            else
            {
                m_ListSupplyHeroInfo.Add(new RecvSupplyInfo(slot));
            }
        }
    }

    public int GetItemListCount()
    {
        return m_ListSupplyItemInfo.Count;
    }

    public int GetHeroListCount()
    {
        return m_ListSupplyHeroInfo.Count;
    }

    /// <summary>
    /// ItemSupply 정보 리스트 안에 있는 Info 가져오기
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public RecvSupplyInfo GetSupplyItemInfo(int index)
    {
        if (m_ListSupplyItemInfo == null)
        {
            return null;
        }
        // An index at or past the end returns null instead of throwing.
        if (this.GetItemListCount() <= index)
        {
            return null;
        }
        return m_ListSupplyItemInfo[index];
    }

    /// <summary>
    /// HeroSupply 정보 리스트 안에 있는 Info 가져오기
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public RecvSupplyInfo GetSupplyHeroInfo(int index)
    {
        if (m_ListSupplyHeroInfo == null)
        {
            return null;
        }
        // Same bounds rule as GetSupplyItemInfo.
        if (this.GetHeroListCount() <= index)
        {
            return null;
        }
        return m_ListSupplyHeroInfo[index];
    }
}
