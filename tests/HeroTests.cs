/*
 * Drives the hero, equipment, unit and deck screens by calling the game's own button handlers,
 * then checks both the server-side Account and the client's DataManager copy. Each test opens a
 * Session, prepares an account under its own id, changes that account's fields before logging in,
 * and then walks the panels in the order a player would. Replies take several engine frames, so
 * every check that depends on one goes through Frames.Until, whose false result on timeout fails
 * the Assert.True around it. The assertions assume a prepared account starts with 10000 gold and
 * three pieces of equipment.
 */
using System;
using System.Collections.Generic;
using GameServer;
using UnityEngine;
using Xunit;

/// Heroes, equipment, units and decks through the game's own panels against the server stand-in.
public class HeroTests
{
	/// The index-th active row of type T, once the list has built it.
	static T Row<T>(int index) where T : Component
	{
		// Waits until more than index rows of T are active, so index 0 needs one row; a timeout
		// fails with the type name and index in the message.
		Assert.True(Frames.Until(() => Session.All<T>().Count > index), typeof(T).Name + "[" + index + "] did not show");
		// The list is read again after the wait, so the row comes from the list as it stands once
		// it is long enough.
		return Session.All<T>()[index];
	}

	/// <summary>
	/// Assertions compare against the loaded language's text for a numeric key, not against fixed
	/// strings.
	/// </summary>
	static string Text(long key)
	{
		return LocalizationManager.Instance.GetTextValue(key);
	}

	static bool Box(string text)
	{
		// A missing box gives false rather than an exception, so Frames.Until can keep polling
		// until the message opens.
		UIPanel_Message box = Session.Find<UIPanel_Message>();
		return box != null && box.m_Label_Message.text == text;
	}

	static T Open<T>() where T : UI_Panel
	{
		// Fails the test if the panel is not visible within Frames.Until's default ten seconds.
		Assert.True(Frames.Until(() => UI.IsVisiblePanel<T>()), typeof(T).Name + " did not open");
		// The panel fills itself in its first frames.
		Frames.Until(() => false, 0.3f);
		return UI.GetPanel<T>();
	}

	static UIPanel_HeroManage OpenHeroes(Session s, string id)
	{
		// Every hero test starts from the hero management panel, reached through the main menu's
		// hero button.
		s.LoginToMainMenu(id);
		Session.Find<UIPanel_MainUI>().OnButton_Hero();
		return Open<UIPanel_HeroManage>();
	}

	/// The weapon list's first item, picked: its tooltip.
	static UIPanel_Tooltip_Item FirstWeapon(UIPanel_HeroManage heroes)
	{
		// The weapon tab is pressed first, so row 0 is read from the weapon list.
		heroes.OnButton_Weapon();
		Row<UIListItem_Equip>(0).OnButton_Click();
		return Open<UIPanel_Tooltip_Item>();
	}

	[Fact]
	public void RosterListsHeroesNotOwnedAndARowShowsItsDetail()
	{
		using (Session s = new Session())
		{
			UIPanel_HeroManage heroes = OpenHeroes(s, "hero-1");
			// The roster must list at least one hero the account does not own.
			Assert.Contains(DataManager.Instance.m_RecvHeroData.m_ListRecvHeroInfo, h => !h.m_Is_Have);
			Row<UIListItem_Hero>(1).OnButton_HeroInfo();
			heroes.OnButton_HeroDetail();
			// Row 1 is picked, so the detail tooltip must show the full name of the hero the panel
			// now holds.
			Assert.Equal(heroes.GetHeroInfo().GetData_FullName(), Open<UIPanel_Tooltip_Hero>().m_Label_Name.text);
		}
	}

