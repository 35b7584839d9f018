/*
 * Turns an integer id into a map-object asset path: the constructor fills the inherited
 * m_ResourceInfo table, Get shares one lazily built instance, and GetFileName looks ids up.
 */
using UnityEngine;

public class GameMapObjectEnum : InGameResourceEnum
{
    public GameMapObjectEnum()
    {
        // Ids run 0 to 16 with no gaps; inserting mid-list would shift every later id to another
        // asset.
        m_ResourceInfo.Add (0,		"MapObject/BG_Crystal_Blue01");
        m_ResourceInfo.Add (1,		"MapObject/BG_Crystal_Red01");
        m_ResourceInfo.Add (2,		"MapObject/BG_Gate_01");
        m_ResourceInfo.Add (3,		"MapObject/BG_PVE03_Buoy01");
        m_ResourceInfo.Add (4,		"MapObject/BG_PVE03_Buoy02");
        m_ResourceInfo.Add (5,		"MapObject/BG_PVP03_Castle");
        m_ResourceInfo.Add (6,		"MapObject/BG_PVP03_Castle_B");
        m_ResourceInfo.Add (7,		"MapObject/BG_PVP03_Castle_Blue01");
        m_ResourceInfo.Add (8,		"MapObject/BG_PVP03_Castle_Blue01_B");
        m_ResourceInfo.Add (9,		"MapObject/BG_PVP03_Castle_Red01");
        m_ResourceInfo.Add (10,		"MapObject/BG_PVP03_Castle_Red01_B");
        m_ResourceInfo.Add (11,		"MapObject/BG_PVP_Dragon01_Blue");
        m_ResourceInfo.Add (12,		"MapObject/BG_PVP_Dragon01_Broken_Blue");
        m_ResourceInfo.Add (13,		"MapObject/BG_PVP_Dragon01_Red");
        m_ResourceInfo.Add (14,		"MapObject/BG_PVP_Dragon01_Red_Broken");
        m_ResourceInfo.Add (15,		"MapObject/HolyArk_001");
        m_ResourceInfo.Add (16,		"MapObject/Tower_Chest_001");
    }

    static GameMapObjectEnum m_Instance = null;

    /// <summary>
    /// Only the first call builds the table; later calls return that same object.
    /// </summary>
    public static GameMapObjectEnum Get()
    {
        if (m_Instance == null)
        {
            m_Instance = new GameMapObjectEnum();
        }

        return m_Instance;
    }

    /// <summary>
    /// UID 16 yields true and "MapObject/Tower_Chest_001"; UID 17 yields false, so check the bool
    /// first.
    /// </summary>
    public override bool GetFileName(int UID, out string strName)
    {
        var ret = m_ResourceInfo.TryGetValue(UID, out strName);
        return ret;
    }
}
