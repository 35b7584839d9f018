/*
 * Serializable record of three ints, a string and a list of ItemInfo.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public struct Mail_Get
{
	public int i;
	public int c;
	public int l;
	public List<ItemInfo> r;
	public string p;
}
