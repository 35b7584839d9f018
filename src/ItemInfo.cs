/*
 * Serializable pair of integers c and t, also used as the list element in Mail_Get.
 */
using UnityEngine;

[System.Serializable]
public struct ItemInfo
{
	public int c;
	public int t;
}
