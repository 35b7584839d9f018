/*
 * Mirrors the local player's production queue in three fixed buttons. Start finds and wires the
 * buttons and subscribes to the queue-init event. The event's handler keeps the queue only when it
 * belongs to the local player. Each frame, Update shows button i for the i-th queued item, with
 * the unit's sprite and an arrow flipped by summon lane, and hides the buttons past the end of the
 * queue. A click deletes the queue entry at that button's index.
 */
using UnityEngine;

public class UIProductionQueueManager : MonoBehaviour
{
    GameObject[] QueueButtons;
    UISprite[] SpriteObjects;
    UISprite[] SpriteArrows;
    ProductionQueueSystem m_QueueManager;
    int nQueueMaxNum;
    // Start is called before the first frame update
    void Start()
    {
        nQueueMaxNum = 3;
        QueueButtons = new GameObject[nQueueMaxNum];
        SpriteObjects = new UISprite[nQueueMaxNum];
        SpriteArrows = new UISprite[nQueueMaxNum];

        for(int i = 0; i < nQueueMaxNum; i++)
        {
            // Button names are 1-based, so slot 0 looks up Queue_Button_1.
            QueueButtons[i] = UnityUtil.FindChildGameObject(this.gameObject, "Queue_Button_" + (i + 1));
            UIButton btn = (QueueButtons[i].GetComponent(typeof(UIButton)) as UIButton);
            EventDelegate onClickEvent = new EventDelegate(this, "OnButtonHandler");
            // The button object is passed as the handler's argument so that OnButtonHandler can
            // tell which of the three buttons was clicked.
            onClickEvent.parameters[0] = UnityUtil.MakeEventDelegateParam(btn.gameObject);
            btn.onClick.Add(onClickEvent);
            QueueButtons[i].SetActive(false);

            SpriteObjects[i] = UnityUtil.FindChildComponent<UISprite>(QueueButtons[i], "Sprite_Unit_Character");
            SpriteArrows[i] = UnityUtil.FindChildComponent<UISprite>(QueueButtons[i], "Sprite_Arrow");
        }
        GameWorldEventManager.Get().AddListener(WORLD_EVENT_TYPE.GAME_QUEUE_SYSTEM_INIT, WorldEventListener);
    }

    // Update is called once per frame
    void Update()
    {
        // Nothing is shown until the init event has supplied the queue; the buttons stay hidden
        // from Start onward.
        if (m_QueueManager == null)
            return;

        for (int i = 0; i < nQueueMaxNum; i++)
        {
            GameObject QueueObj = QueueButtons[i];
            if (i < m_QueueManager.listProductionQueue.Count)
            {
                ProductionQueueSystem.Item item = m_QueueManager.listProductionQueue[i];
                // An item whose DrawWait is above zero is not drawn this frame. Its DrawWait is
                // decremented instead, and the button keeps its current active state.
                if (item.DrawWait <= 0)
                {
                    modelInfo info;
                    TableManager.Get().m_ModelInfoTable.GetData(item.cardData.m_Parameter.ModelCode, out info);
                    
                    QueueObj.SetActive(true);
                    SpriteObjects[i].spriteName = info.modelCodeName;
                    // The arrow is mirrored between the two sides. For Player1, lane index 0 flips
                    // vertically; for the other side, lane 0 is unflipped and the other lanes
                    // flip.
                    if (GameWorld.Get().eUserPlayerType == ZALRANEXPlayerType.Player1)
                    {
                        if (item.SummonPosition.index == 0)
                        {
                            SpriteArrows[i].flip = UIBasicSprite.Flip.Vertically;
                        }
                        else
                        {
                            SpriteArrows[i].flip = UIBasicSprite.Flip.Nothing;
                        }
                    }
                    else
                    {
                        if (item.SummonPosition.index == 0)
                        {
                            SpriteArrows[i].flip = UIBasicSprite.Flip.Nothing;
                        }
                        else
                        {
                            SpriteArrows[i].flip = UIBasicSprite.Flip.Vertically;
                        }
                    }
                }
                else
                {
                    item.DrawWait--;
                }
            }
            else
            {
                QueueObj.SetActive(false);
            }
        }
    }

    public void OnButtonHandler(GameObject btnObject)
    {
        // If the object matches none of the buttons, nButton stays 0 and the first queue entry is
        // deleted.
        int nButton = 0;
        for(int i = 0; i < nQueueMaxNum; i++)
        {
            if(QueueButtons[i] == btnObject)
            {
                nButton = i;
                break;
            }
        }
        m_QueueManager.Delete(nButton);
    }

    public void WorldEventListener(WORLD_EVENT_TYPE eEventType, object param1, object param2)
    {
        switch (eEventType)
        {
            case WORLD_EVENT_TYPE.GAME_QUEUE_SYSTEM_INIT:
                {
                    ProductionQueueSystem q = (ProductionQueueSystem)param1;
                    if (q.ePlayerType == GameWorld.Get().eUserPlayerType)
                    {
                        m_QueueManager = q;
                    }
                }
                break;
        }
    }
}
