// Stand-in for the game server's debug area: the cheat panel's requests (debug/usermod, item/adds, equip/adds, hero/add, unit/add).
using System.Collections.Generic;
using LitJson;

namespace GameServer
{
	public static class DebugRoutes
	{
		/// <summary>
		/// Adds what the request names (AddExp exp, AddGold gold, AddDia dia, AddElixir elx, AddStamina st,
		/// AddHonor hnr, AddToken token: universal essence) and answers the account's totals in one "user"
		/// block that each Recv_Add* reads its fields from.
		/// </summary>
		[Route("debug/usermod")]
		static object UserMod(RouteRequest req)
		{
			JsonData body = JsonMapper.ToObject(req.Body);
			req.Account.AddExp(Number(body, "exp"));
			UserInfo u = req.Account.User;
			u.gold += Number(body, "gold");
			u.dia += Number(body, "dia");
			u.elx += Number(body, "elx");
			u.st += Number(body, "st");
			u.hnr += Number(body, "hnr");
			u.ess += Number(body, "token");
			req.Account.User = u;

			JsonData user = Reply.ToData(UserRoutes.Property(req.Account));
			user["lv"] = u.lv;
			user["exp"] = u.exp;
			user["st"] = u.st;
			user["sttk"] = u.sttk;
			JsonData reply = Reply.ToData(new Recv_AddGold { rs = ResultCode.Success, sys = req.Sys() });
			reply["user"] = user;
			return reply;
		}

		/// <summary>Cheat items (ItemAdds: codes[i] counts[i] each): the stacks as they now are; no codes, or a code that is no
		/// resource or supply ticket and that no table holds (a hero token of heroInfo, a unit of unitInfo, a piece of equipInfo), is refused.</summary>
		[Route("item/adds")]
		static object ItemAdds(RouteRequest req)
		{
			ItemAdds body = req.Read<ItemAdds>();
			if (body.codes == null || body.codes.Count == 0 || body.counts == null || body.counts.Count != body.codes.Count)
				return req.Error(ServerError.BadRequest, "no items");
			if (!body.codes.TrueForAll(c => c <= ShopRoutes.Essence && c >= ShopRoutes.Gold || c == ShopRoutes.GoldTicket || c == ShopRoutes.InstantTicket || TableData.Rows("heroInfo").Exists(r => TableData.Long(r, "tokenCode") == c) || TableData.Has("unitInfo", c) || TableData.Has("equipInfo", c)))
				return req.Error(ServerError.UnknownCode, "unknown item");
			List<ItemInfo> items = new List<ItemInfo>();
			for (int i = 0; i < body.codes.Count; i++)
				ShopRoutes.Give(req.Account, body.codes[i], body.counts[i], items, null);
			return new Recv_ItemAdds { rs = ResultCode.Success, sys = req.Sys(), items = items };
		}

		/// <summary>Cheat equipment (EquipAdds: one code per piece): a code equipInfo lacks is refused.</summary>
		[Route("equip/adds")]
		static object EquipAdds(RouteRequest req)
		{
			EquipAdds body = req.Read<EquipAdds>();
			if (body.codes == null || body.codes.Count == 0 || !body.codes.TrueForAll(c => TableData.Has("equipInfo", c)))
				return req.Error(ServerError.UnknownCode, "unknown equipment");
			List<EquipInfo> equips = body.codes.ConvertAll(c => req.Account.AddEquip(c));
			return new Recv_EquipAdds { rs = ResultCode.Success, sys = req.Sys(), equips = equips };
		}

		/// <summary>Cheat hero (Unit_Add: code): a code heroInfo lacks, or a hero the account has, is refused.</summary>
		[Route("hero/add")]
		static object HeroAdd(RouteRequest req)
		{
			long code = req.Read<Unit_Add>().code;
			if (!TableData.Has("heroInfo", code) || req.Account.HasHero(code))
				return req.Error(ServerError.UnknownCode, "unknown or owned hero " + code);
			HeroInfo hero = new HeroInfo { c = code };
			req.Account.Heroes.Add(hero);
			return new Recv_Hero_SetEquip { rs = ResultCode.Success, sys = req.Sys(), hero = hero, equip = new List<EquipInfo>() };
		}

		/// <summary>Cheat unit (Unit_Add: code): a code unitInfo lacks, or a unit the account has, is refused.</summary>
		[Route("unit/add")]
		static object UnitAdd(RouteRequest req)
		{
			long code = req.Read<Unit_Add>().code;
			if (!TableData.Has("unitInfo", code) || req.Account.Units.Contains((int)code))
				return req.Error(ServerError.UnknownCode, "unknown or owned unit " + code);
			req.Account.Units.Add((int)code);
			return new Recv_Unit_Add { rs = ResultCode.Success, sys = req.Sys(), unit = (int)code };
		}

		static int Number(JsonData body, string key)
		{
			if (!body.IsObject || !((System.Collections.IDictionary)body).Contains(key) || body[key] == null || !body[key].IsInt)
				return 0;
			return (int)body[key];
		}
	}
}
