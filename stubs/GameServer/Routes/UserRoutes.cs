// Stand-in for the game server's user area: idle income (grow), name and profile (portrait, nation).
using System;

namespace GameServer
{
	public static class UserRoutes
	{
		/// <summary>
		/// Collects the idle income (User_GetGrow: type 0 gold, 1 elixir). The stock is what was stored at
		/// gup plus one gain per whole period since, up to the cap; it moves to the account and the stock
		/// starts again from now. Nothing stored is refused.
		/// </summary>
		[Route("user/getgrow")]
		static object GetGrow(RouteRequest req)
		{
			User_GetGrow body = req.Read<User_GetGrow>();
			Account a = req.Account;
			long now = Reply.Now();
			int periods = a.Grow.gdr > 0 ? (int)Math.Max(0, (now - a.Grow.gup) / a.Grow.gdr) : 0;
			if (body.type == 1)
			{
				int stock = Math.Min(a.Grow.emx, a.Grow.elx + periods * a.Grow.egn);
				if (stock <= 0)
					return req.Error(ServerError.BadRequest, "nothing stored");
				a.User.elx += stock;
				a.Grow.elx = 0;
			}
			else
			{
				int stock = Math.Min(a.Grow.gmx, a.Grow.gold + periods * a.Grow.ggn);
				if (stock <= 0)
					return req.Error(ServerError.BadRequest, "nothing stored");
				a.User.gold += stock;
				a.Grow.gold = 0;
			}
			a.Grow.gup = now;
			return new Recv_GetGrow { rs = ResultCode.Success, sys = req.Sys(), grow = a.Grow, user = Property(a) };
		}

		/// <summary>A new name (SaveUser_Name_Request): empty, with a space, or under two characters is refused.</summary>
		[Route("user/setname")]
		static object SetName(RouteRequest req)
		{
			string name = req.Read<SaveUser_Name_Request>().name ?? string.Empty;
			if (name.Length < 2 || name.Contains(" "))
				return req.Error(ServerError.BadName, "bad name");
			req.Account.User.name = name;
			return new Recv_UserInfo { rs = ResultCode.Success, sys = req.Sys(), user = req.Account.User, grow = req.Account.Grow };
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
