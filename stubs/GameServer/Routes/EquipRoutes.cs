// Stand-in for the game server's equipment area: level-up, enhance, sell and disassemble.
using System.Collections.Generic;
using LitJson;

namespace GameServer
{
	public static class EquipRoutes
	{
		/// <summary>
		/// equip/upgrade (EquipUpgrade): the materials (unworn, not the target) go; the target gains their
		/// materialExp (kept cumulative, as the client reads equipExpInfo) and a level for each threshold
		/// passed, up to maxLevel; the fee sent is taken.
		/// </summary>
		[Route("equip/upgrade")]
		static object Upgrade(RouteRequest req)
		{
			EquipUpgrade body = req.Read<EquipUpgrade>();
			Account a = req.Account;
			int index = a.Equips.FindIndex(e => e.q == body.equipID);
			object refused = CheckMaterials(req, body.equipID, body.materialIDs);
			if (index < 0 || refused != null)
				return refused ?? req.Error(ServerError.UnknownCode, "unknown equipment");
			refused = HeroRoutes.Pay(req, body.fee);
			if (refused != null)
				return refused;
			EquipInfo equip = a.Equips[index];
			foreach (long id in body.materialIDs)
				equip.x += (int)TableData.Long(TableData.Find("equipInfo", a.Equips.Find(e => e.q == id).c), "materialExp");
			long max = TableData.Long(TableData.Find("equipInfo", equip.c), "maxLevel");
			while (equip.l < max)
			{
				long need = TableData.Long(TableData.Find("equipExpInfo", equip.l), "exp");
				if (need <= 0 || equip.x < need)
					break;
				equip.l++;
			}
			a.Equips[index] = equip;
			return new Recv_EquipUpgrade { rs = ResultCode.Success, sys = req.Sys(), equip = new List<EquipInfo> { equip }, removed = Remove(a, body.materialIDs), user = HeroRoutes.Props(a) };
		}

		/// <summary>equip/enhance (EquipEnhance): the material goes and the target gains a level, up to maxEnchant.</summary>
		[Route("equip/enhance")]
		static object Enhance(RouteRequest req)
		{
			EquipEnhance body = req.Read<EquipEnhance>();
			Account a = req.Account;
			int index = a.Equips.FindIndex(e => e.q == body.equipID);
			object refused = CheckMaterials(req, body.equipID, body.materialIDs);
			if (index < 0 || refused != null)
				return refused ?? req.Error(ServerError.UnknownCode, "unknown equipment");
			EquipInfo equip = a.Equips[index];
			if (equip.l >= TableData.Long(TableData.Find("equipInfo", equip.c), "maxEnchant"))
				return req.Error(ServerError.BadRequest, "highest enhance");
			equip.l++;
			a.Equips[index] = equip;
			return new Recv_EquipEnhance { result = ResultCode.Success, system = req.Sys(), equip = new List<EquipInfo> { equip }, removed = Remove(a, body.materialIDs), items = new List<ItemInfo>(), user = HeroRoutes.Props(a) };
		}

		/// <summary>equip/sell (EquipSell): the unworn pieces go for 100 gold a grade each.</summary>
		[Route("equip/sell")]
		static object Sell(RouteRequest req)
		{
			EquipSell body = req.Read<EquipSell>();
			Account a = req.Account;
			object refused = CheckMaterials(req, 0, body.equips);
			if (refused != null)
				return refused;
			foreach (long id in body.equips)
				a.User.gold += 100 * (int)TableData.Long(TableData.Find("equipInfo", a.Equips.Find(e => e.q == id).c), "grade");
			return new Recv_EquipSell { rs = ResultCode.Success, sys = req.Sys(), removed = Remove(a, body.equips), user = HeroRoutes.Props(a) };
		}

		/// <summary>equip/disassemble (EquipDisassemble): the unworn pieces go; each gives elixir (102) of 100 a grade, sent as what
		/// the result shows (newitems) and as the amount the client adds (items).</summary>
		[Route("equip/disassemble")]
		static object Disassemble(RouteRequest req)
		{
			EquipDisassemble body = req.Read<EquipDisassemble>();
			Account a = req.Account;
			object refused = CheckMaterials(req, 0, body.ids);
			if (refused != null)
				return refused;
			int elixir = 0;
			foreach (long id in body.ids)
				elixir += 100 * (int)TableData.Long(TableData.Find("equipInfo", a.Equips.Find(e => e.q == id).c), "grade");
			a.User.elx += elixir;
			List<ItemInfo> got = new List<ItemInfo> { new ItemInfo { c = HeroRoutes.Elixir, t = elixir } };
			return new Recv_EquipDisassemble { result = ResultCode.Success, system = req.Sys(), removed = Remove(a, body.ids), newitems = got, items = got };
		}

		/// <summary>Null when every id is a piece of the account, none is the target and none is worn; else the refusal.</summary>
		static object CheckMaterials(RouteRequest req, long target, List<long> ids)
		{
			Account a = req.Account;
			if (ids == null || ids.Count == 0)
				return req.Error(ServerError.BadRequest, "no material");
			foreach (long id in ids)
			{
				if (id == target || !a.Equips.Exists(e => e.q == id))
					return req.Error(ServerError.UnknownCode, "unknown equipment " + id);
				if (a.Heroes.Exists(h => h.e1 == id || h.e2 == id || h.e3 == id || h.e4 == id))
					return req.Error(ServerError.BadRequest, "equipment worn " + id);
			}
			return null;
		}

		static List<int> Remove(Account a, List<long> ids)
		{
			List<int> removed = new List<int>();
			foreach (long id in ids)
			{
				a.Equips.RemoveAll(e => e.q == id);
				removed.Add((int)id);
			}
			return removed;
		}
	}
}
