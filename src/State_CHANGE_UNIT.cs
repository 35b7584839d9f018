/// <summary>
/// The CHANGE_UNIT state of an entity: it turns into another unit (code) in its place.
/// </summary>
public class State_CHANGE_UNIT
{
	public class StateData
	{
		public long lUnitCode;
		public int nAmount;

		public StateData(long lUnitCode, int nAmount)
		{
			this.lUnitCode = lUnitCode;
			this.nAmount = nAmount;
		}
	}
}
