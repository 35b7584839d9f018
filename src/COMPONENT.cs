/// <summary>
/// Components a GameWorldObject can carry (same values as GameWorldObject.COMPONENT).
/// </summary>
public enum COMPONENT
{
	SKILL_CONTINUOUSE = 0,
	PHYSICS,
	MAX
}
