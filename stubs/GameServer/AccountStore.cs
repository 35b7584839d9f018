// Stand-in for the game server's account database: accounts in memory, keyed by login id and session.
using System;
using System.Collections.Generic;
using LitJson;

namespace GameServer
{
	/// <summary>
	/// Accounts of one server run. A new account gets a starting set read from the shipped tables.
	/// </summary>
	public class AccountStore
	{
		readonly Dictionary<string, Account> m_ByPid = new Dictionary<string, Account>();
		readonly Dictionary<string, Account> m_BySid = new Dictionary<string, Account>();
		int m_NextUid = 1000;
		/// <summary>When this run started: seasons of 7 days count from it.</summary>
		readonly long m_Started = Reply.Now();
		const long SeasonSeconds = 7 * 86400;

		/// <summary>Every account of this run (the PVP ranking lists them).</summary>
		public IEnumerable<Account> All { get { return m_ByPid.Values; } }

		public Account FindBySession(string sid)
		{
			Account account;
			if (!string.IsNullOrEmpty(sid) && m_BySid.TryGetValue(sid, out account))
				return account;
			return null;
		}

		public Account FindByPid(string pid)
		{
			Account account;
			m_ByPid.TryGetValue(pid ?? string.Empty, out account);
			return account;
		}

		/// <summary>The account a sign-in id ("ptype:pid") was linked to by connectsocial; null when none.</summary>
		public Account FindBySocial(string key)
		{
			foreach (Account account in m_ByPid.Values)
			{
				if (account.SocialIds.Contains(key))
					return account;
			}
			return null;
		}

		/// <summary>The current season's number (1 from the start of this run) and the Unix time it ends.</summary>
		public int Season()
		{
			return (int)((Reply.Now() - m_Started) / SeasonSeconds) + 1;
		}

		public long SeasonEnd()
		{
			return m_Started + Season() * SeasonSeconds;
		}

		/// <summary>Finds the account of a login id, or makes a new one; either way it gets a new session.</summary>
		public Account Login(int ptype, string pid)
		{
			Account account = FindByPid(pid);
			if (account == null)
			{
				account = NewAccount(ptype, pid);
				m_ByPid[pid] = account;
			}
			if (account.Sid != null)
				m_BySid.Remove(account.Sid);
			account.Sid = Guid.NewGuid().ToString("N");
			m_BySid[account.Sid] = account;
			return account;
		}

		Account NewAccount(int ptype, string pid)
		{
			long now = Reply.Now();
			Account a = new Account { Pid = pid, PlatformType = ptype, TutorialStep = 0, Season = Season() };

			// A few heroes: the first three of the first enhance level.
			foreach (JsonData row in TableData.Rows("heroInfo"))
			{
				if (a.Heroes.Count >= 3) break;
				if (TableData.Long(row, "enhanced") <= 1)
				{
					a.Heroes.Add(new HeroInfo { c = TableData.Code(row) });
					int token = (int)TableData.Long(row, "tokenCode");
					if (token > 0)
						a.AddItem(token, 10);
				}
			}
			// Every unit of the first upgrade level.
			foreach (JsonData row in TableData.Rows("unitInfo"))
			{
				if (TableData.Long(row, "upgraded") <= 1)
					a.Units.Add((int)TableData.Code(row));
			}
			// One of each of the first three pieces of equipment.
			List<JsonData> equips = TableData.Rows("equipInfo");
			for (int i = 0; i < equips.Count && i < 3; i++)
				a.AddEquip((int)TableData.Code(equips[i]));

			DeckInfo deck = new DeckInfo { did = 1, name = "Deck 1", hs = new List<long>(), us = new List<long>() };
			foreach (HeroInfo hero in a.Heroes)
				deck.hs.Add(hero.c);
			for (int i = 0; i < a.Units.Count && i < 2; i++)
			{
				deck.us.Add(a.Units[i]);
				deck.us.Add(1);
			}
			a.Decks.Add(deck);

			List<long> profiles = TableData.Codes("profileInfo");
			List<long> nations = TableData.Codes("countryInfo");
			a.User = new UserInfo
			{
				id = pid,
				uid = ++m_NextUid,
				name = pid,
				lv = 1,
				exp = 0,
				gold = 10000,
				elx = 5000,
				dia = 500,
				st = 30,
				stmax = 30,
				sttk = now,
				pic = profiles.Count > 0 ? (int)profiles[0] : 0,
				na = nations.Count > 0 ? (int)nations[0] : 0,
				deck = deck.did,
				hnr = 0,
				grd = 0,
				wp = 0,
				ess = 0,
			};
			a.Grow = new GrowInfo { gdr = 3600, gold = 0, ggn = 100, gmx = 1000, gup = now, elx = 0, egn = 50, emx = 500 };

			// The first chapter, its first act and that act's first stage are open.
			List<JsonData> chapters = TableData.Rows("chapterInfo");
			if (chapters.Count > 0)
			{
				int chapter = (int)TableData.Code(chapters[0]);
				a.OpenChapters.Add(chapter);
				JsonData act = TableData.Rows("actInfo").Find(r => TableData.Long(r, "chapter") == chapter);
				if (act != null)
				{
					a.OpenActs.Add((int)TableData.Code(act));
					JsonData stages = act["stage"];
					if (stages.IsArray && stages.Count > 0)
						a.OpenStages.Add((int)stages[0]);
				}
			}

			// Supply: the free item slots (slotExtendDia's 0 prices; the rest up to makingInfo's defaultSupplySlot,
			// the most item slots, are bought with supply/extend) and one hero slot numbered after them, all empty.
			JsonData making = TableData.Rows("makingInfo").Count > 0 ? TableData.Rows("makingInfo")[0] : null;
			int slots = 0;
			if (making != null && ((System.Collections.IDictionary)making).Contains("slotExtendDia"))
				foreach (JsonData price in making["slotExtendDia"])
					if ((int)price == 0) slots++;
			int most = making != null ? (int)TableData.Long(making, "defaultSupplySlot") : slots;
			for (int i = 1; i <= slots; i++)
				a.SupplySlots.Add(new SupplySlot { s = i, t = 0, r = 0, d = 0 });
			a.SupplySlots.Add(new SupplySlot { s = most + 1, t = (int)SupplySlotType.Hero, r = 0, d = 0 });

			return a;
		}
	}
}
