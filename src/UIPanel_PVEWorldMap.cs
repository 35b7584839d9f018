/*
 * Draws the PVE world map: opened chapters are lit and have their name shown, locked ones are
 * greyed, and the highest opened chapter gets a selection marker. When the panel is enabled, or
 * invalidated while visible, RefreshSetting plays the world-map music and requests stage-open
 * info. RecvStageOpenInfo redraws through SetData and then runs, once, any callback stored by
 * SetStageClear. SetData also reads m_NextChpterOpen from the stage data, shows an unlock or
 * all-cleared message, and resets it to -1 so the message appears only once. Chapter buttons open
 * UIPanel_PVEAct behind a cloud transition.
 */
using UnityEngine;

public class UIPanel_PVEWorldMap : UI_Panel 
{
	public UITexture[]				m_Texture_CloseMap;
	public UILabel[] 				m_Label_ChapterName;
	public GameObject[]				m_Object_ChpterName;
	public Transform[]				m_Transform_ChapterName;
	public GameObject[]				m_Object_SelectCapter;

	bool							m_isInvalidateState = false;
	/// <summary>
	/// One-shot callback that RecvStageOpenInfo invokes and then clears.
	/// </summary>
	UnityEngine.Events.UnityAction	m_Callback = null;


	//--------------------------------------------------
	protected override void OnAwake()
	{
		UI.AddPanel( this );

		EnableFade( 0.2f );
	}

	void OnEnable()
	{
		m_isInvalidateState = false;

		Invalidate();
	}

	protected override void OnInvalidate()
	{
		m_isInvalidateState = true;

		if( IsVisible() == true )  RefreshSetting();
	}

	void RefreshSetting()
	{
		if( m_isInvalidateState == false ) return;

		SoundManager.Get().PlayBGM( SSGBGMType.World_Map );
		WebPacketManager.Instance.Send_Pack_StageOpenInfo(); 
	}

	// 스테이지를 클리어 하고 들어 왔을 시
	public void SetStageClear( UnityEngine.Events.UnityAction callback = null )
	{
		m_Callback = callback;
	}

	public void RecvStageOpenInfo()
	{
		SetData();

		if( m_Callback != null )
		{
			m_Callback.Invoke();
			m_Callback = null;
		}
	}

	void SetData()
	{
		int maxChpter = 0;
		// The chapter arrays share index i and must be at least as long as m_Texture_CloseMap;
		// chapter numbers are one-based, so index i is chapter i+1.
		for( int i = 0; i < m_Texture_CloseMap.Length; ++i )
		{
			m_Texture_CloseMap[i].color = new Color32( 170, 170, 170, (byte)255 );
			m_Object_ChpterName[i].gameObject.SetActive( false );

			if( DataManager.Instance.m_RecvStageData.GetStateOpenChapter( i+1 ) == true )
			{
				// maxChpter keeps the zero-based index of the highest opened chapter, e.g. 2 when
				// chapters 1 to 3 are open. It stays 0 if none are open, so the first marker still
				// shows.
				if( maxChpter < i ) maxChpter = i;

				m_Object_ChpterName[i].gameObject.SetActive( true );
				m_Texture_CloseMap[i].color = new Color32( 255, 255, 255, (byte)255 );

				chapterInfo data = null;
				if( TableManager.Get().m_ChapterInfoTable.GetData( i+1, out data ) == true )
				{
					// The chapter name is moved to the x and y stored in the chapter table's
					// stageLocation.
					m_Transform_ChapterName[i].localPosition = new Vector3( data.stageLocation[0], data.stageLocation[1], 0.0f );
				}
			}
		}

		for( int i = 0; i < m_Object_SelectCapter.Length; ++i )
		{
			if( i == maxChpter )
			{
				m_Object_SelectCapter[i].SetActive( true );
			}
			else
			{
				m_Object_SelectCapter[i].SetActive( false );
			}
		}

		for( int i = 0; i < m_Label_ChapterName.Length; ++i )
		{
			int chpter = i+1;
			m_Label_ChapterName[i].text = LocalizationManager.Instance.GetTextValue( (long)(chpter), LanguageDefine.Type.Stage, LanguageDefine.StringType.name );
		}

		// 잠금 풀렸을 경우
		if( DataManager.Instance.m_RecvStageData.m_NextChpterOpen >= 0 )
		{
			// Adjust 이벤트 전송
			if( DataManager.Instance.m_RecvStageData.m_NextChpterOpen == 2 )
			{
				if( AdJustManager.Get() != null )
				{
					AdJustManager.Get().SetEvent( "ADJUST_EVENT_TOKEN", 0.0f );
				}
			}

			// A value of 0 together with index 4 (chapter 5) open shows the all-cleared message.
			if( DataManager.Instance.m_RecvStageData.m_NextChpterOpen == 0 && maxChpter == 4 )
			{
				// 스테이지 다 밀었다.
				UI.OpenStageClearMessageBox( " ", LocalizationManager.Instance.GetTextValue( 20303, LanguageDefine.Type.Common, LanguageDefine.StringType.name ), 
				LocalizationManager.Instance.GetTextValue( 20302, LanguageDefine.Type.Common, LanguageDefine.StringType.name ) );
			}
			else if( DataManager.Instance.m_RecvStageData.m_NextChpterOpen-1 != -1 )
			{
				// 스테이지 5-2 클리어, 5-3이 해금되었습니다.
				UI.OpenStageClearMessageBox( string.Format( LocalizationManager.Instance.GetTextValue( 20300, LanguageDefine.Type.Common, LanguageDefine.StringType.name ), DataManager.Instance.m_RecvStageData.m_NextChpterOpen-1, DataManager.Instance.m_RecvStageData.m_NextChpterOpen ), 
				LocalizationManager.Instance.GetTextValue( 20301, LanguageDefine.Type.Common, LanguageDefine.StringType.name ) );
			}

			// Resetting to -1 keeps the message and event from repeating on the next redraw.
			DataManager.Instance.m_RecvStageData.m_NextChpterOpen = -1;
		}
	}

	public void OnButton_OpenAct( string selectChapter )
	{
		UI.SetVisiblePanel<UIPanel_Cloud>(true, true, delegate( UIPanel_Cloud p ) 
		{
			p.Cloud_MoveIn();

			// The button passes the chapter as a string; Convert.ToInt32 throws on non-numeric
			// text.
			int chapter = System.Convert.ToInt32( selectChapter );
			SoundManager.Get().PlayEffect( ZALRANEXEffectType.UI_PVE_Chpter_Move );

			UI.SetVisiblePanel<UIPanel_PVEAct>( true, true, delegate( UIPanel_PVEAct panel ) 
			{ 
				panel.SetSelectChapter( chapter );

				DataManager.Instance.m_GameResultData.m_pveSelectChapter = chapter;

				// The map hides only in the innermost callback, after the act panel has been
				// shown.
				SetVisible( false ); 
			} );
		} );
	}

	public override void OnButtonClose()
	{
		SoundManager.Get().PlayEffect( ZALRANEXEffectType.UI_Cancel );

		UI.SetVisiblePanel<UIPanel_MainUI>( true, delegate( UIPanel_MainUI panel )
		{
			if( panel != null ) SetVisible( false );
		} );
	}
}
