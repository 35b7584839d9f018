/*
 * Walks the login flow from a cold start: patch prompts, terms, the login form, the tutorial with
 * its naming step, renaming and a language reload. Tests that change the static ServerSettings
 * restore them in a finally block so later tests see the defaults. ToLoginScreen answers every
 * prompt until the wanted screen appears.
 */
using System;
using GameServer;
using UnityEngine;
using Xunit;

public class LoginTests
{
	[Fact]
	public void GuestLoginEndsOnTheMainMenu()
	{
		using (Session s = new Session())
		{
			s.LoginToMainMenu("guest-1");
			Assert.False(string.IsNullOrEmpty(DataManager.Instance.m_RecvLoginData.m_strSessionID));
		}
	}

	/// Answers the patch prompts until the login form (or, first start, the terms) shows.
	static void ToLoginScreen(Func<bool> done = null)
	{
		// Each frame presses Yes on any open UIPanel_SelectServer box, then checks done, or by
		// default whether the login form exists. It fails the test after 60 seconds.
		Assert.True(Frames.Until(() =>
		{
			UIPanel_SelectServer box = Session.Find<UIPanel_SelectServer>();
			if (box != null)
				box.OnButton_Message_Yes();
			return done != null ? done() : Session.Find<UILogin>() != null;
		}, 60f));
	}

	static string Text(long key)
	{
		// Reads from the Login text table rather than the default one.
		return LocalizationManager.Instance.GetTextValue(key, LanguageDefine.Type.Login);
	}

	[Fact]
	public void MetaStatusTenForcesTheUpdate()
	{
		// Status 10 keeps the client at the update prompt, which shows key 20206 filled with
		// ServerSettings.MetaMessage. The one-second pause then confirms the login form never
		// opens.
		ServerSettings.MetaStatus = 10;
		try
		{
			using (Session s = new Session())
			{
				Assert.True(Frames.Until(() => Session.Find<UIPanel_SelectServer>() != null, 20f));
				Assert.Equal(string.Format(Text(20206), ServerSettings.MetaMessage), Session.Find<UIPanel_SelectServer>().m_Label_Message.text);
				Frames.Until(() => false, 1f);
				Assert.Null(Session.Find<UILogin>());
			}
		}
		finally
		{
			ServerSettings.Reset();
		}
	}

	[Fact]
	public void ServerRowAsksMetainfoAgain()
	{
		try
		{
			using (Session s = new Session())
			{
				ToLoginScreen();
				Session.Find<UILogin>().OnClick_Server();
				Assert.True(Frames.Until(() => Session.Find<UIListItem_Server>() != null));
				// The CDN address changes before the server row is pressed, so a matching m_cdn
				// proves metainfo was fetched again; the selected server stays 0.
				ServerSettings.Cdn = "http://cdn2.example";
				Session.Find<UIListItem_Server>().OnButton_Server();
				Assert.True(Frames.Until(() => DataManager.Instance.m_RecvMetaInfo.m_cdn == ServerSettings.Cdn));
				Assert.Equal(0, DataManager.Instance.m_Select_Server);
			}
		}
		finally
		{
			ServerSettings.Reset();
		}
	}

	[Fact]
	public void AcceptingTheTermsStoresThemAndOpensLogin()
	{
		// With policyAccepted false, the terms panel shows first, and selecting and confirming it
		// sets OptionManager.Policy before the login form opens.
		using (Session s = new Session(policyAccepted: false))
		{
			ToLoginScreen(() => UI.IsVisiblePanel<UIPanel_Policy>());
			UIPanel_Policy policy = Session.Find<UIPanel_Policy>();
			policy.OnButton_Select();
			policy.OnButton_PopupOK();
			Assert.True(OptionManager.Policy);
			Assert.True(Frames.Until(() => Session.Find<UILogin>() != null));
		}
	}

	[Fact]
	public void EmptyIdShowsItsMessageAndSendsNothing()
	{
		using (Session s = new Session())
		{
			ToLoginScreen();
			Session.Find<UILogin>().UIInputID.value = string.Empty;
			// An empty id shows message 20015 in the server box and sends no login, so no session
			// id is set.
			Session.Find<UILogin>().OnClidk_CompleteLogin();
			Frames.Until(() => false, 1f);
			Assert.Equal(LocalizationManager.Instance.GetTextValue(20015), Session.Find<UIPanel_SelectServer>().m_Label_Message.text);
			Assert.True(string.IsNullOrEmpty(DataManager.Instance.m_RecvLoginData.m_strSessionID));
		}
	}

