// Stand-in for the game server's hero area: equip, unequip, talent, enchant, token exchange, make from tokens.
using System.Collections.Generic;
using LitJson;

namespace GameServer
{
	public static class HeroRoutes
	{
		public const int Gold = 101;
		public const int Elixir = 102;
		public const int Diamond = 103;

		/// <summary>hero/setequip (Hero_SetEquip): the piece goes into slot 1-4 of the hero (taken off whoever wore it).</summary>
		[Route("hero/setequip")]
		static object SetEquip(RouteRequest req)
		{
			Hero_SetEquip body = req.Read<Hero_SetEquip>();
			Account a = req.Account;
			int index = FindHero(a, body.code);
			int equip = a.Equips.FindIndex(e => e.q == body.equipID);
			if (index < 0 || equip < 0 || body.slot < 1 || body.slot > 4)
				return req.Error(ServerError.UnknownCode, "unknown hero, equipment or slot");
			for (int i = 0; i < a.Heroes.Count; i++)
			{
				HeroInfo other = a.Heroes[i];
				for (int s = 1; s <= 4; s++)
				{
					if (GetSlot(other, s) == body.equipID)
						other = SetSlot(other, s, 0);
				}
				a.Heroes[i] = other;
			}
			a.Heroes[index] = SetSlot(a.Heroes[index], body.slot, body.equipID);
			return new Recv_Hero_SetEquip { rs = ResultCode.Success, sys = req.Sys(), hero = a.Heroes[index], equip = new List<EquipInfo> { a.Equips[equip] } };
		}

		/// <summary>hero/unequip (Hero_Unequip): slot 1-4 of the hero is emptied.</summary>
		[Route("hero/unequip")]
		static object Unequip(RouteRequest req)
		{
			Hero_Unequip body = req.Read<Hero_Unequip>();
			Account a = req.Account;
			int index = FindHero(a, body.code);
			if (index < 0 || body.slot < 1 || body.slot > 4)
				return req.Error(ServerError.UnknownCode, "unknown hero or slot");
			a.Heroes[index] = SetSlot(a.Heroes[index], body.slot, 0);
			return new Recv_Hero_SetEquip { rs = ResultCode.Success, sys = req.Sys(), hero = a.Heroes[index], equip = new List<EquipInfo>() };
		}

		/// <summary>
		/// hero/settalent (Hero_SetTalent): the hero's talent becomes the code sent: a talentInfo row for
		/// its cost (the gold of the next point, as UIPanel_HeroTemper_Upgrade shows it), or a passive
		/// skill of the hero for commonInfo 31 gold and 32 elixir (UIPanel_ChangeTemper).
		/// </summary>
		[Route("hero/settalent")]
		static object SetTalent(RouteRequest req)
		{
			Hero_SetTalent body = req.Read<Hero_SetTalent>();
			Account a = req.Account;
			int index = FindHero(a, body.code);
			if (index < 0)
				return req.Error(ServerError.UnknownCode, "unknown hero");
			HeroInfo hero = a.Heroes[index];
			List<Fee> fee = new List<Fee>();
			JsonData talent = TableData.Find("talentInfo", body.tCode);
			JsonData skills = TableData.Find("heroInfo", hero.c)["passiveSkill"];
			if (talent != null)
			{
				int level = hero.t == body.tCode ? 1 : 0;
				if (level < talent["cost"].Count)
					fee.Add(Fee.Create(Gold, (int)talent["cost"][level]));
			}
			else if (HasCode(skills, body.tCode))
			{
				fee.Add(Fee.Create(Gold, (int)CommonParam(31)));
				fee.Add(Fee.Create(Elixir, (int)CommonParam(32)));
			}
			else
				return req.Error(ServerError.UnknownCode, "unknown talent");
			object refused = Pay(req, fee);
			if (refused != null)
				return refused;
			hero.t = (int)body.tCode;
			a.Heroes[index] = hero;
			return new Recv_Hero_SetTalent { rs = ResultCode.Success, sys = req.Sys(), hero = hero };
		}

