/// <summary>Row of table "uiInfo": Lobby hero slot: the hero (parent code) shown there.</summary>
public class uiInfo
{
	public long code;
	public long prtHeroCode;
}
