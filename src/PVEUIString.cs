/// <summary>
/// Format strings of the PVE battle screen.
/// </summary>
public static class PVEUIString
{
	// {0} hero type (heroInfo.type)
	public static string _herotype = "Icon_HeroType_{0}";
	// {0} stage name, {1} current step (1-based), {2} step count
	public static string _pveStageName = "{0}  {1}/{2}";
	// {0} step number (1-based)
	public static string _strStepNum = "STEP {0}";
	// {0} spendable cost, {1} max cost
	public static string _unitCostLabel = "{0}/{1}";
	// {0} count
	public static string _unitcount = "x{0}";
}
