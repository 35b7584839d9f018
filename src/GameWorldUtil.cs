using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Fixed-point helpers of the battle world. Ratios are in units of 1/100000 (100000 = 100%), so
/// every client computes the same integers; the world's random numbers come from one seeded source.
/// </summary>
public class GameWorldUtil
{
	public const int RATIO_BASE = 100000;
	/// <summary>One world frame (ms), as LockStepManager steps it.</summary>
	public const int FRAME_DURATION = 33;

	static GameWorldUtil m_Instance = null;

	System.Random m_Random = new System.Random(0);

	public static GameWorldUtil Get()
	{
		if (m_Instance == null)
		{
			m_Instance = new GameWorldUtil();
		}
		return m_Instance;
	}

	/// <summary>Restarts the world's random sequence; every client passes the same seed.</summary>
	public void SetSeed(int nSeed)
	{
		m_Random = new System.Random(nSeed);
	}

	/// <summary>A number from 0 up to (not including) nMax, from the seeded sequence.</summary>
	public int GetRandom(int nMax)
	{
		if (nMax <= 0)
			return 0;
		return m_Random.Next(nMax);
	}

	/// <summary>nValue * nRatio / 1000 (1000 = 1x): scales milliseconds by a time scale.</summary>
	public static int GetMultiple(int nValue, int nRatio)
	{
		return (int)((long)nValue * nRatio / 1000);
	}

	/// <summary>nRatio share of nValue, e.g. (500, 150000) = 750.</summary>
	public static int GetMultipleRatio(int nValue, int nRatio)
	{
		return (int)((long)nValue * nRatio / RATIO_BASE);
	}

	public static long GetMultipleRatio(long lValue, long lRatio)
	{
		return lValue * lRatio / RATIO_BASE;
	}

	/// <summary>nValue as a ratio of nTotal, e.g. (50, 200) = 25000. A zero total gives 0.</summary>
	public static int GetDivideRatio(int nValue, int nTotal)
	{
		if (nTotal == 0)
			return 0;
		return (int)((long)nValue * RATIO_BASE / nTotal);
	}

	public static int GetDivideRatio(long lValue, long lTotal)
	{
		if (lTotal == 0)
			return 0;
		return (int)(lValue * RATIO_BASE / lTotal);
	}

	public static bool CheckMaxRange(GameWorldPosition pos1, GameWorldPosition pos2, int nRange)
	{
		long dx = pos1.nX - pos2.nX;
		long dy = pos1.nY - pos2.nY;
		return dx * dx + dy * dy <= (long)nRange * nRange;
	}

	/// <summary>The range reaches the object's edge: its collision radius is added for entities.</summary>
	public static bool CheckMaxRange(GameWorldPosition pos, GameWorldObject obj, int nRange)
	{
		if (obj == null)
			return false;
		int nSize = 0;
		Entity ett = obj as Entity;
		if (ett != null)
		{
			nSize = ett.nCollisionSize;
		}
		return CheckMaxRange(pos, obj.Position, nRange + nSize);
	}

	/// <summary>Level bonus of an equipment stat: 10% of the base per level above 1.</summary>
	public static int GetEquipItemLevelStatus(int nBase, int nLevel)
	{
		if (nLevel <= 1)
			return 0;
		return GetMultipleRatio(nBase, (nLevel - 1) * 10000);
	}

	/// <summary>Where a side's hero enters the field (Unity space).</summary>
	public static Vector3 GetHeroGenPos(ZALRANEXPlayerType ePlayerType)
	{
		if (ePlayerType == ZALRANEXPlayerType.Player1)
			return new Vector3(-20.0f, 0f, 0f);
		return new Vector3(20.0f, 0f, 0f);
	}

