/*
 * Serializable pair of integer fields c and b.
 */
using UnityEngine;

[System.Serializable]
public struct LimitShop
{
	public int c;
	public int b;
}
