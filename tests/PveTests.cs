using UnityEngine;
using GameServer;
using Xunit;

/// The PVE campaign and the special stage, played through the game's panels against the stand-in.
public class PveTests
{
	/// Main menu → world map → chapter 1's act panel with its stage rows.
	static void OpenAct(Session s)
	{
		Session.Find<UIPanel_MainUI>().OnButton_WorldMap();
		Assert.True(Frames.Until(() => Session.Find<UIPanel_PVEWorldMap>() != null));
		Session.Find<UIPanel_PVEWorldMap>().OnButton_OpenAct("1");
		Assert.True(Frames.Until(() => UI.IsVisiblePanel<UIPanel_PVEAct>() && Session.Find<UIListItem_PVEStage>() != null));
	}

	static void OpenStage(int row)
	{
		int n = 0;
		foreach (Component c in EngineHost.AllComponents(false))
		{
			if (c is UIListItem_PVEStage cell && c.gameObject.activeInHierarchy && n++ == row)
			{
				cell.OnButton_OpenStage();
				break;
			}
		}
		Assert.True(Frames.Until(() => UI.IsVisiblePanel<UIPanel_PVEStage>()));
	}

	/// Starts the open stage, plays both steps to the victory and goes on to the act panel.
	static void WinStage()
	{
		Session.Find<UIPanel_PVEStage>().OnButton_BattleStart();
		Assert.True(Frames.Until(() => PVEGame.Get() != null && PVEGame.Get().STEPACTION == StepAction.NEXTSTEP, 120f));
		Session.Find<PVEHeroSkill>().OnClickSkill();
		Session.Find<PVEStageNext>().OnClickNextStep();
		Assert.True(Frames.Until(() => PVEGame.Get().STEPACTION == StepAction.PVE_BATTLEEND, 120f));
		Assert.Equal(PVEEND.VICTORY, PVEGame.Get().pveResultValue);
		Session.Find<PVEInGameUI>().ClickResultNext();
		Assert.True(Frames.Until(() => UI.IsVisiblePanel<UIPanel_PVEAct>(), 20f));
	}

	static bool Message(int key)
	{
		UIPanel_Message box = Session.Find<UIPanel_Message>();
		return box != null && box.m_Label_Message.text == LocalizationManager.Instance.GetTextValue(key);
	}

	[Fact]
	public void BattleStartNeedsAStageThenEntersIt()
	{
		using (Session s = new Session())
		{
			s.LoginToMainMenu("pve-1");
			OpenAct(s);
			UI.SetVisiblePanel<UIPanel_PVEStage>(true);
			Assert.True(Frames.Until(() => UI.IsVisiblePanel<UIPanel_PVEStage>()));
			Session.Find<UIPanel_PVEStage>().OnButton_BattleStart();
			Assert.True(Frames.Until(() => Message(20052)));

			OpenStage(0);
			Frames.Until(() => false, 1f);
			// the title is the act of the stage's code (its first two digits: act 11)
			Assert.Equal(LocalizationManager.Instance.GetTextValue(11L, LanguageDefine.Type.Stage), Session.Find<UIPanel_PVEStage>().m_Label_TitleName.text);
			Session.Find<UIPanel_PVEStage>().OnButton_BattleStart();
			Assert.True(Frames.Until(() => PVEGame.Get() != null, 20f));
			Assert.Equal(111, s.Server.Accounts.FindByPid("pve-1").StageCode);
			Assert.Equal(111, DataManager.Instance.m_RecvStageData.m_Stage_Info.m_nCode);
		}
	}

	[Fact]
	public void StageWonGivesTheRewardAndTheNextStage()
	{
		using (Session s = new Session())
		{
			s.LoginToMainMenu("pve-2");
			Account account = s.Server.Accounts.FindByPid("pve-2");
			int gold = account.User.gold;
			OpenAct(s);
			// A locked stage (the third) is refused: no stage is entered.
			OpenStage(2);
			Frames.Until(() => false, 1f);
			Session.Find<UIPanel_PVEStage>().OnButton_BattleStart();
			Frames.Until(() => false, 2f);
			Assert.Null(PVEGame.Get());
			Assert.Equal(0, account.StageSeq);

			Session.Find<UIPanel_PVEStage>().OnButtonClose();
			Assert.True(Frames.Until(() => UI.IsVisiblePanel<UIPanel_PVEAct>()));
			OpenStage(0);
			Frames.Until(() => false, 1f);
			WinStage();
			Assert.Contains(111, account.ClearedStages);
			Assert.True(DataManager.Instance.m_RecvStageData.GetStateOpenStage(112));
			Assert.Equal(gold + 100, DataManager.Instance.m_RecvUserData.m_nGold);
		}
	}

	[Fact]
	public void SpecialStageNeedsStaminaAndShowsAFailureInTheBattle()
	{
		using (Session s = new Session())
		{
			s.LoginToMainMenu("pve-3");
			Account account = s.Server.Accounts.FindByPid("pve-3");
			account.User.st = 0;
			Session.Find<UIPanel_MainUI>().OnButton_SpecialStage();
			Frames.Until(() => false, 2f);
			Assert.Null(PVEGame.Get());

			account.User.st = 30;
			Session.Find<UIPanel_MainUI>().OnButton_SpecialStage();
			Assert.True(Frames.Until(() => PVEGame.Get() != null && PVEGame.Get().STEPACTION == StepAction.PVEPLAY, 20f));
			Assert.Equal(3111, DataManager.Instance.m_RecvStageData.m_Special_Stage_Info.m_nCode);
			Session.Find<PVEInGameUI>().ClickGamePause();
			Assert.True(PVEUIManager.Get().IsPauseActive());
			Session.Find<PVEInGameUI>().ClickGamePause();

			// The server goes away: the end's stage/spexit fails and the battle scene says so.
			s.Server.Stop();
			Assert.True(Frames.Until(() =>
			{
				foreach (Component c in EngineHost.AllComponents(false))
				{
					if (c is PVEButtonHeroItem hero && c.gameObject.activeInHierarchy)
						hero.OnClickHero();
				}
				return Session.Find<UIPanel_Message>() != null;
			}, 300f));
			Assert.Equal(LocalizationManager.Instance.GetTextValue(10001), Session.Find<UIPanel_Message>().m_Label_Title.text);
			Assert.Equal(StepAction.PVERESULT, PVEGame.Get().STEPACTION);
		}
	}

	[Fact]
	public void StageExpLevelsUpAndTheRestCarriesOver()
	{
		using (Session s = new Session())
		{
			// 295 of 100 at level 1 (the exp the server kept before it levelled): the stage's 10 gives
			// level 2 (100) and level 3 (200), and 5 of level 3's 400 is left.
			s.Prepare("pve-4").User.exp = 295;
			s.LoginToMainMenu("pve-4");
			OpenAct(s);
			OpenStage(0);
			Frames.Until(() => false, 1f);
			WinStage();
			Session.Find<UIPanel_PVEAct>().OnButtonClose();
			Session.Find<UIPanel_PVEWorldMap>().OnButtonClose();
			UIMainUI_Topbar bar = Session.Find<UIPanel_MainUI>().m_TopBar;
			Assert.True(Frames.Until(() => bar.m_Label_Level.text == "Lv.3" && bar.m_Label_Exp.text == "5 / 400"), bar.m_Label_Level.text + " " + bar.m_Label_Exp.text);
		}
	}
}