		/// <summary>
		/// hero/upgrade (Hero_Upgrade): the hero becomes the next enchant of its line; it costs the row's
		/// enhanceGold and enhanceElixir, the tokens sent and the essence sent, which together must make
		/// up the row's tokenAmount (one missing token = EssenceToToken essence).
		/// </summary>
		[Route("hero/upgrade")]
		static object Upgrade(RouteRequest req)
		{
			Hero_Upgrade body = req.Read<Hero_Upgrade>();
			Account a = req.Account;
			int index = FindHero(a, body.code);
			if (index < 0)
				return req.Error(ServerError.UnknownCode, "unknown hero");
			JsonData row = TableData.Find("heroInfo", a.Heroes[index].c);
			JsonData next = TableData.Rows("heroInfo").Find(r => TableData.Long(r, "prtHeroCode") == TableData.Long(row, "prtHeroCode")
				&& TableData.Long(r, "enhanced") == TableData.Long(row, "enhanced") + 1);
			if (next == null)
				return req.Error(ServerError.BadRequest, "highest enchant");
			int token = (int)TableData.Long(row, "tokenCode");
			int rate = System.Math.Max(1, (int)CommonParam(112));
			if (body.token < 0 || body.essence < 0 || body.token + body.essence / rate < TableData.Long(row, "tokenAmount")
				|| a.ItemCount(token) < body.token || a.User.ess < body.essence)
				return req.Error(ServerError.NotEnoughItem, "not enough tokens or essence");
			object refused = Pay(req, new List<Fee> { Fee.Create(Gold, (int)TableData.Long(row, "enhanceGold")), Fee.Create(Elixir, (int)TableData.Long(row, "enhanceElixir")) });
			if (refused != null)
				return refused;
			ItemInfo item = a.AddItem(token, -body.token);
			a.User.ess -= body.essence;

			long oldCode = a.Heroes[index].c;
			HeroInfo hero = a.Heroes[index];
			hero.c = TableData.Code(next);
			a.Heroes[index] = hero;
			MissionRoutes.Count(a, "heroGrade", (int)TableData.Long(next, "enhanced"), true);
			foreach (DeckInfo deck in a.Decks)
			{
				for (int i = 0; i < deck.hs.Count; i++)
				{
					if (deck.hs[i] == oldCode)
						deck.hs[i] = hero.c;
				}
			}
			return new Recv_Hero_Upgrade { rs = ResultCode.Success, sys = req.Sys(), hero = hero, items = new List<ItemInfo> { item }, decks = a.Decks, user = Props(a) };
		}

		/// <summary>hero/exchange (Hero_Exchange): each token sent becomes the essence that stands in for a token at enchant (EssenceToToken); none, or more than the account has, is refused.</summary>
		[Route("hero/exchange")]
		static object Exchange(RouteRequest req)
		{
			Hero_Exchange body = req.Read<Hero_Exchange>();
			Account a = req.Account;
			int essence = body.tokenCount * System.Math.Max(1, (int)CommonParam(112));
			if (essence <= 0 || a.ItemCount((int)body.tokenCode) < body.tokenCount)
				return req.Error(ServerError.NotEnoughItem, "no tokens or not enough tokens");
			ItemInfo item = a.AddItem((int)body.tokenCode, -body.tokenCount);
			a.User.ess += essence;
			return new Recv_Hero_Exchange { rs = ResultCode.Success, sys = req.Sys(), items = new List<ItemInfo> { item }, user = Props(a) };
		}

