/// <summary>
/// A point on the field used as a skill target; it leaves the world after its life time.
/// </summary>
public class VirtualLocationObject : GameWorldObject
{
	int m_nRemainTime;

	public VirtualLocationObject(GameWorldPosition pos, ZALRANEXPlayerType ePlayerType, int nLifeTime)
	{
		Position = new GameWorldPosition(pos);
		m_ePlayerType = ePlayerType;
		m_nRemainTime = nLifeTime;
	}

	public override GameWorldObject.Type GetGameWorldObjectType()
	{
		return Type.GamePositionObject;
	}

	public override void UpdateGameWorld(int nDeltaMilliSec)
	{
		m_nRemainTime -= nDeltaMilliSec;
		if (m_nRemainTime <= 0)
		{
			bRemoved = true;
		}
	}
}