	/// <summary>
	/// Hero, unit, monster or tower, by the table that holds the code.
	/// </summary>
	public static ENTITY_TYPE GetUnitTypeByCode(long lCode)
	{
		TableManager table = TableManager.Get();
		if (table != null)
		{
			heroInfo dataHero;
			if (table.m_HeroInfoTable != null && table.m_HeroInfoTable.GetData(lCode, out dataHero))
				return ENTITY_TYPE.HERO;
			unitInfo dataUnit;
			if (table.m_UnitInfoTable != null && table.m_UnitInfoTable.GetData(lCode, out dataUnit))
				return ENTITY_TYPE.UNIT;
			monsterInfo dataMonster;
			if (table.m_MonsterInfoTable != null && table.m_MonsterInfoTable.GetData(lCode, out dataMonster))
				return ENTITY_TYPE.MONSTER;
			structureInfo dataStructure;
			if (table.m_StructureInfoTable != null && table.m_StructureInfoTable.GetData(lCode, out dataStructure))
				return ENTITY_TYPE.STRUCTURE_TOWER;
		}

		// Codes missing from the tables: heroes are 1xxxxxx, towers 3xxxxxx, monsters 4xxxxxx.
		long lKind = lCode / 1000000;
		if (lKind == 1) return ENTITY_TYPE.HERO;
		if (lKind == 3) return ENTITY_TYPE.STRUCTURE_TOWER;
		if (lKind == 4) return ENTITY_TYPE.MONSTER;
		return ENTITY_TYPE.UNIT;
	}

	/// <summary>
	/// nQuantity positions around pos in rows of three, the rows stepping back toward the owner's side.
	/// </summary>
	public static GameWorldPosition[] GetUnitCreatePosition(GameWorldPosition pos, int nQuantity, ZALRANEXPlayerType ePlayerType)
	{
		if (pos == null || nQuantity <= 0)
			return null;

		const int nGap = 1500;
		int nBack = (ePlayerType == ZALRANEXPlayerType.Player1) ? -nGap : nGap;
		GameWorldPosition[] result = new GameWorldPosition[nQuantity];
		for (int i = 0; i < nQuantity; i++)
		{
			int nRow = i / 3;
			int nCol = i % 3;
			int nRowCount = Math.Min(3, nQuantity - nRow * 3);
			int nOffsetY = (nCol * 2 - (nRowCount - 1)) * nGap / 2;
			result[i] = new GameWorldPosition(pos.nX + nRow * nBack, pos.nY + nOffsetY);
		}
		return result;
	}

	/// <summary>
	/// Where the pointer meets the ground (y = 0) under the main camera; true only on the player's
	/// own half of the field.
	/// </summary>
	public static bool IsRayCheckDepoly(out Vector3 result, ZALRANEXPlayerType ePlayerType)
	{
		result = Vector3.zero;
		Camera cam = Camera.main;
		if (cam == null)
			return false;

		Ray ray = cam.ScreenPointToRay(Input.mousePosition);
		if (Mathf.Abs(ray.direction.y) < 0.0001f)
			return false;

		float t = -ray.origin.y / ray.direction.y;
		if (t < 0f)
			return false;

		result = ray.origin + ray.direction * t;
		if (ePlayerType == ZALRANEXPlayerType.Player1)
			return result.x < 0f;
		return result.x > 0f;
	}

	/// <summary>
	/// A numeric field of a table row read by name (rows of different tables share field names
	/// such as hp or atk); def when the row or the field is missing.
	/// </summary>
	public static long GetRowLong(object row, string strField, long def = 0)
	{
		object value = GetRowValue(row, strField);
		if (value == null)
			return def;
		try
		{
			return Convert.ToInt64(value);
		}
		catch (Exception)
		{
			return def;
		}
	}

	public static string GetRowString(object row, string strField, string def = "")
	{
		object value = GetRowValue(row, strField);
		return value == null ? def : value.ToString();
	}

	/// <summary>A list field of a table row (numbers), empty when missing.</summary>
	public static List<long> GetRowLongList(object row, string strField)
	{
		List<long> result = new List<long>();
		IEnumerable list = GetRowValue(row, strField) as IEnumerable;
		if (list == null || list is string)
			return result;
		foreach (object one in list)
		{
			try
			{
				result.Add(Convert.ToInt64(one));
			}
			catch (Exception)
			{
			}
		}
		return result;
	}

	static object GetRowValue(object row, string strField)
	{
		if (row == null)
			return null;
		Type type = row.GetType();
		FieldInfo field = type.GetField(strField, BindingFlags.Public | BindingFlags.Instance);
		if (field != null)
			return field.GetValue(row);
		PropertyInfo prop = type.GetProperty(strField, BindingFlags.Public | BindingFlags.Instance);
		if (prop != null && prop.GetIndexParameters().Length == 0)
			return prop.GetValue(row, null);
		return null;
	}
}
