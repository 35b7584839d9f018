// Stand-in for the game server's user area: idle income (grow), name and profile (portrait, nation).
using System;

namespace GameServer
{
	public static class UserRoutes
	{
		/// <summary>
		/// Collects the idle income (User_GetGrow: type 0 gold, 1 elixir). Each stock is what was stored plus
		/// one gain per whole period since its own start (gold: gup, elixir: Account.ElixirUp), up to the cap;
		/// it moves to the account and that stock alone starts again from now. Nothing stored is refused.
		/// Collected gold counts for the goldCollecting missions.
		/// </summary>
		[Route("user/getgrow")]
		static object GetGrow(RouteRequest req)
		{
			User_GetGrow body = req.Read<User_GetGrow>();
			Account a = req.Account;
			long now = Reply.Now();
			if (body.type == 1)
			{
				int stock = Stock(a, a.Grow.elx, a.Grow.egn, a.Grow.emx, a.ElixirUp);
				if (stock <= 0)
					return req.Error(ServerError.BadRequest, "nothing stored");
				a.User.elx += stock;
				a.Grow.elx = 0;
				a.ElixirUp = now;
			}
			else
			{
				int stock = Stock(a, a.Grow.gold, a.Grow.ggn, a.Grow.gmx, a.Grow.gup);
				if (stock <= 0)
					return req.Error(ServerError.BadRequest, "nothing stored");
				a.User.gold += stock;
				a.Grow.gold = 0;
				a.Grow.gup = now;
				MissionRoutes.Count(a, "goldCollecting", stock);
			}
			return new Recv_GetGrow { rs = ResultCode.Success, sys = req.Sys(), grow = Grow(a), user = Property(a) };
		}

		/// <summary>The grow block as replies send it: the gold stored at gup (the client counts on from it) and the elixir built up by now.</summary>
		public static GrowInfo Grow(Account a)
		{
			GrowInfo grow = a.Grow;
			grow.elx = Stock(a, a.Grow.elx, a.Grow.egn, a.Grow.emx, a.ElixirUp);
			return grow;
		}

		static int Stock(Account a, int stored, int gain, int most, long since)
		{
			int periods = a.Grow.gdr > 0 ? (int)Math.Max(0, (Reply.Now() - since) / a.Grow.gdr) : 0;
			return Math.Min(most, stored + periods * gain);
		}

		/// <summary>A new name (SaveUser_Name_Request): empty, with a space, or under two characters is refused.</summary>
		[Route("user/setname")]
		static object SetName(RouteRequest req)
		{
			string name = req.Read<SaveUser_Name_Request>().name ?? string.Empty;
			if (name.Length < 2 || name.Contains(" "))
				return req.Error(ServerError.BadName, "bad name");
			req.Account.User.name = name;
			return new Recv_UserInfo { rs = ResultCode.Success, sys = req.Sys(), user = req.Account.User, grow = Grow(req.Account) };
		}

		/// <summary>Portrait and nation (SaveUser_Pic_Request): codes the profile and country tables lack are refused.</summary>
		[Route("user/setprofile")]
		static object SetProfile(RouteRequest req)
		{
			SaveUser_Pic_Request body = req.Read<SaveUser_Pic_Request>();
			if (!TableData.Has("profileInfo", body.pic) || !TableData.Has("countryInfo", body.na))
				return req.Error(ServerError.UnknownCode, "unknown portrait or nation");
			req.Account.User.pic = body.pic;
			req.Account.User.na = body.na;
			return new Recv_UserInfo_Pic { rs = ResultCode.Success, sys = req.Sys(), user = new UserInfo_Pic { pic = body.pic, na = body.na } };
		}

		/// <summary>The account's resources as a reply's "user" block.</summary>
		public static User_Property Property(Account a)
		{
			return new User_Property { gold = a.User.gold, elx = a.User.elx, dia = a.User.dia, hnr = a.User.hnr, ess = a.User.ess };
		}
	}
}
