// Stand-in for the game server's login area: version check, login, enter, the whole account, tutorial, config.
using System;
using System.Collections.Generic;

namespace GameServer
{
	public static class LoginRoutes
	{
		/// <summary>Version check (Recv_Packet_MetaInfo): status 0 gives the CDN and the table version.</summary>
		[Route("game/metainfo", NoSession = true)]
		static object MetaInfo(RouteRequest req)
		{
			return new Recv_MetaInfo
			{
				rs = ResultCode.Success,
				sys = req.Sys(),
				resver = ServerSettings.ResourceVersion,
				status = ServerSettings.MetaStatus,
				message = ServerSettings.MetaMessage,
				url = ServerSettings.StoreUrl,
				cdn = ServerSettings.Cdn,
			};
		}

		/// <summary>Guest login (NewLogin_Request): an unknown id makes a new account; an empty id is refused.</summary>
		[Route("game/newlogin", NoSession = true)]
		static object NewLogin(RouteRequest req)
		{
			NewLogin_Request body = req.Read<NewLogin_Request>();
			return Login(req, body.ptype, body.pid);
		}

		/// <summary>The older login (Login_Request): pid is "id,password"; the id part names the account.</summary>
		[Route("game/login", NoSession = true)]
		static object OldLogin(RouteRequest req)
		{
			Login_Request body = req.Read<Login_Request>();
			string pid = body.pid ?? string.Empty;
			int comma = pid.IndexOf(',');
			return Login(req, body.ptype, comma >= 0 ? pid.Substring(0, comma) : pid);
		}

		static object Login(RouteRequest req, int ptype, string pid)
		{
			if (string.IsNullOrEmpty(pid))
				return req.Error(ServerError.BadRequest, "empty id");
			Account account = req.Accounts.Login(ptype, pid);
			return new Recv_Login
			{
				rs = ResultCode.Success,
				sys = req.Sys(),
				sid = account.Sid,
				uid = account.User.uid,
				gameaddr = ServerSettings.GameUrl,
				ptypes = new List<int> { account.PlatformType },
			};
		}

		/// <summary>Enter after newlogin: the tutorial step (0 for a new account, 100 once it is done).</summary>
		[Route("game/newenter")]
		static object NewEnter(RouteRequest req)
		{
			return new Recv_NewEnter { rs = ResultCode.Success, sys = req.Sys(), status = req.Account.TutorialStep };
		}

		[Route("game/enter")]
		static object Enter(RouteRequest req)
		{
			return new Recv_Enter { rs = ResultCode.Success, sys = req.Sys() };
		}

		/// <summary>The notices getall gives (Cdn.Notices): each image on the CDN (UIPanel_Notice adds _en.png etc.) and its text key.</summary>
		static List<NoticeInfo> Notices
		{
			get { return Cdn.Notices().ConvertAll(n => { n.i = ServerSettings.Cdn + "/" + n.i; return n; }); }
		}

		/// <summary>The whole account (Recv_Packet_GetAll).</summary>
		[Route("game/getall")]
		static object GetAll(RouteRequest req)
		{
			Account a = req.Account;
			// An upgrade under way is sent with the seconds left now.
			for (int i = 0; i < a.UnitUpgrades.Count; i++)
			{
				UnitUpgrade u = a.UnitUpgrades[i];
				u.r = Math.Max(0, a.UnitUpgradeEnds[u.c] - Reply.Now());
				a.UnitUpgrades[i] = u;
			}
			return new Recv_GetAll
			{
				rs = ResultCode.Success,
				sys = req.Sys(),
				user = a.User,
				grow = UserRoutes.Grow(a),
				decks = a.Decks,
				equips = a.Equips,
				heroes = a.Heroes,
				units = a.Units,
				unitupg = a.UnitUpgrades,
				cs = a.OpenChapters,
				acs = a.OpenActs,
				ss = a.OpenStages,
				cls = a.ClearedStages,
				items = a.Items,
				alertmission = MissionRoutes.Alert(a),
				ht = new List<HotTimeInfo>(),
				notice = Notices,
			};
		}

		/// <summary>
		/// A tutorial step (TutorialStep_Request) is stored. The last one (TutorialLastStep_Request, step 100)
		/// also names the account and gives it the chosen hero: an empty name, one with a space, or a hero code
		/// that heroInfo lacks is refused.
		/// </summary>
		[Route("game/tutorial")]
		static object Tutorial(RouteRequest req)
		{
			TutorialLastStep_Request body = req.Read<TutorialLastStep_Request>();
			Account a = req.Account;
			if (body.step == 100 && body.nickName != null)
			{
				if (body.nickName.Trim().Length == 0 || body.nickName.Contains(" "))
					return req.Error(ServerError.BadName, "bad name");
				if (!TableData.Has("heroInfo", body.heroCode))
					return req.Error(ServerError.UnknownCode, "unknown hero " + body.heroCode);
				a.User.name = body.nickName;
				if (!a.HasHero(body.heroCode))
					a.Heroes.Add(new HeroInfo { c = body.heroCode });
				a.AttendDay = -1;
			}
			a.TutorialStep = body.step;
			return new Recv_TutorialStep { rs = ResultCode.Success, sys = req.Sys(), step = a.TutorialStep };
		}

		/// <summary>Push settings (SetConfig): stored and echoed.</summary>
		[Route("game/setconfig")]
		static object SetConfig(RouteRequest req)
		{
			SetConfig body = req.Read<SetConfig>();
			req.Account.Push = body.pson;
			req.Account.NightPush = body.ntps;
			return new Recv_Config { rs = ResultCode.Success, sys = req.Sys(), pson = body.pson, ntps = body.ntps };
		}

		/// <summary>game/notice: no notice (an empty image, which the client skips).</summary>
		[Route("game/notice")]
		static object Notice(RouteRequest req)
		{
			return new Recv_Notice { rs = ResultCode.Success, sys = req.Sys(), notice = new RecvNotice { img = string.Empty, str = string.Empty } };
		}
	}
}
