/*
 * Shows skill descriptions one at a time from a queue. Add enqueues messages, and Update copies
 * the next one into the reused m_playMsg once the current one has run out. Update then builds the
 * window once through the isload flag and hides it when TimeCheck reports that the time is spent.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIInGameSkillInfoLabel : MonoBehaviour {

	/// <summary>
	/// Set by Awake, so Get returns the instance that woke last.
	/// </summary>
	static UIInGameSkillInfoLabel m_Instance= null;

	public GameObject		m_window;
	public UISprite     m_spriteWindow;
	public TweenAlpha		m_tweenAlpha;
	public UILabel			m_title;
	public UILabel			m_text;
	
	SkillInfoMsg			m_playMsg				= new SkillInfoMsg();
	Queue<SkillInfoMsg>		m_msgQueue			= new Queue<SkillInfoMsg>();

	void Awake () {
		m_Instance		= this;
	}

	 public static UIInGameSkillInfoLabel Get()
	 {
	    if ( m_Instance == null )
	    {
	         m_Instance	= null;
	    }
	 
	     return m_Instance ;
	 }
	  
	 //-------------------------------------------------------------------
	 public void Update () {
	 		 	
		// Dequeuing waits until the current message's time reaches 0, so messages never overlap
		// and appear in queue order.
		if( m_msgQueue.Count > 0 && m_playMsg.time <= 0 )
		{
			m_playMsg.Init(m_msgQueue.Dequeue());
		}
		
		// isload makes the window rebuild once per message, in the same frame the message is
		// dequeued and before any time is subtracted.
		if( m_playMsg.isload )
		{
			ReMakeMsgWindow();
			m_playMsg.isload		= false;
		}	 	
	
		// While idle, TimeCheck keeps returning true, so the window stays hidden.
		if( m_playMsg.TimeCheck())
		{
			if( m_window != null ) m_window.SetActive(false);
		}
	}

	//-------------------------------------------------------------------
	public void Add( SkillInfoMsg _msg )
	{		
		m_msgQueue.Enqueue( _msg );
	}
	
	public class SkillInfoMsg
	{
		public float			time				= 0;
		public bool				isload			= false;
		public long				code				= -1;
		public bool				limitations	= true;
		
	
		public SkillInfoMsg(){}
		
		/// <summary>
		/// Only this constructor sets isload, so a message built with the empty constructor never
		/// opens the window.
		/// </summary>
		public SkillInfoMsg( long _code, bool _limitations = true , float _time= 3.5f)
		{
			code 					= _code;
			time					= _time;
			isload					= true;
			limitations			= _limitations;
		}
	
		/// <summary>
		/// Fields are reset first, so passing null leaves an idle message.
		/// </summary>
		public void Init(  SkillInfoMsg data= null )
		{
			code 					= -1;
			time					= 0;
			isload					= false;
			limitations			= true;
			
			if( data != null)
			{
				code 				= data.code;
				time				= data.time;
				isload				= data.isload;
				limitations		= data.limitations;
			}
		}
		
		public bool TimeCheck()
		{
			if( time > 0)
			{
				time		-= Time.deltaTime;
			}
			else
			{
				time		= 0;
				return true;
			}
			return false;
		}

	};	
	//-------------------------------------------------------------------
	
	//UI 입력 부분 
	void ReMakeMsgWindow()
	{
		// Codes of 0 or below, including the default -1, show nothing.
		if(m_playMsg.code <= 0) return;
		
		if( m_window != null) m_window.SetActive(true);
		
  		LanguageString lang = LocalizationManager.Instance.GetTextAllValue( m_playMsg.code, LanguageDefine.Type.Skill );
  		 		
  		if( m_title != null )
  		{
  			m_title.text			= lang.name;
  		    if( !m_playMsg.limitations )
  			    m_title.color				= new Color32(28 , 204 , 255, 255);
  			 else
  			m_title.color				= new Color32(52 , 128, 152, 255);
    	}
    	
    	if( m_text != null)
    	{
    		m_text.text			= lang.desc2;
    		 if( !m_playMsg.limitations )
  			    m_text.color				= new Color32(255 , 255 , 255, 255);
  			 else
  			m_text.color				= new Color32(158 , 154, 150, 255);
    	}

		//창 크기 세팅이 필요할 경우
		if( m_spriteWindow != null)    m_spriteWindow.height = (int)(m_title.height + m_text.height + 40);
		if( m_window != null) m_window.transform.localPosition = new Vector3(m_window.transform.localPosition.x, (int)m_spriteWindow.height, m_window.transform.localPosition.z);
		
    	if( m_tweenAlpha != null)
    	{
    		m_tweenAlpha.from			= 1.0f;
    		m_tweenAlpha.to			= 0.0f ;
    		m_tweenAlpha.duration		= 0.5f;
    		// The fade ends as the message expires: with the default 3.5 s, it starts at 3.0 s and
    		// lasts 0.5 s.
    		m_tweenAlpha.delay			= m_playMsg.time - m_tweenAlpha.duration;
    		m_tweenAlpha.ResetToBeginning();
    		m_tweenAlpha.PlayForward();
    	}
	}
	
	public void FinishMsg()
	{
	}

}
