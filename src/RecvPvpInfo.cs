/*
 * Stores the player's own PvP record: league, season and lifetime win/loss counts, honor, grade,
 * and win points before and after a match, plus the opponent's points and grade. Both SetData
 * overloads copy the server's PvpInfo packet. The two-argument overload instead works out the
 * opponent's new win points and grade locally from the opponent profile held in DataManager, so
 * that profile must be set before it is called.
 */
using System;
using UnityEngine;

public class RecvPvpInfo // 내 정보
{
    public string m_League { get; private set; } // 리그

    public int m_nLeagueRank { get; private set; } // 리그 랭크

    public int m_nSeasonWin { get; private set; } // 시즌 승리

    public int m_nSeasonLose { get; private set; } // 시즌 패배

    public int m_nAccrueWin { get; private set; } // 누적 승리

    public int m_nAccrueLose { get; private set; } // 누적 패배

    public int m_nBestScore { get; private set; } // 베스트 점수

    public int m_nBestRank { get; private set; } // 베스트 랭크

    public DateTime m_nSslimit { get; private set; } // 시즌 제한

    public int m_nHonor { get; private set; } // 영예

    public int m_nGrade { get; private set; } // 등급

    public int m_nWinPoint { get; private set; } // 승점

    public int m_nHonorDaily { get; private set; } // 일일 영예

    public int m_nHonor_Old { get; private set; } // 이전 영예

    public int m_nGrade_Old { get; private set; } // 이전 등급

    public int m_nWinPoint_Old { get; private set; } // 이전 승점

    public int m_nWinPoint_EnemyOld { get; private set; } // 적 이전 승점

    public int m_nWinPoint_EnemyNew { get; private set; } // 적 새로운 승점

    public int m_nEnemy_Grade { get; private set; } // 적 등급

    public int m_nBonusGold { get; private set; } // 보너스 골드

    public int m_nDailyWin { get; private set; } // 일일 승리

    public int m_nHotTime { get; private set; } // 핫타임

    public void SetData(PvpInfo info)
    {
        m_League = info.lg;
        m_nLeagueRank = info.rk;
        m_nSeasonWin = info.wsw;
        m_nSeasonLose = info.wsl;
        m_nAccrueWin = info.wlw;
        m_nAccrueLose = info.wll;
        m_nBestScore = info.bsr;
        m_nBestRank = info.brk;

        SetEpochtime(info.slt);

        m_nHonor = (int)info.hnr;
        m_nGrade = info.grd;
        m_nWinPoint = (int)info.wp;
        m_nHonorDaily = (int)info.hd;

        m_nHonor_Old = (int)info.ohr;
        m_nGrade_Old = (int)info.ogr;
        m_nWinPoint_Old = (int)info.owp;

        m_nWinPoint_EnemyOld = (int)info.oow;
        m_nWinPoint_EnemyNew = (int)info.onw;

        m_nEnemy_Grade = info.ogd;
        m_nDailyWin = info.daw;
        m_nBonusGold = info.rwg;

        m_nHotTime = info.hottime;
    }

    public void SetData(PvpInfo info, bool chkwin)
    {
        m_League = info.lg;
        m_nLeagueRank = info.rk;
        m_nSeasonWin = info.wsw;
        m_nSeasonLose = info.wsl;
        m_nAccrueWin = info.wlw;
        m_nAccrueLose = info.wll;
        m_nBestScore = info.bsr;
        m_nBestRank = info.brk;

        SetEpochtime(info.slt);

        m_nHonor = info.hnr;
        m_nGrade = info.grd;
        m_nWinPoint = info.wp;
        m_nHonorDaily = info.hd;

        m_nHonor_Old = info.ohr;
        m_nGrade_Old = info.ogr;
        m_nWinPoint_Old = info.owp;

        // Reads the opponent profile from DataManager, so it must already hold this match's
        // opponent.
        m_nWinPoint_EnemyOld = DataManager.Instance.m_PVPEnemyInfo.m_nWinPoint;
        // A win is a strict rise in the player's own win points; equal points count as a loss
        // here, so the opponent gains 10.
        bool win = (m_nWinPoint - m_nWinPoint_Old > 0);
        pvpInfo pvp = null;
        // Fetches the PvP table row for the opponent's grade before its points change; that row's
        // maxWp is the threshold for the grade bump below.
        TableManager.Get().m_PVPInfoTable.GetData(DataManager.Instance.m_PVPEnemyInfo.m_Grade, out pvp);
        if (win)
        {
            if (DataManager.Instance.m_PVPEnemyInfo.m_Grade == 1)
            {
                m_nWinPoint_EnemyNew = DataManager.Instance.m_PVPEnemyInfo.m_nWinPoint;
            }
            else
            {
                // Example: a grade 2 opponent at 150 points drops to 140, while one at 105 would
                // drop to 95 and is held at the floor of 100. A grade 1 opponent loses nothing.
                m_nWinPoint_EnemyNew = (int)(DataManager.Instance.m_PVPEnemyInfo.m_nWinPoint - 10);
                
                if(m_nWinPoint_EnemyNew < 100)
                {
                    m_nWinPoint_EnemyNew = 100;
                }
            }

        }
        else
        {
            m_nWinPoint_EnemyNew = (int)(DataManager.Instance.m_PVPEnemyInfo.m_nWinPoint + 10); 
        }


        m_nEnemy_Grade = info.ogd;
        // The grade starts from the server's ogd value and rises by one only when the new points
        // exceed the row's maxWp, for example 310 against a maxWp of 300.
        if (m_nWinPoint_EnemyNew > pvp.maxWp)
        {
            m_nEnemy_Grade++;
        }

        m_nDailyWin = info.daw;
        m_nBonusGold = info.rwg;

        m_nHotTime = info.hottime;
    }

    public void SetEpochtime(long value)
    {
        // Builds the UTC Unix epoch and then adds value as seconds, so 86400 gives one day past
        // the epoch.
        m_nSslimit = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        m_nSslimit = m_nSslimit.AddSeconds(value);
    }
}
