/*
 * Keeps one scene-persistent MonoBehaviour that owns every game data table object plus two event
 * data managers, reachable through the static Get. Awake registers the instance and marks it to
 * survive scene loads. A caller must then run immediateLoadingTable directly, or LoadingTable as a
 * coroutine, to construct the tables; until then every table field is null. ClearData asks each
 * constructed table to clear itself, and OnDestroy calls it before dropping the static reference.
 * Both loaders build the same set of objects and differ only in construction order, logging and
 * the coroutine step.
 */
using UnityEngine;
using System.Collections;


/// <summary>
/// Its state is set up only in the Unity callbacks Awake and OnDestroy. Nothing is registered until
/// the component's GameObject becomes active in a scene.
/// </summary>
public class TableManager : MonoBehaviour  {

    /// <summary>
    /// Static reference read by Get. Every Awake overwrites it, so with two instances the later one
    /// wins. Every OnDestroy sets it to null, whichever instance is being destroyed.
    /// </summary>
    static TableManager m_Instance = null;

    /// <summary>
    /// Each table field stays null until a loader assigns a freshly constructed object. ClearData
    /// checks each one for null, so it can run before any loading without a null reference.
    /// </summary>
    public skillInfoTable                m_SkillInfoTable;
    public equipInfoTable                m_EquipInfoTable;
    public equipExpInfoTable             m_EquipExpInfoTable;
    public heroInfoTable                 m_HeroInfoTable;
    public talentSetInfoTable            m_TalentSetInfoTable;
    public talentInfoTable               m_TalentInfoTable;
	public unitInfoTable                 m_UnitInfoTable;
	public structureInfoTable            m_StructureInfoTable;
	public skillActiveInfoTable          m_SkillActiveInfoTable;
	public skillContInfoTable            m_SkillContInfoTable;
	public skillPassiveInfoTable         m_SkillPassiveInfoTable;
	public skillConditionInfoTable       m_SkillConditionInfoTable;
	public skillFeatureInfoTable         m_SkillFeatureInfoTable;
	public runeTableInfoTable            m_RuneTableInfoTable;
    public commonInfoTable               m_CommonInfoTable;
    public playerExpInfoTable            m_PlayerExpInfoTable;
    public modelInfoTable                m_ModelInfoTable;
    public defInfoTable                  m_DefInfoTable;

    public mapRscInfoTable               m_MapResourceTable;
    public objectRscInfoTable            m_ObjectResourceTable;
    public effectRscInfoTable            m_EffectResourceTable;

    public makingInfoTable               m_MakingInfoTable;
    public equipCommonInfoTable          m_EquipCommonInfoTable;

    public dailyMissionInfoTable         m_DailyMissionInfoTable;
    public seasonMissionInfoTable        m_SeasonMissionInfoTable;
    public achievementMissionInfoTable   m_AchievementMissionInfoTable;    

    public soundRscInfoTable             m_SoundRscInfoTable;
    public UISoundRscInfoTable           m_UISoundRscInfoTable;

    public attackRangeInfoTable          m_AttackRangeInfoTable;
    public attackSpeedInfoTable          m_AttackSpeedInfoTable;
    public moveSpeedInfoTable            m_MoveSpeedInfoTable;

    public cShopInfoTable                m_CashShopInfoTable;
    public hShopInfoTable                m_HonorShopInfoTable;
    public dShopInfoTable                m_DiamondShopInfoTable;
    /// <summary>
    /// m_EventShopInfo and m_StartShopInfoTable share the sShopInfoTable type. Each loader
    /// constructs a separate object for each field, and ClearData clears both.
    /// </summary>
    public sShopInfoTable                m_EventShopInfo;
    public shopConditionInfoTable        m_ShopConditionInfoTable;
    public normalListInfoTable           m_NormalSupplyInfoTable;
    public heroListInfoTable             m_HeroSupplyInfotable;

