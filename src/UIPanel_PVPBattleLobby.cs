/*
 * PVP lobby that shows season record, score, honor, grade emblem and decks, and starts
 * matchmaking. On enable the labels are blanked. RefreshSetting (visible and invalidated) loads
 * the used deck into the hero slot. In tutorial mode it fills data locally and calls RecvPacketEnd
 * directly; otherwise it requests lobby data from the server, and RecvPacketEnd draws that data.
 * Matchmaking runs OnButton_Find, then the match-server connect with FindEndCallBack, then a 0.4 s
 * delay, then SendRegister. MatchConnectAfter then swaps Start for Searching and opens the
 * matching panel. Searching_Cancel and OnButton_Searching restore the Start button.
 */
using UnityEngine;
using System.Collections;

public class UIPanel_PVPBattleLobby : UI_Panel 
{
	public UILabel m_Label_SeasonWin;
	public UILabel m_Label_AccrueSeasonWin;

	public UILabel m_Label_BestScore;
	public UILabel m_Label_HonorPoint;
	public UILabel m_Label_DailyPoint;

	public UITexture m_Texture_Class;
	public UILabel m_Label_Season_Time;
	public UILabel m_Label_RankingClass;

	public UILabel m_Label_RankingScore;
	public UILabel m_Label_RankingScore_Next;

	public GameObject m_Button_Start;
	public GameObject m_Button_Searching;

	public GameObject m_Group_HotTime;
	public GameObject m_Group_HotTime_Daily;
	public GameObject m_Group_Class;

	public UISlot_DeckHero m_SlotDeckHero;
	public GameObject m_Flag_Effect;

	//--------------------------------------------------

	int m_DeckEditIndex = 0;

	bool m_isInvalidateState = false;

	/// <summary>
	/// Built with the method name "FindEndCallBack", so renaming that method breaks the match
	/// callback.
	/// </summary>
	EventDelegate m_networkCallBack = null;

	protected override void OnAwake()
	{
		UI.AddPanel( this );

		EnableFade( 0.0f );

		// During the tutorial the class group shows before any grade is known.
		if( TutorialManager.Get() != null )
		{
			if( TutorialManager.Get().isPlay() == true )
			{
				m_Group_Class.SetActive( true );
			}
		}
	}

	void OnEnable()
	{
		m_isInvalidateState = false;

		ResetSetting();

		Invalidate();
	}

	protected override void OnInvalidate()
	{
		m_isInvalidateState = true;
		
		if( IsVisible() == true ) RefreshSetting();
	}

	void ResetSetting()
	{
		m_Label_SeasonWin.text 			= string.Empty;
		m_Label_AccrueSeasonWin.text 	= string.Empty;

		m_Label_BestScore.text 			= string.Empty;
		m_Label_HonorPoint.text 		= string.Empty;
		m_Label_DailyPoint.text 		= string.Empty;

		m_Label_RankingScore.text 		= string.Empty;
	}

	public void RefreshSetting()
	{
		if( m_isInvalidateState == false ) return;

		m_DeckEditIndex = DataManager.Instance.m_RecvUserData.m_nUsedDeck - 1;

		if( m_SlotDeckHero != null )
		{
			// The refresh runs in the callback, after the slot has loaded its deck data.
			m_SlotDeckHero.SetData_DeckHero( delegate()
			{ 
				m_SlotDeckHero.Refresh_DeckHero( m_DeckEditIndex );
			} );
		}


		// The tutorial path uses fixed local data and makes no network request.
		if( TutorialManager.Get() != null && TutorialManager.Get().isPlay() == true )
		{
			PvpInfo pvpTutorialInfo = PvpInfo.SetTutorial();
			DataManager.Instance.m_RecvPvpInfo.SetData( pvpTutorialInfo );
			RecvPacketEnd();
		}
		else
		{
			WebPacketManager.Instance.Send_Packet_PVP_Lobby();
		}
		
		//-----------------------------------------------

		m_Button_Start.SetActive( true );
		m_Button_Searching.SetActive( false );
		SetOnFlagEffect();

		UI.GetPanel<UIPanel_PVPBattleMatching>( delegate( UIPanel_PVPBattleMatching panel ) 
		{ 
			if( panel != null && panel.IsVisible() )
			{
				m_Button_Start.SetActive( false );
				m_Button_Searching.SetActive( true );

				panel.SetPanelChange_Main( false );
			}
		} );
	}

