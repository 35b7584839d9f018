/// <summary>Row of table "equipCommonInfo". Equipment level-up rules: gold and elixir paid per exp point; one row (code 1).</summary>
public class equipCommonInfo
{
	public long code;
	public double levelUpExpToGold;
	public double levelUpExpToElixir;
}
