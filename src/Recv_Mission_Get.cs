using System;
using System.Collections.Generic;

/// <summary>
/// Reply of mission/get and mission/reward. For each kind (day, sea = season, ach = achievement):
/// *c lists the codes whose reward was taken, *o the codes open now; the progress of each open
/// mission (daya, seaa, acha: code to count) is read from the raw JSON by the handler.
/// </summary>
[Serializable]
public struct Recv_Mission_Get
{
	public ResultCode rs;
	public RecvSystemInfo sys;
	public int alertmission;
	public int curss;
	public int endst;
	public List<int> dayc;
	public List<int> dayo;
	public List<int> seac;
	public List<int> seao;
	public List<int> achc;
	public List<int> acho;
	public string googleachieve;
	public List<ItemInfo> items;
	public List<int> units;
	public User_Property user;
}
