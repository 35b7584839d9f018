using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The steps of the PVE stage being played: which step runs (DoStep), each step's mode, cost and
/// monsters (step table) and its positions (map table), read from the stage the server entered
/// (normal or special). GameWorld owns one and calls InitailizeInfo when a single-player PVE world
/// starts; PVEGame moves it from step to step.
/// </summary>
public class PVEInfoManager
{
	/// <summary>One monster group of a step: the monster (unit) code and how many appear.</summary>
	public class MonsterSpawn
	{
		public long lCode;
		public int nCount;

		public MonsterSpawn(long code, int count)
		{
			lCode = code;
			nCount = count;
		}
	}

	/// <summary>One step of the stage.</summary>
	public class StepInfo
	{
		public int code;			// step code (StageStep.cd)
		public int mapCode;			// map code (StageStep.mp)
		public PVEGameType gameType = PVEGameType.extermination;
		public int startCost;		// mana the step starts with
		public int enableCost;		// mana cap of the step
		public List<MonsterSpawn> listMonster = new List<MonsterSpawn>();

		public PVEGameType GetStepGameType()
		{
			return gameType;
		}
	}

	/// <summary>Positions of a step's map, in world units (x = nID, y = nValue).</summary>
	public class StepMapInfo
	{
		// [0] unit deploy position, [1] monster spawn position, [2] hero spawn position
		public List<intint> fPosition = new List<intint>();
		// defended objects (object-defense steps)
		public List<intint> objectPos = new List<intint>();
	}

	public int DoStep;
	public bool MISSION;
	public bool STEPSTART;

	List<StepInfo> m_listStep = new List<StepInfo>();
	List<StepMapInfo> m_listStepMap = new List<StepMapInfo>();
	int m_nStageCode;
	bool m_bSpecialStage;

	public PVEInfoManager()
	{
		DoStep = 0;
		MISSION = false;
		STEPSTART = false;
	}

	/// <summary>
	/// Reads the entered stage's steps. A special stage is used when the server entered one
	/// (WebPacketManager clears the other kind on enter).
	/// </summary>
	public void InitailizeInfo()
	{
		DoStep = 0;
		MISSION = false;
		STEPSTART = false;
		m_listStep.Clear();
		m_listStepMap.Clear();

		RecvStageData stageData = (DataManager.Instance != null) ? DataManager.Instance.m_RecvStageData : null;
		if (stageData == null)
			return;

		if (stageData.m_Special_Stage_Info != null && stageData.m_Special_Stage_Info.m_List_Step != null)
		{
			m_bSpecialStage = true;
			m_nStageCode = stageData.m_Special_Stage_Info.m_nCode;
			foreach (SpecialStageStep step in stageData.m_Special_Stage_Info.m_List_Step)
			{
				StepInfo info = MakeStepInfo(step.cd, step.mp);
				// extra monsters the server adds to a special step
				if (step.addmon != null)
				{
					foreach (AddMonsterInfo add in step.addmon)
					{
						info.listMonster.Add(new MonsterSpawn(add.tm, add.mp));
					}
				}
				AddStep(info);
			}
		}
		else if (stageData.m_Stage_Info != null && stageData.m_Stage_Info.m_List_Step != null)
		{
			m_bSpecialStage = false;
			m_nStageCode = stageData.m_Stage_Info.m_nCode;
			foreach (StageStep step in stageData.m_Stage_Info.m_List_Step)
			{
				AddStep(MakeStepInfo(step.cd, step.mp));
			}
		}
	}

	void AddStep(StepInfo info)
	{
		m_listStep.Add(info);
		m_listStepMap.Add(MakeStepMapInfo(info.mapCode));
	}

	public int GetStageCode()
	{
		return m_nStageCode;
	}

	public int GetAllStepCount()
	{
		return m_listStep.Count;
	}

	public bool IsLastStep()
	{
		return DoStep >= m_listStep.Count - 1;
	}

	public StepInfo GetCurStepInfo()
	{
		if (m_listStep.Count == 0)
			return null;
		return m_listStep[Mathf.Clamp(DoStep, 0, m_listStep.Count - 1)];
	}

	public StepMapInfo GetCurStepMapInfo()
	{
		if (m_listStepMap.Count == 0)
			return null;
		return m_listStepMap[Mathf.Clamp(DoStep, 0, m_listStepMap.Count - 1)];
	}

	/// <summary>
	/// The campaign (scenario) stages; the special stage is not one.
	/// </summary>
	public bool IsPVEScenario()
	{
		return !m_bSpecialStage;
	}

	public void NextStep()
	{
		if (DoStep < m_listStep.Count - 1)
			++DoStep;
		STEPSTART = false;
	}

