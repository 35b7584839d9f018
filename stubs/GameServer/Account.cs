// Stand-in for the game server's account record: one player's state, kept in memory in the client's own shapes.
using System.Collections.Generic;

namespace GameServer
{
	/// <summary>
	/// Everything the server knows of one account. Fields use the reply structs of the game, so a route
	/// copies them into its reply as they are.
	/// </summary>
	public class Account
	{
		public string Pid;
		public int PlatformType;
		public string Sid;
		/// <summary>0 at the start of the tutorial; 100 once it is done (game/newenter answers it).</summary>
		public int TutorialStep;
		public int Push = 1;
		public int NightPush = 1;
		public long NextEquipId = 1;

		public UserInfo User;
		public GrowInfo Grow;
		public List<DeckInfo> Decks = new List<DeckInfo>();
		public List<EquipInfo> Equips = new List<EquipInfo>();
		public List<HeroInfo> Heroes = new List<HeroInfo>();
		public List<int> Units = new List<int>();
		public List<UnitUpgrade> UnitUpgrades = new List<UnitUpgrade>();
		public List<int> OpenChapters = new List<int>();
		public List<int> OpenActs = new List<int>();
		public List<int> OpenStages = new List<int>();
		public List<int> ClearedStages = new List<int>();
		public List<ItemInfo> Items = new List<ItemInfo>();
		public List<Mail_Get> Mails = new List<Mail_Get>();
		public int NextMailId = 1;
		public List<SupplySlot> SupplySlots = new List<SupplySlot>();
		/// <summary>Unit code to the time (Unix seconds) its upgrade ends; UnitUpgrades' r is the seconds left when sent.</summary>
		public Dictionary<long, long> UnitUpgradeEnds = new Dictionary<long, long>();
		/// <summary>The stage entered and not yet exited (stage/enter, stage/spenter): its sequence id (0: none) and code.</summary>
		public long StageSeq;
		public int StageCode;
		public long NextStageSeq = 1;
		/// <summary>Supply slot number to the time (Unix seconds) its supply is done; draws and supplies started so far (they pick the next reward row).</summary>
		public Dictionary<int, long> SupplyEnds = new Dictionary<int, long>();
		public int Supplies;
		public int Draws;
		/// <summary>Limited shop products bought (c code, b count).</summary>
		public List<LimitShop> ShopLimits = new List<LimitShop>();
		/// <summary>Mission code to its progress count; missions whose reward was taken.</summary>
		public Dictionary<int, int> MissionCounts = new Dictionary<int, int>();
		public List<int> MissionsTaken = new List<int>();
		/// <summary>PVP wins in a row (the winningStreak missions; a loss ends it).</summary>
		public int WinStreak;
		/// <summary>Rewarded-ad views (nt next view time, vc views); sign-in ids linked ("ptype:pid").</summary>
		public AdsView Ads;
		public List<string> SocialIds = new List<string>();
		/// <summary>The welcome mail was put in the mailbox (MailRoutes, at the first mailbox/get).</summary>
		public bool WelcomeMailSent;
		/// <summary>PVP record (pvp/lobby; the match server's Gameover changes it, PvpRecord).</summary>
		public PvpInfo Pvp;
		/// <summary>Attendance (LobbyRoutes): the UTC day (Unix days) of the last entry; the day the account was made
		/// (no entry that day) until the tutorial ends (game/tutorial step 100 sets -1: its lobby is day 1); days attended.</summary>
		public long AttendDay = Reply.Now() / 86400;
		public int AttendDays;
		/// <summary>Idle elixir: the Unix time its stock counts from (Grow.gup is the gold's; each is collected apart).</summary>
		public long ElixirUp = Reply.Now();
		/// <summary>The season (AccountStore.Season) of the account's last game/lobby; the mission day (MissionRoutes.Day) its daily missions and PVP wins and honour of the day count in.</summary>
		public int Season;
		public long MissionDay = MissionRoutes.Day();

		public bool HasHero(long code)
		{
			return Heroes.Exists(h => h.c == code);
		}

		public int ItemCount(int code)
		{
			ItemInfo item = Items.Find(i => i.c == code);
			return item.t;
		}

		/// <summary>Adds to an item stack (negative takes away); returns the new stack as the client stores it.</summary>
		public ItemInfo AddItem(int code, int count)
		{
			int index = Items.FindIndex(i => i.c == code);
			ItemInfo item = index >= 0 ? Items[index] : new ItemInfo { c = code, t = 0 };
			item.t += count;
			if (index >= 0)
			{
				if (item.t > 0) Items[index] = item;
				else Items.RemoveAt(index);
			}
			else if (item.t > 0)
			{
				Items.Add(item);
			}
			return item;
		}

		public EquipInfo AddEquip(int code)
		{
			EquipInfo equip = new EquipInfo { q = NextEquipId++, c = code, l = 1, x = 0, b = 0 };
			Equips.Add(equip);
			return equip;
		}

		/// <summary>Adds player exp: while it reaches playerExpInfo's exp for the level, the level goes up and the rest carries over.</summary>
		public void AddExp(int exp)
		{
			User.exp += exp;
			for (long need; (need = TableData.Long(TableData.Find("playerExpInfo", User.lv), "exp")) > 0 && User.exp >= need; User.lv++)
				User.exp -= (int)need;
		}
	}
}
