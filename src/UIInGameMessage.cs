/*
 * A single modal message box for the game screen, reached through the static Get once Awake has
 * run. OpenMessage shows the panel with a title and text, picks the one-button or two-button group
 * and stores an optional callback. The OK and NO handlers hide the panel and pass true or false to
 * that callback. Only one callback is held, so opening the box again replaces the stored one.
 */
using UnityEngine;
using UnityEngine.Events;

public class UIInGameMessage : MonoBehaviour
{
    //--------------------------------------------------------------------------------------------
    private static UIInGameMessage    m_Instance;                     // UI 싱글턴 객체변수

    //--------------------------------------------------------------------------------------------
    public UILabel    m_Label_Title;
    public UILabel    m_Label_Message;
    public GameObject    m_Group_SingleButton;
    public GameObject    m_Group_CoupleButton;

    //--------------------------------------------------------------------------------------------
    private UnityAction<bool>    m_Callback;

    //--------------------------------------------------------------------------------------------
    // 렌더링 적용을 위한 obj, 패널 컴포넌트
    private UIPanel        m_Panel;

    //--------------------------------------------------------------------------------------------
    public static UIInGameMessage Get()
    {
        return m_Instance;
    }

    //--------------------------------------------------------------------------------------------
    private void Awake()
    {
        m_Instance = this;

        m_Panel = this.gameObject.GetComponent<UIPanel>();

        // The box stays hidden until OpenMessage, but the instance is already registered, so Get
        // returns it while it is hidden.
        base.gameObject.SetActive(false);
    }

    //--------------------------------------------------------------------------------------------
    // Use this for initialization
    private void Start()
    {

    }

    //--------------------------------------------------------------------------------------------
    // Update is called once per frame
    private void Update()
    {

    }


    //====================================================================================
    public void OpenMessage(string title, string message, bool singleButton = true, UnityAction<bool> callback = null)
    {
        base.gameObject.SetActive(true);

        m_Label_Title.text = title;
        m_Label_Message.text = message;

        // True shows the single-button group and false shows the pair; exactly one of the two
        // groups is active.
        if(singleButton)
        {
            m_Group_SingleButton.SetActive(true);
            m_Group_CoupleButton.SetActive(false);
        }
        else
        {
            m_Group_SingleButton.SetActive(false);
            m_Group_CoupleButton.SetActive(true);
        }

        m_Callback = callback;
    }

    //====================================================================================
    public void OnButton_OK()
    {
        // The callback is taken and cleared before hiding and invoking it, so a callback that
        // opens a new message keeps that message's new callback.
        UnityAction<bool> callback = m_Callback;
        m_Callback = null;

        base.gameObject.SetActive(false);

        if (callback != null)
        {
            callback.Invoke(true);
        }
    }

    //====================================================================================
    public void OnButton_NO()
    {
        // Passes false to the stored callback, if there is one, then clears it and hides the box.
        if (m_Callback != null)
        {
            m_Callback.Invoke(false);
            m_Callback = null;
        }

        base.gameObject.SetActive(false);
    }
}
