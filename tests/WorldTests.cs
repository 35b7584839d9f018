/*
 * Runs the battle simulation on its own, with no lobby. StartedWorld builds a single-player PVP
 * world with 33 ms steps, and each test advances it with Update. The tests then check lock-step
 * unit creation, damage and death, skill conditions and cool-down, mana, and a full AI game.
 */
using UnityEngine;
using Xunit;

/// The battle world as GameWorldInterface starts it, with two decks from the table data.
public class WorldTests
{
	static GameWorld StartedWorld(long enemyDeck = 0)
	{
		EngineHost.Init();
		// Listeners left by earlier tests are cleared so counts such as the death counter start at
		// zero.
		GameWorldEventManager.Get().Clear();
		new GameObject("TableManager").AddComponent<TableManager>().immediateLoadingTable();
		GameWorldInterface gwi = new GameObject("GameWorldInterface").AddComponent<GameWorldInterface>();
		// With auto start off, the world starts only through the StartGameWorld call below.
		gwi.m_bAutoStart = false;
		gwi.ePvpMode = GameWorldInterface.PVP_GAME_MODE.TWO_WAY;
		GameWorld world = new GameWorld(ZALRANEXGameMode.GamePVP);
		GameWorldData data = new GameWorldData(ZALRANEXPlayerType.Player1, 9800001);
		// A non-zero enemyDeck replaces entry 0 of the deck list; 0 keeps the data's default.
		if (enemyDeck != 0)
			data.m_listDeckData[0] = new DeckSaveData(ZALRANEXPlayerType.Player1, enemyDeck);
		gwi.StartGameWorld(world, data, ZALRANEXNetworkGamePlayType.Single, ZALRANEXGameMode.GamePVP, 33);
		return world;
	}

	static void Run(GameWorld world, int ms)
	{
		// Updates in 33 ms ticks until ms is reached, so Run(world, 100) makes four updates (132
		// ms) and Run(world, 66) makes two.
		for (int t = 0; t < ms; t += 33)
			world.Update(33);
	}

	static Entity Enemy(GameWorld world, int x)
	{
		// Places a unit of code 2001101 for Player2 at x, idle, with an id from the world's own
		// generator.
		return new Entity(new GameWorldPosition(x, 0), ZALRANEXPlayerType.Player2, 2001101,
			world.GenerateObjID(GameWorldObject.Type.GameEntityObject, ZALRANEXPlayerType.Player2), Entity.STATE.IDLE);
	}

	[Fact]
	public void UnitCommandRunsOnItsLockStepTurn()
	{
		GameWorld world = StartedWorld();
		int turn = world.nCurrentLockStepTurn;
		int before = world.GetGamePlayObjectsByPlayerType(ZALRANEXPlayerType.Player1).Count;
		world.CreateUnitCommand(new GameWorldPosition(-10000, 0), 2001101, ZALRANEXPlayerType.Player1);
		// The command is queued, not applied, so the count is unchanged until its lock-step turn.
		// The loop runs past turn + 1, and one more update applies it.
		Assert.Equal(before, world.GetGamePlayObjectsByPlayerType(ZALRANEXPlayerType.Player1).Count);
		while (world.nCurrentLockStepTurn <= turn + 1)
			world.Update(33);
		world.Update(33);
		Assert.Equal(before + 1, world.GetGamePlayObjectsByPlayerType(ZALRANEXPlayerType.Player1).Count);
	}

	[Fact]
	public void DamageLowersHpAndALethalHitKills()
	{
		GameWorld world = StartedWorld();
		int died = 0;
		GameWorldEventManager.Get().AddListener(WORLD_EVENT_TYPE.UNIT_DIE, (e, p1, p2) => died++);
		Entity ett = Enemy(world, 0);
		Run(world, 100);
		long hp = ett.nCurHP;
		// DO_NOT_CALCULATE applies the 100 as given, so HP drops by exactly 100. The 100000 hit
		// then kills, raising UNIT_DIE once, and after 2000 ms the dead unit is gone.
		world.AddGameDamage(new GameHealDamageManager.GameHealDamageData(GameHealDamageManager.Type.DO_NOT_CALCULATE, 100, ett.nObjID, 0, null, false, false, false));
		Run(world, 66);
		Assert.Equal(hp - 100, ett.nCurHP);

		world.AddGameDamage(new GameHealDamageManager.GameHealDamageData(GameHealDamageManager.Type.DAMAGE, 100000, ett.nObjID, 0, null, false, false, true));
		Run(world, 66);
		Assert.Equal(Entity.STATE.DEATH, ett.GetCurrentState());
		Assert.Equal(1, died);
		Run(world, 2000);
		Assert.Null(world.GetGameWorldObjectByID(ett.nObjID));
	}

	[Fact]
	public void SkillConditionAndHeroSkillByCommand()
	{
		GameWorld world = StartedWorld();
		Run(world, 6000);
		world.CreateUnitCommand(new GameWorldPosition(-1000, 0), 1002100, ZALRANEXPlayerType.Player1);
		Run(world, 1500);
		Entity hero = world.GetCurrentHeroByPlayerType(ZALRANEXPlayerType.Player1);
		Entity enemy = Enemy(world, 1000);
		long full = enemy.nCurHP;
		// Condition 3900001 holds when the target is under half its HP.
		Assert.False(SkillCondition.CheckCondition(3900001, hero, enemy, hero, null));
		// A third of full HP is under half, so the condition now holds; HP is restored before the
		// skill is used.
		enemy.nCurHP = full / 3;
		Assert.True(SkillCondition.CheckCondition(3900001, hero, enemy, hero, null));
		enemy.nCurHP = full;

		ActiveSkillSlot slot = hero.GetSkillInformation(0);
		world.UseHeroSkill(hero.nObjID, 0, enemy.Position, ZALRANEXPlayerType.Player1);
		Run(world, 200);
		// After use, the skill's slot is cooling down, and the enemy is either hurt or dead.
		Assert.Equal(ActiveSkillSlot.SKILL_SLOT_STATE.COOL_TIME, slot.eState);
		Assert.True(enemy.nCurHP < full || enemy.GetCurrentState() == Entity.STATE.DEATH);
	}

	[Fact]
	public void ManaIsSpentAndComesBack()
	{
		GameWorld world = StartedWorld();
		InGamePlayerManager pm = world.GetInGamePlayerManager(ZALRANEXPlayerType.Player1);
		Run(world, 6000);
		// Spends mana one at a time until UseMana fails; three seconds of play must then bring at
		// least one back.
		while (pm.UseMana(1))
		{
		}
		Assert.False(pm.CheckMana(1));
		Run(world, 3000);
		Assert.True(pm.CheckMana(1));
	}

	[Fact]
	public void TwoAiDecksPlayUntilTheGameEndsByItsRule()
	{
		GameWorld world = StartedWorld(9800002);
		GameManager.GameState state = GameManager.GameState.NONE;
		// Runs at most 400000 ms in 100 ms steps (4000 updates) and stops at any game-over state;
		// the test then requires a win or a loss, not a draw.
		for (int t = 0; t < 400000; t += 100)
		{
			world.Update(100);
			state = world.GetCurrentGameState();
			if (state == GameManager.GameState.PVP_GAMEOVER_WIN || state == GameManager.GameState.PVP_GAMEOVER_LOSE || state == GameManager.GameState.PVP_GAMEOVER_DRAW)
				break;
		}
		Assert.True(state == GameManager.GameState.PVP_GAMEOVER_WIN || state == GameManager.GameState.PVP_GAMEOVER_LOSE);
	}
}