	public void RecvPacketEnd()
	{
		// 시즌 승리 / 패배
		int seasonWin = DataManager.Instance.m_RecvPvpInfo.m_nSeasonWin;
		int seasonLose = DataManager.Instance.m_RecvPvpInfo.m_nSeasonLose;

		// 연승 / 패배
		int accrueWin = DataManager.Instance.m_RecvPvpInfo.m_nAccrueWin;
		int accrueLose = DataManager.Instance.m_RecvPvpInfo.m_nAccrueLose;

		int grade = DataManager.Instance.m_RecvPvpInfo.m_nGrade;

		m_Label_SeasonWin.text 			= string.Format( LocalizationManager.Instance.GetTextValue( 482, LanguageDefine.Type.Common, LanguageDefine.StringType.name ), accrueWin );
		m_Label_AccrueSeasonWin.text 	= string.Format( LocalizationManager.Instance.GetTextValue( 399, LanguageDefine.Type.Common, LanguageDefine.StringType.name ), accrueWin, seasonWin );

		m_Label_BestScore.text 			= string.Format( LocalizationManager.Instance.GetTextValue( 482, LanguageDefine.Type.Common, LanguageDefine.StringType.name ), DataManager.Instance.m_RecvPvpInfo.m_nBestScore );
		m_Label_HonorPoint.text 		= DataManager.Instance.m_RecvPvpInfo.m_nHonor.ToString();

		m_Label_RankingScore.text 		= DataManager.Instance.m_RecvPvpInfo.m_nWinPoint.ToString();
		// Grade names are text keys offset from 2000, e.g. grade 3 reads key 2003.
		m_Label_RankingClass.text 		= LocalizationManager.Instance.GetTextValue( 2000+grade, LanguageDefine.Type.Common, LanguageDefine.StringType.name );

		m_Label_Season_Time.text 		= string.Format( LocalizationManager.Instance.GetTextValue( 379, LanguageDefine.Type.Common, LanguageDefine.StringType.name ), 1, 1 );

		m_Label_RankingScore_Next.text  = string.Format( LocalizationManager.Instance.GetTextValue( 377, LanguageDefine.Type.Common, LanguageDefine.StringType.name ), 0 );

		// 500 is used only when the PVP table has no row for this grade.
		long maxHonor = 500;
		pvpInfo pvpInfo = null;
		if( TableManager.Get().m_PVPInfoTable.GetData( grade, out pvpInfo ) )
		{
			// 일일 명예 최대
			maxHonor = pvpInfo.HonorMax;

			// A non-positive maxWp hides the next-rank text.
			if( pvpInfo.maxWp <= 0 )
			{
				m_Label_RankingScore_Next.text  = string.Empty;
			}
			else
			{
				// 승급까지 필요 WIN : 
				int winPoint = (int)pvpInfo.maxWp+1 - DataManager.Instance.m_RecvPvpInfo.m_nWinPoint;

				m_Label_RankingScore_Next.text  = string.Format( LocalizationManager.Instance.GetTextValue( 377, LanguageDefine.Type.Common, LanguageDefine.StringType.name ), winPoint );
			}
		}

		//------------------------------------------

		if( DataManager.Instance.m_HotTimeInfoData.CheckHotTime_PVPHonor() == true ||
			DataManager.Instance.m_HotTimeInfoData.CheckHotTime_PVPWinBonus() == true )
		{
			if( DataManager.Instance.m_HotTimeInfoData.CheckHotTime_PVPHonor() == true )
			{
				DataManager.Instance.m_HotTimeInfoData.SetPVPHotTimeType( 1 );

				m_Group_HotTime_Daily.SetActive( true );
				// The colour tags around "+ 50" tint the bonus in the label; the daily amount is
				// shown against maxHonor.
				m_Label_DailyPoint.text = string.Format( "{0} / {1} [73d708]+ {2}[-]", DataManager.Instance.m_RecvPvpInfo.m_nHonorDaily, maxHonor, 50 );
			}
			else if( DataManager.Instance.m_HotTimeInfoData.CheckHotTime_PVPWinBonus() == true )
			{
				DataManager.Instance.m_HotTimeInfoData.SetPVPHotTimeType( 2 );

				m_Group_HotTime_Daily.SetActive( false );
				m_Label_DailyPoint.text = string.Format( "{0} / [-]{1}[-]", DataManager.Instance.m_RecvPvpInfo.m_nHonorDaily, maxHonor );
			}
			else
			{
				DataManager.Instance.m_HotTimeInfoData.SetPVPHotTimeType( 0 );

				m_Group_HotTime_Daily.SetActive( false );
				m_Label_DailyPoint.text = string.Format( "{0} / [-]{1}[-]", DataManager.Instance.m_RecvPvpInfo.m_nHonorDaily, maxHonor );
			}

			m_Group_HotTime.SetActive( true );
		}
		else
		{
			m_Group_HotTime_Daily.SetActive( false );
			m_Group_HotTime.SetActive( false );

			DataManager.Instance.m_HotTimeInfoData.SetPVPHotTimeType( 0 );
			m_Label_DailyPoint.text = string.Format( "{0} / [-]{1}[-]", DataManager.Instance.m_RecvPvpInfo.m_nHonorDaily, maxHonor );
		}

		// The class group shows for grades above 0, or during the tutorial.
		if( grade > 0 )
		{
			m_Group_Class.SetActive( true );
		}
		else
		{
			m_Group_Class.SetActive( false );

			if( TutorialManager.Get() != null )
			{
				if( TutorialManager.Get().isPlay() == true )
				{
					m_Group_Class.SetActive( true );
				}
				else
				{
					m_Group_Class.SetActive( false );
				}
			}
		}

		// 마스터(다이아) 만 표시해줌
		if( grade.Equals( 8 ) )
		{
			m_Label_Season_Time.gameObject.SetActive( true );
		}
		else
		{
			m_Label_Season_Time.gameObject.SetActive( false );
		}

		// Emblem files are numbered grade+1, e.g. grade 0 loads Challenge_Class_1. The
		// asset-bundle path sets the texture in a callback, while Resources.Load sets it at once.
		if( ResourceManager.Get().m_UseAssetBundle == true )
		{
			string fileName = string.Format( "Challenge_Class_{0}", ( grade +  1 ) );
			AssetBundleManager.LoadTexture( fileName, delegate( Texture tex )
			{ 
				m_Texture_Class.mainTexture = tex;
			} );
		}
		else
		{
			string path = string.Format( "Texture/Texture/Challenge_Class_{0}", ( grade + 1 ) );

			Texture tex = Resources.Load( path ) as Texture;
			m_Texture_Class.mainTexture = tex;
		}
	}

