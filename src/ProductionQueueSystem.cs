using System.Collections.Generic;

/// <summary>
/// A player's queue of unit cards to deploy (PVP): the AI adds to it, and so does the user by playing
/// a unit card. The front card is deployed at its summon position as soon as its player has the
/// mana, the card is off cool down and the position is free.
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

	readonly GameWorld m_World;

	public ProductionQueueSystem(InGamePlayerManager playerManager)
	{
		m_PlayerManager = playerManager;
		ePlayerType = playerManager.ePlayerType;
		m_World = GameWorld.Get();
		GameWorldEventManager.Get().AddListener(WORLD_EVENT_TYPE.UI_INPUT_UNIT_CREATE, WorldEventListener);
	}

	/// <summary>
	/// A unit card played by the user (PVP) joins the queue at the summon position the user chose.
	/// </summary>
	public void WorldEventListener(WORLD_EVENT_TYPE eEventType, object param1, object param2)
	{
		if (eEventType != WORLD_EVENT_TYPE.UI_INPUT_UNIT_CREATE || GameWorld.Get() != m_World || m_World == null)
			return;
		if (m_World.m_eGameMode != ZALRANEXGameMode.GamePVP || m_World.eUserPlayerType != ePlayerType || m_World.bFrameSkipProcess)
			return;
		UnitCardData card = param2 as UnitCardData;
		if (card == null || card.ePlayerType != ePlayerType)
			return;
		Add(card, m_World.GetGameManager().GetSummonPositon(ePlayerType));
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
