/// <summary>
/// Kind of a supply slot (SupplySlot.t): 1 is a hero supply, the others normal supplies.
/// </summary>
public enum SupplySlotType
{
	Hero = 1,
}
