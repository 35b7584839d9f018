using System.Collections.Generic;

/// <summary>
/// The account's items. An ItemInfo from the server carries the item code (c) and the count the
/// account now has (t); hero tokens are also kept apart in m_List_HeroToken.
/// </summary>
public class RecvItemData
{
	public List<RecvItemInfo> m_List_Item;
	public List<RecvItemInfo> m_List_HeroToken;

	public RecvItemData()
	{
		m_List_Item = new List<RecvItemInfo>();
		m_List_HeroToken = new List<RecvItemInfo>();
	}

	/// <summary>
	/// Takes the counts the server sends: with bAll every item is replaced, otherwise the items
	/// listed get their new count (a count of 0 or less removes the item). isNew marks them new.
	/// </summary>
	public void SetData(List<ItemInfo> items, bool bAll, bool isNew = false)
	{
		if (bAll)
		{
			m_List_Item.Clear();
			m_List_HeroToken.Clear();
		}
		if (items == null)
			return;

		for (int i = 0; i < items.Count; ++i)
		{
			if (items[i].t <= 0)
			{
				RemoveItem(items[i].c);
				continue;
			}
			RecvItemInfo info = GetOrAdd(items[i].c);
			info.m_nCount = items[i].t;
			if (isNew)
				info.m_IsNew = true;
		}
	}

	/// <summary>
	/// Adds the amounts to what the account has (the stacks an equipment disassembly gives).
	/// </summary>
	public void AddData(List<ItemInfo> items)
	{
		if (items == null)
			return;
		for (int i = 0; i < items.Count; ++i)
		{
			// Elixir (102) is the account's resource that the top bar shows, not a stack.
			if (items[i].c == 102)
			{
				DataManager.Instance.m_RecvUserData.SetElixir(DataManager.Instance.m_RecvUserData.m_nElixir + items[i].t);
				continue;
			}
			RecvItemInfo info = GetOrAdd(items[i].c);
			info.m_nCount += items[i].t;
		}
	}

	/// <summary>
	/// Marks the items a reply newly gave as new (their amounts come with AddData).
	/// </summary>
	public void SetNewData(List<ItemInfo> items)
	{
		if (items == null)
			return;
		for (int i = 0; i < items.Count; ++i)
		{
			RecvItemInfo info = GetOrAdd(items[i].c);
			info.m_IsNew = true;
		}
	}

	/// <summary>
	/// What the new counts give compared with the stored ones (code and gain), before they are
	/// stored; with bAll the items without gain are listed too.
	/// </summary>
	public List<ItemInfo> CheckData(List<ItemInfo> items, bool bAll)
	{
		List<ItemInfo> list = new List<ItemInfo>();
		if (items == null)
			return list;
		for (int i = 0; i < items.Count; ++i)
		{
			RecvItemInfo info = GetItemInfo(items[i].c);
			ItemInfo gain = new ItemInfo();
			gain.c = items[i].c;
			gain.t = items[i].t - (info != null ? info.m_nCount : 0);
			if (gain.t > 0 || bAll)
				list.Add(gain);
		}
		return list;
	}

	public RecvItemInfo GetItemInfo(long code)
	{
		for (int i = 0; i < m_List_Item.Count; ++i)
		{
			if (m_List_Item[i].m_nCode == code)
				return m_List_Item[i];
		}
		return null;
	}

	public RecvItemInfo GetItemInfo_Token(long tokenCode)
	{
		for (int i = 0; i < m_List_HeroToken.Count; ++i)
		{
			if (m_List_HeroToken[i].m_nCode == tokenCode)
				return m_List_HeroToken[i];
		}
		return null;
	}

	public void RemoveItem(long code)
	{
		m_List_Item.RemoveAll(x => x.m_nCode == code);
		m_List_HeroToken.RemoveAll(x => x.m_nCode == code);
	}

	// The account's item of that code, made with no count when it has none.
	private RecvItemInfo GetOrAdd(long code)
	{
		RecvItemInfo found = GetItemInfo(code);
		if (found != null)
			return found;
		ItemInfo item = new ItemInfo();
		item.c = (int)code;
		RecvItemInfo info = new RecvItemInfo(item);
		m_List_Item.Add(info);
		if (info.GetItemType_HeroToken())
			m_List_HeroToken.Add(info);
		return info;
	}
}