	[Fact]
	public void EquipReachesTheServerAndWearingItAgainIsRefused()
	{
		using (Session s = new Session())
		{
			Account a = s.Prepare("hero-2");
			UIPanel_HeroManage heroes = OpenHeroes(s, "hero-2");
			long hero = heroes.GetHeroInfo().m_nCode;
			FirstWeapon(heroes).OnButton_Equip();
			// Equipping is checked on both sides: the account's hero gets a nonzero e1, and the
			// client's hero reports a nonzero code in equip slot 1.
			Assert.True(Frames.Until(() => a.Heroes.Find(h => h.c == hero).e1 != 0));
			Assert.True(Frames.Until(() => heroes.GetHeroInfo().GetItemEquipCode(1) != 0));

			// The worn piece is clicked in the hero's slot 0 and equipped again; the repeat must
			// bring up message 20054.
			Row<UISlotItem_HeroEquip>(0).OnButton_Click();
			Open<UIPanel_Tooltip_Item>().OnButton_Equip();
			Assert.True(Frames.Until(() => Box(Text(20054))));
		}
	}

	[Fact]
	public void PercentEquipmentAddsItsShareOfTheHerosAttack()
	{
		using (Session s = new Session())
		{
			Account a = s.Prepare("hero-6");
			a.Heroes.Add(new HeroInfo { c = 1007100 });
			// The q of the returned piece is the id that list rows report through GetEquipID,
			// which is how the staff's row is found below.
			long staff = a.AddEquip(5100003).q;
			UIPanel_HeroManage heroes = OpenHeroes(s, "hero-6");
			heroes.SetHeroInfo(DataManager.Instance.m_RecvHeroData.GetRecvHeroInfo(1007100), false);
			heroes.OnButton_Weapon();
			Assert.True(Frames.Until(() => Session.All<UIListItem_Equip>().Exists(r => r.GetEquipID() == staff)));
			Session.All<UIListItem_Equip>().Find(r => r.GetEquipID() == staff).OnButton_Click();
			Open<UIPanel_Tooltip_Item>().OnButton_Equip();
			Assert.True(Frames.Until(() => heroes.GetHeroInfo().GetItemEquipCode(1) == staff));
			// The hero picked again shows Mira's attack 160 and the Oak Staff's 25 and 2.0% of 160 (3).
			heroes.SetHeroInfo(heroes.GetHeroInfo(), false);
			// The bonus after the bracketed tag is the staff's 25 plus 3 from 2.0% of 160: 25 + 3
			// = 28.
			Assert.Equal("160 [519d24]+28", heroes.m_Label_Attack.text);
		}
	}

	[Fact]
	public void TokensMakeAHeroAndTooFewShowTheMessage()
	{
		using (Session s = new Session())
		{
			Account a = s.Prepare("hero-3");
			// Ten tokens of 6007100 and five of 6010100: hero 1010100 is refused with message 315,
			// hero 1007100 is made.
			a.AddItem(6007100, 10);
			a.AddItem(6010100, 5);
			UIPanel_HeroManage heroes = OpenHeroes(s, "hero-3");
			heroes.SetHeroInfo(DataManager.Instance.m_RecvHeroData.GetRecvHeroInfo(1010100), false);
			Session.Find<UITooltip_HeroInfo>().OnButton_HeroMake();
			Assert.True(Frames.Until(() => Box(Text(315))));
			Assert.False(a.HasHero(1010100));

			// The refusal's message is closed before hero 1007100 is picked through the same
			// tooltip.
			Session.Find<UIPanel_Message>().OnButton_OK();
			heroes.SetHeroInfo(DataManager.Instance.m_RecvHeroData.GetRecvHeroInfo(1007100), false);
			Session.Find<UITooltip_HeroInfo>().OnButton_HeroMake();
			Open<UIPanel_Gacha_Result>();
			Assert.True(a.HasHero(1007100));
			// Making the hero used all ten of its tokens, from 10 to 0.
			Assert.Equal(0, a.ItemCount(6007100));
			Assert.True(DataManager.Instance.m_RecvHeroData.GetRecvHeroInfo(1007100).m_Is_Have);
		}
	}

