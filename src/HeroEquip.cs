/*
 * Serializable value pairing an integer m_nCode with an integer m_nEnchance.
 */
using UnityEngine;

[System.Serializable]
public struct HeroEquip
{
	public int m_nCode;
	public int m_nEnchance;
}
