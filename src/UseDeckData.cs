/*
 * Assembles the hero, unit and passive-skill lists for one battle deck from several sources: the
 * player's saved deck, an AI deck, a room-complete packet, PVE table IDs and fixed tutorial steps.
 * Every setter clears all three lists before filling them, so each call replaces the whole deck
 * instead of merging into it. For each hero added, the IDs returned by its GetDeckBuffSkill are
 * appended to m_List_Passive, so that list joins every hero's deck buff skills in hero order,
 * duplicates included. The enemy, PVE and tutorial paths build RecvHeroInfo objects directly,
 * while the player path looks heroes up in DataManager's hero data.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
public class UseDeckData
{
	public int m_nDeckID { get; private set; }
	/// <summary>
	/// May hold null entries after SetUseDeck when a hero lookup returns null; code reading it has
	/// to check each element.
	/// </summary>
	public List<RecvHeroInfo> m_List_Heroes { get; private set; }
	public List<RecvUnitInfo> m_List_Units { get; private set; }

    //상시 패시브 스킬
    public List<long> m_List_Passive { get; private set; }

    /// <summary>
    /// Starts with three empty lists and a deck ID of 0.
    /// </summary>
    public UseDeckData()
    {
        m_List_Heroes = new List<RecvHeroInfo>();
        m_List_Units = new List<RecvUnitInfo>();
        m_List_Passive = new List<long>();  
    }

    // 실제 DeckID 이용해서 등록된 ID셋팅
    // -> RecvHeroInfo 객체의 id의 constID
    // -> RecvUnitInfo 객체의 code의 constID
    public void SetUseDeck(RecvDeckInfo deckInfo)
    {
        if (m_List_Heroes == null)
        {
            m_List_Heroes = new List<RecvHeroInfo>();
        }
        if (m_List_Units == null)
        {
            m_List_Units = new List<RecvUnitInfo>();
        }
        if (m_List_Passive == null)
        {
            m_List_Passive = new List<long>();
        }
        // Clearing after the null checks means each call starts from empty lists, whatever an
        // earlier deck left behind.
        m_List_Heroes.Clear();
        m_List_Units.Clear();
        m_List_Passive.Clear();

        // Keeps the saved deck's ID, whereas the enemy and tutorial paths store 0.
        m_nDeckID = deckInfo.m_nDeckID;

        // Heroes are looked up by table ID; a null result is still added, so the hero count equals
        // the ID count, but it contributes no passive skills.
        for (int i = 0; i < deckInfo.m_ListHeroTableID.Count; ++i)
        {
            RecvHeroInfo recvHeroInfo = DataManager.Instance.m_RecvHeroData.GetRecvHeroInfo(deckInfo.m_ListHeroTableID[i]);
            m_List_Heroes.Add(recvHeroInfo);

            if(recvHeroInfo != null)
            {
                for (int j = 0; j < recvHeroInfo.GetDeckBuffSkill().Count; j++)
                {
                    long id = recvHeroInfo.GetDeckBuffSkill()[j];
                    m_List_Passive.Add(id);
                }
            }
        }

        // Units are copied from the deck's code and count pairs in their original order.
        for (int i = 0; i < deckInfo.m_ListUnitInfo.Count; ++i)
        {
            RecvUnitInfo unitData = new RecvUnitInfo(deckInfo.m_ListUnitInfo[i].unitCode, deckInfo.m_ListUnitInfo[i].unitCount);
            m_List_Units.Add(unitData);
        }
    }

    //aiDeckInfo -> UseDeckData
    public void SetEnemyData(aiDeckInfo info)
    {

        if (m_List_Heroes == null)
        {
            m_List_Heroes = new List<RecvHeroInfo>();
        }
        if (m_List_Units == null)
        {
            m_List_Units = new List<RecvUnitInfo>();
        }
        if (m_List_Passive == null)
        {
            m_List_Passive = new List<long>();
        }
        m_List_Heroes.Clear();
        m_List_Units.Clear();
        m_List_Passive.Clear();

        // An AI deck carries no saved ID, so 0 is stored; this overload adds no units, leaving
        // m_List_Units empty.
        m_nDeckID = 0;

        // Builds exactly three heroes, each from four equipment entries; hero1Equip through
        // hero3Equip each need at least four items or the indexing throws. For each slot, c
        // receives lValue cast to int, a receives nValue and b is fixed at 100.
        EnemyHeroInfo eHeroInfo1 = new EnemyHeroInfo();
        eHeroInfo1.c = (int)info.hero1;
        eHeroInfo1.e1.c = (int)info.hero1Equip[0].lValue;
        eHeroInfo1.e1.a = info.hero1Equip[0].nValue;
        eHeroInfo1.e1.b = 100;
        eHeroInfo1.e2.c = (int)info.hero1Equip[1].lValue;
        eHeroInfo1.e2.a = info.hero1Equip[1].nValue;
        eHeroInfo1.e2.b = 100;
        eHeroInfo1.e3.c = (int)info.hero1Equip[2].lValue;
        eHeroInfo1.e3.a = info.hero1Equip[2].nValue;
        eHeroInfo1.e3.b = 100;
        eHeroInfo1.e4.c = (int)info.hero1Equip[3].lValue;
        eHeroInfo1.e4.a = info.hero1Equip[3].nValue;
        eHeroInfo1.e4.b = 100;

        EnemyHeroInfo eHeroInfo2 = new EnemyHeroInfo();
        eHeroInfo2.c = (int)info.hero2;
        eHeroInfo2.e1.c = (int)info.hero2Equip[0].lValue;
        eHeroInfo2.e1.a = info.hero2Equip[0].nValue;
        eHeroInfo2.e1.b = 100;
        eHeroInfo2.e2.c = (int)info.hero2Equip[1].lValue;
        eHeroInfo2.e2.a = info.hero2Equip[1].nValue;
        eHeroInfo2.e2.b = 100;
        eHeroInfo2.e3.c = (int)info.hero2Equip[2].lValue;
        eHeroInfo2.e3.a = info.hero2Equip[2].nValue;
        eHeroInfo2.e3.b = 100;
        eHeroInfo2.e4.c = (int)info.hero2Equip[3].lValue;
        eHeroInfo2.e4.a = info.hero2Equip[3].nValue;
        eHeroInfo2.e4.b = 100;

        EnemyHeroInfo eHeroInfo3 = new EnemyHeroInfo();
        eHeroInfo3.c = (int)info.hero3;
        eHeroInfo3.e1.c = (int)info.hero3Equip[0].lValue;
        eHeroInfo3.e1.a = info.hero3Equip[0].nValue;
        eHeroInfo3.e1.b = 100;
        eHeroInfo3.e2.c = (int)info.hero3Equip[1].lValue;
        eHeroInfo3.e2.a = info.hero3Equip[1].nValue;
        eHeroInfo3.e2.b = 100;
        eHeroInfo3.e3.c = (int)info.hero3Equip[2].lValue;
        eHeroInfo3.e3.a = info.hero3Equip[2].nValue;
        eHeroInfo3.e3.b = 100;
        eHeroInfo3.e4.c = (int)info.hero3Equip[3].lValue;
        eHeroInfo3.e4.a = info.hero3Equip[3].nValue;
        eHeroInfo3.e4.b = 100;

        // Heroes are added in the order 1, 2, 3, and their buff skills are appended in that same
        // order.
        RecvHeroInfo recvHeroInfo = new RecvHeroInfo(eHeroInfo1);
        m_List_Heroes.Add(recvHeroInfo);
        if (recvHeroInfo != null)
        {
            for (int j = 0; j < recvHeroInfo.GetDeckBuffSkill().Count; j++)
            {
                long id = recvHeroInfo.GetDeckBuffSkill()[j];
                m_List_Passive.Add(id);
            }
        }

        recvHeroInfo = new RecvHeroInfo(eHeroInfo2);
        m_List_Heroes.Add(recvHeroInfo);
        if (recvHeroInfo != null)
        {
            for (int j = 0; j < recvHeroInfo.GetDeckBuffSkill().Count; j++)
            {
                long id = recvHeroInfo.GetDeckBuffSkill()[j];
                m_List_Passive.Add(id);
            }
        }

        recvHeroInfo = new RecvHeroInfo(eHeroInfo3);
        m_List_Heroes.Add(recvHeroInfo);
        if (recvHeroInfo != null)
        {
            for (int j = 0; j < recvHeroInfo.GetDeckBuffSkill().Count; j++)
            {
                long id = recvHeroInfo.GetDeckBuffSkill()[j];
                m_List_Passive.Add(id);
            }
        }
    }

    //Recv_RoomComplete -> UseDeckData
    public void SetEnemyData(Recv_RoomComplete info)
    {
        if (m_List_Heroes == null)
        {
            m_List_Heroes = new List<RecvHeroInfo>();
        }
        if (m_List_Units == null)
        {
            m_List_Units = new List<RecvUnitInfo>();
        }
        if (m_List_Passive == null)
        {
            m_List_Passive = new List<long>();
        }
        m_List_Heroes.Clear();
        m_List_Units.Clear();
        m_List_Passive.Clear();

        // As with the AI deck, the ID is 0.
        m_nDeckID = 0;


        // Creates one RecvHeroInfo per received hero, in packet order, and appends each hero's
        // buff skills after it.
        for (int i = 0; i < info.heroes.Count; i++)
        {
            RecvHeroInfo recvHeroInfo = new RecvHeroInfo(info.heroes[i]);
            m_List_Heroes.Add(recvHeroInfo);

            //동적.상시 패시브 스킬
            if (recvHeroInfo != null)
            {
                for (int j = 0; j < recvHeroInfo.GetDeckBuffSkill().Count; j++)
                {
                    long id = recvHeroInfo.GetDeckBuffSkill()[j];
                    m_List_Passive.Add(id);
                }
            }
        }

        // units is a flat list of alternating id and count. Because index equals i at each step,
        // tempA is 2i and tempB is 2i+1; for [A, 3, B, 5] the loop adds (A, 3) and (B, 5) and
        // skips i = 2 and 3. With an odd count the last value is ignored, so five values give two
        // units.
        int index = 0;
        for (int i = 0; i < info.units.Count; i++)
        {

            if ((info.units.Count / 2) > i)
            {
                int tempA = i + index;
                int tempB = tempA + 1;
                index++;

                long id = info.units[tempA];
                long count = info.units[tempB];
                // The count is narrowed from long to int before the unit is built.
                RecvUnitInfo unitData = new RecvUnitInfo(id, (int)count);

                m_List_Units.Add(unitData);
            }
        }
    }    

    /// <summary>
    /// Builds heroes from table IDs with the constructor flag set to true and units from
    /// lValue/nValue pairs; m_nDeckID is not written, so it keeps the value an earlier call left.
    /// </summary>
    public void SetPVEDeck(List<long> listHeroTableID, List<longint> listUnitInfo)
    {
        if (m_List_Heroes == null)
        {
            m_List_Heroes = new List<RecvHeroInfo>();
        }
        if (m_List_Units == null)
        {
            m_List_Units = new List<RecvUnitInfo>();
        }
        if (m_List_Passive == null)
        {
            m_List_Passive = new List<long>();
        }

        m_List_Heroes.Clear();
        m_List_Units.Clear();
        m_List_Passive.Clear();

        for (int i = 0; i < listHeroTableID.Count; ++i)
        {
            RecvHeroInfo recvHeroInfo = new RecvHeroInfo(listHeroTableID[i], true);
            m_List_Heroes.Add(recvHeroInfo);
            if (recvHeroInfo != null)
            {
                for (int j = 0; j < recvHeroInfo.GetDeckBuffSkill().Count; j++)
                {
                    long id = recvHeroInfo.GetDeckBuffSkill()[j];
                    m_List_Passive.Add(id);
                }
            }
        }

        for (int i = 0; i < listUnitInfo.Count; ++i)
        {
            RecvUnitInfo unitData = new RecvUnitInfo(listUnitInfo[i].lValue, listUnitInfo[i].nValue);
            m_List_Units.Add(unitData);
        }
    }

    /// <summary>
    /// Sets fixed tutorial decks with deck ID 0: steps 0 and 1 produce the same three heroes and
    /// two units, step 2 uses the same heroes with two extra units, and any other step leaves all
    /// three lists empty.
    /// </summary>
    public void SetTutorialData(int step)
    {
        if (m_List_Heroes == null)
        {
            m_List_Heroes = new List<RecvHeroInfo>();
        }
        if (m_List_Units == null)
        {
            m_List_Units = new List<RecvUnitInfo>();
        }
        if (m_List_Passive == null)
        {
            m_List_Passive = new List<long>();
        }

        m_List_Heroes.Clear();
        m_List_Units.Clear();
        m_List_Passive.Clear();

        m_nDeckID = 0;

        if (step.Equals(0))
        {
            RecvHeroInfo recvHeroInfo = new RecvHeroInfo(1002100, true);
            m_List_Heroes.Add(recvHeroInfo);
            if (recvHeroInfo != null)
            {
                for (int j = 0; j < recvHeroInfo.GetDeckBuffSkill().Count; j++)
                {
                    long id = recvHeroInfo.GetDeckBuffSkill()[j];
                    m_List_Passive.Add(id);
                }
            }

            recvHeroInfo = new RecvHeroInfo(1010200, true);
            m_List_Heroes.Add(recvHeroInfo);
            if (recvHeroInfo != null)
            {
                for (int j = 0; j < recvHeroInfo.GetDeckBuffSkill().Count; j++)
                {
                    long id = recvHeroInfo.GetDeckBuffSkill()[j];
                    m_List_Passive.Add(id);
                }
            }

            recvHeroInfo = new RecvHeroInfo(1004100, true);
            m_List_Heroes.Add(recvHeroInfo);
            if (recvHeroInfo != null)
            {
                for (int j = 0; j < recvHeroInfo.GetDeckBuffSkill().Count; j++)
                {
                    long id = recvHeroInfo.GetDeckBuffSkill()[j];
                    m_List_Passive.Add(id);
                }
            }

            m_List_Units.Add(new RecvUnitInfo(2001101, 1));
            m_List_Units.Add(new RecvUnitInfo(2002101, 1));

        }
        else if (step.Equals(1))
        {
            RecvHeroInfo recvHeroInfo = new RecvHeroInfo(1002100, true);
            m_List_Heroes.Add(recvHeroInfo);
            if (recvHeroInfo != null)
            {
                for (int j = 0; j < recvHeroInfo.GetDeckBuffSkill().Count; j++)
                {
                    long id = recvHeroInfo.GetDeckBuffSkill()[j];
                    m_List_Passive.Add(id);
                }
            }


            recvHeroInfo = new RecvHeroInfo(1010200, true);
            m_List_Heroes.Add(recvHeroInfo);
            if (recvHeroInfo != null)
            {
                for (int j = 0; j < recvHeroInfo.GetDeckBuffSkill().Count; j++)
                {
                    long id = recvHeroInfo.GetDeckBuffSkill()[j];
                    m_List_Passive.Add(id);
                }
            }

            
            recvHeroInfo = new RecvHeroInfo(1004100, true);
            m_List_Heroes.Add(recvHeroInfo);
            if (recvHeroInfo != null)
            {
                for (int j = 0; j < recvHeroInfo.GetDeckBuffSkill().Count; j++)
                {
                    long id = recvHeroInfo.GetDeckBuffSkill()[j];
                    m_List_Passive.Add(id);
                }
            }

            m_List_Units.Add(new RecvUnitInfo(2001101, 1));
            m_List_Units.Add(new RecvUnitInfo(2002101, 1));
        }
        else if (step.Equals(2))
        {
            RecvHeroInfo recvHeroInfo = new RecvHeroInfo(1002100, true);
            m_List_Heroes.Add(recvHeroInfo);
            if (recvHeroInfo != null)
            {
                for (int j = 0; j < recvHeroInfo.GetDeckBuffSkill().Count; j++)
                {
                    long id = recvHeroInfo.GetDeckBuffSkill()[j];
                    m_List_Passive.Add(id);
                }
            }

            recvHeroInfo = new RecvHeroInfo(1010200, true);
            m_List_Heroes.Add(recvHeroInfo);
            if (recvHeroInfo != null)
            {
                for (int j = 0; j < recvHeroInfo.GetDeckBuffSkill().Count; j++)
                {
                    long id = recvHeroInfo.GetDeckBuffSkill()[j];
                    m_List_Passive.Add(id);
                }
            }

            recvHeroInfo = new RecvHeroInfo(1004100, true);
            m_List_Heroes.Add(recvHeroInfo);
            if (recvHeroInfo != null)
            {
                for (int j = 0; j < recvHeroInfo.GetDeckBuffSkill().Count; j++)
                {
                    long id = recvHeroInfo.GetDeckBuffSkill()[j];
                    m_List_Passive.Add(id);
                }
            }

            // Step 2 keeps the two units from the earlier steps and appends two more after them.
            m_List_Units.Add(new RecvUnitInfo(2001101, 1));
            m_List_Units.Add(new RecvUnitInfo(2002101, 1));
            m_List_Units.Add(new RecvUnitInfo(2015101, 1));
            m_List_Units.Add(new RecvUnitInfo(2007101, 1));
        }
        
    }


}
