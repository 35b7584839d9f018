using UnityEngine;

/// <summary>
/// Positions of the current PVE step's map (PVEInfoManager.StepMapInfo) as Unity positions:
/// where the player's units deploy and where the monsters appear.
/// </summary>
public class PVEMapManager
{
	static PVEMapManager m_Instance = null;

	public static PVEMapManager Get()
	{
		if (m_Instance == null)
		{
			m_Instance = new PVEMapManager();
		}
		return m_Instance;
	}

	Vector3 GetPos(int index, Vector3 defaultPos)
	{
		if (GameWorld.Get() == null || GameWorld.Get().GetPveInfo() == null)
			return defaultPos;
		PVEInfoManager.StepMapInfo map = GameWorld.Get().GetPveInfo().GetCurStepMapInfo();
		if (map == null || map.fPosition == null || map.fPosition.Count <= index)
			return defaultPos;
		return new Vector3((float)map.fPosition[index].nID, 0f, (float)map.fPosition[index].nValue);
	}

	public Vector3 GetDeployPos()
	{
		return GetPos(0, new Vector3(-15f, 0f, 0f));
	}

	public Vector3 GetMonsterPos()
	{
		return GetPos(1, new Vector3(15f, 0f, 0f));
	}
}
