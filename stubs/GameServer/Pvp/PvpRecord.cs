// Stand-in for the game server's PVP ranking rule: what one result does to an account's PVP record.
using LitJson;

namespace GameServer
{
	/// <summary>
	/// The plainest rule the result screen needs: a win adds 10 rank points and a loss takes 10 (not
	/// below 0), a draw changes nothing; honour grows by the grade's honorWin/honorLose (pvpInfo
	/// table), the grade follows the points (minWp..maxWp), wins of the day reaching a rewardInfo
	/// winCount give its gold. The old values go in ohr/ogr/owp, the opponent's grade in ogd.
	/// </summary>
	public static class PvpRecord
	{
		public const int Points = 10;

		public static PvpInfo Apply(Account a, int result, int enemyGrade)
		{
			MissionRoutes.Daily(a);
			PvpInfo p = a.Pvp;
			p.ohr = p.hnr = a.User.hnr;
			p.ogr = p.grd;
			p.owp = p.wp;
			p.ogd = enemyGrade;
			p.rwg = 0;
			JsonData grade = Grade(p.grd);
			if (result == 1)
			{
				p.wp += Points;
				p.wsw++;
				p.wlw++;
				p.daw++;
				p.hd += grade != null ? (int)TableData.Long(grade, "honorWin") : 0;
				foreach (JsonData row in TableData.Rows("rewardInfo"))
				{
					if (TableData.Long(row, "winCount") == p.daw)
						p.rwg = (int)TableData.Long(row, "gold");
				}
				a.User.gold += p.rwg;
				MissionRoutes.Count(a, "pvpWin", 1);
				MissionRoutes.Count(a, "winningStreak", ++a.WinStreak, true);
			}
			else if (result == 0)
			{
				p.wp = p.wp > Points ? p.wp - Points : 0;
				p.wsl++;
				p.wll++;
				p.hd += grade != null ? (int)TableData.Long(grade, "honorLose") : 0;
				a.WinStreak = 0;
			}
			p.hnr += p.hd - a.Pvp.hd;
			if (p.wp > p.bsr)
				p.bsr = p.wp;
			foreach (JsonData row in TableData.Rows("pvpInfo"))
			{
				if (p.wp >= TableData.Long(row, "minWp") && p.wp <= TableData.Long(row, "maxWp"))
					p.grd = (int)TableData.Code(row);
			}
			MissionRoutes.Count(a, "rankingGrade", p.grd, true);
			a.Pvp = p;
			a.User.hnr = p.hnr;
			a.User.grd = p.grd;
			a.User.wp = p.wp;
			return p;
		}

		static JsonData Grade(int grade)
		{
			return TableData.Rows("pvpInfo").Find(r => TableData.Code(r) == grade);
		}
	}
}
