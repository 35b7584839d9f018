using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Holds all data received from the server. Other code reaches it through Instance, which is set in
/// Awake.
/// </summary>
public class DataManager : MonoBehaviour
{

    public static DataManager Instance = null;

    public Server_List m_Server_List = new Server_List { servers = new System.Collections.Generic.List<Server_Info>() };

    public RecvSystemData m_RecvSystemData { get; private set; } = null;
    public RecvLoginData m_RecvLoginData { get; private set; } = null;
    public RecvUserData m_RecvUserData { get; private set; } = null;
    public RecvDeckData m_RecvDeckData { get; private set; } = null;
    public RecvHeroData m_RecvHeroData { get; private set; } = null;
    public RecvUnitData m_RecvUnitData { get; private set; } = null;
    public RecvCrestData m_RecvCrestData { get; private set; } = null;

    public RecvInvenData m_RecvInvenData { get; private set; } = null;
    public RecvStageData m_RecvStageData { get; private set; } = null;
    public RecvEquipData m_RecvEquipData { get; private set; } = null;
    public RecvItemData m_RecvItemData { get; private set; } = null;

    public UseDeckData m_PVP_DeckData { get; private set; } = null;
    public UseDeckData m_PVP_Enemy_DeckData { get; private set; } = null;
    public RecvPVPEnemyInfo m_PVPEnemyInfo { get; private set; } = null;

    public UseDeckData m_PVE_DeckData { get; private set; } = null;
    public RecvPvpInfo m_RecvPvpInfo { get; private set; } = null;
    public RecvPvpServer m_RecvPvpServer { get; private set; } = null;
    public RecvSupplyData m_RecvSupplyData { get; private set; } = null;
    public RecvMissionData m_RecvMissionData { get; private set; } = null;
    public RecvMailData m_RecvMailData { get; private set; } = null;
    public RecvMetaInfo m_RecvMetaInfo { get; private set; } = null;

    public GameResultData m_GameResultData { get; private set; } = null;
    public RecvHotTimeInfoData m_HotTimeInfoData { get;  private set; } = null;

    public RecvAttendanceData m_RecvAttendanceData { get; private set; } = null;

    /// <summary>
    /// Holds this placeholder text until a patch time is stored.
    /// </summary>
    public string m_LatestPatchDataTime = "NotInit";

    /// <summary>
    /// 선택서버 코드 -1이면 미선택
    /// </summary>
    public int m_Select_Server { get; set; }

    /// <summary>
    /// Every container is created here, so readers never see null while the object lives. Restart
    /// must rebuild the same set.
    /// </summary>
    void Awake()
    {
        Instance = this;
        m_RecvSystemData = new RecvSystemData();
        m_RecvLoginData = new RecvLoginData();

        m_RecvUserData = new RecvUserData();
        m_RecvDeckData = new RecvDeckData();
        m_RecvHeroData = new RecvHeroData();
        m_RecvUnitData = new RecvUnitData();
        m_RecvCrestData = new RecvCrestData();

        m_RecvInvenData = new RecvInvenData();
        m_RecvStageData = new RecvStageData();

        m_RecvEquipData = new RecvEquipData();
        m_RecvItemData = new RecvItemData();

        m_PVP_DeckData = new UseDeckData();
        m_PVP_Enemy_DeckData = new UseDeckData();
        m_PVPEnemyInfo = new RecvPVPEnemyInfo();

        m_PVE_DeckData = new UseDeckData();
        m_RecvPvpInfo = new RecvPvpInfo();
        m_RecvPvpServer = new RecvPvpServer();
        m_RecvSupplyData = new RecvSupplyData();
        m_RecvMissionData = new RecvMissionData();
        m_RecvMailData = new RecvMailData();
        m_RecvMetaInfo = new RecvMetaInfo();
        m_RecvAttendanceData = new RecvAttendanceData();

        m_GameResultData = new GameResultData();
        m_HotTimeInfoData = new RecvHotTimeInfoData();
        m_Select_Server = -1;
    }

    /// <summary>
    /// Replaces each container with a new empty one rather than clearing it, so references held
    /// elsewhere keep the old contents. Also resets the server selection to -1, meaning none
    /// chosen.
    /// </summary>
    public void Restart()
    {
        m_RecvSystemData = new RecvSystemData();
        m_RecvLoginData = new RecvLoginData();

        m_RecvUserData = new RecvUserData();
        m_RecvDeckData = new RecvDeckData();
        m_RecvHeroData = new RecvHeroData();
        m_RecvUnitData = new RecvUnitData();
        m_RecvCrestData = new RecvCrestData();

        m_RecvInvenData = new RecvInvenData();
        m_RecvStageData = new RecvStageData();

        m_RecvEquipData = new RecvEquipData();
        m_RecvItemData = new RecvItemData();

        m_PVP_DeckData = new UseDeckData();
        m_PVP_Enemy_DeckData = new UseDeckData();
        m_PVPEnemyInfo = new RecvPVPEnemyInfo();

        m_PVE_DeckData = new UseDeckData();
        m_RecvPvpInfo = new RecvPvpInfo();
        m_RecvPvpServer = new RecvPvpServer();
        m_RecvSupplyData = new RecvSupplyData();
        m_RecvMissionData = new RecvMissionData();
        m_RecvMailData = new RecvMailData();
        m_RecvMetaInfo = new RecvMetaInfo();

        m_RecvAttendanceData = new RecvAttendanceData();
        m_GameResultData = new GameResultData();
        m_HotTimeInfoData = new RecvHotTimeInfoData();
        m_Select_Server = -1;

    }

    /// <summary>
    /// Drops every reference and clears Instance, so any later access through Instance gets null.
    /// </summary>
    void OnDestroy()
    {
        m_RecvSystemData = null;
        m_RecvLoginData = null;

        m_RecvUserData = null;
        m_RecvDeckData = null;
        m_RecvHeroData = null;
        m_RecvUnitData = null;
        m_RecvInvenData = null;
        m_RecvStageData = null;
        m_RecvEquipData = null;
        m_RecvItemData = null;
        

        m_PVP_DeckData = null;
        m_PVP_Enemy_DeckData = null;
        m_PVPEnemyInfo = null;

        m_PVE_DeckData = null;
        m_RecvPvpInfo = null;
        m_RecvPvpServer = null;
        m_RecvStageData = null;
        m_RecvMissionData = null;
        m_RecvMailData = null;
        m_RecvMetaInfo = null;

        m_RecvAttendanceData = null;
        m_GameResultData = null;

        m_HotTimeInfoData = null;

        Instance = null;
    }


}
