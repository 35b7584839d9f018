/*
 * Builds the player's card row once three inputs are ready. The first is the card prefab, loaded
 * in Awake from an asset bundle or from Resources. The other two are the deck data and the mana
 * system, which arrive through world events filtered to the local player. Update polls for all
 * three and then calls InitData a single time, which creates one card per unit, orders the cards
 * by cost and lays them out in the grid. SetTweenPos plays each card's slide-in from the positions
 * that layout produced.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class UIInGameUnitDeckControll : MonoBehaviour
{
    GameObject objScrollParent;
    GameObject prefabCard;
    GameManaSystem m_ManaSystem = null;
    int bResourceLoaded = 0;
    Boolean bLoaded;
    TweenPosition tp = null;

    InGameDeckData DeckData;
    List<UIDeckCardDrag> m_ListDeckCard = new List<UIDeckCardDrag>();
    void Awake()
    {
        GameObject CenterAnchor = UnityUtil.FindChildGameObject(this.gameObject, "Group_Unit_Scroll");
        objScrollParent = UnityUtil.FindChildGameObject(CenterAnchor, "Parent_Scroll_UnitList");
        // Both init events go to WorldEventListener, which only stores the payload; the build
        // itself waits for Update.
        GameWorldEventManager.Get().AddListener(WORLD_EVENT_TYPE.GAME_DECK_SYSTEM_INIT, WorldEventListener);
        GameWorldEventManager.Get().AddListener(WORLD_EVENT_TYPE.GAME_MANA_SYSTEM_INIT, WorldEventListener);

        if (ResourceManager.Get().m_UseAssetBundle)
        {
            string strFilePath = "UI/";
            string strFileName = "UI_InGame_Card_Unit";

            // The bundle load completes in a callback, so prefabCard may be set on a later frame.
            // The counter is how Update learns that the prefab is ready.
            AssetBundleManager.LoadGameObject(strFilePath, strFileName, asset =>
            {
                prefabCard = asset;
                bResourceLoaded++;
            });
        }
        else
        {
            prefabCard = Resources.Load("UI/UI_InGame_Card_Unit") as GameObject;
            bResourceLoaded++;
        }
    }

    // Use this for initialization
    void Start()
    {
    }

    void Update()
    {
        // bLoaded limits InitData to a single call. bResourceLoaded is compared with 1 because
        // Awake starts exactly one load.
        if (bLoaded == false && bResourceLoaded == 1)
        {
            if (this.DeckData != null)
            {
                if (m_ManaSystem != null)
                {
                    InitData(this.DeckData);
                    bLoaded = true;
                }
            }
        }
    }
    public void InitData(InGameDeckData data)
    {
        for (int i = 0; i < data.m_listUnit.Count; i++)
        {
            GameObject clone = Instantiate(prefabCard, objScrollParent.transform, false) as GameObject;
            // Appends the index to the clone's name, so the third card gets the suffix 2 and clone
            // names differ.
            clone.name += i;
            UIDeckCardDrag script = clone.GetComponent(typeof(UIDeckCardDrag)) as UIDeckCardDrag;
			
            script.SetData(data.m_listUnit[i], m_ManaSystem);
            m_ListDeckCard.Add(script);
        }
        // List.Sort is not stable, so cards with equal nCost may end up in any order among
        // themselves.
        m_ListDeckCard.Sort(SortDeckCard);
        Sort();
    }
    /// <summary>
    /// Sorts ascending by nCost: the cheaper card compares as smaller.
    /// </summary>
    int SortDeckCard(UIDeckCardDrag card1, UIDeckCardDrag card2)
    {
        if (card1.nCost == card2.nCost)
            return 0;
        if (card1.nCost > card2.nCost)
            return 1;
        return -1;
    }
    
    public void SetTweenPos()
    {
        for (int i = 0; i < m_ListDeckCard.Count; i++)
        {
            tp = m_ListDeckCard[i].gameObject.GetComponent<TweenPosition>();
            if(tp != null)
            {
                tp.to.x = m_ListDeckCard[i].gameObject.transform.localPosition.x;
                // Each card slides up from y = -148 to its laid-out y. From the ninth card on (i >
                // 7) the target is also -148, so those cards keep their y. Delays are staggered: i
                // = 4 starts after 0.5 + 0.05 * 4 = 0.7 s.
                if (i > 7)
                {
                    tp.to.y = -148;
                }
                else
                {
                    tp.to.y = m_ListDeckCard[i].gameObject.transform.localPosition.y;
                }
                tp.to.z = m_ListDeckCard[i].gameObject.transform.localPosition.z;
                tp.from.x = m_ListDeckCard[i].gameObject.transform.localPosition.x;
                tp.from.y = -148;
                tp.from.z = m_ListDeckCard[i].gameObject.transform.localPosition.z;
                
                tp.delay = 0.5f + 0.05f * i;

                tp.duration = 0.5f;
                tp.ResetToBeginning();
                tp.PlayForward();
            }
        }
    }

    public void Sort()
    {
        for(int i = 0; i < m_ListDeckCard.Count; i++)
        {
            // Sibling order is set to match the sorted list before UIGrid.Reposition, so the grid
            // lays the cards out cheapest first.
            m_ListDeckCard[i].gameObject.transform.SetSiblingIndex(i);
        }

        (objScrollParent.GetComponent(typeof(UIGrid)) as UIGrid).Reposition();
    }

    public void WorldEventListener(WORLD_EVENT_TYPE eEventType, object param1, object param2)
    {
        switch (eEventType)
        {
            case WORLD_EVENT_TYPE.GAME_DECK_SYSTEM_INIT:
                {
                    // Only events for the local player's side are kept; events for the other side
                    // are ignored.
                    InGameDeckData data = (InGameDeckData)param1;
                    if (data.ePlayerType == GameWorld.Get().eUserPlayerType)
                    {
                        DeckData = data;
                    }
                }
                break;
            case WORLD_EVENT_TYPE.GAME_MANA_SYSTEM_INIT:
                {
                    GameManaSystem MneSystem = param1 as GameManaSystem;

                    if (MneSystem.ePlayerType == GameWorld.Get().eUserPlayerType)
                    {
                        m_ManaSystem = MneSystem;
                    }
                }
                break;
        }
    }
}
