using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Shows what a draw, a make, a claim or an upgrade gave: one UIListItem_Item per reward (hero,
/// unit, equipment, item or resource) under m_Transform_Grid, revealed with its effect. A ten-draw
/// (gacha and ten or more rewards) uses the ten-draw reveal.
/// </summary>
public class UIPanel_Gacha_Result : UI_Panel
{
	// Item codes of the resources a mail can give.
	private const int CODE_GOLD = 101;
	private const int CODE_ELIXIR = 102;
	private const int CODE_DIAMOND = 103;
	private const int CODE_ESSENCE = 105;
	private const int CODE_HONOR = 104;

	public GameObject m_Prefab_Item;
	public Transform m_Transform_Grid;

	private List<UIListItem_Item> m_ListItem = new List<UIListItem_Item>();

	protected override void OnAwake()
	{
		UI.AddPanel(this);
		EnableFade(0.2f, 0.15f);
	}

	private void Clear()
	{
		for (int i = 0; i < m_ListItem.Count; ++i)
		{
			if (m_ListItem[i] != null)
				Destroy(m_ListItem[i].gameObject);
		}
		m_ListItem.Clear();
	}

	private void Show(List<UnityAction<UIListItem_Item>> rewards, bool gacha)
	{
		Clear();
		bool ten = gacha && rewards.Count >= 10;
		for (int i = 0; i < rewards.Count; ++i)
		{
			GameObject obj = Instantiate(m_Prefab_Item, m_Transform_Grid);
			UIListItem_Item item = obj.GetComponent<UIListItem_Item>();
			if (item == null)
				continue;
			m_ListItem.Add(item);
			item.SetView();
			rewards[i](item);
			if (ten)
				item.SetGacha_Ten(i == 0, true);
			else
				item.ViewItem(i == 0, true, gacha);
		}
	}

	private static void AddItem(List<UnityAction<UIListItem_Item>> rewards, int code, long count)
	{
		if (count <= 0)
			return;
		ItemInfo info = new ItemInfo();
		info.c = code;
		info.t = (int)count;
		rewards.Add((item) => item.SetData(info));
	}

	public void SetData(List<ItemInfo> items, bool gacha)
	{
		List<UnityAction<UIListItem_Item>> rewards = new List<UnityAction<UIListItem_Item>>();
		if (items != null)
			foreach (ItemInfo info in items)
				rewards.Add((item) => item.SetData(info));
		Show(rewards, gacha);
	}

	public void SetData(List<EquipInfo> equips, bool gacha)
	{
		List<UnityAction<UIListItem_Item>> rewards = new List<UnityAction<UIListItem_Item>>();
		if (equips != null)
			foreach (EquipInfo info in equips)
				rewards.Add((item) => item.SetData(info));
		Show(rewards, gacha);
	}

	public void SetData(List<HeroInfo> heroes, bool gacha)
	{
		List<UnityAction<UIListItem_Item>> rewards = new List<UnityAction<UIListItem_Item>>();
		if (heroes != null)
			foreach (HeroInfo info in heroes)
				rewards.Add((item) => item.SetData(info));
		Show(rewards, gacha);
	}

	/// <summary>
	/// Units by code.
	/// </summary>
	public void SetData(List<int> units, bool gacha)
	{
		List<UnityAction<UIListItem_Item>> rewards = new List<UnityAction<UIListItem_Item>>();
		if (units != null)
			foreach (int code in units)
				rewards.Add((item) => item.SetData(code));
		Show(rewards, gacha);
	}

	/// <summary>
	/// The reward of a completed mission (its table row: gold, elixir, items).
	/// </summary>
	public void SetData(RecvMissionInfo info)
	{
		List<UnityAction<UIListItem_Item>> rewards = new List<UnityAction<UIListItem_Item>>();
		dailyMissionInfo row = info != null ? info.GetTableData() : null;
		if (row != null)
		{
			AddItem(rewards, CODE_GOLD, row.rewardGold);
			AddItem(rewards, CODE_ELIXIR, row.rewardElixir);
			if (row.rewardItem != null)
				foreach (longint reward in row.rewardItem)
					AddItem(rewards, (int)reward.lValue, reward.nValue);
		}
		Show(rewards, false);
	}

	public void SetData_HeroMake(HeroInfo hero)
	{
		List<HeroInfo> heroes = new List<HeroInfo>();
		heroes.Add(hero);
		SetData(heroes, false);
		m_BackToHeroManage = true;
	}

	// A make hides the hero screen under this panel (Recv_Packet_Hero_Make); closing brings it back.
	private bool m_BackToHeroManage = false;

	public override void OnButtonClose()
	{
		SetVisible(false);
		if (m_BackToHeroManage)
			UI.SetVisiblePanel<UIPanel_HeroManage>(true);
		m_BackToHeroManage = false;
	}

	/// <summary>
	/// What a claimed mail gave: the resource gains, equipment, items and a hero (code 0: none).
	/// </summary>
	public void SetData_Mail_Recv(int gold, int elixir, int diamond, int essence, int honor, List<EquipInfo> equips, List<ItemInfo> items, HeroInfo hero)
	{
		List<UnityAction<UIListItem_Item>> rewards = new List<UnityAction<UIListItem_Item>>();
		AddItem(rewards, CODE_GOLD, gold);
		AddItem(rewards, CODE_ELIXIR, elixir);
		AddItem(rewards, CODE_DIAMOND, diamond);
		AddItem(rewards, CODE_ESSENCE, essence);
		AddItem(rewards, CODE_HONOR, honor);
		AddRewards(rewards, hero, equips, items);
		Show(rewards, false);
	}

	public void SetData_SupplyComplete(HeroInfo hero, List<EquipInfo> equips, List<ItemInfo> items)
	{
		List<UnityAction<UIListItem_Item>> rewards = new List<UnityAction<UIListItem_Item>>();
		AddRewards(rewards, hero, equips, items);
		Show(rewards, true);
	}

	private static void AddRewards(List<UnityAction<UIListItem_Item>> rewards, HeroInfo hero, List<EquipInfo> equips, List<ItemInfo> items)
	{
		if (hero.c != 0)
			rewards.Add((item) => item.SetData(hero));
		if (equips != null)
			foreach (EquipInfo info in equips)
				rewards.Add((item) => item.SetData(info));
		if (items != null)
			foreach (ItemInfo info in items)
				rewards.Add((item) => item.SetData(info));
	}

	/// <summary>
	/// The hero after its enchant.
	/// </summary>
	public void SetEnchantHeroInfo(RecvHeroInfo heroInfo)
	{
		HeroInfo hero = new HeroInfo();
		if (heroInfo != null)
			hero.c = heroInfo.m_nCode;
		// The enchant panel stays under this one: closing returns to it, not to the hero screen.
		SetData(new List<HeroInfo> { hero }, false);
	}

	/// <summary>
	/// The unit an upgrade made (newunit replaces oldunit).
	/// </summary>
	public void SetUpgradeUnitInfo(long oldunit, long newunit)
	{
		List<int> units = new List<int>();
		units.Add((int)newunit);
		SetData(units, false);
	}
}