    public sShopInfoTable                m_StartShopInfoTable;
    public tipInfoTable                  m_TipInfoTable;
    public tipTypeInfoTable              m_TipTypeTable;
    public helpInfoTable                 m_HelpInfoTable;
    public helpCategoryInfoTable         m_HelpCategoryInfoTable;

    public uiInfoTable                  m_HeroUiInfoTable;
    public gachaInfoTable               m_GachaInfoTable;
    public profileInfoTable             m_ProfileInfoTable;
    /// <summary>
    /// Holds a countryInfoTable. The field name m_CountyInfoTable is used as is in both loaders and
    /// in ClearData, so a rename must follow all three.
    /// </summary>
    public countryInfoTable             m_CountyInfoTable;

    public pvpInfoTable                 m_PVPInfoTable;
    public aiInfoTable                  m_AiInfoTable;
    public aiDeckInfoTable              m_AiDeckInfoTable;

    public actInfoTable                 m_ActInfoTable;
    public chapterInfoTable             m_ChapterInfoTable;
    public stageInfoTable               m_StageInfoTable;
    /// <summary>
    /// The name m_StepnfoTable is used in both loaders and in ClearData; a rename has to update all
    /// three.
    /// </summary>
    public stepInfoTable                m_StepnfoTable;

    public monsterPresetInfoTable       m_MonsterPresetInfoTable;
    public monsterInfoTable             m_MonsterInfoTable;

	public dropInfoTable                m_DropInfoTable;
    public mapInfoTable                 m_MapInfoTable;

    public eventInfoTable               m_eventInfoTable;
    public scriptInfoTable              m_scriptInfoTable;
    public cinemaInfoTable              m_cinemaInfoTable;
    public rewardInfoTable              m_rewardInfo;

    public mailTemplateInfoTable        m_mailTemplateInfoTable;

    public attendanceInfoTable          m_attendanceInfoTable;
    public attendanceRewardInfoTable    m_attendanceRewardInfoTable;

    public volumeInfoTable              m_VolumeInfoTable;

    public categoryConditioninfoTable    m_ShopCategoryConditionInfoTable;

    /// <summary>
    /// m_UnitUiInfoTable and m_HeroUiInfoTable are of different types, uiUnitInfoTable and
    /// uiInfoTable, and are built and cleared separately.
    /// </summary>
    public uiUnitInfoTable               m_UnitUiInfoTable;
    public errorInfoTable                m_ErrorInfoTable;

    public AnimationEventDataManager     m_aniEventManager;
	public ProduceEventDataManager       m_produceCinemaManager;
    

    /// <summary>
    /// Never creates an instance: the inner branch only reassigns null to a field that is already
    /// null. Callers get whatever Awake stored, which is null before any TableManager has awakened
    /// or after OnDestroy, so they must check for null.
    /// </summary>
    public static TableManager Get()
    {
        if (m_Instance == null)
        {
            m_Instance = null;
        }

        return m_Instance;
    }

    /// <summary>
    /// Returns _bLoading, which Awake sets to true before any table exists. Neither loader touches
    /// it, so true here does not mean the tables have been built.
    /// </summary>
    public bool LOAD { get { return _bLoading; } }

    /// <summary>
    /// Runs once when the component wakes. It registers itself as the static instance so Get can
    /// find it, then pins itself across scene loads.
    /// </summary>
    void Awake()
    {
        // _bLoading goes false and then true within this single call, so LOAD can never be
        // observed returning false while this instance exists.
        _bLoading = false;
        // Assigned before DontDestroyOnLoad, so Get already returns this instance to anything that
        // asks for it during the rest of Awake.
        m_Instance = this;
       
		// DontDestroyOnLoad applies to the whole GameObject, keeping the instance and its tables
		// alive across scene changes. Unity honours it only for a root GameObject.
		DontDestroyOnLoad(this);
        _bLoading = true;
    }