	public void Searching_Cancel()
	{
		m_Button_Start.SetActive( true );
		m_Button_Searching.SetActive( false );
	}

	public void OnButton_DeckPrev()
	{ 
		SoundManager.Get().PlayEffect( ZALRANEXEffectType.UI_Touch );

		// Clamps at the first deck and returns without refreshing.
		m_DeckEditIndex--;
		if( m_DeckEditIndex < 0 )
		{
			m_DeckEditIndex = 0;
			return;
		}

		if( m_SlotDeckHero != null )
		{
			m_SlotDeckHero.Refresh_DeckHero( m_DeckEditIndex );
		}
	}

	public void OnButton_DeckNext()
	{ 
		SoundManager.Get().PlayEffect( ZALRANEXEffectType.UI_Touch );

		m_DeckEditIndex++;
		// Clamps at the last deck and returns without refreshing.
		if( m_DeckEditIndex >= DataManager.Instance.m_RecvDeckData.GetListRecvDeckInfoCount() )
		{
			m_DeckEditIndex = DataManager.Instance.m_RecvDeckData.GetListRecvDeckInfoCount()-1;
			return;
		}

		if( m_SlotDeckHero != null )
		{
			m_SlotDeckHero.Refresh_DeckHero( m_DeckEditIndex );
		}
	}

