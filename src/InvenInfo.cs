/*
 * Serializable inventory record with an integer iid, a long code, and integer cnt and opt.
 */
using UnityEngine;

[System.Serializable]
public struct InvenInfo
{
	public int iid;
	public long code;
	public int cnt;
	public int opt;
}