    /// <summary>
    /// Clears every constructed table before releasing the static reference. Code still holding a
    /// table object afterwards sees it cleared in place rather than gone.
    /// </summary>
    void OnDestroy()
    {
        ClearData();
        m_Instance = null;
    }

    /// <summary>
    /// Calls ClearData on each constructed table field, in an order unrelated to the declarations
    /// or to either loader. The fields keep their objects, so a later loader call replaces them. A
    /// new table field must be added here as well as to both loaders.
    /// </summary>
    public	void		ClearData()
    {
        // The null check lets this run before any loader has built the tables, for example when
        // the component is destroyed before loading.
        if (m_DefInfoTable != null)
        {
            m_DefInfoTable.ClearData();
        }

        if (m_ModelInfoTable != null)
        {
            m_ModelInfoTable.ClearData();
        }

        if( m_EquipInfoTable != null )
        {
            m_EquipInfoTable.ClearData();
        }
       
        if( m_EquipExpInfoTable != null )
        {
            m_EquipExpInfoTable.ClearData();
        }

        if (m_HeroInfoTable != null) 
		{
			m_HeroInfoTable.ClearData();
		}
		
		if( m_TalentSetInfoTable != null )
		{
			m_TalentSetInfoTable.ClearData();
		}

        if (m_TalentInfoTable != null)
        {
            m_TalentInfoTable.ClearData();
        }
        
        if( m_UnitInfoTable != null )
        {
            m_UnitInfoTable.ClearData();
        }
        
        if( m_StructureInfoTable != null )
        {
            m_StructureInfoTable.ClearData();
        }
        
        if( m_SkillInfoTable != null )
        {
            m_SkillInfoTable.ClearData();
        }
        
        if( m_SkillActiveInfoTable != null )
        {
            m_SkillActiveInfoTable.ClearData();
        }
        
        if( m_SkillContInfoTable != null )
        {
            m_SkillContInfoTable.ClearData();
        }
        
        if( m_SkillPassiveInfoTable != null )
        {
            m_SkillPassiveInfoTable.ClearData();
        }
        
        if( m_SkillConditionInfoTable != null )
        {
            m_SkillConditionInfoTable.ClearData();
        }
        
        if( m_SkillFeatureInfoTable != null )
        {
            m_SkillFeatureInfoTable.ClearData();
        }
        
        if( m_RuneTableInfoTable != null )
        {
            m_RuneTableInfoTable.ClearData();
        }
        
        if( m_CommonInfoTable != null )
        {
            m_CommonInfoTable.ClearData();
        }
		
		if( m_PlayerExpInfoTable != null )
		{
			m_PlayerExpInfoTable.ClearData();
		}
        // The act, chapter, stage and step tables are cleared together, matching the grouping both
        // loaders use when building them.
        if (m_ActInfoTable != null)
        {
            m_ActInfoTable.ClearData();
        }
        if (m_ChapterInfoTable != null)
        {
            m_ChapterInfoTable.ClearData();
        }
        if (m_StageInfoTable != null)
        {
            m_StageInfoTable.ClearData();
        }
        if (m_StepnfoTable != null)
        {
            m_StepnfoTable.ClearData();
        }
		
		if( m_MonsterPresetInfoTable != null )
		{
			m_MonsterPresetInfoTable.ClearData();
		}

		if( m_MonsterInfoTable != null )
		{
			m_MonsterInfoTable.ClearData();
		}

		if( m_DropInfoTable != null )
		{
			m_DropInfoTable.ClearData();
		}


        if (m_MapInfoTable != null)
        {
            m_MapInfoTable.ClearData();
        }

        if( m_eventInfoTable != null )
        {
            m_eventInfoTable.ClearData();
        }



        if (m_scriptInfoTable != null)
        {
            m_scriptInfoTable.ClearData();
        }

        if (m_cinemaInfoTable != null)
        {
            m_cinemaInfoTable.ClearData();
        }

        if( m_rewardInfo != null )
        {
            m_rewardInfo.ClearData();
        }
        
        if( m_MapResourceTable != null )
        {
            m_MapResourceTable.ClearData();
        }
        
        if( m_ObjectResourceTable != null )
        {
            m_ObjectResourceTable.ClearData();
        }
        
        if( m_EffectResourceTable != null )
		{
			m_EffectResourceTable.ClearData();
		}
		
		if( m_MakingInfoTable != null )
		{
			m_MakingInfoTable.ClearData();
		}
		
		if( m_EquipCommonInfoTable != null )
		{
			m_EquipCommonInfoTable.ClearData();
		}
		
		if( m_DailyMissionInfoTable != null )
		{
			m_DailyMissionInfoTable.ClearData();
		}
        
		if( m_SeasonMissionInfoTable != null )
		{
			m_SeasonMissionInfoTable.ClearData();
		}
        
		if( m_AchievementMissionInfoTable != null )
		{
			m_AchievementMissionInfoTable.ClearData();
		}

        if( m_SoundRscInfoTable != null )
        {
            m_SoundRscInfoTable.ClearData();
        }

        if( m_UISoundRscInfoTable != null )
		{
			m_UISoundRscInfoTable.ClearData();
        }

        if( m_AttackRangeInfoTable != null )
        {
            m_AttackRangeInfoTable.ClearData();
        }

        if( m_AttackSpeedInfoTable != null )
        {
            m_AttackSpeedInfoTable.ClearData();
        }

        if( m_MoveSpeedInfoTable != null )
        {
            m_MoveSpeedInfoTable.ClearData();
        }

        if( m_CashShopInfoTable != null )
        {
            m_CashShopInfoTable.ClearData();
        }
        
        if( m_HonorShopInfoTable != null )
        {
            m_HonorShopInfoTable.ClearData();
        }

        if( m_DiamondShopInfoTable != null )
        {
            m_DiamondShopInfoTable.ClearData();
        }

        if( m_EventShopInfo != null )
        {
            m_EventShopInfo.ClearData();
        }

        if (m_ShopConditionInfoTable != null)
        {
            m_ShopConditionInfoTable.ClearData();
        }

        if (m_NormalSupplyInfoTable != null)
        {
            m_NormalSupplyInfoTable.ClearData();
        }

        if (m_HeroSupplyInfotable != null)
        {
            m_HeroSupplyInfotable.ClearData();
        }

        if (m_PVPInfoTable != null)
        {
            m_PVPInfoTable.ClearData();
        }

        if (m_AiInfoTable != null)
        {
            m_AiInfoTable.ClearData();
        }

        if (m_AiDeckInfoTable != null)
        {
            m_AiDeckInfoTable.ClearData();
        }

        if (m_mailTemplateInfoTable != null)
        {
            m_mailTemplateInfoTable.ClearData();
        }

        if (m_attendanceInfoTable != null)
        {
            m_attendanceInfoTable.ClearData();
        }

        if (m_attendanceRewardInfoTable != null)
        {
            m_attendanceRewardInfoTable.ClearData();
        }

        if (m_VolumeInfoTable != null)
        {
            m_VolumeInfoTable.ClearData();
        }

        if (m_ShopCategoryConditionInfoTable != null)
		{
			m_ShopCategoryConditionInfoTable.ClearData();
		}

        if (m_UnitUiInfoTable != null)
        {
            m_UnitUiInfoTable.ClearData();
        }

        if (m_ErrorInfoTable != null)
        {
            m_ErrorInfoTable.ClearData();
        }

        // m_StartShopInfoTable holds its own sShopInfoTable, separate from m_EventShopInfo cleared
        // above, so this call clears a different object.
        if (m_StartShopInfoTable != null)
        {
            m_StartShopInfoTable.ClearData();
        }

        if( m_TipInfoTable != null )
        {
            m_TipInfoTable.ClearData();
        }

        if (m_TipTypeTable != null)
        {
            m_TipTypeTable.ClearData();
        }

        if (m_HelpInfoTable != null)
        {
            m_HelpInfoTable.ClearData();
        }        

        if (m_HelpCategoryInfoTable != null)
        {
            m_HelpCategoryInfoTable.ClearData();
        }

        if (m_HeroUiInfoTable != null)
        {
            m_HeroUiInfoTable.ClearData();
        }

        if (m_GachaInfoTable != null)
        {
            m_GachaInfoTable.ClearData();
        }
        if (m_ProfileInfoTable != null)
        {
            m_ProfileInfoTable.ClearData();
        }
        if (m_CountyInfoTable != null)
        {
            // This is the last table cleared. m_aniEventManager and m_produceCinemaManager are not
            // cleared anywhere in this method; they are only replaced when a loader runs again.
            m_CountyInfoTable.ClearData();
        }
    }

