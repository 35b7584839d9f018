using System;

/// <summary>
/// The account as the server sends it (getall, user/get, user/setname, user/setdeck); RecvUserData.SetData
/// copies it. Short names are the JSON keys. sttk is the Unix time stamina was last counted.
/// </summary>
[Serializable]
public struct UserInfo
{
	public string id;
	public int uid;
	public string name;
	public int lv;
	public int exp;
	public int gold;
	public int elx;
	public int dia;
	public int st;
	public int stmax;
	public long sttk;
	public int pic;
	public int na;
	public int deck;
	public int hnr;
	public int grd;
	public int wp;
	public int ess;
}
