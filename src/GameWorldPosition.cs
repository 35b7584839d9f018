using System;
using UnityEngine;

/// <summary>
/// A point of the battle world in fixed-point millimetres (1000 = one Unity unit), so every client
/// computes the same integer positions. nX runs along the world x axis, nY along the world z axis.
/// </summary>
public class GameWorldPosition
{
	public const int UNIT = 1000;

	public int nX;
	public int nY;

	public static GameWorldPosition zero
	{
		get { return new GameWorldPosition(0, 0); }
	}

	public GameWorldPosition()
	{
		nX = 0;
		nY = 0;
	}

	public GameWorldPosition(int nX, int nY)
	{
		this.nX = nX;
		this.nY = nY;
	}

	/// <summary>From world units (metres): x and z of a Unity position.</summary>
	public GameWorldPosition(float fX, float fY)
	{
		nX = Mathf.RoundToInt(fX * UNIT);
		nY = Mathf.RoundToInt(fY * UNIT);
	}

	public GameWorldPosition(Vector3 pos)
	{
		nX = Mathf.RoundToInt(pos.x * UNIT);
		nY = Mathf.RoundToInt(pos.z * UNIT);
	}

	public GameWorldPosition(Vector2 pos)
	{
		nX = Mathf.RoundToInt(pos.x * UNIT);
		nY = Mathf.RoundToInt(pos.y * UNIT);
	}

	public GameWorldPosition(GameWorldPosition pos)
	{
		nX = pos.nX;
		nY = pos.nY;
	}

	/// <summary>The position in Unity space (y = 0).</summary>
	public Vector3 vec3Position
	{
		get { return new Vector3(nX / (float)UNIT, 0f, nY / (float)UNIT); }
	}

	public int magnitude
	{
		get { return (int)Math.Sqrt((double)nX * nX + (double)nY * nY); }
	}

	/// <summary>The same direction with length one world unit (1000).</summary>
	public GameWorldPosition normalized
	{
		get
		{
			int nLen = magnitude;
			if (nLen == 0)
				return new GameWorldPosition(0, 0);
			return new GameWorldPosition(
				(int)((long)nX * UNIT / nLen),
				(int)((long)nY * UNIT / nLen));
		}
	}

	public static int Distance(GameWorldPosition pos1, GameWorldPosition pos2)
	{
		long dx = pos1.nX - pos2.nX;
		long dy = pos1.nY - pos2.nY;
		return (int)Math.Sqrt((double)(dx * dx + dy * dy));
	}

	/// <summary>
	/// The point nDistance along the line from posFrom toward posTo. nRatio scales the step
	/// (1000 = the whole distance).
	/// </summary>
	public static GameWorldPosition MoveToward(GameWorldPosition posFrom, GameWorldPosition posTo, int nDistance, int nRatio)
	{
		int nLen = Distance(posFrom, posTo);
		if (nLen == 0)
			return new GameWorldPosition(posFrom);

		long lStep = (long)nDistance * nRatio / UNIT;
		return new GameWorldPosition(
			posFrom.nX + (int)((posTo.nX - posFrom.nX) * lStep / nLen),
			posFrom.nY + (int)((posTo.nY - posFrom.nY) * lStep / nLen));
	}

	public static GameWorldPosition operator +(GameWorldPosition a, GameWorldPosition b)
	{
		return new GameWorldPosition(a.nX + b.nX, a.nY + b.nY);
	}

	public static GameWorldPosition operator -(GameWorldPosition a, GameWorldPosition b)
	{
		return new GameWorldPosition(a.nX - b.nX, a.nY - b.nY);
	}

	public static GameWorldPosition operator *(GameWorldPosition a, int n)
	{
		return new GameWorldPosition(a.nX * n, a.nY * n);
	}

	public static GameWorldPosition operator /(GameWorldPosition a, int n)
	{
		return new GameWorldPosition(a.nX / n, a.nY / n);
	}

	public override string ToString()
	{
		return "(" + nX + ", " + nY + ")";
	}
}
