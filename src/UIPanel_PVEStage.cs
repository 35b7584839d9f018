/*
 * Shows one PVE stage's title, enemy portraits and equipment rewards, next to a deck selector, and
 * starts that stage. SetSelectStage stores the stage code and fills the labels and slots from the
 * stage, monster and equip tables. RefreshSetting runs only when the panel is visible and flagged
 * invalid. On its first run it creates the deck-info prefab asynchronously; after that it only
 * refreshes it. OnButton_BattleStart sends a stage-enter request with a one-based deck number, and
 * Callback_BattleStart stores the same deck and stage code and loads the ScenePVE scene.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIPanel_PVEStage : UI_Panel
{
	public GameObject m_DeckInfo_Prefabs;

	public UISlot_Enemy m_Slot_Enemy;
	public UISlot_RewardItem m_Slot_RewardItem;

	public UILabel m_Label_StageName;
	public UILabel m_Label_TitleName;

	public Transform m_Trans_DeckManager;

	//--------------------------------------------------

	UI_DeckInfo m_DeckInfo = null;

	/// <summary>
	/// Set by OnInvalidate and cleared on enable; RefreshSetting does nothing while it is false.
	/// </summary>
	bool m_isInvalidateState = false;

	/// <summary>
	/// Zero means no stage has been chosen, and OnButton_BattleStart shows a message box instead of
	/// sending.
	/// </summary>
	int m_Select_Stage = 0;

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

		if( IsVisible() == true ) RefreshSetting();
	}

	void RefreshSetting()
	{
		if( m_isInvalidateState == false ) return;
		
		// The indicator opens before the asynchronous creation under m_Trans_DeckManager and
		// closes in its callback, which caches the UI_DeckInfo so later refreshes take the else
		// branch.
		if( m_DeckInfo == null )
		{
			UI.OpenIndicator();
			StartCoroutine( CommonDefine.CreateObject( m_DeckInfo_Prefabs, m_Trans_DeckManager,
			delegate( GameObject asset )
			{
				m_DeckInfo = asset.GetComponent<UI_DeckInfo>();
				m_DeckInfo.SetDeckInfo( true, true );

				UI.CloseIndicator();
			} ) );

		}
		else
		{
			m_DeckInfo.RefreshDeckInfo(false);
		}
	}

	void SetData()
	{
		// The act number is the first two decimal digits of the stage code, e.g. 10203 gives "10"
		// and so 10. A code with fewer than two digits, such as 0, makes Substring throw.
		int actNum = System.Convert.ToInt32( m_Select_Stage.ToString().Substring( 0, 2 ) );
		m_Label_TitleName.text = LocalizationManager.Instance.GetTextValue( (long)actNum, LanguageDefine.Type.Stage, LanguageDefine.StringType.name );
		m_Label_StageName.text = LocalizationManager.Instance.GetTextValue( (long)m_Select_Stage, LanguageDefine.Type.Stage, LanguageDefine.StringType.name );

		// 몬스터
		List<EnemyInfo> enemyInfo = new List<EnemyInfo>();

		// 보상 아이템
		List<RewardItemInfo> rewardItem = new List<RewardItemInfo>();

		// 스테이지 정보
		stageInfo stageInfo;
		TableManager.Get().m_StageInfoTable.GetData( m_Select_Stage, out stageInfo );
		if( stageInfo != null )
		{
			for( int i = 0; i < stageInfo.monsterUI.Count; i++ )
			{
				// Zero entries are empty slots and are skipped; codes with no monster table row
				// are dropped as well.
				if( stageInfo.monsterUI[i].Equals( 0 ) ) continue;

				// 몬스터 이미지
				monsterInfo info;
				TableManager.Get().m_MonsterInfoTable.GetData( stageInfo.monsterUI[i], out info );
				if( info != null )
				{
					EnemyInfo ei = new EnemyInfo( string.Empty, info.code );
					enemyInfo.Add( ei );
				}
			}

			for( int i = 0; i < stageInfo.rewardEquipUI.Count; i++ )
			{
				if( stageInfo.rewardEquipUI[i].Equals( 0 ) ) continue;

				// 장비
				equipInfo info;
				TableManager.Get().m_EquipInfoTable.GetData( stageInfo.rewardEquipUI[i], out info );
				if( info != null )
				{
					// Each reward equipment is shown with a count of 1.
					RewardItemInfo rii = new RewardItemInfo( 0, info.code, 1, false );
					rewardItem.Add( rii );
				}
			}
		}

		// If the stage lookup fails, the slots still receive empty lists, which clears them.
		if( m_Slot_Enemy != null ) m_Slot_Enemy.SetData_Enemy( enemyInfo );
		if( m_Slot_RewardItem != null ) m_Slot_RewardItem.SetData_RewardItem( rewardItem );
	}

	public void SetSelectStage( int stage )
	{
		m_Select_Stage = stage;

		SetData(); 
	}

	public override void OnButtonClose()
	{
		SoundManager.Get().PlayEffect( ZALRANEXEffectType.UI_Cancel );

		UI.SetVisiblePanel<UIPanel_PVEAct>( true, delegate( UIPanel_PVEAct panel ) 
		{
			if( panel != null ) SetVisible( false );
		} );
	}

	public void OnButton_BattleStart()
	{
		SoundManager.Get().PlayEffect( ZALRANEXEffectType.UI_Touch );

		if( m_Select_Stage == 0 )
		{
			UI.OpenMessageBox( 10000, 20052, true, false );
			return;
		}

		// The deck index is zero-based, and the request uses idx+1.
		int idx = m_DeckInfo.GetDeckIndex();

		WebPacketManager.Instance.Send_Pack_StageEnter( m_Select_Stage, idx+1 );
	}

	public void Callback_BattleStart()
	{
		int idx = m_DeckInfo.GetDeckIndex();

		DataManager.Instance.m_RecvDeckData.SetPVEDeckInfo( idx+1 );
		DataManager.Instance.m_GameResultData.m_pveStageCode = m_Select_Stage;

		GameSceneManager.Instance.LoadScene( "ScenePVE" );
	}
}
