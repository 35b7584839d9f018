/*
 * Holds the current PvP opponent's profile, filled from the room-complete packet, from a locally
 * chosen practice opponent, or from fixed tutorial values. The properties can only be set through
 * these methods. Each setter overwrites only the fields it names and leaves the rest as an earlier
 * call left them.
 */
using System;
using UnityEngine;

public class RecvPVPEnemyInfo
{
    public int m_Rank { get; private set; }

    public int m_UserType { get; private set; }

    public int m_Side { get; private set; }
    public int m_Seed { get; private set; }
    public string m_Name { get; private set; }

    public int m_nWinPoint { get; private set; }

    public int m_Grade { get; private set; }
    public int m_Nation { get; private set; }
    public int m_nIconNumber { get; private set; }

    /// <summary>
    /// Copies every field from the room-complete packet, so no value from an earlier dummy or
    /// tutorial setup survives this call.
    /// </summary>
    public void SetData(Recv_RoomComplete info)
    {
        m_Rank = info.rank;
        m_UserType = info.usertype;
        m_Side = info.side;
        m_Seed = info.seed;
        m_Name = info.name;
        m_nWinPoint = info.owp;
        m_Grade = info.grade;
        m_Nation = info.na;
        m_nIconNumber = info.pic;
    }
    /// <summary>
    /// 연습상대 정보 대입
    /// </summary>
    public void SetDummyAiData(string nick, int winPoint, int grade)
    {
        Debug.Log("Set dummy ai data " + nick + " " + winPoint);
        m_Name = nick;
        m_nWinPoint = winPoint;
        // Rank is given the win point value as well; seed, user type, nation and icon keep
        // whatever an earlier SetData left.
        m_Rank = winPoint;
        m_Grade = grade;
        m_Side = 0;
    }

    public void SetTutorialData(int step)
    {
        // Only steps 0, 1 and 2 are handled, each setting rank and grade to 1 and a different
        // localized name; any other step changes nothing.
        if (step.Equals(0))
        {
            m_Rank = 1;
            m_Grade = 1;
            m_Name = LocalizationManager.Instance.GetTextValue(9990002, LanguageDefine.Type.Common, LanguageDefine.StringType.name);
        }
        else if (step.Equals(1))
        {
            m_Rank = 1;
            m_Grade = 1;
            m_Name = LocalizationManager.Instance.GetTextValue(9990003, LanguageDefine.Type.Common, LanguageDefine.StringType.name);
        }
        else if (step.Equals(2))
        {
            m_Rank = 1;
            m_Grade = 1;
            m_Name = LocalizationManager.Instance.GetTextValue(9990004, LanguageDefine.Type.Common, LanguageDefine.StringType.name);
        }
    }

    public void SetNameTuto(string name)
    {
        m_Name = name;
    }
}
