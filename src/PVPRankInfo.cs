/*
 * Serializable rank row; copying it shares the hs and us lists, since List is a reference type.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public struct PVPRankInfo
{
	public int r;
	public int u;
	public string n;
	public int l;
	public int p;
	public int g;
	public int w;
	public List<long> hs;
	public List<long> us;
	public int bs;
	public int aw;
	public int sw;
	public int na;
	
}