	[Fact]
	public void EnchantWithoutGoldShowsItsToastAndTokensBecomeEssence()
	{
		using (Session s = new Session())
		{
			Account a = s.Prepare("hero-4");
			// With 500 gold the enchant is refused with toast 20045, and every owned hero's
			// heroInfo row reads enhanced as 1.
			a.User.gold = 500;
			OpenHeroes(s, "hero-4").OnButton_Enchant();
			UIPanel_HeroEnchant enchant = Open<UIPanel_HeroEnchant>();
			enchant.OnButton_Enchant();
			Assert.True(Session.Toast(20045));
			Assert.True(a.Heroes.TrueForAll(h => TableData.Long(TableData.Find("heroInfo", h.c), "enhanced") == 1));

			// Row 0 is the essence; row 2 holds another hero's tokens, which cannot go into the slots.
			Row<UIListItem_HeroToken>(2).OnButton_Select();
			// Selecting another hero's tokens is refused with message 20081, which is closed
			// before the exchange panel opens.
			Assert.True(Frames.Until(() => Box(Text(20081))));
			Session.Find<UIPanel_Message>().OnButton_OK();

			enchant.OnButton_TokenExchange();
			UIPanel_HeroOmnipotence_Change exchange = Open<UIPanel_HeroOmnipotence_Change>();
			// The hero enchant message sends a single token of the last hero's row: it becomes essence.
			Row<UIListItem_HeroToken>(3).OnButton_EssenceExchange();
			Open<UIPanel_HeroEnchant_Message>().OnButton_EssenceExchange();
			// Waits for the account to gain essence and for the client's m_Essence to match it
			// exactly; one keeps that amount as the baseline for the slot exchange.
			Assert.True(Frames.Until(() => a.User.ess > 0 && DataManager.Instance.m_RecvUserData.m_Essence == a.User.ess));
			int one = a.User.ess;
			// The enchanted hero's own tokens are in use; another hero's ten go into a slot.
			foreach (UIListItem_HeroToken row in Session.All<UIListItem_HeroToken>())
				row.OnButton_Select();
			exchange.OnButton_Exchange();
			// Each slot is its own request, and their replies may come in any order.
			Assert.True(Frames.Until(() => a.User.ess > one && DataManager.Instance.m_RecvUserData.m_Essence > one));
		}
	}

	[Fact]
	public void TalentWithoutElixirShowsItsToastAndATalentPointIsSet()
	{
		using (Session s = new Session())
		{
			Account a = s.Prepare("hero-5");
			// With 100 elixir the talent change is refused with toast 20069 and the hero's t stays
			// 0.
			a.User.elx = 100;
			UIPanel_HeroManage heroes = OpenHeroes(s, "hero-5");
			long hero = heroes.GetHeroInfo().m_nCode;
			heroes.OnButton_Skill();
			Open<UIPanel_Tooltip_SKill>().OnButton_ChangeBuff();
			UIPanel_ChangeTemper change = Open<UIPanel_ChangeTemper>();
			change.OnButton_Temper_1();
			change.OnButton_ChangeTemper();
			Assert.True(Session.Toast(20069));
			Assert.Equal(0, a.Heroes.Find(h => h.c == hero).t);

			heroes.OnButton_Temper();
			Open<UIPanel_HeroTemper>();
			Row<UISlotItem_HeroTemper>(0).OnButton_Click();
			Open<UIPanel_HeroTemper_Upgrade>().OnButton_Upgrade();
			// The temper upgrade on slot 0 sets t to 9400001 and costs 100 gold, so 10000 becomes
			// 9900.
			Assert.True(Frames.Until(() => a.Heroes.Find(h => h.c == hero).t == 9400001));
			Assert.Equal(10000 - 100, a.User.gold);
		}
	}

