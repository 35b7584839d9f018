/*
 * Shows the end-of-match PvP result screen. Awake subscribes WorldEventListener to world events.
 * Hero-system init stores each side's HeroManageSystem, game-over-reason events set the countdown
 * length, and a PvP win, lose or draw state arms bStart with nEndType. Update counts fStartTime
 * down, and once DataManager's m_PVP_Result flag is set or a tutorial is running, it calls
 * SetResultData for a win or a loss. SetResultData fills the hero, tower, ranking, honor and gold
 * panels from DataManager, then SetResultAnimation staggers tweens using the shared m_DelayTime
 * accumulator and finally enables the close and end buttons.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections;
using System.Collections.Generic;
using static CommonDefine;

public class UIInGameResult : MonoBehaviour
{	
	public UISprite m_Sprite_Player_Icon;
	public UISprite m_Sprite_Enemy_Icon;
	
	public UILabel m_Label_PlayerID;
	public UILabel m_Label_PlayerRanking;
	public UISprite m_Sprite_Player_Nation;
	public UITexture m_Texture_Player_Rank;
	
	public UILabel m_Label_EnemyID;
	public UILabel m_Label_EnemyRanking;
	public UISprite m_Sprite_Enemy_Nation;
	public UITexture m_Texture_Enemy_Rank;
	public UILabel m_Label_WinBonus;
	public UILabel m_Label_HonorPoint;
	
	// 승패
	public GameObject m_Group_Result;
	public GameObject m_Object_Win;
	public GameObject m_Object_Lose;
	
	// 승급
	public GameObject m_Group_RankUp;
	public GameObject m_Group_RankDown;
	public UITexture m_Texture_RankUp;
	public UITexture m_Texture_RankDown;
	public UILabel m_Label_RankUp;
	public UILabel m_Label_RankDown;
	/// <summary>
	/// Base delay before the info panels fade in. SetResultAnimation adds to it as it schedules
	/// each later tween, so after one run it holds 2.1 (1.0 + 0.6 + 0.2 + 0.3).
	/// </summary>
	float m_DelayTime = 1.0f;
	
	public GameObject[] m_Player_Tower;
	public GameObject[] m_Enemy_Tower;
	public GameObject[] m_Player_Hero_Death;
	public UISprite[] m_Player_Hero_Icon;
	public GameObject[] m_Enemy_Hero_Death;
	public UISprite[] m_Enemy_Hero_Icon;
	
	public TweenAlpha m_Tween_LeftInfo;
	public TweenAlpha m_Tween_RightInfo;
	public TweenPosition m_Tween_HonorInfo;
	public TweenPosition m_Tween_GoldInfo;
	
	public GameObject m_Button_Close;
	
	/// <summary>
	/// Countdown between the game-over state and the result screen. Start sets it to 4.5, and the
	/// game-over-reason events overwrite it with 2.5 or 4.5.
	/// </summary>
	float fStartTime = 4.0f;
	
	bool bStart = false;
	/// <summary>
	/// 1 = win, 2 = lose, 3 = draw, as set by WorldEventListener. Update acts only on 1 and 2.
	/// </summary>
	int nEndType = 0;
	
	public GameObject m_Group_HotTime_WinBonus;
	public GameObject m_Group_HotTime_Honor;
	public GameObject m_Group_Gold_Bonus;
	
	public GameObject[] Hero_Frame;
	public GameObject[] Enemy_Frame;
	
	HeroManageSystem myHeroManager = null;
	HeroManageSystem enemyManager = null;
	bool bTuto = false;
	
	public UILabel			m_GoldInfoLabel;
	public GameObject 		m_OneceNoti;
	
	/// <summary>
	/// Running delay for the staggered death markers. It is reset to m_DelayTime before each side,
	/// so both sides start from the same base.
	/// </summary>
	float	m_DeathDealyTime = 0.0f;

	public void Awake()
	{
		GameWorldEventManager.Get().AddListener( WORLD_EVENT_TYPE.GAME_HERO_SYSTEM_INIT, WorldEventListener );
		GameWorldEventManager.Get().AddListener( WORLD_EVENT_TYPE.GAME_STATE_CHANGE, WorldEventListener );
		GameWorldEventManager.Get().AddListener( WORLD_EVENT_TYPE.DIRECTION_REQUEST_PVP_GAMEOVER_HERO_DEAD, WorldEventListener );
		GameWorldEventManager.Get().AddListener( WORLD_EVENT_TYPE.DIRECTION_REQUEST_PVP_GAMEOVER_TIMEOVER, WorldEventListener );
		GameWorldEventManager.Get().AddListener( WORLD_EVENT_TYPE.DIRECTION_REQUEST_PVP_GAMEOVER_TOWER_DESTROYED, WorldEventListener );
		
		InGameGuide.Get().SetEvent(-1);
	}
	
	void Start ()
	{
		bStart = false;
		fStartTime = 4.5f;
		
		// The tutorial flag is read once here. Update uses it to show results without waiting for
		// m_PVP_Result.
		if(TutorialManager.Get() != null)
		{
			if(TutorialManager.Get().isPlay())
			{
				bTuto = true;
			}
		}
	}
	
	void Update ()
	{
		if( bStart == true )
		{
			fStartTime -= Time.deltaTime;
			// Once the countdown passes zero it stays negative, so this check retries every frame
			// until m_PVP_Result becomes true.
			if( fStartTime < 0.0f )
			{
				if( DataManager.Instance.m_GameResultData.m_PVP_Result == true || bTuto )
				{
					// WaitForSeconds and Invoke run on scaled time, so the scale is restored to 1
					// first; at a scale of 0 the delayed death markers and buttons would never
					// appear.
					Time.timeScale = 1.0f;
					if( nEndType == 1 )
					{
						// Clearing bStart before SetResultData makes the result build only once.
						bStart = false;
						SetResultData(true);
						SoundManager.Get().StopBGM();
						SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_PVP_Victory,false);
					}
					else if( nEndType == 2 )
					{
						bStart = false;
						SetResultData(false);	
						SoundManager.Get().StopBGM();
						SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_PVP_Defeat,false);
					}
				}
			}			
		}
	}
	
	/// <summary>
	/// Set by activeEndBtn. GameEndBtnHandler ignores clicks until it is true.
	/// </summary>
	bool bEndBtnActive = false;
	
	void SetResultData(bool win)
	{
		if(TutorialUi.Get() != null)
		{	
			if(TutorialUi.Get().m_skip != null)
				TutorialUi.Get().m_skip.SetActive(false);
		}
		
		InGameGuide.Get().SetEvent(-1);
		// Example: with m_DelayTime at 1.0, the first dead hero's marker appears at 1.1 s and the
		// second at 1.2 s, just after the panel fade-in that starts at 1.0 s.
		m_DeathDealyTime = m_DelayTime;
		if( myHeroManager != null )
		{
			// All three frames are hidden first, then the loop below re-enables one per hero
			// actually in the list, so an empty slot stays hidden.
			for( int i = 0; i < 3; i++ )
			{
				if( Hero_Frame != null && Hero_Frame[i] != null )
					Hero_Frame[i].SetActive(false);
			}
			
			
			// Index i is shared by the death, icon and frame arrays, so listPlayerHeroInfo must
			// not hold more entries than those arrays.
			for ( int i = 0; i < myHeroManager.listPlayerHeroInfo.Count; i++ ) 
			{
				HeroManageSystem.HeroInfo heroInfo =  myHeroManager.listPlayerHeroInfo[i];
				// The death marker starts hidden and is shown only by the delayed coroutine.
				m_Player_Hero_Death[i].SetActive(false);
				if( heroInfo.eState == HeroManageSystem.HERO_STATE.DIE )
				{ 
					m_DeathDealyTime += 0.1f;
					StartCoroutine(SetDeathHero(m_DeathDealyTime, m_Player_Hero_Death[i]));	
				}
				
				m_Player_Hero_Icon[i].spriteName = "Square_" + heroInfo.cardData.m_Parameter.strModelName;
				
				if( Hero_Frame != null && Hero_Frame[i] != null )	
					Hero_Frame[i].SetActive(true);
			}
			
			// Hides the first N tower objects, where N is this side's destroyed core count; for
			// example, 2 destroyed cores hides m_Player_Tower[0] and [1].
			for ( int i = 0, finish = GameWorld.Get().GetGameManager().GetInGamePlayerManager( myHeroManager.ePlayerType ).GetDestroyedCoreCount(); i < finish; i++ )
			{
				m_Player_Tower[i].SetActive(false);
			}
		}
		
		m_DeathDealyTime = m_DelayTime;
		if( enemyManager != null)
		{
			for( int i = 0; i < 3; i++ )
			{
				if( Enemy_Frame != null && Enemy_Frame[i] != null )
					Enemy_Frame[i].SetActive(false);
			}
			
			// Mirrors the player loop above, except that enemy icons are also flipped
			// horizontally.
			for ( int i = 0; i < enemyManager.listPlayerHeroInfo.Count; i++ ) 
			{
				HeroManageSystem.HeroInfo heroInfo =  enemyManager.listPlayerHeroInfo[i];
				m_Enemy_Hero_Death[i].SetActive(false);
				if( heroInfo.eState == HeroManageSystem.HERO_STATE.DIE )	
				{
					m_DeathDealyTime += 0.1f;
					StartCoroutine(SetDeathHero(m_DeathDealyTime, m_Enemy_Hero_Death[i]));
				}
				
				if( Enemy_Frame != null && Enemy_Frame[i] != null )
					Enemy_Frame[i].SetActive(true);
				
				m_Enemy_Hero_Icon[i].spriteName = "Square_" + heroInfo.cardData.m_Parameter.strModelName;
				
				m_Enemy_Hero_Icon[i].flip = UIBasicSprite.Flip.Horizontally;
			}
			
			for ( int i = 0, finish = GameWorld.Get().GetGameManager().GetInGamePlayerManager( enemyManager.ePlayerType ).GetDestroyedCoreCount(); i < finish; i++ )
			{
				m_Enemy_Tower[i].SetActive(false);
			}
		}
		
		// The gold bonus group is shown by default, and only hot-time type 2 replaces it with the
		// hot-time win bonus group. When m_nHotTime is not 1, both hot-time groups keep whatever
		// state they already had.
		m_Group_Gold_Bonus.SetActive(true);
		if( DataManager.Instance.m_RecvPvpInfo.m_nHotTime == 1 )
		{
			if( DataManager.Instance.m_HotTimeInfoData.m_PVPHotTimeType == 1 )
				m_Group_HotTime_Honor.SetActive(true);
			else
				m_Group_HotTime_Honor.SetActive(false);
			
			if( DataManager.Instance.m_HotTimeInfoData.m_PVPHotTimeType == 2 )
			{
				m_Group_Gold_Bonus.SetActive(false);
				m_Group_HotTime_WinBonus.SetActive(true);
			}
			else
				m_Group_HotTime_WinBonus.SetActive(false);
		}
		// The hot-time type is cleared after use whether or not a hot time applied, so a later
		// result reads 0 unless it is set again.
		DataManager.Instance.m_HotTimeInfoData.SetPVPHotTimeType(0);
		
		m_Group_Result.SetActive(true);
		
		if( win == true )
		{
			if( m_Object_Win != null )
				m_Object_Win.SetActive(true);
			if( m_Object_Lose != null )
				m_Object_Lose.SetActive(false);
			
			// Example: an m_nWinPoint of 1220 and an m_nWinPoint_Old of 1200 give "1220 (+20)".
			// The other side's change, such as 985 - 1000 = -15, carries its own sign, so that
			// format has no plus.
			int nWin_PointChanged = DataManager.Instance.m_RecvPvpInfo.m_nWinPoint - DataManager.Instance.m_RecvPvpInfo.m_nWinPoint_Old;
			int nLose_PointChanged = DataManager.Instance.m_RecvPvpInfo.m_nWinPoint_EnemyNew - DataManager.Instance.m_RecvPvpInfo.m_nWinPoint_EnemyOld;
			m_Label_PlayerRanking.text = string.Format( "{0} [FFD200FF](+{1})", DataManager.Instance.m_RecvPvpInfo.m_nWinPoint, nWin_PointChanged );
			m_Label_EnemyRanking.text = string.Format( "{0} [DE0000FF]({1})", DataManager.Instance.m_RecvPvpInfo.m_nWinPoint_EnemyNew, nLose_PointChanged );
		}
		else
		{
			m_Label_WinBonus.text = string.Empty;
			if( m_Object_Win != null )
				m_Object_Win.SetActive(false);
			if( m_Object_Lose != null )
				m_Object_Lose.SetActive(true);
			
			// On a loss the formats swap: the enemy line gets the "+" format and the player line
			// gets the signed one. The bracketed hex codes are NGUI color tags.
			int nWin_PointChanged = DataManager.Instance.m_RecvPvpInfo.m_nWinPoint - DataManager.Instance.m_RecvPvpInfo.m_nWinPoint_Old;
			int nLose_PointChanged = DataManager.Instance.m_RecvPvpInfo.m_nWinPoint_EnemyNew - DataManager.Instance.m_RecvPvpInfo.m_nWinPoint_EnemyOld;
			m_Label_EnemyRanking.text = string.Format( "{0} [FFD200FF](+{1})", DataManager.Instance.m_RecvPvpInfo.m_nWinPoint_EnemyNew, nLose_PointChanged );
			m_Label_PlayerRanking.text = string.Format( "{0} [DE0000FF]({1})", DataManager.Instance.m_RecvPvpInfo.m_nWinPoint, nWin_PointChanged );			
		}
		
		// Rank textures are named Challenge_Class_{grade + 1}, so grade 0 maps to
		// Challenge_Class_1. Asset-bundle loads assign the texture in a callback when it arrives,
		// while Resources.Load assigns it immediately.
		if( ResourceManager.Get().m_UseAssetBundle )
		{
			string strName = string.Format( "Challenge_Class_{0}",	DataManager.Instance.m_RecvPvpInfo.m_nGrade + 1 );
			UnityAction<Texture> callBack_Texture = (Texture tex1) =>
			{	
				m_Texture_Player_Rank.mainTexture = (Texture)tex1;
			};
			AssetBundleManager.LoadTexture(strName, callBack_Texture);
			
			strName = string.Format( "Challenge_Class_{0}",	DataManager.Instance.m_RecvPvpInfo.m_nEnemy_Grade + 1 );
			UnityAction<Texture> callBack_Texture1 = (Texture tex2) =>
			{	
				m_Texture_Enemy_Rank.mainTexture = (Texture)tex2;
			};
			AssetBundleManager.LoadTexture(strName, callBack_Texture1);
		}
		else
		{
			string strRes = string.Format("Texture/Texture/{0}", "Challenge_Class_" + (DataManager.Instance.m_RecvPvpInfo.m_nGrade + 1) );
			Texture textureRes = Resources.Load(strRes) as Texture;
			m_Texture_Player_Rank.mainTexture = (Texture)textureRes;
			
			string strResEmeny = string.Format("Texture/Texture/{0}", "Challenge_Class_" + (DataManager.Instance.m_RecvPvpInfo.m_nEnemy_Grade + 1) );
			Texture textureResEnemy = Resources.Load(strResEmeny) as Texture;
			m_Texture_Enemy_Rank.mainTexture = (Texture)textureResEnemy;
		}
		
		// Runs after the win/lose objects and ranking labels are set and before the remaining
		// labels. It also advances m_DelayTime, which the death delays above have already copied.
		SetResultAnimation();
		
		m_Sprite_Player_Icon.spriteName = CommonDefine.UI.GetPictureName(DataManager.Instance.m_RecvUserData.m_nIconNumber);
		m_Sprite_Enemy_Icon.spriteName = CommonDefine.UI.GetPictureName(DataManager.Instance.m_PVPEnemyInfo.m_nIconNumber);
		
		m_Sprite_Player_Nation.spriteName = CommonDefine.UI.GetNationName(DataManager.Instance.m_RecvUserData.m_nIconNation);
		m_Sprite_Enemy_Nation.spriteName = CommonDefine.UI.GetNationName(DataManager.Instance.m_PVPEnemyInfo.m_Nation);
		
		m_Label_PlayerID.text = DataManager.Instance.m_RecvUserData.m_strUserName;
		m_Label_EnemyID.text = DataManager.Instance.m_PVPEnemyInfo.m_Name;
		
		int nHoney_PointChanged = DataManager.Instance.m_RecvPvpInfo.m_nHonor - DataManager.Instance.m_RecvPvpInfo.m_nHonor_Old;
		m_Label_HonorPoint.text = string.Format( "{0} [FFD200FF](+{1})", DataManager.Instance.m_RecvPvpInfo.m_nHonor, nHoney_PointChanged );
		
		// Only promotion is recorded here: the new grade is stored in m_PVPRankUPGrade when it
		// exceeds the old one.
		if( DataManager.Instance.m_RecvPvpInfo.m_nGrade > DataManager.Instance.m_RecvPvpInfo.m_nGrade_Old )
		{
			DataManager.Instance.m_GameResultData.m_PVPRankUPGrade = DataManager.Instance.m_RecvPvpInfo.m_nGrade;
		}
		
		// In a tutorial, the honor and gold panels are both hidden and the win-count bonus logic
		// is skipped.
		if(TutorialManager.Get() != null && TutorialManager.Get().isPlay())
		{
			m_Tween_HonorInfo.gameObject.SetActive(false);
			m_Tween_GoldInfo.gameObject.SetActive(false);
		}
		else
		{
			bool isOpenEff = false;
			// Starts true, so a table with a single entry and no wins past it still hides the gold
			// panel, because the loop below never runs.
			bool isMaxWinCount = true;
			
			int myWinCnt = DataManager.Instance.m_RecvPvpInfo.m_nDailyWin;
			int goldBonusCnt = 0;
			
			
			// The table is read by ids 1 through dataMap.Count, and the search below relies on
			// entries keyed contiguously from 1 with rising winCount.
			List<rewardInfo> RewardGoldList = new List<rewardInfo>();
			for( long i = 0; i < TableManager.Get().m_rewardInfo.dataMap.Count; i++ )
			{
				rewardInfo info;
				TableManager.Get().m_rewardInfo.GetData(i+1, out info);
				RewardGoldList.Add(info);
			}
			
			// Chooses among three outcomes: past the last threshold (hide the gold panel), exactly
			// on a threshold with bonus gold paid (show the gained gold), or wins still needed
			// (show the count). With thresholds 3, 5 and 10: 4 wins gives 1 to go, 5 wins with no
			// bonus gold gives 5 to go, 7 wins gives 3 to go, and 11 wins is past the last.
			int lastIdx = RewardGoldList.Count - 1;
			if(myWinCnt > RewardGoldList[lastIdx].winCount)
			{
				isMaxWinCount = true;
			}
			else
			{
				for(int i=0; i < RewardGoldList.Count - 1; i++)
				{
					if(myWinCnt == (int)RewardGoldList[i].winCount)
					{
						if(DataManager.Instance.m_RecvPvpInfo.m_nBonusGold > 0)
							isOpenEff = true;
						else
							goldBonusCnt = (int)(RewardGoldList[i+1].winCount - myWinCnt);
						
						isMaxWinCount = false;
						break;
					}
					else if(myWinCnt < RewardGoldList[i].winCount)
					{
						goldBonusCnt = (int)(RewardGoldList[i].winCount - myWinCnt);
						isMaxWinCount = false;
						break;
					}
					else if(i == RewardGoldList.Count - 2 && myWinCnt > RewardGoldList[i].winCount)
					{
						if(myWinCnt > RewardGoldList[i+1].winCount)
							isMaxWinCount = true;
						else
						{
							if(DataManager.Instance.m_RecvPvpInfo.m_nBonusGold > 0)
								isOpenEff = true;
							else
								goldBonusCnt = (int)(RewardGoldList[i+1].winCount - myWinCnt);
							isMaxWinCount = false;
						}
					}
				}
			}
			
			
			if(isMaxWinCount == true)
			{
				m_Tween_GoldInfo.gameObject.SetActive(false);
			}
			else
			{
				m_Tween_GoldInfo.gameObject.SetActive(true);
				if(m_GoldInfoLabel != null)
				{
					if(isOpenEff)
					{
						m_GoldInfoLabel.text = "+"+DataManager.Instance.m_RecvPvpInfo.m_nBonusGold.ToString();
						// The bonus gold is added to the locally held gold total at the same time
						// it is shown.
						DataManager.Instance.m_RecvUserData.SetGold(DataManager.Instance.m_RecvUserData.m_nGold + DataManager.Instance.m_RecvPvpInfo.m_nBonusGold);
					}
					else
					{
						string txt1 = LocalizationManager.Instance.GetTextValue(484,LanguageDefine.Type.Common,LanguageDefine.StringType.name);
						m_GoldInfoLabel.text = string.Format(txt1, goldBonusCnt);
						// A zero or negative remaining count hides the panel instead of showing
						// it.
						if(goldBonusCnt <= 0)
							m_Tween_GoldInfo.gameObject.SetActive(false);
					}
				}
			}
			
			// The win-gold effect needs both a paid bonus and the normal gold bonus group, so it
			// does not play during hot-time type 2.
			if(m_Group_Gold_Bonus.activeSelf == true && isOpenEff == true)
			{
				UIEffPlayerManager.Get().play("winGold");
			}
		}
	}
	
	/// <summary>
	/// Shows a death marker after delayTime seconds of scaled time.
	/// </summary>
	IEnumerator SetDeathHero(float delayTime, GameObject deathEffect )
	{
		yield return new WaitForSeconds(delayTime);
		deathEffect.SetActive(true);
	}
	
	public void OnClickOnecePopUp()
    {
    	if(m_OneceNoti != null )
			m_OneceNoti.SetActive(false);
    }
	
	void SetResultAnimation()
	{
		if(InGameGuide.Get().Use())
		{
			InGameGuide.Get().EndGuide();
			// The PlayerPrefs key makes the notice appear only once per device, and only when the
			// in-game guide was in use.
			if(!PlayerPrefs.HasKey("ONECE_POPUP"))
			{
				if(m_OneceNoti != null )
					m_OneceNoti.SetActive(true);
				
				PlayerPrefs.SetInt("ONECE_POPUP", 1);
			}else{
				if(m_OneceNoti != null )
					m_OneceNoti.SetActive(false);
			}
		}
		
		// An aspect ratio within 0.1 of 1.3 (such as 4:3 at 1.333) uses lower tween targets and
		// moves the close button down 40 units. Wider screens such as 16:9 (1.78) use the other
		// values.
		float fRate = (float)Screen.width / (float)Screen.height;
		
		m_Button_Close.SetActive(false);
		
		// Timeline with the initial m_DelayTime of 1.0: side panels at 1.0 s, honor panel at 1.6
		// s, gold panel at 1.8 s, close button at 2.1 s, and end button enabled at 3.1 s. Each
		// tween lasts 0.3 s.
		m_Tween_LeftInfo.enabled = true;
		m_Tween_LeftInfo.delay = m_DelayTime;
		m_Tween_LeftInfo.duration = 0.3f;
		// ResetToBeginning before Play restarts the tween from its start value.
		m_Tween_LeftInfo.ResetToBeginning();
		m_Tween_LeftInfo.Play(true);
		
		m_Tween_RightInfo.enabled = true;
		m_Tween_RightInfo.delay = m_DelayTime;
		m_Tween_RightInfo.duration = 0.3f;
		m_Tween_RightInfo.ResetToBeginning();
		m_Tween_RightInfo.Play(true);
		
		m_DelayTime += 0.6f;
		
		m_Tween_HonorInfo.from = new Vector3(0.0f, -600.0f, 0.0f);
		if(Mathf.Abs( fRate - 1.3f ) <= 0.1)
		{
			m_Tween_HonorInfo.to = new Vector3(0.0f, -200.0f, 0.0f);
			m_Button_Close.transform.localPosition = new Vector3(m_Button_Close.transform.localPosition.x , m_Button_Close.transform.localPosition.y - 40.0f, m_Button_Close.transform.localPosition.z);
		}
		else
		{
			m_Tween_HonorInfo.to = new Vector3(0.0f, -160.0f, 0.0f);
		}
		
		m_Tween_HonorInfo.enabled = true;
		m_Tween_HonorInfo.delay = m_DelayTime;
		m_Tween_HonorInfo.duration = 0.3f;
		m_Tween_HonorInfo.ResetToBeginning();
		m_Tween_HonorInfo.Play(true);
		
		m_DelayTime += 0.2f;
		
		m_Tween_GoldInfo.from = new Vector3(0.0f, -600.0f, 0.0f);
		if(Mathf.Abs( fRate - 1.3f ) <= 0.1)
			m_Tween_GoldInfo.to = new Vector3(0.0f, -270.0f, 0.0f);
		else
			m_Tween_GoldInfo.to = new Vector3(0.0f, -230.0f, 0.0f);
		
		m_Tween_GoldInfo.enabled = true;
		m_Tween_GoldInfo.delay = m_DelayTime;
		m_Tween_GoldInfo.duration = 0.3f;
		m_Tween_GoldInfo.ResetToBeginning();
		m_Tween_GoldInfo.Play(true);
		
		m_DelayTime += 0.3f;
		// Invoke looks the method up by name, so renaming ViewCloseButton also requires changing
		// this string.
		Invoke("ViewCloseButton", m_DelayTime);
		
		StartCoroutine(activeEndBtn(m_DelayTime+1.0f));
	}
	
	void ViewCloseButton()
	{
		m_Button_Close.SetActive(true);
	}
	
	/// <summary>
	/// Shows the promotion panel for the given grade with the promotion sound, loading the
	/// Challenge_Class_{grade + 1} texture the same way SetResultData does.
	/// </summary>
	void RankUP(int grade)
	{
		SoundManager.Get().StopBGM();
		SoundManager.Get().PlayEffect(ZALRANEXEffectType.Sound_Common_UI_leaguePromotion, false);
		
		m_Group_RankUp.SetActive(true);
		m_Group_RankDown.SetActive(false);

		if( ResourceManager.Get().m_UseAssetBundle )
		{
			string strName = string.Format( "Challenge_Class_{0}",	grade + 1 );
			UnityAction<Texture> callBack_Texture = (Texture tex) =>
			{	
				m_Texture_RankUp.mainTexture = (Texture)tex;
			};
			AssetBundleManager.LoadTexture(strName, callBack_Texture);
		}
		else
		{
			string strRes = string.Format("Texture/Texture/{0}", "Challenge_Class_" + (grade + 1) );
			Texture textureRes = Resources.Load(strRes) as Texture;
			m_Texture_RankUp.mainTexture = (Texture)textureRes;
		}
			
		m_Label_RankUp.text = string.Format(LocalizationManager.Instance.GetTextValue(21301, LanguageDefine.Type.Common, LanguageDefine.StringType.name), 
			                                CommonDefine.UI.GetPVPRankingGrade((grade + 1)));
		
		if(AdJustManager.Get() != null )
		{
			// Events are sent through AdJustManager only when grade + 1 is 4, 7, 10 or 11; other
			// grades send nothing.
			switch( grade + 1 )
			{
			case 4: AdJustManager.Get().SetEvent("ADJUST_EVENT_TOKEN_RANK_SILVER", 0d);	break;
			case 7: AdJustManager.Get().SetEvent("ADJUST_EVENT_TOKEN_RANK_PLATINUM", 0d);	break;
			case 10: AdJustManager.Get().SetEvent("ADJUST_EVENT_TOKEN_RANK_MASTER", 0d);	break;
			case 11: AdJustManager.Get().SetEvent("ADJUST_EVENT_TOKEN_RANK_CHALLENGER", 0d);	break;
			}
		}
	}
	
	/// <summary>
	/// Same as RankUP but without sound or event reporting, using the rank-down panel.
	/// </summary>
	void RankDown(int grade)
	{
		m_Group_RankUp.SetActive(false);
		m_Group_RankDown.SetActive(true);
		
		if( ResourceManager.Get().m_UseAssetBundle )
		{
			string strName = string.Format( "Challenge_Class_{0}",	grade + 1 );
			UnityAction<Texture> callBack_Texture = (Texture tex) =>
			{	
				m_Texture_RankDown.mainTexture = (Texture)tex;
			};
			AssetBundleManager.LoadTexture(strName, callBack_Texture);
		}
		else
		{
			string strRes = string.Format("Texture/Texture/{0}", "Challenge_Class_" + (grade + 1) );
			Texture textureRes = Resources.Load(strRes) as Texture;
			m_Texture_RankDown.mainTexture = (Texture)textureRes;
		}
		
		m_Label_RankDown.text = string.Format(LocalizationManager.Instance.GetTextValue(21301, LanguageDefine.Type.Common, LanguageDefine.StringType.name), 
			                                                                               CommonDefine.UI.GetPVPRankingGrade((grade + 1)));
	}
	
	IEnumerator activeEndBtn(float fDelay)
	{
		yield return new WaitForSeconds(fDelay);
		bEndBtnActive = true;
	}
	
	public void GameEndBtnHandler()
	{
		// Clicks before activeEndBtn fires are ignored.
		if( bEndBtnActive )
			GameSceneManager.Instance.LoadScene( "SceneMainMenu" );
	}
	
	/// <summary>
	/// Closes either rank panel and returns to the result group.
	/// </summary>
	public void OnButton_CloseRank()
	{
		m_Group_RankUp.SetActive(false);
		m_Group_RankDown.SetActive(false);
		m_Group_Result.SetActive(true);
	}
	
	public void WorldEventListener( WORLD_EVENT_TYPE eEventType, object param1, object param2 )
	{
		switch( eEventType )
		{
			case WORLD_EVENT_TYPE.GAME_HERO_SYSTEM_INIT:
			{
				// The two managers are told apart by comparing each one's player type with the
				// local user's.
				HeroManageSystem manager = (HeroManageSystem)param1;
				if( manager.ePlayerType == GameWorld.Get().eUserPlayerType )
					myHeroManager = (HeroManageSystem)param1;
				else
					enemyManager = (HeroManageSystem)param1;
				break;
			}
			case WORLD_EVENT_TYPE.DIRECTION_REQUEST_PVP_GAMEOVER_HERO_DEAD:
			{
				// A reason event arriving after the state change resets the countdown, so the last
				// event received sets the wait.
				fStartTime = 2.5f;
				break;
			}
			case WORLD_EVENT_TYPE.DIRECTION_REQUEST_PVP_GAMEOVER_TIMEOVER:
			{
				fStartTime = 2.5f;
				break;
			}
			case WORLD_EVENT_TYPE.DIRECTION_REQUEST_PVP_GAMEOVER_TOWER_DESTROYED:
			{
				fStartTime = 4.5f;
				break;
			}			
			case WORLD_EVENT_TYPE.GAME_STATE_CHANGE:
			{
				switch( (GameManager.GameState)param1 )
				{
					// States other than the PvP end states are ignored.
					case GameManager.GameState.PREPARE:								break;
					case GameManager.GameState.UNIT_INIT_DEPLOY:					break;
					case GameManager.GameState.PLAY:								break;
					case GameManager.GameState.GAMEOVER:							break;
					case GameManager.GameState.PVP_GAMEOVER_LOSE:
						bStart = true;
					 	nEndType = 2;
						break;
					case GameManager.GameState.PVP_GAMEOVER_WIN:
					 	bStart = true;
					 	nEndType = 1;
						break;
					case GameManager.GameState.PVP_GAMEOVER_DRAW:
						bStart = true;
					 	nEndType = 3;
						break;
				}
				break;
			}
		}
	}
}
