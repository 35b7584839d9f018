
/// <summary>
/// Which resource of the lobby's top bar a gain refreshes (UIPanel_MainUI.RefreshResource).
/// </summary>
public enum MainTopBarType
{
	GOLD,
	ELIXIR,
}