	public void OnButton_DeckInfo()
	{
		SoundManager.Get().PlayEffect( ZALRANEXEffectType.UI_Touch );

		UI.SetVisiblePanel<UIPanel_DeckInfo>( true, null );
	}

	public void SetOnFlagEffect()
	{
		m_Flag_Effect.SetActive( true );
	}

	public void OnButton_PvpShop()
	{
		SoundManager.Get().PlayEffect( ZALRANEXEffectType.UI_Touch );

		UI.SetVisiblePanel<UIPanel_Shop>( true, delegate( UIPanel_Shop panel )
		{ 
			if( panel != null )
			{
				m_Flag_Effect.SetActive( false );
				panel.OpenHonorShop( true );
			}
		}  );
	}

	public void OnButton_PvpReward()
	{
		SoundManager.Get().PlayEffect( ZALRANEXEffectType.UI_Touch );

		UI.OpenMessageBox( 10000, "PVP 보상 기능 구현 에정입니다.");
	}

	public void OnButton_RankingGradeInfo() 
	{
		UI.SetVisiblePanel<UIPanel_Ranking_Grade>( true );
	}

	public void OnButton_PvpTotalRanking()
	{
		SoundManager.Get().PlayEffect( ZALRANEXEffectType.UI_Touch );

		UI.SetVisiblePanel<UIPanel_PVPRanking>( true );
	}

	public void OnButton_Find()
	{
		// Matchmaking is blocked while the tutorial plays.
		if( TutorialManager.Get() != null )
		{
			if( TutorialManager.Get().isPlay() == true ) return;
		}

		SoundManager.Get().PlayEffect( ZALRANEXEffectType.UI_Touch );

		// The one-based used deck is sent as is, so browsing with Prev/Next does not change the
		// deck used for matching.
		int idx = DataManager.Instance.m_RecvUserData.m_nUsedDeck;
		DataManager.Instance.m_RecvDeckData.SetPVPDeckInfo( idx );

		UI.OpenIndicator();

		m_networkCallBack = null;
		m_networkCallBack = new EventDelegate( this, "FindEndCallBack" );

		GameNetworkManager.Get().StartMatchServerConnect( m_networkCallBack );
	}

	public void OnButton_Searching()
	{
		SoundManager.Get().PlayEffect( ZALRANEXEffectType.UI_Touch );

		// A visible matching panel is asked to cancel; otherwise the buttons are simply put back
		// to Start.
		UI.GetPanel<UIPanel_PVPBattleMatching>( delegate( UIPanel_PVPBattleMatching panel ) 
		{ 
			if( panel != null )
			{
				if( panel.IsVisible() )
				{
					panel.OnButton_OpenCancel();
				}
				else
				{
					m_Button_Start.SetActive( true );
					m_Button_Searching.SetActive( false );
				}
			}
			else
			{
				m_Button_Start.SetActive( true );
				m_Button_Searching.SetActive( false );
			}
		} );
	}

	public override void OnButtonClose()
	{
		SoundManager.Get().PlayEffect( ZALRANEXEffectType.UI_Cancel );

		UI.SetVisiblePanel<UIPanel_MainUI>( true );
		SetVisible( false );
	}

	//---------------------------------------------------------

	public void FindEndCallBack()
	{
		StartCoroutine( DelayRegister() );
	}

	IEnumerator DelayRegister()
	{
		// Waits 0.4 s after the connect callback before registering for a match.
		yield return new WaitForSeconds( 0.4f );
		GameNetworkManager.Get().SendRegister();
	}
	
	public void MatchConnectAfter()
	{
		m_Button_Start.SetActive( false );
		m_Button_Searching.SetActive( true );

		UI.SetVisiblePanel<UIPanel_PVPBattleMatching>( true );
		// Closes the indicator that OnButton_Find opened.
		UI.CloseIndicator();
	}
}
