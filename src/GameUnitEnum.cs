/*
 * Turns an integer id into a character asset path such as "Character/Hero_Archer_001". The
 * constructor loads 116 id-to-path pairs into the inherited m_ResourceInfo table, the static Get
 * method builds one shared instance on first use and returns it afterwards, and GetFileName
 * reports whether an id is known and passes its path out. Callers therefore go through Get and
 * then GetFileName, and test the returned bool before using the name.
 */
using UnityEngine;

public class GameUnitEnum : InGameResourceEnum
{
    /// <summary>
    /// Runs once per instance; through Get that means once for the program, so the whole table is
    /// filled before any lookup through the shared object. A direct new GameUnitEnum() builds its
    /// own separate table with the same contents.
    /// </summary>
    public GameUnitEnum()
    {
        // Ids are assigned in one unbroken run from 0 to 115 in the order these lines appear, so
        // an id has meaning only through this list: adding a path anywhere but the end, or
        // removing one, shifts the ids of everything below it, and any id kept elsewhere would
        // then resolve to a different asset.
        m_ResourceInfo.Add(0,            "Character/Boss_Bishop_001");
        m_ResourceInfo.Add(1,            "Character/Boss_Bishop_002");
        m_ResourceInfo.Add(2,            "Character/Boss_King_001");
        m_ResourceInfo.Add(3,            "Character/Boss_Summon_001");
        // Id 4 is a path in the same Character folder even though its name begins with Effect_;
        // lookups treat it like any other entry.
        m_ResourceInfo.Add(4,            "Character/Effect_Scout_001_skill02_set");
        m_ResourceInfo.Add(5,            "Character/Hero_Archer_001");
        // Names ending in _lod hold their own ids next to their base name, as 57
        // "Character/Unit_Archer_001" and 58 "Character/Unit_Archer_001_lod"; the table does no
        // pairing, so a caller wanting the variant must pass that id itself, and not every base
        // name has one (59 Unit_Archer_002 does not).
        m_ResourceInfo.Add(6,            "Character/Hero_Archer_002");
        m_ResourceInfo.Add(7,            "Character/Hero_Archer_003");
        m_ResourceInfo.Add(8,            "Character/Hero_Cleric_001");
        m_ResourceInfo.Add(9,            "Character/Hero_Cleric_002");
        m_ResourceInfo.Add(10,           "Character/Hero_Cleric_002_lod");
        m_ResourceInfo.Add(11,           "Character/Hero_Cleric_003");
        m_ResourceInfo.Add(12,           "Character/Hero_Corrupted_001");
        m_ResourceInfo.Add(13,           "Character/Hero_Corrupted_002");
        m_ResourceInfo.Add(14,           "Character/Hero_Corrupted_003");
        m_ResourceInfo.Add(15,           "Character/Hero_Fighter_001");
        m_ResourceInfo.Add(16,           "Character/Hero_Fighter_002");
        m_ResourceInfo.Add(17,           "Character/Hero_Fighter_003");
        m_ResourceInfo.Add(18,           "Character/Hero_Knight_001");
        m_ResourceInfo.Add(19,           "Character/Hero_Knight_002");
        m_ResourceInfo.Add(20,           "Character/Hero_Knight_003");
        m_ResourceInfo.Add(21,           "Character/Hero_Patrol_001");
        m_ResourceInfo.Add(22,           "Character/Hero_Patrol_002");
        m_ResourceInfo.Add(23,           "Character/Hero_Patrol_003");
        m_ResourceInfo.Add(24,           "Character/Hero_Scout_001");
        m_ResourceInfo.Add(25,           "Character/Hero_Scout_002");
        m_ResourceInfo.Add(26,           "Character/Hero_Scout_003");
        m_ResourceInfo.Add(27,           "Character/Hero_Shaman_001");
        m_ResourceInfo.Add(28,           "Character/Hero_Shaman_002");
        m_ResourceInfo.Add(29,           "Character/Hero_Shaman_003");
        m_ResourceInfo.Add(30,           "Character/Hero_Veteran_001");
        m_ResourceInfo.Add(31,           "Character/Hero_Veteran_002");
        m_ResourceInfo.Add(32,           "Character/Hero_Veteran_003");
        m_ResourceInfo.Add(33,           "Character/Hero_Warlock_001");
        m_ResourceInfo.Add(34,           "Character/Hero_Warlock_002");
        m_ResourceInfo.Add(35,           "Character/Hero_Warlock_003");
        m_ResourceInfo.Add(36,           "Character/Hero_Warrior_001");
        m_ResourceInfo.Add(37,           "Character/Hero_Warrior_002");
        m_ResourceInfo.Add(38,           "Character/Hero_Warrior_003");
        m_ResourceInfo.Add(39,           "Character/Mon_Assassin_001");
        m_ResourceInfo.Add(40,           "Character/Mon_BadMage_001");
        m_ResourceInfo.Add(41,           "Character/Mon_Cavaly_001");
        m_ResourceInfo.Add(42,           "Character/Mon_Devil_001");
        m_ResourceInfo.Add(43,           "Character/Mon_Devil_002");
        m_ResourceInfo.Add(44,           "Character/Mon_Elfguard_001");
        m_ResourceInfo.Add(45,           "Character/Mon_Goblin_001");
        m_ResourceInfo.Add(46,           "Character/Mon_Goblin_001_lod");
        m_ResourceInfo.Add(47,           "Character/Mon_Goblin_002");
        m_ResourceInfo.Add(48,           "Character/Mon_Musketeer_001");
        m_ResourceInfo.Add(49,           "Character/Mon_Priest_001");
        m_ResourceInfo.Add(50,           "Character/Mon_Skeleton_001");
        m_ResourceInfo.Add(51,           "Character/Mon_Skeleton_002");
        m_ResourceInfo.Add(52,           "Character/Mon_Skeleton_003");
        m_ResourceInfo.Add(53,           "Character/Mon_Swordman_001");
        m_ResourceInfo.Add(54,           "Character/Mon_Werewolf_001");
        m_ResourceInfo.Add(55,           "Character/Mon_Werewolf_002");
        m_ResourceInfo.Add(56,           "Character/Mon_Xbow_001");
        m_ResourceInfo.Add(57,           "Character/Unit_Archer_001");
        m_ResourceInfo.Add(58,           "Character/Unit_Archer_001_lod");
        m_ResourceInfo.Add(59,           "Character/Unit_Archer_002");
        m_ResourceInfo.Add(60,           "Character/Unit_Assassin_001");
        m_ResourceInfo.Add(61,           "Character/Unit_Assassin_001_lod");
        m_ResourceInfo.Add(62,           "Character/Unit_Assassin_002");
        m_ResourceInfo.Add(63,           "Character/Unit_Axe_001");
        m_ResourceInfo.Add(64,           "Character/Unit_Axe_001_lod");
        m_ResourceInfo.Add(65,           "Character/Unit_Bazooka_001");
        m_ResourceInfo.Add(66,           "Character/Unit_Bazooka_001_lod");
        m_ResourceInfo.Add(67,           "Character/Unit_Bazzoka_002");
        m_ResourceInfo.Add(68,           "Character/Unit_Cannon_001");
        m_ResourceInfo.Add(69,           "Character/Unit_Cannon_001_lod");
        m_ResourceInfo.Add(70,           "Character/Unit_Cavaly_001");
        m_ResourceInfo.Add(71,           "Character/Unit_Cavaly_001_lod");
        m_ResourceInfo.Add(72,           "Character/Unit_Fighter_001");
        m_ResourceInfo.Add(73,           "Character/Unit_Fighter_001_lod");
        m_ResourceInfo.Add(74,           "Character/Unit_Golem_001");
        m_ResourceInfo.Add(75,           "Character/Unit_Golem_001_lod");
        m_ResourceInfo.Add(76,           "Character/Unit_Hammer_001");
        m_ResourceInfo.Add(77,           "Character/Unit_Hammer_001_lod");
        m_ResourceInfo.Add(78,           "Character/Unit_Hammer_002");
        m_ResourceInfo.Add(79,           "Character/Unit_Hammer_002_lod");
        m_ResourceInfo.Add(80,           "Character/Unit_Javelin_001");
        m_ResourceInfo.Add(81,           "Character/Unit_Javelin_001_lod");
        m_ResourceInfo.Add(82,           "Character/Unit_Mage_001");
        m_ResourceInfo.Add(83,           "Character/Unit_Mage_001_lod");
        m_ResourceInfo.Add(84,           "Character/Unit_Mage_002");
        m_ResourceInfo.Add(85,           "Character/Unit_Mage_002_lod");
        m_ResourceInfo.Add(86,           "Character/Unit_Paladin_001");
        m_ResourceInfo.Add(87,           "Character/Unit_Paladin_001_lod");
        m_ResourceInfo.Add(88,           "Character/Unit_Paladin_002");
        m_ResourceInfo.Add(89,           "Character/Unit_Pirate_001");
        m_ResourceInfo.Add(90,           "Character/Unit_Pirate_001_lod");
        m_ResourceInfo.Add(91,           "Character/Unit_Plate_001");
        m_ResourceInfo.Add(92,           "Character/Unit_Plate_001_lod");
        m_ResourceInfo.Add(93,           "Character/Unit_Plate_002");
        m_ResourceInfo.Add(94,           "Character/Unit_Plate_002_lod");
        m_ResourceInfo.Add(95,           "Character/Unit_Priest_001");
        m_ResourceInfo.Add(96,           "Character/Unit_Priest_001_lod");
        m_ResourceInfo.Add(97,           "Character/Unit_Priest_002");
        m_ResourceInfo.Add(98,           "Character/Unit_Rider_001");
        m_ResourceInfo.Add(99,           "Character/Unit_Rider_001_lod");
        m_ResourceInfo.Add(100,          "Character/Unit_Rider_002");
        m_ResourceInfo.Add(101,          "Character/Unit_Rider_002_lod");
        m_ResourceInfo.Add(102,          "Character/Unit_Scout_001");
        m_ResourceInfo.Add(103,          "Character/Unit_Scout_001_lod");
        m_ResourceInfo.Add(104,          "Character/Unit_Shaman_001");
        m_ResourceInfo.Add(105,          "Character/Unit_Shaman_001_lod");
        m_ResourceInfo.Add(106,          "Character/Unit_Sorcerer_001");
        m_ResourceInfo.Add(107,          "Character/Unit_Sorcerer_001_lod");
        m_ResourceInfo.Add(108,          "Character/Unit_Sorcerer_002");
        m_ResourceInfo.Add(109,          "Character/Unit_Swordman_001");
        m_ResourceInfo.Add(110,          "Character/Unit_Swordman_001_lod");
        m_ResourceInfo.Add(111,          "Character/Unit_Swordman_002");
        m_ResourceInfo.Add(112,          "Character/Unit_Swordman_002_lod");
        m_ResourceInfo.Add(113,          "Character/Unit_Xbow_001");
        m_ResourceInfo.Add(114,          "Character/Unit_Xbow_001_lod");
        // Id 115 is the last key, making 116 entries; any UID above 115 or below 0 is not found
        // and GetFileName returns false.
        m_ResourceInfo.Add(115,          "Character/Unit_Xbow_002");
    }
    
    /// <summary>
    /// Holds the single shared instance; it stays null until the first Get call and is never reset
    /// here, so once built the table lives for the rest of the program.
    /// </summary>
    static GameUnitEnum m_Instance = null;
    
    /// <summary>
    /// Lazy creation means the cost of filling 116 entries is paid on the first Get rather than at
    /// startup; every later call returns the same object.
    /// </summary>
    public static GameUnitEnum Get()
    {
        if (m_Instance == null)
        {
            m_Instance = new GameUnitEnum();
        }
        
        return m_Instance;
    }
    
    /// <summary>
    /// Passes the lookup straight through to m_ResourceInfo.TryGetValue: for UID 58 it returns true
    /// with strName set to "Character/Unit_Archer_001_lod", and for UID 116 it returns false, so
    /// strName should only be read when the result is true.
    /// </summary>
    public override bool GetFileName(int UID, out string strName)
    {
        // This method adds no logging or fallback path of its own; the bool is how a caller learns
        // the id was missing.
        var ret = m_ResourceInfo.TryGetValue(UID, out strName);
        return ret;
    }
}
