using System.Collections.Generic;

/// <summary>
/// A player's queue of unit cards to deploy (PVP). The front card is deployed at its summon position
/// as soon as its player has the mana, the card is off cool down and the position is free.
/// </summary>
public class ProductionQueueSystem
{
	public class Item
	{
		public UnitCardData cardData;
		public SummonPositionManager.SummonPosition SummonPosition;
		/// <summary>Frames the queue UI waits before it shows the item.</summary>
		public int DrawWait;

		public Item(UnitCardData cardData, SummonPositionManager.SummonPosition summonPosition)
		{
			this.cardData = cardData;
			SummonPosition = summonPosition;
			DrawWait = 1;
		}
	}

	public const int MAX_QUEUE = 5;

	public readonly ZALRANEXPlayerType ePlayerType;
	readonly InGamePlayerManager m_PlayerManager;
	public List<Item> listProductionQueue = new List<Item>();

	public ProductionQueueSystem(InGamePlayerManager playerManager)
	{
		m_PlayerManager = playerManager;
		ePlayerType = playerManager.ePlayerType;
	}

	public bool Add(UnitCardData cardData, SummonPositionManager.SummonPosition summonPosition)
	{
		if (cardData == null || summonPosition == null || listProductionQueue.Count >= MAX_QUEUE)
			return false;
		listProductionQueue.Add(new Item(cardData, summonPosition));
		return true;
	}

	public void Delete(int nIndex)
	{
		if (nIndex >= 0 && nIndex < listProductionQueue.Count)
			listProductionQueue.RemoveAt(nIndex);
	}

	public void Update(int nDeltaMilliSec)
	{
		if (listProductionQueue.Count == 0 || GameWorld.Get() == null)
			return;

		GameManager.GameState eState = GameWorld.Get().GetCurrentGameState();
		if (eState != GameManager.GameState.PLAY && eState != GameManager.GameState.PVP_UNIT_DEPLOY)
			return;

		Item item = listProductionQueue[0];
		if (!item.SummonPosition.Check())
			return;
		if (!m_PlayerManager.CheckMana(item.cardData.nCost) || !item.cardData.CheckUseCard())
			return;

		m_PlayerManager.UseMana(item.cardData.nCost);
		item.cardData.UseCard();
		listProductionQueue.RemoveAt(0);
		GameWorld.Get().CreatePVPUnitCommands(item.cardData, item.SummonPosition, ePlayerType);
	}
}
