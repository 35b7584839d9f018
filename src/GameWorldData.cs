/*
 * Builds, serializes and restores the starting setup of a match: one GameWorldData holds a random
 * seed, the local user's slot and one DeckSaveData per slot, and each deck holds UnitCardSaveData
 * cards plus a list of deck buff codes. Decks are built from an account deck, code arrays for
 * client-only games, AI table rows, or a fixed default hero set, and several paths look up tower
 * codes in the PVP table by grade and collect deck buffs from each hero's deckSkill list. Each
 * WriteBinary writes its fields in the order the matching BinaryReader constructor reads them, so
 * the two must change together. Tower codes and user names are not written; a read deck recomputes
 * its towers from its grade and takes its name from its player type.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// One player's starting deck. Every constructor sets m_nCardCount from m_listData.Count after the
/// cards are added, and WriteBinary loops over m_nCardCount, so the count and the list must stay
/// equal if cards are added later.
/// </summary>
public struct DeckSaveData {
    public ZALRANEXPlayerType m_ePlayerType;
    public int m_nCardCount;
    public int m_nGrade;
    /// <summary>
    /// Blue and red tower codes are never written to the stream; the binary constructor recomputes
    /// them from m_nGrade through the PVP info table, so they only survive a round trip when they
    /// came from that table.
    /// </summary>
    public long m_lBlueTowerCode;
    public long m_lRedTowerCode;
    public List<UnitCardSaveData> m_listData;
    public List<long> m_listDeckBuff;
    public string m_strUserName;
    /// <summary>
    /// Zero for player decks, -1 for the default deck built with bUseAI set, and the table code for
    /// AI decks; unlike the user name, it is written to the stream.
    /// </summary>
    public long m_lAICode;

    // 계정, 팀전일경우 호출이 된다. 
    public DeckSaveData(ZALRANEXPlayerType ePlayerType, UseDeckData deckData, int nGrade, string strUserNickName) {
        m_ePlayerType = ePlayerType;
        m_nGrade = nGrade;
        m_strUserName = strUserNickName;
        m_lAICode = 0;

        pvpInfo pvpInfo;
        TableManager.Get().m_PVPInfoTable.GetData(m_nGrade, out pvpInfo);
        m_lBlueTowerCode = (int)pvpInfo.blueTower;
        m_lRedTowerCode = (int)pvpInfo.redTower;

        m_listData = new List<UnitCardSaveData>();
        for (int i = 0; i < deckData.m_List_Heroes.Count; ++i) {
            if (deckData.m_List_Heroes[i] == null) continue;
            m_listData.Add(new UnitCardSaveData(deckData.m_List_Heroes[i]));
        }
        for (int i = 0; i < deckData.m_List_Units.Count; ++i) {
            if (deckData.m_List_Units[i] == null || deckData.m_List_Units[i].m_nCode == 0 || deckData.m_List_Units[i].m_TableData == null) 
                continue;
            m_listData.Add(new UnitCardSaveData(deckData.m_List_Units[i]));
        }
        m_nCardCount = m_listData.Count;

        // 덱 패시브 정보 체크 (등급까지 데이터 필요.)
        m_listDeckBuff = deckData.m_List_Passive;

    }//public DeckSaveData(ZALRANEXPlayerType, UseDeckData )

    // 클라이언트 혼자만 PVE, 결과도 혼자 처리
    public DeckSaveData(ZALRANEXPlayerType ePlayerType, long HeroCode, EntityParameter.longint[] UnitList, string strUserNickName) {
        m_ePlayerType = ePlayerType;
        m_lAICode = 0;
        m_nGrade = 1;   // 클라이언트에서 수정 => 단계를 만들어야하기 떄문에 그럴수도 잇을듯
        m_strUserName = strUserNickName;
        m_lBlueTowerCode = 0;
        m_lRedTowerCode = 0;

        m_listData = new List<UnitCardSaveData>();
        m_listData.Add(new UnitCardSaveData(HeroCode, 1));
        if (UnitList != null) { 
            for (int i = 0; i < UnitList.Length; ++i) {
                m_listData.Add(new UnitCardSaveData(UnitList[i].lValue, UnitList[i].nValue));
            }
        }
        m_listDeckBuff = new List<long>();
        heroInfo pHeroInfoData;

        // m_listData[0] is the hero added above, so the deck buffs are that hero's deckSkill
        // entries in table order.
        TableManager.Get().m_HeroInfoTable.GetData(m_listData[0].parameter.EntityCode, out pHeroInfoData);
        for (int j = 0; j < pHeroInfoData.deckSkill.Count; ++j) {
            m_listDeckBuff.Add(pHeroInfoData.deckSkill[j]);
        }

        m_nCardCount = m_listData.Count;
    }//public DeckSaveData(ZALRANEXPlayerType, long HeroCode, EntityParameter.longint[] UnitList)

    // 클라이언트 혼자만 PVE, 컷 심
    public DeckSaveData(ZALRANEXPlayerType ePlayerType, long[] HeroList, long[] UnitList, long lTowerCode, string strUserNickName) {
        m_nGrade = 1;   // 클라이언트에서 수정 => 단계를 만들어야하기 떄문에 그럴수도 잇을듯
        m_lAICode = 0;
        m_strUserName = strUserNickName;
        m_lBlueTowerCode = lTowerCode;
        m_lRedTowerCode = lTowerCode;

        m_ePlayerType = ePlayerType;
        m_listData = new List<UnitCardSaveData>();
        for (int i = 0; i < HeroList.Length; ++i) {
            m_listData.Add(new UnitCardSaveData(HeroList[i], 1));
        }
        if(UnitList != null) 
        {
        for (int i = 0; i < UnitList.Length; ++i) {
            m_listData.Add(new UnitCardSaveData(UnitList[i], 5));
        }
        }
        m_nCardCount = m_listData.Count;

        m_listDeckBuff = new List<long>();
        // With HeroList {A, B}, the loop reads m_listData[0] and [1] and appends A's deckSkill
        // codes, then B's, keeping any duplicates.
        for (int i = 0; i < HeroList.Length; ++i) {
            heroInfo heroInfoData;
            TableManager.Get().m_HeroInfoTable.GetData(m_listData[i].parameter.EntityCode, out heroInfoData);
            for (int j = 0; j < heroInfoData.deckSkill.Count; ++j) {
                m_listDeckBuff.Add(heroInfoData.deckSkill[j]);
            }
        }
    }//public DeckSaveData(ZALRANEXPlayerType, long[] HeroList, long[] UnitList, long lTowerCode, string)
    /// <summary>
    /// Opponent deck taken from an AI info table row: the row supplies the nickname, grade, heroes
    /// and units, and its grade selects the PVP tower row. Heroes enter at count 1 and units at
    /// count 5.
    /// </summary>
    public DeckSaveData(ZALRANEXPlayerType ePlayerType, long lAICode)
    {
        m_lAICode = lAICode;
        aiInfo aiInfo;
        TableManager.Get().m_AiInfoTable.GetData(lAICode, out aiInfo);

        m_strUserName = aiInfo.nickname;
        m_nGrade = aiInfo.grade;

        pvpInfo pvpInfo;
        TableManager.Get().m_PVPInfoTable.GetData(aiInfo.grade, out pvpInfo);
        m_lBlueTowerCode = (int)pvpInfo.blueTower;
        m_lRedTowerCode = (int)pvpInfo.redTower;

        m_ePlayerType = ePlayerType;
        m_listData = new List<UnitCardSaveData>();

        for(int i = 0; i < aiInfo.useHero.Count; ++i)
        {
            m_listData.Add(new UnitCardSaveData(aiInfo.useHero[i], 1));
        }

        for(int i = 0; i < aiInfo.useUnit.Count; ++i)
        {
            m_listData.Add(new UnitCardSaveData(aiInfo.useUnit[i], 5));
        }
        m_nCardCount = m_listData.Count;

        m_listDeckBuff = new List<long>();

        for(int i = 0; i < aiInfo.useHero.Count; ++i)
        {
            heroInfo heroInfoData;
            // The first useHero.Count cards are the heroes because they were added first; a hero
            // code with no hero table row adds no buffs, and the loop continues.
            if (TableManager.Get().m_HeroInfoTable.GetData(m_listData[i].parameter.EntityCode, out heroInfoData))
            {
                for (int j = 0; j < heroInfoData.deckSkill.Count; j++)
                {
                    m_listDeckBuff.Add(heroInfoData.deckSkill[j]);
                }
            }
        }
    }//public DeckSaveData(ZALRANEXPlayerType, long lAICode)

    /// <summary>
    /// Dummy-AI deck from the AI deck table, with its grade taken from pGrade rather than from the
    /// row. Exactly three heroes are added at entries 0 to 2, which is why the buff loop below runs
    /// a fixed three times.
    /// </summary>
    public DeckSaveData(ZALRANEXPlayerType ePlayerType, long lAICode, int pGrade) {
        m_lAICode = lAICode;
        aiDeckInfo aiInfo;
        TableManager.Get().m_AiDeckInfoTable.GetData(lAICode, out aiInfo);

        // In single test mode the name and heroes come from the AI deck row; otherwise they come
        // from the PVP enemy data held by DataManager, whose deck must hold at least three heroes.
        if (GameWorld.Get()._singleTestMode)
        {
            m_strUserName = "singleTest";
        }
        else
        {
            m_strUserName = DataManager.Instance.m_PVPEnemyInfo.m_Name;
        }
        m_nGrade = pGrade;

        pvpInfo pvpInfo;
        // A failed lookup is only logged, and the tower codes are then taken from whatever the out
        // value holds.
        if (!TableManager.Get().m_PVPInfoTable.GetData(m_nGrade, out pvpInfo))
        { Debug.Log("pvp info loading fail"); }
        m_lBlueTowerCode = (int)pvpInfo.blueTower;
        m_lRedTowerCode = (int)pvpInfo.redTower;

        m_ePlayerType = ePlayerType;
        m_listData = new List<UnitCardSaveData>();

        if (GameWorld.Get()._singleTestMode)
        {
            m_listData.Add(new UnitCardSaveData(aiInfo.hero1, 1));
            m_listData.Add(new UnitCardSaveData(aiInfo.hero2, 1));
            m_listData.Add(new UnitCardSaveData(aiInfo.hero3, 1));
        }
        else
        {
            m_listData.Add(new UnitCardSaveData(DataManager.Instance.m_PVP_Enemy_DeckData.m_List_Heroes[0]));
            m_listData.Add(new UnitCardSaveData(DataManager.Instance.m_PVP_Enemy_DeckData.m_List_Heroes[1]));
            m_listData.Add(new UnitCardSaveData(DataManager.Instance.m_PVP_Enemy_DeckData.m_List_Heroes[2]));
        }

        // In both modes, units come from the AI deck row at count 5.
        for (int i = 0; i < aiInfo.unit.Count; ++i) {
            m_listData.Add(new UnitCardSaveData(aiInfo.unit[i], 5));
        }
        m_nCardCount = m_listData.Count;

        m_listDeckBuff = new List<long>();
        for (int i = 0; i < 3; ++i) {
            heroInfo heroInfoData;
            if(TableManager.Get().m_HeroInfoTable.GetData(m_listData[i].parameter.EntityCode, out heroInfoData)) {
                for (int j = 0; j < heroInfoData.deckSkill.Count; ++j) {
                    m_listDeckBuff.Add(heroInfoData.deckSkill[j]);
                }
            }
        }
    }

    /// <summary>
    /// Reads the layout WriteBinary writes: player type byte, AI code, card count, grade, that many
    /// cards, buff count, then the buffs. Fields not in the stream are rebuilt afterwards.
    /// </summary>
    public DeckSaveData(BinaryReader br) {
        m_ePlayerType = (ZALRANEXPlayerType)br.ReadByte();
        m_lAICode = br.ReadInt64();
        m_nCardCount = br.ReadInt32();
        m_nGrade = br.ReadInt32();

        m_listData = new List<UnitCardSaveData>();
        for (int i = 0; i < m_nCardCount; ++i) {
            m_listData.Add(new UnitCardSaveData(br));
        }

        m_listDeckBuff = new List<long>();
        int nMax = br.ReadInt32();
        for(int i = 0; i < nMax; ++i) {
            m_listDeckBuff.Add(br.ReadInt64());
        }

        pvpInfo pvpInfo;
        TableManager.Get().m_PVPInfoTable.GetData(m_nGrade, out pvpInfo);
        m_lBlueTowerCode = (int)pvpInfo.blueTower;
        m_lRedTowerCode = (int)pvpInfo.redTower;

        // The user name is not stored, so a read deck is named after its player type; for example,
        // Player2 becomes "Player2".
        m_strUserName = System.Enum.GetName(typeof(ZALRANEXPlayerType), m_ePlayerType);
    }//public DeckSaveData(BinaryReader br)

    /// <summary>
    /// Fixed three-hero deck with no units, grade 1 and towers from the grade-1 PVP row; bUseAI
    /// only switches m_lAICode between 0 and -1.
    /// </summary>
    public DeckSaveData(ZALRANEXPlayerType ePlayerType, bool bUseAI = false) {
        m_nGrade = 1;
        if (bUseAI)
            m_lAICode = -1;
        else
            m_lAICode = 0;
        m_strUserName = System.Enum.GetName(typeof(ZALRANEXPlayerType), ePlayerType);

        pvpInfo pvpInfo;
        TableManager.Get().m_PVPInfoTable.GetData(m_nGrade, out pvpInfo);
        m_lBlueTowerCode = (int)pvpInfo.blueTower;
        m_lRedTowerCode = (int)pvpInfo.redTower;

        m_ePlayerType = ePlayerType;
        m_listData = new List<UnitCardSaveData>();

        int[] nHeroCodes = { 1002200, 1003200, 1001100 };
        // Two of the array's initial values are replaced here, so the deck uses 1007100, 1003200
        // and 1002100, in that order.
        nHeroCodes[0] = 1007100;

        nHeroCodes[1] = 1003200;
        nHeroCodes[2] = 1002100;

        for (int i = 0; i < nHeroCodes.Length; ++i) {
            m_listData.Add(new UnitCardSaveData(nHeroCodes[i], 1));
        }

        m_nCardCount = m_listData.Count;

        m_listDeckBuff = new List<long>();
        // Runs three times to match the three heroes just added.
        for (int i = 0; i < 3; ++i) {
            heroInfo heroInfoData;
            TableManager.Get().m_HeroInfoTable.GetData(m_listData[i].parameter.EntityCode, out heroInfoData);
            for (int j = 0; j < heroInfoData.deckSkill.Count; ++j) {
                m_listDeckBuff.Add(heroInfoData.deckSkill[j]);
            }
        }

    }
    
    /// <summary>
    /// Card records are written m_nCardCount times, and the player type goes out as a single byte,
    /// which the reader casts back from one byte.
    /// </summary>
    public void WriteBinary(BinaryWriter bw) {
        bw.Write((byte)m_ePlayerType);
        bw.Write(m_lAICode);
        bw.Write(m_nCardCount);
        bw.Write(m_nGrade);
        for (int i = 0; i < m_nCardCount; ++i) {
            m_listData[i].WriteBinary(bw);
        }

        // The buff list carries its own count prefix, written just before its entries.
        bw.Write(m_listDeckBuff.Count);
        for(int i = 0; i < m_listDeckBuff.Count; ++i) {
            bw.Write(m_listDeckBuff[i]);
        }
    }
}//struct DeckSaveData


/// <summary>
/// One card of a deck: its code, level, starting count, talent code and, for hero cards, an
/// EntityParameter.
/// </summary>
public struct UnitCardSaveData {
    /// <summary>
    /// Builds a card from a bare code at level 1 with talent code 0. The hero flag comes from the
    /// code's entity type, the same test the binary reader uses.
    /// </summary>
    public UnitCardSaveData(long lCode, int nCount) {
        m_nLevel = 1;
        m_lCode = lCode;
        m_lTelentCode = 0;
        m_nInitCount = nCount;

        ENTITY_TYPE entityType = GameWorldUtil.GetUnitTypeByCode(m_lCode);
        if (ENTITY_TYPE.HERO == entityType) {
            m_bHeroCard = true;
        }
        else {
            m_bHeroCard = false;
        }

        parameter = new EntityParameter(lCode);                // 현재는 기본값으로만 요청
    }//public UnitCardSaveData(long lCode, int nCount)

    /// <summary>
    /// Hero cards from received account data start at count 1 and keep the hero's level and talent
    /// code.
    /// </summary>
    public UnitCardSaveData(RecvHeroInfo heroData) {
        m_bHeroCard = true;
        m_nLevel = heroData.GetData_Level();
        m_nInitCount = 1;
        m_lTelentCode = heroData.m_TalentCode;
        m_lCode = heroData.m_TableData.code;
        parameter = new EntityParameter(heroData);
    }//public UnitCardSaveData(RecvHeroInfo heroData)

    /// <summary>
    /// Unit cards take their starting count from the received unit data and carry no talent code.
    /// </summary>
    public UnitCardSaveData(RecvUnitInfo unitData) {
        m_bHeroCard = false;
        m_nLevel = unitData.GetData_Level();
        m_nInitCount = unitData.m_nCount;
        m_lTelentCode = 0;
        m_lCode = unitData.m_TableData.code;
        parameter = new EntityParameter(unitData);
    }//public UnitCardSaveData(RecvUnitInfo unitData)

    /// <summary>
    /// Mirrors WriteBinary: count, level and code come first, then, only when the code's entity
    /// type is HERO, the EntityParameter and talent code. The hero flag is derived from the code
    /// rather than read, so reader and writer agree only while GetUnitTypeByCode gives the same
    /// answer for that code. Non-hero cards come back with a null parameter.
    /// </summary>
    public UnitCardSaveData(BinaryReader br) {
        m_lTelentCode = 0;

        m_nInitCount = br.ReadInt32();
        m_nLevel = br.ReadInt32();
        m_lCode = br.ReadInt64();
        parameter = null;

        ENTITY_TYPE entityType = GameWorldUtil.GetUnitTypeByCode(m_lCode);
        if (ENTITY_TYPE.HERO == entityType) {
            m_bHeroCard = true;
        }
        else {
            m_bHeroCard = false;
        }

        if (m_bHeroCard) {
            parameter = new EntityParameter(br);
            m_lTelentCode = br.ReadInt64();
        }
    }//public UnitCardSaveData(BinaryReader br)

    public bool m_bHeroCard {
        get; private set;
    }
    public int m_nInitCount {
        get; private set;
    }
    public int m_nLevel {
        get; private set;
    }
    public long m_lCode {
        get; private set;
    }
    public long m_lTelentCode {
        get; private set;
    }
    public EntityParameter parameter {
        get; private set;
    }

    /// <summary>
    /// A non-hero card writes 16 bytes (two 4-byte ints and an 8-byte long), while a hero card also
    /// writes its parameter and an 8-byte talent code.
    /// </summary>
    public void WriteBinary(BinaryWriter bw) {
        long lStart = bw.BaseStream.Position;
        bw.Write(m_nInitCount);
        bw.Write(m_nLevel);
        bw.Write(m_lCode);
        if (m_bHeroCard) {
            parameter.WriteBinary(bw);
            bw.Write(m_lTelentCode);
        }
        // Flushing pushes buffered bytes into the base stream before its position is read again.
        bw.Flush();
        long lWriteByteSize = bw.BaseStream.Position - lStart;
    }//public void WriteBinary(BinaryWriter bw) 
}//struct UnitCardSaveData

/// <summary>
/// Match setup: random seed, the local user's slot, and one deck per slot, stored in slot order.
/// </summary>
public class GameWorldData {
    public int m_nInitRandomSeed;
    public ZALRANEXPlayerType m_eUserPlayerType;

    public List<DeckSaveData> m_listDeckData;

    /// <summary>
    /// The user's slot gets the default deck. The opponent's deck depends on lAICode: zero or less
    /// gives the default deck marked as AI, codes below 9990000 use the AI info table, and larger
    /// codes use the AI deck table at grade 1. For example, 9990003 takes the dummy AI path with
    /// grade 1.
    /// </summary>
    public GameWorldData(ZALRANEXPlayerType eType, long lAICode) 
    {
        m_listDeckData = new List<DeckSaveData>();
        m_nMaxPlayerNum = 2;
        // With int arguments, UnityEngine.Random.Range returns 0 to 9999. The seed is written to
        // the stream, so a copy read back starts from the same value.
        m_nInitRandomSeed = Random.Range(0, 10000);

        m_eUserPlayerType = eType;

        for (int i = 0; i < m_nMaxPlayerNum; ++i)
        {
            if (i == (int)eType)
            {
                m_listDeckData.Add(new DeckSaveData((ZALRANEXPlayerType)i));
            }
            else
            {
                if(lAICode <= 0)
                {
                    m_listDeckData.Add(new DeckSaveData((ZALRANEXPlayerType)i, true));
                }
                else
                {
                    // i is opponent
                    if(lAICode < 9990000)
                    {
                        m_listDeckData.Add(new DeckSaveData((ZALRANEXPlayerType)i, lAICode));
                    }
                    else
                    {
                        Debug.Log("this is dummy AI");
                        
                        m_listDeckData.Add(new DeckSaveData((ZALRANEXPlayerType)i, lAICode , 1));
                    }
                }       
            }//else
        }//for (int i = 0; i < m_nMaxPlayerNum; ++i)
    }//public GameWorldData(ZALRANEXPlayerType eType, long lAICode)

    // 클라이언트 혼자인 게임 (PVE, CUT)
    public GameWorldData(long MyHero, EntityParameter.longint[] MyUnit, string UserNickName) {
        // The user is Player1 with a single-hero deck, and Player2 gets the default three-hero
        // deck.
        m_nMaxPlayerNum = 2;
        m_nInitRandomSeed = Random.Range(0, 10000);

        m_eUserPlayerType = ZALRANEXPlayerType.Player1;

        m_listDeckData = new List<DeckSaveData>();
        m_listDeckData.Add(new DeckSaveData(ZALRANEXPlayerType.Player1, MyHero, MyUnit, UserNickName));
        m_listDeckData.Add(new DeckSaveData(ZALRANEXPlayerType.Player2));
    }//public GameWorldData(long MyHero, EntityParameter.longint[] MyUnit, string UserNickName)

    // 클라이언트 혼자인 게임 (PVE, TEAM)
    public GameWorldData(long[] MyHero, long[] MyUnit, string UserNickName, long MyTowerCode, long[] EnemyHero, long[] EnemyUnit, string EnemyNickName, long EnemyTowerCode) {
        // Both sides are built from explicit code arrays, each with its own tower code.
        m_nMaxPlayerNum = 2;
        m_nInitRandomSeed = Random.Range(0, 10000);
        m_eUserPlayerType = ZALRANEXPlayerType.Player1;

        m_listDeckData = new List<DeckSaveData>();
        m_listDeckData.Add(new DeckSaveData(ZALRANEXPlayerType.Player1, MyHero, MyUnit, MyTowerCode, UserNickName));
        m_listDeckData.Add(new DeckSaveData(ZALRANEXPlayerType.Player2, EnemyHero, EnemyUnit, EnemyTowerCode, EnemyNickName));
    }//public GameWorldData(long[] MyHero, long[] MyUnit, string UserNickName, long[] EnemyHero, long[] EnemyUnit, string EnemyNickName)

    // 클라이언트 혼자인 게임 (PVE, TEAM)
    public GameWorldData(long[] MyHero, long[] MyUnit, string UserNickName, long MyTowerCode, long lAICode) {
        // The user's deck is built from code arrays and the opponent's from the AI info table.
        m_nMaxPlayerNum = 2;
        m_nInitRandomSeed = Random.Range(0, 10000);

        m_eUserPlayerType = ZALRANEXPlayerType.Player1;

        m_listDeckData = new List<DeckSaveData>();
        m_listDeckData.Add(new DeckSaveData(ZALRANEXPlayerType.Player1, MyHero, MyUnit, MyTowerCode, UserNickName));
        m_listDeckData.Add(new DeckSaveData(ZALRANEXPlayerType.Player2, lAICode));
    }//public GameWorldData(long[] MyHero, long[] MyUnit, string UserNickName, long MyTowerCode, long lAICode)

    // 유닛카드교환, 문양시스템
    public GameWorldData(UseDeckData myDeck, int nMyGrade, UseDeckData EnemyDeck, int nEnemyGrade, int nMaxPlayerNum, int nInitRandomSeed, ZALRANEXPlayerType eUserPlayerType) {
        // The seed and player count come from the caller instead of being rolled here, and the
        // user's name comes from received user data. A null EnemyDeck puts the default deck in
        // every slot other than the user's.
        m_listDeckData = new List<DeckSaveData>();
        m_nMaxPlayerNum = nMaxPlayerNum;
        m_nInitRandomSeed = nInitRandomSeed;
        m_eUserPlayerType = eUserPlayerType;

        for (int i = 0; i < m_nMaxPlayerNum; ++i) {
            if (i == (int)eUserPlayerType) {
                //Randome 일 경우 필요.
                m_listDeckData.Add(new DeckSaveData((ZALRANEXPlayerType)i, myDeck, nMyGrade, DataManager.Instance.m_RecvUserData.m_strUserName));
            }
            else {
                if (EnemyDeck != null)
                {
                   m_listDeckData.Add(new DeckSaveData((ZALRANEXPlayerType)i, EnemyDeck, nEnemyGrade, DataManager.Instance.m_PVPEnemyInfo.m_Name));
                }
                else
                {
                   m_listDeckData.Add(new DeckSaveData((ZALRANEXPlayerType)i));
                }
            }//else
        }//for (int i = 0; i < m_nMaxPlayerNum; ++i)

    }// public GameWorldData(UseDeckData myDeck, int nMyGrade, UseDeckData EnemyDeck, int nEnemyGrade)

     // 유닛카드교환, 문양시스템
    public GameWorldData(UseDeckData myDeck, int nMyGrade, long lAiCode, int nMaxPlayerNum, int nInitRandomSeed) {
        // The user is Player1; every other slot gets the AI deck table opponent at the user's
        // grade.
        m_listDeckData = new List<DeckSaveData>();
        m_nMaxPlayerNum = nMaxPlayerNum;
        m_nInitRandomSeed = nInitRandomSeed;
        m_eUserPlayerType = ZALRANEXPlayerType.Player1;

        for (int i = 0; i < m_nMaxPlayerNum; ++i) {
            if (i == (int)m_eUserPlayerType) {
                //Randome 일 경우 필요.
                m_listDeckData.Add(new DeckSaveData((ZALRANEXPlayerType)i, myDeck, nMyGrade, DataManager.Instance.m_RecvUserData.m_strUserName));
            } else {
                {
                    m_listDeckData.Add(new DeckSaveData((ZALRANEXPlayerType)i, lAiCode, nMyGrade));
                }
            }//else
        }//for (int i = 0; i < m_nMaxPlayerNum; ++i)

    }// public GameWorldData(UseDeckData myDeck, int nMyGrade, long lAiCode, int nMaxPlayerNum, int nInitRandomSeed)

    /// <summary>
    /// Reads the header in WriteBinary's order, then one deck per player. Multi type and game mode
    /// are set only here; the other constructors leave them at their zero defaults.
    /// </summary>
    public GameWorldData(BinaryReader br) {
        m_nMaxPlayerNum = br.ReadInt32();
        m_nInitRandomSeed = br.ReadInt32();
        m_eUserPlayerType = (ZALRANEXPlayerType)br.ReadByte();
        m_eMultiType = (ZALRANEXNetworkGamePlayType)br.ReadByte();
        m_eGameMode = (ZALRANEXGameMode)br.ReadByte();

        m_listDeckData = new List<DeckSaveData>();
        for (int i = 0; i < m_nMaxPlayerNum; ++i) {
            m_listDeckData.Add(new DeckSaveData(br));
        }
    }//public GameWorldData(BinaryReader br)

    public int m_nMaxPlayerNum {
        get; private set;
    }
    public ZALRANEXNetworkGamePlayType m_eMultiType {
        get; private set;
    }
    public ZALRANEXGameMode m_eGameMode {
        get; private set;
    }

    /// <summary>
    /// The header is two ints and three bytes, 11 bytes in all, before the first deck.
    /// </summary>
    public void WriteBinary(BinaryWriter bw) {
        bw.Write(m_nMaxPlayerNum);
        bw.Write(m_nInitRandomSeed);
        bw.Write((byte)m_eUserPlayerType);
        bw.Write((byte)m_eMultiType);
        bw.Write((byte)m_eGameMode);
        for (int i = 0; i < m_nMaxPlayerNum; ++i) {
            m_listDeckData[i].WriteBinary(bw);
        }
    }//public void WriteBinary(BinaryWriter bw) 

    public string GetUserNickName() {
        // Decks are added in player order, so the list index matches the ZALRANEXPlayerType value.
        return m_listDeckData[(int)m_eUserPlayerType].m_strUserName;
    }

    /// <summary>
    /// Assumes exactly two slots: a user at index 0 gets the name at index 1, and any other user
    /// gets the name at index 0.
    /// </summary>
    public string GetEnemyNickName() {
        if ((int)m_eUserPlayerType == 0)
            return m_listDeckData[1].m_strUserName;
        return m_listDeckData[0].m_strUserName;
    }
}
