/*
 * Serializable value pairing a long code with an integer lv.
 */
using UnityEngine;

[System.Serializable]
public struct HeroTalent
{
	public long code;
	public int lv;
}
