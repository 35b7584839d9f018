// Stand-in for the game server's lobby area: what game/lobby answers when the main menu opens.
using System.Collections.Generic;
using LitJson;

namespace GameServer
{
	public static class LobbyRoutes
	{
		/// <summary>The mail title (langCode1) the mailbox reads as an attendance mail (UIListItem_Mail).</summary>
		const long AttendanceTitle = 9920011;

		/// <summary>
		/// Main lobby (Recv_Packet_MainLobby): the account's ad state; the first lobby of a UTC day (from the end of
		/// the tutorial on, as TutorialUi.LastTutoMsg opens UIPanel_Attendance; Account.AttendDay) gives one
		/// attendance entry per attendanceInfo event (the account's day counter advances, that day's
		/// attendanceRewardInfo reward comes by mail: the mailTemplateInfo row of the attendance title,
		/// the event's code as its parameter). The first lobby in a later season (AccountStore.Season) answers
		/// newssgrade = the PVP grade, and the season record (wsw, wsl) and season missions start over.
		/// </summary>
		[Route("game/lobby")]
		static object Lobby(RouteRequest req)
		{
			Account a = req.Account;
			List<AttendanceInfo> attends = new List<AttendanceInfo>();
			long today = Reply.Now() / 86400;
			if (a.AttendDay != today)
			{
				a.AttendDay = today;
				a.AttendDays++;
				foreach (JsonData attend in TableData.Rows("attendanceInfo"))
				{
					long code = TableData.Code(attend);
					List<JsonData> days = TableData.Rows("attendanceRewardInfo").FindAll(r => TableData.Long(r, "baseEventCode") == code);
					if (days.Count == 0)
						continue;
					int order = (a.AttendDays - 1) % days.Count + 1;
					JsonData day = days[order - 1];
					List<ItemInfo> rewards = new List<ItemInfo>();
					foreach (JsonData reward in day["reward"])
						rewards.Add(new ItemInfo { c = (int)TableData.Long(reward, "lValue"), t = (int)TableData.Long(reward, "nValue") });
					MailRoutes.Send(a, (int)TableData.Code(TableData.Rows("mailTemplateInfo").Find(r => TableData.Long(r, "langCode1") == AttendanceTitle)), rewards, code.ToString());
					attends.Add(new AttendanceInfo { c = (int)code, o = order, r = (int)TableData.Code(day) });
				}
			}
			int season = req.Accounts.Season(), grade = 0;
			if (a.Season != season)
			{
				a.Season = season;
				lock (a)
				{
					grade = a.Pvp.grd;
					a.Pvp.wsw = a.Pvp.wsl = 0;
				}
				MissionRoutes.Reset(a, "seasonMissionInfo");
			}
			return new Recv_MainLobby
			{
				rs = ResultCode.Success,
				sys = req.Sys(),
				adv = a.Ads,
				attends = attends,
				newssgrade = grade,
			};
		}
	}
}
