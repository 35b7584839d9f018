/*
 * Shows a toast when a GAME_SYSTEMBUFF_CHANGE event for the local player reaches
 * WorldEventListener, using localized string 329 formatted with the player index, then fades it
 * out. Awake caches the Toast_PopUp child, its Label and its TweenAlpha, and the handler skips the
 * label or the tween if either was not found.
 */
using UnityEngine;

public class UiInGameBuffToastPopUp : MonoBehaviour
{
    Transform       m_ToastPopUp;
    UILabel         m_label;
    TweenAlpha      m_ta;

    void Awake()
    {
        m_ToastPopUp    = this.gameObject.transform.Find("Toast_PopUp");

        if ( m_ToastPopUp != null )
        {
            Transform t = m_ToastPopUp.Find("Label");
            if(t != null )
            {
                m_label = t.GetComponent<UILabel>();
            }

            m_ta = m_ToastPopUp.GetComponent<TweenAlpha>();
        }
    
        AddEventListeners();
    }

    void Start()
    {
    
    }

    void Update()
    {
    
    }

    public void AddEventListeners()
    {
    }
    
    public void WorldEventListener(WORLD_EVENT_TYPE eEventType, object param1, object param2)
    {
        if (eEventType != WORLD_EVENT_TYPE.GAME_SYSTEMBUFF_CHANGE) 
        {
            return; 
        }

        // For this event, param1 is read as the player type and param2 as the index passed to
        // string.Format.
        ZALRANEXPlayerType ePlayerType = (ZALRANEXPlayerType)param1;
        int nPlayerIndex = (int)param2;

        if (ePlayerType == GameWorld.Get().eUserPlayerType)
        {
            SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_PVP_GetBuff);
            m_ToastPopUp.gameObject.SetActive(true);
            string strText = string.Format(LocalizationManager.Instance.GetTextValue(329, LanguageDefine.Type.Common, LanguageDefine.StringType.name), nPlayerIndex);

            if(m_label != null )
            {
                m_label.text = strText;
            }
            if(m_ta != null )
            {
                // Starts from full opacity and holds it for 2 s, then fades to 0 over 0.7 s;
                // resetting first restarts a toast already in progress.
                m_ta.to = 0.0f;
                m_ta.from = 1.0f;
                m_ta.ResetToBeginning();
                m_ta.delay = 2.0f;
                m_ta.duration = 0.7f;
                m_ta.PlayForward();
            }
        }
    }
}
