/*
 * Serializable value made of one long field and five integer fields.
 */
using UnityEngine;

[System.Serializable]
public struct HeroInfo
{
	public long c;
	public int e1;
	public int e2;
	public int e3;
	public int e4;
	public int t;
}
