// Stand-in for the game server's unit area: timed unit upgrades, started, finished on time or paid early.
using System.Collections.Generic;
using LitJson;

namespace GameServer
{
	public static class UnitRoutes
	{
		/// <summary>
		/// unit/startupgrade (Unit_StartUpgrade): an owned unit not yet upgrading, whose next code is the
		/// next upgrade of its line, starts its upgTime for its upgGold; the user's grade must reach its upgPVPRank.
		/// </summary>
		[Route("unit/startupgrade")]
		static object StartUpgrade(RouteRequest req)
		{
			Unit_StartUpgrade body = req.Read<Unit_StartUpgrade>();
			Account a = req.Account;
			JsonData row = TableData.Find("unitInfo", body.code);
			if (!a.Units.Contains((int)body.code) || row == null || Next(row) != body.next)
				return req.Error(ServerError.UnknownCode, "unknown unit or upgrade");
			if (a.UnitUpgrades.Exists(u => u.c == body.code))
				return req.Error(ServerError.BadRequest, "already upgrading");
			if (a.User.grd < TableData.Long(row, "upgPVPRank"))
				return req.Error(ServerError.BadRequest, "rank too low");
			object refused = HeroRoutes.Pay(req, new List<Fee> { Fee.Create(HeroRoutes.Gold, (int)TableData.Long(row, "upgGold")) });
			if (refused != null)
				return refused;
			long seconds = TableData.Long(row, "upgTime");
			a.UnitUpgradeEnds[body.code] = Reply.Now() + seconds;
			UnitUpgrade upgrade = new UnitUpgrade { c = body.code, n = body.next, r = seconds };
			a.UnitUpgrades.Add(upgrade);
			return new Recv_Unit_Upgrade { rs = ResultCode.Success, sys = req.Sys(), unitupg = upgrade, user = HeroRoutes.Props(a) };
		}

		/// <summary>
		/// unit/completeupgrade: Unit_CompleteUpgrade once the time is up, or Unit_JustUpgrade before it
		/// with its fee (diamonds); the unit becomes its next code in the units and every deck.
		/// </summary>
		[Route("unit/completeupgrade")]
		static object CompleteUpgrade(RouteRequest req)
		{
			Unit_JustUpgrade body = req.Read<Unit_JustUpgrade>();
			Account a = req.Account;
			int index = a.UnitUpgrades.FindIndex(u => u.c == body.code);
			if (index < 0)
				return req.Error(ServerError.UnknownCode, "not upgrading");
			long end;
			a.UnitUpgradeEnds.TryGetValue(body.code, out end);
			if (body.fee == null || body.fee.Count == 0)
			{
				if (end > Reply.Now())
					return req.Error(ServerError.BadRequest, "not finished");
			}
			else
			{
				object refused = HeroRoutes.Pay(req, body.fee);
				if (refused != null)
					return refused;
			}
			UnitUpgrade upgrade = a.UnitUpgrades[index];
			a.UnitUpgrades.RemoveAt(index);
			a.UnitUpgradeEnds.Remove(body.code);
			a.Units[a.Units.IndexOf((int)upgrade.c)] = (int)upgrade.n;
			foreach (DeckInfo deck in a.Decks)
			{
				for (int i = 0; i < deck.us.Count; i += 2)
				{
					if (deck.us[i] == upgrade.c)
						deck.us[i] = upgrade.n;
				}
			}
			return new Recv_Unit_CompleteUpgrade { rs = ResultCode.Success, sys = req.Sys(), oldunit = upgrade.c, newunit = upgrade.n, decks = a.Decks, user = HeroRoutes.Props(a) };
		}

		/// <summary>The code of the next upgrade of this unit's line; 0 at the top.</summary>
		static long Next(JsonData row)
		{
			JsonData next = TableData.Rows("unitInfo").Find(r => TableData.Long(r, "baseUnitCode") == TableData.Long(row, "baseUnitCode")
				&& TableData.Long(r, "upgraded") == TableData.Long(row, "upgraded") + 1);
			return next != null ? TableData.Code(next) : 0;
		}
	}
}