    /// <summary>
    /// Builds every table synchronously in one call, holding up the frame until all constructors
    /// return. Each assignment replaces the previous object without calling its ClearData, so
    /// repeated calls leave the old tables as they were; call ClearData first when their contents
    /// must be released.
    /// </summary>
    public void		immediateLoadingTable()
    {
        // 데이터 테이블 로드 시작.
        print(" Data Table Loading Start !! ");

        // Construction is the entire load here: no table receives a path or data from this class,
        // so whatever each table holds comes from its own constructor.
        m_EquipInfoTable                = new equipInfoTable();
        m_EquipExpInfoTable             = new equipExpInfoTable();
        m_HeroInfoTable                 = new heroInfoTable();
        m_TalentSetInfoTable            = new talentSetInfoTable();
        m_TalentInfoTable               = new talentInfoTable();
        m_UnitInfoTable                 = new unitInfoTable();
        m_StructureInfoTable            = new structureInfoTable();
        m_SkillInfoTable                = new skillInfoTable();
        m_SkillActiveInfoTable          = new skillActiveInfoTable();
        m_SkillContInfoTable            = new skillContInfoTable();
        m_SkillPassiveInfoTable         = new skillPassiveInfoTable();
        m_SkillConditionInfoTable       = new skillConditionInfoTable();
        m_SkillFeatureInfoTable         = new skillFeatureInfoTable();
        m_RuneTableInfoTable            = new runeTableInfoTable();
        m_CommonInfoTable               = new commonInfoTable();
        m_PlayerExpInfoTable            = new playerExpInfoTable();
        m_ModelInfoTable                = new modelInfoTable();
        m_DefInfoTable                  = new defInfoTable();

        m_ActInfoTable                  = new actInfoTable();
        m_ChapterInfoTable              = new chapterInfoTable();
        m_StageInfoTable                = new stageInfoTable();
        m_StepnfoTable                  = new stepInfoTable();

        m_MonsterPresetInfoTable        = new monsterPresetInfoTable();
        m_MonsterInfoTable              = new monsterInfoTable();

        m_DropInfoTable                 = new dropInfoTable();
        m_MapInfoTable                  = new mapInfoTable();

        m_eventInfoTable                = new eventInfoTable();
        m_scriptInfoTable               = new scriptInfoTable();
        m_cinemaInfoTable               = new cinemaInfoTable();
        m_rewardInfo                    = new rewardInfoTable();

        m_MakingInfoTable               = new makingInfoTable();
        m_EquipCommonInfoTable          = new equipCommonInfoTable();

        m_DailyMissionInfoTable         = new dailyMissionInfoTable();
        m_SeasonMissionInfoTable        = new seasonMissionInfoTable();
        m_AchievementMissionInfoTable   = new achievementMissionInfoTable();

        m_SoundRscInfoTable             = new soundRscInfoTable();
        m_UISoundRscInfoTable           = new UISoundRscInfoTable();

        m_MapResourceTable              = new mapRscInfoTable();
        m_ObjectResourceTable           = new objectRscInfoTable();
        m_EffectResourceTable           = new effectRscInfoTable();
		
		m_AttackRangeInfoTable          = new attackRangeInfoTable();
        m_AttackSpeedInfoTable          = new attackSpeedInfoTable();
        m_MoveSpeedInfoTable            = new moveSpeedInfoTable();

        m_CashShopInfoTable             = new cShopInfoTable();
        m_HonorShopInfoTable            = new hShopInfoTable();
        m_DiamondShopInfoTable          = new dShopInfoTable();
        m_EventShopInfo                 = new sShopInfoTable();
        m_ShopConditionInfoTable        = new shopConditionInfoTable();
        m_NormalSupplyInfoTable         = new normalListInfoTable();
        m_HeroSupplyInfotable           = new heroListInfoTable();

        m_mailTemplateInfoTable         = new mailTemplateInfoTable();
        m_attendanceInfoTable           = new attendanceInfoTable();
        m_attendanceRewardInfoTable     = new attendanceRewardInfoTable();

        m_VolumeInfoTable               = new volumeInfoTable();

        m_ShopCategoryConditionInfoTable = new categoryConditioninfoTable();

        m_UnitUiInfoTable               = new uiUnitInfoTable();
        m_ErrorInfoTable                = new errorInfoTable();

        // The event data managers are built between the error and PVP tables here. In LoadingTable
        // they are built after the error table and before m_StartShopInfoTable; the overall set of
        // objects matches between the two loaders.
        m_aniEventManager               = new AnimationEventDataManager();
        m_produceCinemaManager          = new ProduceEventDataManager();

        m_PVPInfoTable                  = new pvpInfoTable();
        m_AiInfoTable                  = new aiInfoTable();
        m_AiDeckInfoTable               = new aiDeckInfoTable();

        m_StartShopInfoTable            = new sShopInfoTable();
        m_TipInfoTable                 = new tipInfoTable();
        m_TipTypeTable                 = new tipTypeInfoTable();
        m_HelpInfoTable                 = new helpInfoTable();
        m_HelpCategoryInfoTable         = new helpCategoryInfoTable();
        m_HeroUiInfoTable               = new uiInfoTable();
        m_GachaInfoTable    = new gachaInfoTable();
        m_ProfileInfoTable      = new profileInfoTable();
        m_CountyInfoTable = new countryInfoTable();

        // 데이터 테이블 로드 완료.
        print( " Data Table Loading Done" );
    }