	/// <summary>
	/// The step's mode, costs and monsters from the step table (row = step code):
	/// { "code", "gameType" (PVEGameType), "startCost", "enableCost",
	///   "monsters": [ { "code", "count" } ] }. Without a row the step has the stage's monsters
	/// (stageInfo.monsterUI, each in its monsterInfo.quantity) and the default costs.
	/// </summary>
	StepInfo MakeStepInfo(int stepCode, int mapCode)
	{
		StepInfo info = new StepInfo();
		info.code = stepCode;
		info.mapCode = mapCode;
		info.startCost = 5;
		info.enableCost = 10;

		LitJson.JsonData row = null;
		TableManager table = TableManager.Get();
		if (table != null && table.m_StepnfoTable != null)
			table.m_StepnfoTable.GetData(stepCode, out row);

		if (row != null)
		{
			info.gameType = (PVEGameType)ReadInt(row, "gameType", 0);
			info.startCost = ReadInt(row, "startCost", info.startCost);
			info.enableCost = ReadInt(row, "enableCost", info.enableCost);
			if (row.ContainsKey("monsters") && row["monsters"].IsArray)
			{
				LitJson.JsonData list = row["monsters"];
				for (int i = 0; i < list.Count; i++)
				{
					info.listMonster.Add(new MonsterSpawn(ReadLong(list[i], "code", 0), ReadInt(list[i], "count", 1)));
				}
			}
			return info;
		}

		stageInfo stage;
		if (table != null && table.m_StageInfoTable != null && table.m_StageInfoTable.GetData(m_nStageCode, out stage) && stage != null && stage.monsterUI != null)
		{
			for (int i = 0; i < stage.monsterUI.Count; i++)
			{
				monsterInfo monster;
				int count = 1;
				if (table.m_MonsterInfoTable != null && table.m_MonsterInfoTable.GetData(stage.monsterUI[i], out monster) && monster != null && monster.quantity > 0)
					count = monster.quantity;
				info.listMonster.Add(new MonsterSpawn(stage.monsterUI[i], count));
			}
		}
		return info;
	}

	/// <summary>
	/// The step's positions from the map table (row = map code):
	/// { "code", "fPosition": [ { "nID", "nValue" } ] (unit deploy, monster spawn, hero spawn),
	///   "objectPos": [ { "nID", "nValue" } ] }. Without a row: deploy (-15, 0), monsters (15, 0),
	/// hero (-18, 0).
	/// </summary>
	StepMapInfo MakeStepMapInfo(int mapCode)
	{
		StepMapInfo info = new StepMapInfo();

		LitJson.JsonData row = null;
		TableManager table = TableManager.Get();
		if (table != null && table.m_MapInfoTable != null)
			table.m_MapInfoTable.GetData(mapCode, out row);

		if (row != null)
		{
			ReadPositions(row, "fPosition", info.fPosition);
			ReadPositions(row, "objectPos", info.objectPos);
		}
		if (info.fPosition.Count < 3)
		{
			info.fPosition.Clear();
			info.fPosition.Add(MakePos(-15, 0));
			info.fPosition.Add(MakePos(15, 0));
			info.fPosition.Add(MakePos(-18, 0));
		}
		if (info.objectPos.Count == 0)
		{
			info.objectPos.Add(MakePos(-20, 0));
		}
		return info;
	}

	static intint MakePos(int x, int y)
	{
		intint pos = new intint();
		pos.nID = x;
		pos.nValue = y;
		return pos;
	}

	static void ReadPositions(LitJson.JsonData row, string key, List<intint> result)
	{
		if (!row.ContainsKey(key) || !row[key].IsArray)
			return;
		LitJson.JsonData list = row[key];
		for (int i = 0; i < list.Count; i++)
		{
			result.Add(MakePos(ReadInt(list[i], "nID", 0), ReadInt(list[i], "nValue", 0)));
		}
	}

	static int ReadInt(LitJson.JsonData row, string key, int def)
	{
		if (row == null || !row.IsObject || !row.ContainsKey(key))
			return def;
		LitJson.JsonData v = row[key];
		if (v.IsInt) return (int)v;
		if (v.IsLong) return (int)(long)v;
		if (v.IsDouble) return (int)(double)v;
		return def;
	}

	static long ReadLong(LitJson.JsonData row, string key, long def)
	{
		if (row == null || !row.IsObject || !row.ContainsKey(key))
			return def;
		LitJson.JsonData v = row[key];
		if (v.IsLong) return (long)v;
		if (v.IsInt) return (int)v;
		if (v.IsDouble) return (long)(double)v;
		return def;
	}
}