	[Fact]
	public void EquipLevelUpNeedsAMaterialAndRaisesTheLevel()
	{
		using (Session s = new Session())
		{
			Account a = s.Prepare("equip-1");
			UIPanel_HeroManage heroes = OpenHeroes(s, "equip-1");
			FirstWeapon(heroes).OnButton_Upgrade();
			UIPanel_HeroEquipLevelUP levelUp = Open<UIPanel_HeroEquipLevelUP>();
			// A level-up with no material picked gives message 20032.
			levelUp.OnButton_Upgrade();
			Assert.True(Frames.Until(() => Box(Text(20032))));

			Session.Find<UIPanel_Message>().OnButton_OK();
			// Rows 1 and 2 are picked as materials; the upgrade must leave one of the three
			// pieces, at level 2, so both materials are used up.
			Row<UIListItem_Equip>(1).OnButton_Click();
			Row<UIListItem_Equip>(2).OnButton_Click();
			levelUp.OnButton_Upgrade();
			Open<UIPanel_HeroEquipLevelUP_Result>();
			Assert.Single(a.Equips);
			Assert.Equal(2, a.Equips[0].l);
		}
	}

	[Fact]
	public void LevelSortOrdersTheEquipmentByLevel()
	{
		using (Session s = new Session())
		{
			Account a = s.Prepare("equip-sort");
			// Both added pieces copy the first piece's code, so they differ only in level and
			// position.
			EquipInfo high = a.AddEquip(a.Equips[0].c);
			high.l = 3;
			// high is written back over the list's last entry, so the account holds it at level 3.
			a.Equips[a.Equips.Count - 1] = high;
			EquipInfo low = a.AddEquip(a.Equips[0].c);
			UIPanel_HeroManage heroes = OpenHeroes(s, "equip-sort");
			heroes.OnButton_Sort();
			heroes.OnButton_Sort_3();
			// Waits for five rows: the three prepared pieces plus the two added.
			Row<UIListItem_Equip>(4);
			// The sort starts upwards: the piece at level 3 follows the later one of its kind at level 1.
			Assert.True(Frames.Until(() => Session.All<UIListItem_Equip>().FindIndex(r => r.GetEquipID() == high.q) > Session.All<UIListItem_Equip>().FindIndex(r => r.GetEquipID() == low.q)));
		}
	}

	[Fact]
	public void EquipSellPaysGoldAndDisassembleWithNothingPickedIsRefused()
	{
		using (Session s = new Session())
		{
			Account a = s.Prepare("equip-2");
			UIPanel_HeroManage heroes = OpenHeroes(s, "equip-2");
			FirstWeapon(heroes).OnButton_Devision();
			UIPanel_HeroEquipDivision division = Open<UIPanel_HeroEquipDivision>();
			// Selling pays 100 gold (10000 to 10100) and takes one of three pieces, leaving 2.
			division.OnButton_Sell();
			Assert.True(Frames.Until(() => Box(Text(372))));
			Assert.Equal(2, a.Equips.Count);
			Assert.Equal(10100, a.User.gold);

			Session.Find<UIPanel_Message>().OnButton_OK();
			// Disassemble with nothing picked gives message 20032 and the count stays at 2.
			division.OnButton_Disassemble();
			Assert.True(Frames.Until(() => Box(Text(20032))));
			Assert.Equal(2, a.Equips.Count);
		}
	}

	[Fact]
	public void DisassembledEquipPaysElixirIntoTheTopBarAtOnce()
	{
		using (Session s = new Session())
		{
			Account a = s.Prepare("equip-3");
			UIPanel_HeroManage heroes = OpenHeroes(s, "equip-3");
			FirstWeapon(heroes).OnButton_Devision();
			Open<UIPanel_HeroEquipDivision>().OnButton_Disassemble();
			Assert.True(Frames.Until(() => UI.IsVisiblePanel<UIPanel_HeroEquipDivision_Result>()));
			// Disassembly must raise elixir above the starting 5000, and the client's m_nElixir
			// must already equal the account's with no further request.
			Assert.True(a.User.elx > 5000);
			Assert.Equal(a.User.elx, DataManager.Instance.m_RecvUserData.m_nElixir);
		}
	}