    /// <summary>
    /// Coroutine form of immediateLoadingTable. Nothing runs until it is started with
    /// StartCoroutine, and then the whole construction happens in its first step, within one frame,
    /// before the single yield. It builds the same set of objects, but later in the sequence builds
    /// the event, script, cinema and reward tables, and it prints no start message.
    /// </summary>
    public	IEnumerator	LoadingTable()
    {
        // As in immediateLoadingTable, each line replaces the existing object without clearing it
        // first.
        m_EquipInfoTable                = new equipInfoTable();
        m_EquipExpInfoTable             = new equipExpInfoTable();
        m_HeroInfoTable                 = new heroInfoTable();
        m_TalentSetInfoTable            = new talentSetInfoTable();
        m_TalentInfoTable               = new talentInfoTable();
        m_UnitInfoTable                 = new unitInfoTable();
        m_StructureInfoTable            = new structureInfoTable();
        m_SkillInfoTable                = new skillInfoTable();
        m_SkillActiveInfoTable          = new skillActiveInfoTable();
        m_SkillContInfoTable            = new skillContInfoTable();
        m_SkillPassiveInfoTable         = new skillPassiveInfoTable();
        m_SkillConditionInfoTable       = new skillConditionInfoTable();
        m_SkillFeatureInfoTable         = new skillFeatureInfoTable();
        m_RuneTableInfoTable            = new runeTableInfoTable();
        m_CommonInfoTable               = new commonInfoTable();
        m_PlayerExpInfoTable            = new playerExpInfoTable();
        m_ModelInfoTable                = new modelInfoTable();
        m_DefInfoTable                  = new defInfoTable();

        m_ActInfoTable                  = new actInfoTable();
        m_ChapterInfoTable              = new chapterInfoTable();
        m_StageInfoTable                = new stageInfoTable();
        m_StepnfoTable                  = new stepInfoTable();

        m_MonsterPresetInfoTable        = new monsterPresetInfoTable();
        m_MonsterInfoTable              = new monsterInfoTable();

        m_DropInfoTable                 = new dropInfoTable();
        m_MapInfoTable                  = new mapInfoTable();

        m_MakingInfoTable               = new makingInfoTable();
        m_EquipCommonInfoTable          = new equipCommonInfoTable();

        m_DailyMissionInfoTable         = new dailyMissionInfoTable();
        m_SeasonMissionInfoTable        = new seasonMissionInfoTable();
        m_AchievementMissionInfoTable   = new achievementMissionInfoTable();

        m_SoundRscInfoTable             = new soundRscInfoTable();
        m_UISoundRscInfoTable           = new UISoundRscInfoTable();

        m_eventInfoTable                = new eventInfoTable();
        m_scriptInfoTable               = new scriptInfoTable();
        m_cinemaInfoTable               = new cinemaInfoTable();
        m_rewardInfo                    = new rewardInfoTable();

        m_MapResourceTable              = new mapRscInfoTable();
        m_ObjectResourceTable           = new objectRscInfoTable();
        m_EffectResourceTable           = new effectRscInfoTable();
		
		m_AttackRangeInfoTable          = new attackRangeInfoTable();
        m_AttackSpeedInfoTable          = new attackSpeedInfoTable();
        m_MoveSpeedInfoTable            = new moveSpeedInfoTable();

        m_CashShopInfoTable             = new cShopInfoTable();
        m_HonorShopInfoTable            = new hShopInfoTable();
        m_DiamondShopInfoTable          = new dShopInfoTable();
        m_EventShopInfo                 = new sShopInfoTable();
        m_ShopConditionInfoTable        = new shopConditionInfoTable();
        m_NormalSupplyInfoTable         = new normalListInfoTable();
        m_HeroSupplyInfotable           = new heroListInfoTable();

        m_PVPInfoTable                  = new pvpInfoTable();
        m_AiInfoTable                  = new aiInfoTable();
        m_AiDeckInfoTable               = new aiDeckInfoTable();

        m_mailTemplateInfoTable         = new mailTemplateInfoTable();
        m_attendanceInfoTable           = new attendanceInfoTable();
        m_attendanceRewardInfoTable     = new attendanceRewardInfoTable();

        m_VolumeInfoTable               = new volumeInfoTable();

        m_ShopCategoryConditionInfoTable = new categoryConditioninfoTable();

        m_UnitUiInfoTable               = new uiUnitInfoTable();
        m_ErrorInfoTable                = new errorInfoTable();

        m_aniEventManager               = new AnimationEventDataManager();
        m_produceCinemaManager          = new ProduceEventDataManager();
        m_StartShopInfoTable            = new sShopInfoTable();
        m_TipInfoTable                 = new tipInfoTable();
        m_TipTypeTable                 = new tipTypeInfoTable();
        m_HelpInfoTable                 = new helpInfoTable();
        m_HelpCategoryInfoTable         = new helpCategoryInfoTable();

        m_HeroUiInfoTable       = new uiInfoTable();
        m_GachaInfoTable    = new gachaInfoTable();
        m_ProfileInfoTable      = new profileInfoTable();
        m_CountyInfoTable = new countryInfoTable();
        // 데이터 테이블 로드 완료.
        print( " Data Table Loading Done" );
        // The only yield comes after every table is built. Because StartCoroutine runs a coroutine
        // up to its first yield immediately, the tables already exist when StartCoroutine returns.
        // A caller waiting on the coroutine resumes one frame later.
        yield return null;
    }


    /// <summary>
    /// Backing field for LOAD; it is written only in Awake.
    /// </summary>
    private bool _bLoading;
}
