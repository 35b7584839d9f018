/// <summary>
/// Player actions reported to the in-game guide (InGameGuide.SetEvent), as the guide's text codes:
/// the hint each action answers is dismissed.
/// </summary>
public static class EventConditionType
{
	public const int UNIT_CARD_SELECT = 9990401;	// full-mana hint: a unit card was taken
	public const int UNIT_CARD_TOUCH = 9990414;		// unit hint
	public const int UNIT_CREATE = 9990414;			// unit hint
	public const int HERO_CARD_SELECT = 9990413;	// hero-create hint
}