	[Fact]
	public void UnitUpgradeStartsIsRefusedEarlyWithoutDiamondsAndEndsOnTime()
	{
		using (Session s = new Session())
		{
			Account a = s.Prepare("unit-1");
			// With 10 diamonds: starting the upgrade takes 1000 gold (10000 to 9000), and the
			// instant finish is refused with toast 740.
			a.User.dia = 10;
			s.LoginToMainMenu("unit-1");
			Session.Find<UIPanel_MainUI>().OnButton_Unit();
			UIPanel_UnitManage units = Open<UIPanel_UnitManage>();
			units.OnButton_Upgrade();
			Open<UIPanel_UnitUpgrade>().OnButton_Upgrade();
			Assert.True(Frames.Until(() => DataManager.Instance.m_RecvUnitData.GetListRecvUpgradeUnitInfoCount() == 1));
			UnitUpgrade upgrade = a.UnitUpgrades[0];
			Assert.Equal(9000, a.User.gold);

			units.OnButton_JustComplete();
			Open<UIPanel_UnitUpgrade>().OnButton_JustComplete();
			Assert.True(Session.Toast(740));

			UI.SetVisiblePanel<UIPanel_UnitUpgrade>(false);
			// The upgrade panel is hidden and the upgrade's end is set one unit before
			// Reply.Now(), so finishing it is accepted.
			a.UnitUpgradeEnds[upgrade.c] = Reply.Now() - 1;
			units.OnButton_UpgradeComplete();
			// The finished unit appears on the client under upgrade.n and in the account's units,
			// and the upgrade entry is gone.
			Assert.True(Frames.Until(() => DataManager.Instance.m_RecvUnitData.GetRecvUnitInfo(upgrade.n) != null));
			Assert.Contains((int)upgrade.n, a.Units);
			Assert.Empty(a.UnitUpgrades);
			// The finished upgrade's reminder goes with it.
			Assert.Empty(OptionManager.GetString("Push_Message_Unit_0"));
		}
	}

	[Fact]
	public void DeckIsNamedSavedAndAnEmptyHeroSlotIsRefused()
	{
		using (Session s = new Session())
		{
			Account a = s.Prepare("deck-1");
			s.LoginToMainMenu("deck-1");
			Session.Find<UIPanel_MainUI>().OnButton_Deck();
			UIPanel_DeckMode deck = Open<UIPanel_DeckMode>();
			Session.Find<UI_DeckInfo>().m_Input_DeckName.value = "Alpha";
			// The name Alpha is saved to deck 0 and confirmed by a message that must be closed
			// before the unit list is used.
			Session.Find<UI_DeckInfo>().SetDeckEdit_Name();
			Assert.True(Frames.Until(() => Session.Find<UIPanel_Message>() != null));
			Assert.Equal("Alpha", a.Decks[0].name);
			Session.Find<UIPanel_Message>().OnButton_OK();
			deck.OnButton_Unit();
			Row<UIListItem_Unit>(2).OnButton_InsertUnit();
			deck.OnButton_Save();
			Assert.True(Frames.Until(() => !UI.IsVisiblePanel<UIPanel_DeckMode>()));
			// Adding unit row 2 and saving gives six units and closes the deck panel.
			Assert.Equal(6, a.Decks[0].us.Count);

			Session.Find<UIPanel_MainUI>().OnButton_Deck();
			deck = Open<UIPanel_DeckMode>();
			// Emptying hero slot 0 and saving is refused with text 20040 formatted with 1, and the
			// deck keeps its three heroes.
			Row<UISlotItem_DeckHero>(0).OnButton_SlotPutHero();
			deck.OnButton_Save();
			Assert.True(Frames.Until(() => Box(string.Format(Text(20040), 1))));
			Assert.Equal(3, a.Decks[0].hs.FindAll(h => h != 0).Count);
		}
	}
}
