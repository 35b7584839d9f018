using UnityEngine;

/// <summary>
/// The battle scene's host of the world: it builds the GameWorld with the world data of the match,
/// starts it and steps it every frame with the frame's time (the world itself advances in fixed
/// 33 ms frames). Unit models are made under this object.
/// </summary>
public class GameWorldInterface : MonoBehaviour
{
	public enum GameMultiType
	{
		PVE = 0,
		PVP,
	}

	public enum PVP_GAME_MODE
	{
		FOUR_WAY = 0,
		TWO_WAY,
	}

	static GameWorldInterface m_Instance = null;

	public GameMultiType m_eMultiType = GameMultiType.PVP;
	public PVP_GAME_MODE ePvpMode = PVP_GAME_MODE.TWO_WAY;
	/// <summary>Where the summon positions of the two-way mode lie (x mirrored per side).</summary>
	public Vector2 _unitStartPos = new Vector2(30f, 6f);
	public bool _replayTestMode = false;
	public long _singleTestPVEStage = 111;
	/// <summary>Start a PVP world by itself in Start (the scene's normal case).</summary>
	public bool m_bAutoStart = true;

	GameWorld m_GameWorld;
	GameWorldData m_GameWorldData;
	InGameResourceFactory m_UnitFactory;
	float m_fRemainMilliSec;

	public static GameWorldInterface Get()
	{
		return m_Instance;
	}

	public GameWorldData GameWorldData
	{
		get { return m_GameWorldData; }
	}

	public GameWorld World
	{
		get { return m_GameWorld; }
	}

	void Awake()
	{
		m_Instance = this;
		m_UnitFactory = new InGameResourceFactory(gameObject, GameUnitEnum.Get());
	}

	void Start()
	{
		if (m_bAutoStart && m_eMultiType == GameMultiType.PVP && m_GameWorld == null)
		{
			StartPVPWorld();
		}
	}

	/// <summary>
	/// A PVP game against the AI the player chose (GlobalUserData.aiCode), with the player's PVP
	/// deck; without a chosen AI the AI plays both sides.
	/// </summary>
	public void StartPVPWorld()
	{
		int nSeed = Random.Range(0, 10000);
		GameWorld world = new GameWorld(ZALRANEXGameMode.GamePVP);
		GameWorldData data;
		long lAICode = GlobalUserData.Get() != null ? GlobalUserData.Get().aiCode : -1;
		if (lAICode > 0 && DataManager.Instance != null && DataManager.Instance.m_PVP_DeckData != null)
		{
			data = new GameWorldData(DataManager.Instance.m_PVP_DeckData, 1, lAICode, 2, nSeed);
		}
		else
		{
			// No match and no chosen AI: both sides are played by the AI, with the decks of the
			// first AI of the table (or the default decks).
			long lAutoAICode = GetFirstAICode();
			data = new GameWorldData(ZALRANEXPlayerType.Player1, lAutoAICode);
			data.m_listDeckData[(int)ZALRANEXPlayerType.Player1] = lAutoAICode > 0
				? new DeckSaveData(ZALRANEXPlayerType.Player1, lAutoAICode)
				: new DeckSaveData(ZALRANEXPlayerType.Player1, true);
		}
		StartGameWorld(world, data, ZALRANEXNetworkGamePlayType.Single, ZALRANEXGameMode.GamePVP, GameWorldUtil.FRAME_DURATION);
	}

	static long GetFirstAICode()
	{
		if (TableManager.Get() == null || TableManager.Get().m_AiInfoTable == null)
			return -1;
		foreach (long lCode in TableManager.Get().m_AiInfoTable.dataMap.Keys)
			return lCode;
		return -1;
	}

	/// <summary>Starts a world built by the caller (network match, PVE stage, test).</summary>
	public void StartGameWorld(GameWorld world, GameWorldData data, ZALRANEXNetworkGamePlayType eMultiType, ZALRANEXGameMode eGameMode, int nTravelTime)
	{
		m_GameWorld = world;
		m_GameWorldData = data;
		m_fRemainMilliSec = 0f;
		world.StartWorld(data, eMultiType, eGameMode, nTravelTime);
	}

	/// <summary>Steps the world by the frame's time in whole milliseconds (the remainder carries over).</summary>
	void Update()
	{
		if (m_GameWorld == null || GameWorld.Get() != m_GameWorld)
			return;
		float fMilliSec = Time.deltaTime * 1000f + m_fRemainMilliSec;
		int nDelta = (int)fMilliSec;
		m_fRemainMilliSec = fMilliSec - nDelta;
		if (nDelta <= 0)
			return;
		m_GameWorld.Update(nDelta);
	}

	void OnDestroy()
	{
		if (m_Instance == this)
		{
			m_Instance = null;
			if (m_GameWorld != null)
			{
				m_GameWorld.DestroyGameWorld();
				GameWorldEventManager.Get().Clear();
			}
		}
	}

	/// <summary>A unit model (UNIT_MODEL_TYPE id) for the card being dragged.</summary>
	public GameObject CreateUnitGameObject(int nModelType)
	{
		return m_UnitFactory.CreateResource(nModelType, true);
	}

	public void RemoveUnitGameObject(int nModelType, GameObject objUnit)
	{
		if (objUnit != null)
			Destroy(objUnit);
	}

	/// <summary>The model of a new entity, under this object, with its UnitController.</summary>
	public UnitController CreateEntityController(Entity ett)
	{
		long lModelCode = ett.Parameter.ModelCode;
		string strName = null;
		modelInfo info;
		if (TableManager.Get() != null && TableManager.Get().m_ModelInfoTable != null && TableManager.Get().m_ModelInfoTable.GetData(lModelCode, out info))
			strName = info.modelCodeName;

		GameObject obj;
		UNIT_MODEL_TYPE eModel;
		if (!string.IsNullOrEmpty(strName) && System.Enum.TryParse<UNIT_MODEL_TYPE>(strName, out eModel))
			obj = (GameObject)Instantiate(Resources.Load<GameObject>("Character/" + strName));
		else
			obj = new GameObject("Entity_" + ett.lEntityCode);
		obj.name = (string.IsNullOrEmpty(strName) ? "Entity_" + ett.lEntityCode : strName + "(Clone)") + ett.nObjID;
		obj.transform.parent = transform;

		UnitController controller = obj.GetComponent<UnitController>();
		if (controller == null)
			controller = obj.AddComponent<UnitController>();
		controller.SetEntity(ett);
		return controller;
	}
}