		/// <summary>hero/makehero (Hero_Make): the first-enchant hero of the token, for its makeTokenAmount tokens; a hero owned already is refused.</summary>
		[Route("hero/makehero")]
		static object Make(RouteRequest req)
		{
			Hero_Make body = req.Read<Hero_Make>();
			Account a = req.Account;
			JsonData row = TableData.Rows("heroInfo").Find(r => TableData.Long(r, "tokenCode") == body.tokenCode && TableData.Long(r, "enhanced") <= 1);
			if (row == null || FindHero(a, TableData.Code(row)) >= 0)
				return req.Error(ServerError.UnknownCode, "no hero to make from this token");
			int need = (int)TableData.Long(row, "makeTokenAmount");
			if (body.tokenCount < need || a.ItemCount((int)body.tokenCode) < need)
				return req.Error(ServerError.NotEnoughItem, "not enough tokens");
			ItemInfo item = a.AddItem((int)body.tokenCode, -need);
			HeroInfo hero = new HeroInfo { c = TableData.Code(row) };
			a.Heroes.Add(hero);
			return new Recv_Hero_Make { rs = ResultCode.Success, sys = req.Sys(), items = new List<ItemInfo> { item }, hero = hero, equips = new List<EquipInfo>() };
		}

		/// <summary>The hero of this code, or of this base (prtHeroCode) line at any enchant; -1 when not owned.</summary>
		public static int FindHero(Account a, long code)
		{
			int index = a.Heroes.FindIndex(h => h.c == code);
			if (index < 0)
				index = a.Heroes.FindIndex(h => TableData.Long(TableData.Find("heroInfo", h.c), "prtHeroCode") == code);
			return index;
		}

		static bool HasCode(JsonData list, long code)
		{
			for (int i = 0; list != null && list.IsArray && i < list.Count; i++)
			{
				if ((list[i].IsInt ? (int)list[i] : list[i].IsLong ? (long)list[i] : 0) == code)
					return true;
			}
			return false;
		}

		static long GetSlot(HeroInfo hero, int slot)
		{
			return slot == 1 ? hero.e1 : slot == 2 ? hero.e2 : slot == 3 ? hero.e3 : hero.e4;
		}

		static HeroInfo SetSlot(HeroInfo hero, int slot, long equipID)
		{
			if (slot == 1) hero.e1 = (int)equipID;
			else if (slot == 2) hero.e2 = (int)equipID;
			else if (slot == 3) hero.e3 = (int)equipID;
			else hero.e4 = (int)equipID;
			return hero;
		}

		public static long CommonParam(long code)
		{
			return TableData.Long(TableData.Find("commonInfo", code), "param");
		}

		/// <summary>The account's resources as a reply carries them.</summary>
		public static User_Property Props(Account a)
		{
			return new User_Property { gold = a.User.gold, elx = a.User.elx, dia = a.User.dia, hnr = a.User.hnr, ess = a.User.ess };
		}

		/// <summary>
		/// Takes the fees (101 gold, 102 elixir, 103 diamond, any other code an item) when the account
		/// has them all; else takes nothing and returns the refusal to send.
		/// </summary>
		public static object Pay(RouteRequest req, List<Fee> fees)
		{
			Account a = req.Account;
			if (fees == null)
				return null;
			foreach (Fee fee in fees)
			{
				if (fee == null || fee.value <= 0)
					continue;
				if (fee.type == Gold && a.User.gold < fee.value)
					return req.Error(ServerError.NotEnoughGold, "not enough gold");
				if (fee.type == Elixir && a.User.elx < fee.value)
					return req.Error(ServerError.NotEnoughElixir, "not enough elixir");
				if (fee.type == Diamond && a.User.dia < fee.value)
					return req.Error(ServerError.NotEnoughDiamond, "not enough diamonds");
				if (fee.type != Gold && fee.type != Elixir && fee.type != Diamond && a.ItemCount(fee.type) < fee.value)
					return req.Error(ServerError.NotEnoughItem, "not enough of item " + fee.type);
			}
			foreach (Fee fee in fees)
			{
				if (fee == null || fee.value <= 0)
					continue;
				if (fee.type == Gold) a.User.gold -= fee.value;
				else if (fee.type == Elixir) a.User.elx -= fee.value;
				else if (fee.type == Diamond) a.User.dia -= fee.value;
				else a.AddItem(fee.type, -fee.value);
			}
			return null;
		}
	}
}
