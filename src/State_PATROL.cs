/// <summary>
/// The PATROL state of an entity: it marches toward a destination and turns on the first enemy it sees.
/// </summary>
public class State_PATROL
{
	public class StateData
	{
		public GameWorldPosition posDestination;

		public StateData(GameWorldPosition posDestination)
		{
			this.posDestination = posDestination;
		}
	}
}