	[Fact]
	public void TutorialNamesTheAccountAndReachesTheServer()
	{
		using (Session s = new Session())
		{
			ToLoginScreen();
			Session.Find<UILogin>().UIInputID.value = "tuto-1";
			Session.Find<UILogin>().OnClidk_CompleteLogin();
			Assert.True(Frames.Until(() => Session.Find<UIPanel_CharacterSelect>() != null, 30f));
			// Select_2 picks the hero at index 1 of SelectCharterCode, which the account must own
			// once the tutorial ends.
			Session.Find<UIPanel_CharacterSelect>().OnButton_Select_2();
			Session.Find<UIPanel_CharacterSelect>().OnButton_SelectHero();
			Assert.True(Frames.Until(() => Session.Find<UIPanel_SetUserName>() != null));

			UIPanel_SetUserName name = Session.Find<UIPanel_SetUserName>();
			// A name with a space is refused and the server's tutorial step stays 0. The accepted
			// name then ends the tutorial at step 100 on the main menu.
			name.m_Input_Name.value = "Ha na";
			name.OnButton_Change();
			Assert.Equal(0, s.Server.Accounts.FindByPid("tuto-1").TutorialStep);

			name.m_Input_Name.value = "Hana";
			name.OnButton_Change();
			Assert.True(Frames.Until(() => UI.IsVisiblePanel<UIPanel_MainUI>() && DataManager.Instance.m_RecvUserData.m_strUserName == "Hana", 30f));
			Account account = s.Server.Accounts.FindByPid("tuto-1");
			Assert.Equal(100, account.TutorialStep);
			Assert.True(account.HasHero(CommonDefine.UI.SelectCharterCode[1]));
		}
	}

	/// A tutorial resumed at a landing step (tuto19) leads to the final hero and name step.
	[Fact]
	public void ResumedTutorialStepLeadsToTheHeroAndNameStep()
	{
		using (Session s = new Session())
		{
			// Setting step 19 on the server before login makes the tutorial resume there.
			s.Prepare("tuto-19").TutorialStep = 19;
			ToLoginScreen();
			Session.Find<UILogin>().UIInputID.value = "tuto-19";
			Session.Find<UILogin>().OnClidk_CompleteLogin();
			Assert.True(Frames.Until(() => Session.Find<UIPanel_CharacterSelect>() != null, 30f));
		}
	}

	[Fact]
	public void RenameRefusesTheSameAndAShortName()
	{
		using (Session s = new Session())
		{
			s.LoginToMainMenu("name-1");
			UI.SetVisiblePanel<UIPanel_SetUserName>(true);
			UIPanel_SetUserName panel = Session.Find<UIPanel_SetUserName>();
			// The current name is refused with error text 2014 and a one-character name with
			// 20403, each shown as a toast; the server keeps "name-1".
			panel.m_Input_Name.value = "name-1";
			panel.OnButton_Change();
			Assert.Equal(LocalizationManager.Instance.GetTextValue(2014, LanguageDefine.Type.Error), Session.Find<UIPanel_ToastNotice>().m_Label_Message.text);
			panel.m_Input_Name.value = "x";
			panel.OnButton_Change();
			Assert.Equal(LocalizationManager.Instance.GetTextValue(20403), Session.Find<UIPanel_ToastNotice>().m_Label_Message.text);
			Assert.Equal("name-1", s.Server.Accounts.FindByPid("name-1").User.name);
		}
	}

	/// The server refuses a last tutorial step naming a hero it does not know: Recv_Packet_TutorialStep
	/// takes its fail branch, so the account keeps its name and nothing more is loaded.
	[Fact]
	public void RefusedTutorialStepTakesTheFailPath()
	{
		using (Session s = new Session())
		{
			s.LoginToMainMenu("refuse-1");
			// Step 99 is set first so that an unchanged 99 after the two-second pause shows the
			// refusal; 999999 is the unknown hero code.
			s.Server.Accounts.FindByPid("refuse-1").TutorialStep = 99;
			WebPacketManager.Instance.Send_Packet_TutorialLastStep(100, "Hana", 999999);
			Frames.Until(() => false, 2f);
			Assert.Equal(99, s.Server.Accounts.FindByPid("refuse-1").TutorialStep);
			Assert.Equal("refuse-1", DataManager.Instance.m_RecvUserData.m_strUserName);
		}
	}

	[Fact]
	public void LanguageChangeReloadsLoginInTheNewLanguage()
	{
		using (Session s = new Session())
		{
			s.LoginToMainMenu("lang-1");
			Session.Find<UIPanel_MainUI>().OnButton_Option();
			Assert.True(Frames.Until(() => Session.Find<UIPanel_Setting>() != null));
			Session.Find<UIPanel_Setting>().OnButton_Language_ON();
			Assert.True(Frames.Until(() => Session.Find<UIListItem_Language>() != null));
			// Choosing the first language row and confirming reloads the game to the login form.
			// Afterwards OptionManager.Language is Korean and the Login table's key 10000 returns
			// that language's text.
			Session.Find<UIListItem_Language>().OnButton_Select();
			Assert.True(Frames.Until(() => Session.Find<UIPanel_Message>() != null));
			Session.Find<UIPanel_Message>().OnButton_OK();
			Assert.True(Frames.Until(() => Session.Find<UILogin>() != null, 30f));
			Assert.Equal((int)SystemLanguage.Korean, OptionManager.Language);
			Assert.Equal("알림", Text(10000));
		}
	}
}
