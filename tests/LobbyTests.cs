/*
 * Exercises the lobby's features, from entry data, notices, attendance and idle gold and elixir to
 * naming, shops, real-money purchases and saved receipts, supply, mail, ads, missions, seasons,
 * settings, Google linking and the cheat panel, by pressing the game's own buttons. Each test
 * prepares an account, adjusts its fields (a day or season moved back one step, a currency set
 * low) before LoginToMainMenu, and then compares the server-side Account with the client's
 * DataManager once Frames.Until sees the reply. Refusals are checked through Session.Toast or a
 * message box, followed by checks that the account did not change. The assertions assume a
 * prepared account starts with 10000 gold, 5000 elixir and 500 diamonds.
 */
using System;
using System.Collections.Generic;
using GameServer;
using UnityEngine;
using Xunit;

/// The lobby's jobs through the game's own panels against the server stand-in.
public class LobbyTests
{
	static void Wait(float seconds)
	{
		// The condition never holds, so this always runs frames for the full time and returns
		// false; it is used where nothing visible marks the end of a refused request.
		Frames.Until(() => false, seconds);
	}

	/// A shop row's buy button, answered yes in its message.
	static void Buy(UIListItem_Shop row)
	{
		row.OnButton_Buy();
		// A row whose confirmation never opens fails the test here, before OK is pressed.
		Assert.True(Frames.Until(() => Session.Find<UIPanel_Message_Shop>() != null));
		Session.Find<UIPanel_Message_Shop>().OnButton_OK();
	}

	[Fact]
	public void LobbyEntryLoadsMailMissionsAndSupplyIntoTheTopBar()
	{
		using (Session s = new Session())
		{
			s.LoginToMainMenu("lobby-1");
			// Entry must bring one mail, some daily missions and some supply items into the
			// client.
			Assert.True(Frames.Until(() => DataManager.Instance.m_RecvMailData.m_Mail_List.Count == 1));
			Assert.True(Frames.Until(() => DataManager.Instance.m_RecvMissionData.m_List_Daily.Count > 0));
			Assert.True(Frames.Until(() => DataManager.Instance.m_RecvSupplyData.m_ListSupplyItemInfo.Count > 0));
			// The notice comes first.
			Assert.True(Frames.Until(() => UI.IsVisiblePanel<UIPanel_Notice>()));
			// Neither attendance nor the season pop-up may be visible while the notice is up.
			Assert.False(UI.IsVisiblePanel<UIPanel_Attendance>() || UI.IsVisiblePanel<UIPanel_Season_Start>());
			// The top bar shows the starting 10000 gold with a thousands separator.
			Assert.Contains(Session.All<UILabel>(), l => l.text == "10,000");
		}
	}

	[Fact]
	public void NoticesFromGetAllShowInTurnAndNoSeasonPopupFollows()
	{
		using (Session s = new Session())
		{
			s.LoginToMainMenu("notice-1");
			Assert.True(Frames.Until(() => UI.IsVisiblePanel<UIPanel_Notice>()));
			// The first notice shown is localized key 9600001.
			Assert.Equal(LocalizationManager.Instance.GetTextValue(9600001), Session.Find<UIPanel_Notice>().m_Label_Message.text);
			Assert.False(UI.IsVisiblePanel<UIPanel_Season_Start>());

			// The server's second notice comes next; a new account's season has not ended, so no season pop-up.
			Session.Find<UIPanel_Notice>().OnButton_Click();
			// The second notice is the key in the second entry of Cdn.Notices().
			Assert.Equal(LocalizationManager.Instance.GetTextValue(Cdn.Notices()[1].l), Session.Find<UIPanel_Notice>().m_Label_Message.text);
			Assert.False(UI.IsVisiblePanel<UIPanel_Season_Start>());
			Session.Find<UIPanel_Notice>().OnButton_Click();
			Assert.False(UI.IsVisiblePanel<UIPanel_Notice>() || UI.IsVisiblePanel<UIPanel_Season_Start>());
			// After the last notice no notice or season pop-up remains, and the client records
			// m_ViewNotice.
			Assert.True(DataManager.Instance.m_RecvUserData.m_ViewNotice);
		}
	}

	[Fact]
	public void AttendanceRewardIsKeptNextClosesItWithNoSeasonPopupAndASecondLobbyGivesNoEntry()
	{
		using (Session s = new Session())
		{
			Account a = s.Prepare("attend-1");
			// Moving AttendDay back one makes this login a new attendance day.
			a.AttendDay -= 1;
			s.LoginToMainMenu("attend-1");
			Assert.True(Frames.Until(() => UI.IsVisiblePanel<UIPanel_Notice>()));
			// One click per entry in Cdn.Notices() dismisses every notice, after which the
			// attendance row appears.
			foreach (NoticeInfo notice in Cdn.Notices())
				Session.Find<UIPanel_Notice>().OnButton_Click();
			Assert.True(Frames.Until(() => Session.Find<UIListItem_Attendance>() != null));
			// The day's reward (1000 gold) waits in an attendance mail.
			Assert.Equal(1000, a.Mails.Find(m => m.p != string.Empty).r[0].t);
			// Gold stays 10000 because the reward waits in the mail until claimed.
			Assert.Equal(10000, a.User.gold);

			Session.Find<UIPanel_Attendance>().OnButton_Next();
			Assert.False(UI.IsVisiblePanel<UIPanel_Attendance>() || UI.IsVisiblePanel<UIPanel_Season_Start>());

			// A second lobby request the same day returns no attendance entries, and the account
			// still has exactly one attendance mail.
			WebPacketManager.Instance.Send_Packet_MainLobby();
			Assert.True(Frames.Until(() => DataManager.Instance.m_RecvAttendanceData.m_AttendanceList.Count == 0));
			Assert.Single(a.Mails, m => m.p != string.Empty);
		}
	}

	[Fact]
	public void GrowGoldIsCollectedAndNoStoredElixirShowsItsToast()
	{
		using (Session s = new Session())
		{
			Account a = s.Prepare("grow-1");
			// 300 stored gold: collecting brings 10000 to 10300 on both sides.
			a.Grow.gold = 300;
			s.LoginToMainMenu("grow-1");
			Session.Find<UIPanel_MainUI>().OnButton_GetGrow_Gold();
			Assert.True(Frames.Until(() => DataManager.Instance.m_RecvUserData.m_nGold == 10300));
			Assert.Equal(10300, a.User.gold);

			// With no stored elixir the collection gives toast 20050 and elixir stays 5000.
			Session.Find<UIPanel_MainUI>().OnButton_GetGrow_Elixir();
			Assert.True(Frames.Until(() => Session.Toast(20050)));
			Assert.Equal(5000, a.User.elx);
		}
	}

	[Fact]
	public void GrowElixirBuiltUpIsCollectedAndCollectingGoldKeepsIt()
	{
		using (Session s = new Session())
		{
			Account a = s.Prepare("elixir-1");
			a.Grow.gold = 300;
			// Shifting ElixirUp back by Grow.gdr leaves Grow.egn elixir waiting, as the last
			// assertion expects; gold is collected first to check that this does not take the
			// elixir.
			a.ElixirUp -= a.Grow.gdr;
			s.LoginToMainMenu("elixir-1");
			Session.Find<UIPanel_MainUI>().OnButton_GetGrow_Gold();
			Assert.True(Frames.Until(() => DataManager.Instance.m_RecvUserData.m_nGold == 10300));
			Session.Find<UIPanel_MainUI>().OnButton_GetGrow_Elixir();
			Assert.True(Frames.Until(() => DataManager.Instance.m_RecvUserData.m_nElixir == 5000 + a.Grow.egn));
		}
	}

	[Fact]
	public void TheButtonBesideTheGoldGaugeOpensTheIdleGoldPopupAndCollectingClosesIt()
	{
		using (Session s = new Session())
		{
			s.Prepare("iaa-1").Grow.gold = 300;
			s.LoginToMainMenu("iaa-1");
			GameObject gauge = Session.Find<UIPanel_MainUI>().m_Group_Grow_Gold;
			// With 300 gold stored the gauge group is active; its child button opens the IAA
			// message at once, with no frames run.
			Assert.True(gauge.activeInHierarchy);
			gauge.GetComponentInChildren<UIButton>().OnClick();
			Assert.True(UI.IsVisiblePanel<UIPanel_Message_IAA>());
			UI.GetPanel<UIPanel_Message_IAA>().OnButton_GetGrow_Gold();
			// Collecting from that message must close it and pay the 300 gold.
			Assert.True(Frames.Until(() => !UI.IsVisiblePanel<UIPanel_Message_IAA>() && DataManager.Instance.m_RecvUserData.m_nGold == 10300));
		}
	}

	[Fact]
	public void ProfileNameIsSavedAndANameWithASpaceShowsItsToast()
	{
		using (Session s = new Session())
		{
			Account a = s.Prepare("name-1");
			s.LoginToMainMenu("name-1");
			UI.SetVisiblePanel<UIPanel_SetUserName>(true);
			UIPanel_SetUserName panel = null;
			// panel is assigned inside the polling lambda, so the instance found is kept for the
			// steps below.
			Assert.True(Frames.Until(() => (panel = Session.Find<UIPanel_SetUserName>()) != null));
			// A name with a space is refused with toast 20402; "Newname" is then saved on both
			// sides.
			panel.m_Input_Name.value = "a b";
			panel.OnButton_Change();
			Assert.True(Frames.Until(() => Session.Toast(20402)));

			panel.m_Input_Name.value = "Newname";
			panel.OnButton_Change();
			Assert.True(Frames.Until(() => DataManager.Instance.m_RecvUserData.m_strUserName == "Newname"));
			Assert.Equal("Newname", a.User.name);
		}
	}

	[Fact]
	public void ShopDiamondPurchaseChangesTheAccountAndTooFewDiamondsShowsItsToast()
	{
		using (Session s = new Session())
		{
			Account a = s.Prepare("shop-1");
			// 60 diamonds: the 50-diamond row leaves 10 and adds 5000 gold (15000); a second
			// purchase needs 50 of 10 and gives toast 740, leaving 10.
			a.User.dia = 60;
			s.LoginToMainMenu("shop-1");
			Session.Find<UIPanel_MainUI>().OnButton_Shop();
			Assert.True(Frames.Until(() => Session.Find<UIListItem_Shop>() != null));
			// With the shop loaded, the top bar's gold button draws the resource tab and its diamond button the diamond tab.
			UIPanel_Shop shop = Session.Find<UIPanel_Shop>();
			shop.m_TopBar.OnButton_ShopGold();
			// Index 1 of m_Group_SelectButton goes with the gold button and index 0 with the
			// diamond button.
			Assert.True(Frames.Until(() => shop.m_Group_SelectButton[1].activeSelf && !shop.m_Group_SelectButton[0].activeSelf));
			shop.m_TopBar.OnButton_ShopCash();
			Assert.True(Frames.Until(() => shop.m_Group_SelectButton[0].activeSelf && !shop.m_Group_SelectButton[1].activeSelf));
			// The resource tab: dShopInfo 620001, 5000 gold for 50 diamonds.
			Session.Find<UIPanel_Shop>().OnButton_Resource();
			Buy(Session.Find<UIListItem_Shop>());
			Assert.True(Frames.Until(() => DataManager.Instance.m_RecvUserData.m_nCash == 10));
			Assert.Equal(15000, a.User.gold);

			Buy(Session.Find<UIListItem_Shop>());
			Assert.True(Frames.Until(() => Session.Toast(740)));
			Assert.Equal(10, a.User.dia);
		}
	}

	[Fact]
	public void HonourRowLockedByGradeIsRefusedUntilTheGradeIsReachedAndThePvpLobbyShowsTheHonourLeft()
	{
		using (Session s = new Session())
		{
			Account a = s.Prepare("vest-1");
			// 400 honour and grade 0: the 300-honour vest is refused, so after half a second
			// honour is still 400 and no piece 5200002 exists.
			a.User.hnr = 400;
			s.LoginToMainMenu("vest-1");
			Session.Find<UIPanel_MainUI>().OnButton_Shop();
			Assert.True(Frames.Until(() => Session.Find<UIListItem_Shop>() != null));
			// The honour tab's second row: hShopInfo 630002, Leather Vest for 300 honour from grade Silver (680001).
			Session.Find<UIPanel_Shop>().OnButton_Honor();
			Buy(Session.All<UIListItem_Shop>()[1]);
			Wait(0.5f);
			Assert.Equal(400, a.User.hnr);
			Assert.DoesNotContain(a.Equips, e => e.c == 5200002);

			// At grade 1 the purchase goes through: 400 - 300 = 100, and the vest is added once.
			a.User.grd = 1;
			Buy(Session.All<UIListItem_Shop>()[1]);
			Assert.True(Frames.Until(() => DataManager.Instance.m_RecvUserData.m_nHonor == 100));
			Assert.Equal(100, a.User.hnr);
			Assert.Single(a.Equips, e => e.c == 5200002);
			// The PVP lobby shows the same honour.
			WebPacketManager.Instance.Send_Packet_PVP_Lobby();
			Assert.True(Frames.Until(() => DataManager.Instance.m_RecvPvpInfo.m_nHonor == 100));
		}
	}

	[Fact]
	public void RealMoneyPurchaseFailsUnpaidAndGrantsNothing()
	{
		// The game keeps its store controller in static fields (one per app run); this world's
		// InAppPurchaser must start its own, not answer to an earlier test's.
		foreach (string name in new[] { "storeController", "extensionProvider" })
			typeof(InAppPurchaser).GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
		// The purchase must end in a message with diamonds left at 500 on both sides after half a
		// second of frames.
		using (Session s = new Session())
		{
			Account a = s.Prepare("cash-1");
			s.LoginToMainMenu("cash-1");
			Session.Find<UIPanel_MainUI>().OnButton_Shop();
			// The diamond tab: cShopInfo, paid with real money through the billing stand-in.
			Assert.True(Frames.Until(() => Session.Find<UIListItem_Shop>() != null));
			Buy(Session.Find<UIListItem_Shop>());
			Assert.True(Frames.Until(() => Session.Find<UIPanel_Message>() != null));
			Wait(0.5f);
			Assert.Equal(500, a.User.dia);
			Assert.Equal(500, DataManager.Instance.m_RecvUserData.m_nCash);
		}
	}

	[Fact]
	public void SavedReceiptIsSentAgainWhenTheShopOpens()
	{
		using (Session s = new Session())
		{
			Account a = s.Prepare("receipt-1");
			s.LoginToMainMenu("receipt-1");
			// A paid purchase whose report did not reach the server left its receipt behind.
			InAppPurchaser.Get().MakeReceipt(new InAppPurchaser.ReceiptSave { code = 610001, id = "versus1000", Receipt = "{\"orderId\":\"GPA.1\"}" });
			Session.Find<UIPanel_MainUI>().OnButton_Shop();
			Assert.True(Frames.Until(() => Session.Find<UIPanel_Message>() != null));
			Session.Find<UIPanel_Message>().OnButton_OK();
			Assert.True(Frames.Until(() => a.User.dia == 600));
			Assert.True(Frames.Until(() => !InAppPurchaser.Get().CheckSaveReceipt()));
		}
	}

	[Fact]
	public void SupplyRequestStartsASlotAndTooLittleGoldShowsItsToast()
	{
		using (Session s = new Session())
		{
			Account a = s.Prepare("supply-1");
			// 600 gold: the first request starts a slot (nonzero r) and leaves 100, so a request
			// costs 500.
			a.User.gold = 600;
			s.LoginToMainMenu("supply-1");
			Session.Find<UIPanel_MainUI>().OnButton_Rune();
			Assert.True(Frames.Until(() => Session.Find<UIListItem_Supply>() != null));
			Session.Find<UIPanel_Supply>().OnButton_Normal();
			Session.Find<UIListItem_Supply>().OnButton_SupplyRequest();
			Assert.True(Frames.Until(() => a.SupplySlots.Exists(x => x.r != 0)));
			Assert.True(Frames.Until(() => DataManager.Instance.m_RecvUserData.m_nGold == 100));

			// The second request needs 500 of 100: toast 20045, and only one slot is running.
			Session.Find<UIListItem_Supply>().OnButton_SupplyRequest();
			Assert.True(Frames.Until(() => Session.Toast(20045)));
			Assert.Single(a.SupplySlots.FindAll(x => x.r != 0));
		}
	}

	[Fact]
	public void MailClaimReachesTheAccount()
	{
		using (Session s = new Session())
		{
			Account a = s.Prepare("mail-1");
			s.LoginToMainMenu("mail-1");
			Session.Find<UIPanel_MainUI>().OnButton_Post();
			// Two rows: row 0 is the ad row used by the ads test, row 1 the welcome mail.
			Assert.True(Frames.Until(() => Session.All<UIListItem_Mail>().Count == 2));
			Session.All<UIListItem_Mail>()[1].OnButton_Recv();
			Assert.True(Frames.Until(() => Session.All<UIListItem_Mail>().Count == 1));
			// Claiming gives 1000 gold (11000) and 50 diamonds (550) and empties the account's
			// mail.
			Assert.Equal(11000, a.User.gold);
			Assert.Equal(550, DataManager.Instance.m_RecvUserData.m_nCash);
			Assert.Empty(a.Mails);
		}
	}

	[Fact]
	public void MailWithNoRewardIsListedWithItsButton()
	{
		using (Session s = new Session())
		{
			Account a = s.Prepare("mail-2");
			// A mail built from the first mailTemplateInfo code, with no items and an empty last
			// argument, is sent before login, giving three rows.
			MailRoutes.Send(a, (int)TableData.Codes("mailTemplateInfo")[0], new List<ItemInfo>(), string.Empty);
			s.LoginToMainMenu("mail-2");
			Session.Find<UIPanel_MainUI>().OnButton_Post();
			Assert.True(Frames.Until(() => Session.All<UIListItem_Mail>().Count == 3));
			// The welcome mail and the one with no reward, beside the ad row.
			Assert.True(Frames.Until(() => Session.All<UIListItem_Mail>().FindAll(m => m.m_Label_Button.text == LocalizationManager.Instance.GetTextValue(951)).Count == 2));
		}
	}

	[Fact]
	public void NoAdAvailableShowsItsMessageAndStillReportsTheView()
	{
		using (Session s = new Session())
		{
			Account a = s.Prepare("ads-1");
			s.LoginToMainMenu("ads-1");
			Session.Find<UIPanel_MainUI>().OnButton_Post();
			Assert.True(Frames.Until(() => Session.All<UIListItem_Mail>().Count == 2));
			Session.All<UIListItem_Mail>()[0].OnButton_ViewAds();
			// With no ad to show, the view is still counted (vc 1) and pays SocialRoutes.AdGold,
			// and a message opens.
			Assert.True(Frames.Until(() => a.Ads.vc == 1));
			Assert.Equal(10000 + SocialRoutes.AdGold, a.User.gold);
			Assert.True(Frames.Until(() => Session.Find<UIPanel_Message>() != null));
		}
	}

	[Fact]
	public void MissionRewardIsTakenAndAnUnfinishedMissionIsRefused()
	{
		using (Session s = new Session())
		{
			Account a = s.Prepare("mission-1");
			// A count of 3 marks mission 9700001 complete.
			a.MissionCounts[9700001] = 3;
			s.LoginToMainMenu("mission-1");
			Session.Find<UIPanel_MainUI>().OnButton_Mission();
			Assert.True(Frames.Until(() => Session.Find<UIListItem_Mission>() != null));
			UIPanel_Mission panel = Session.Find<UIPanel_Mission>();
			RecvMissionInfo done = DataManager.Instance.m_RecvMissionData.m_List_Daily.Find(m => m.m_nCode == 9700001);
			RecvMissionInfo open = DataManager.Instance.m_RecvMissionData.m_List_Daily.Find(m => m.m_nCode == 9700002);
			Assert.True(done.m_bCompelete);
			// The unfinished 9700002 is requested first and refused; the finished one then pays
			// 500 gold (10500), and only it is recorded as taken.
			panel.RequestMissionComplete(open);
			panel.RequestMissionComplete(done);
			Assert.True(Frames.Until(() => DataManager.Instance.m_RecvUserData.m_nGold == 10500));
			Assert.Contains(9700001, a.MissionsTaken);
			Assert.DoesNotContain(9700002, a.MissionsTaken);
			Assert.Equal(10500, a.User.gold);
		}
	}

	[Fact]
	public void DailyMissionsStartOverOnANewMissionDayAndSeasonMissionsStay()
	{
		using (Session s = new Session())
		{
			Account a = s.Prepare("daily-1");
			// "Clear 2 stages" (9700002) and a season mission were claimed the day before.
			a.MissionCounts[9700002] = 2;
			a.MissionsTaken.AddRange(new[] { 9700002, 9710002 });
			// Moving MissionDay back one makes this login a new mission day.
			a.MissionDay -= 1;
			s.LoginToMainMenu("daily-1");
			Session.Find<UIPanel_MainUI>().OnButton_Mission();
			Assert.True(Frames.Until(() => Session.Find<UIListItem_Mission>() != null));
			RecvMissionInfo clear = DataManager.Instance.m_RecvMissionData.m_List_Daily.Find(m => m.m_nCode == 9700002);
			// The daily mission comes back unclaimed, incomplete and at count 0, while only season
			// mission 9710002 stays taken.
			Assert.False(clear.m_bReward || clear.m_bCompelete);
			Assert.Equal(0, clear.m_nCount);
			Assert.Equal(new List<int> { 9710002 }, a.MissionsTaken);
		}
	}

	[Fact]
	public void LaterSeasonGivesASilverAccountTheNewSeasonPopupOnceAndStartsItsRecordOver()
	{
		using (Session s = new Session())
		{
			Account a = s.Prepare("season-1");
			// Season moved back one, grade 1 on user and pvp, 10 in wsw and a taken season
			// mission.
			a.Season -= 1;
			a.User.grd = a.Pvp.grd = 1;
			a.Pvp.wsw = 10;
			a.MissionsTaken.Add(9710002);
			s.LoginToMainMenu("season-1");
			Assert.True(Frames.Until(() => UI.IsVisiblePanel<UIPanel_Notice>()));
			foreach (NoticeInfo notice in Cdn.Notices())
				Session.Find<UIPanel_Notice>().OnButton_Click();
			Assert.True(Frames.Until(() => UI.IsVisiblePanel<UIPanel_Season_Start>()));
			// After the notices the pop-up shows text 21303 formatted with "Silver"; wsw is then 0
			// and taken missions are cleared.
			Assert.Equal(string.Format(LocalizationManager.Instance.GetTextValue(21303), "Silver"), Session.Find<UIPanel_Season_Start>().m_labelContent.text);
			Assert.Equal(0, a.Pvp.wsw);
			Assert.Empty(a.MissionsTaken);

			// A second lobby in the same season gives none, nor does a Bronze account's first in a later season.
			UI.SetVisiblePanel<UIPanel_Season_Start>(false);
			WebPacketManager.Instance.Send_Packet_MainLobby();
			// Frames.Until returns false after one second without the pop-up, so Assert.False
			// passes only if it never shows.
			Assert.False(Frames.Until(() => UI.IsVisiblePanel<UIPanel_Season_Start>(), 1f));
			a.Pvp.grd = 0;
			a.Season -= 1;
			WebPacketManager.Instance.Send_Packet_MainLobby();
			Assert.False(Frames.Until(() => UI.IsVisiblePanel<UIPanel_Season_Start>(), 1f));
			// The lobby brought the account's season up to the server's current one.
			Assert.Equal(s.Server.Accounts.Season(), a.Season);
		}
	}

	[Fact]
	public void CollectedGoldAdvancesItsMissionAndTheBadgeCountsItDone()
	{
		using (Session s = new Session())
		{
			Account a = s.Prepare("badge-1");
			// The goldCollecting mission lacks the 300 gold stored.
			a.MissionCounts[9700003] = 4700;
			a.Grow.gold = 300;
			s.LoginToMainMenu("badge-1");
			UIPanel_MainUI main = Session.Find<UIPanel_MainUI>();
			Assert.True(Frames.Until(() => DataManager.Instance.m_RecvMissionData.m_List_Daily.Count > 0));
			// The badge is off before collecting and must show "1" afterwards.
			Assert.False(main.m_Notice_Mission.activeSelf);
			main.OnButton_GetGrow_Gold();
			Assert.True(Frames.Until(() => DataManager.Instance.m_RecvUserData.m_nGold == 10300));
			main.OnButton_Mission();
			Assert.True(Frames.Until(() => main.m_Notice_Mission.activeSelf));
			Assert.Equal("1", main.m_Label_Notice_Mission.text);
		}
	}

	[Fact]
	public void PushSettingReachesTheServer()
	{
		using (Session s = new Session())
		{
			Account a = s.Prepare("setting-1");
			s.LoginToMainMenu("setting-1");
			Session.Find<UIPanel_MainUI>().OnButton_Option();
			Assert.True(Frames.Until(() => Session.Find<UIPanel_Setting>() != null));
			Session.Find<UIPanel_Setting>().OnButton_Tab_Notice();
			Session.Find<UIPanel_Setting>().OnButton_Push_OFF();
			// Push off must reach the account (Push 0) and OptionManager.Push.
			Assert.True(Frames.Until(() => a.Push == 0));
			Assert.Equal(0, OptionManager.Push);
		}
	}

	[Fact]
	public void GoogleLinkNotSignedInShowsTheMessageAndASignedInUserLinks()
	{
		using (Session s = new Session())
		{
			Account a = s.Prepare("social-1");
			// Settings, Account tab, Google on and its confirmation.
			Action googleOn = () =>
			{
				Session.Find<UIPanel_MainUI>().OnButton_Option();
				Assert.True(Frames.Until(() => Session.Find<UIPanel_Setting>() != null));
				Session.Find<UIPanel_Setting>().OnButton_Tab_Account();
				Session.Find<UIPanel_Setting>().OnButton_Google_ON();
				Session.Find<UIPanel_Message>().OnButton_OK();
			};
			s.LoginToMainMenu("social-1");
			// googleOn repeats the settings path, so the same steps serve both accounts.
			googleOn();
			// Not signed in: the code's own message (20091), nothing linked.
			Assert.True(Frames.Until(() => Session.Find<UIPanel_Message>() != null && Session.Find<UIPanel_Message>().m_Label_Message.text == LocalizationManager.Instance.GetTextValue(20091)));
			Session.Find<UIPanel_Message>().OnButton_OK();
			Assert.Empty(a.SocialIds);

			// TestSignIn signs in a Google user; the finally block clears it with nulls so later
			// tests start signed out.
			GooglePlayGames.PlayGamesPlatform.TestSignIn("g-42", "Tester");
			try
			{
				Session.Find<UIPanel_Setting>().OnButton_Google_ON();
				Session.Find<UIPanel_Message>().OnButton_OK();
				// The linked id is stored as "20:g-42" and saved in OptionManager.Account_Google.
				Assert.True(Frames.Until(() => a.SocialIds.Contains("20:g-42")));
				Assert.True(Frames.Until(() => OptionManager.Account_Google == "g-42"));

				// Another account on this device finds the id taken: the account panel offers the linked one with its gold.
				Assert.True(Frames.Until(() => Session.Find<UIPanel_Message>() != null && Session.Find<UIPanel_Message>().m_Label_Message.text == LocalizationManager.Instance.GetTextValue(20092)));
				Session.Find<UIPanel_Message>().OnButton_OK();
				// A second account on the same device tries the same id; the account panel shows
				// text 20102 formatted with the first account's gold.
				s.LoginToMainMenu("social-2");
				googleOn();
				Assert.True(Frames.Until(() => UI.IsVisiblePanel<UIPanel_Account>()));
				Assert.Contains(string.Format(LocalizationManager.Instance.GetTextValue(20102), a.User.gold), Session.Find<UIPanel_Account>().m_Label_Other.text);
			}
			finally
			{
				GooglePlayGames.PlayGamesPlatform.TestSignIn(null, null);
			}
		}
	}

	[Fact]
	public void CheatPanelAddsGoldAndAnEmptyEntryIsRefused()
	{
		using (Session s = new Session())
		{
			Account a = s.Prepare("cheat-1");
			s.LoginToMainMenu("cheat-1");
			UI.SetVisiblePanel<UIPanel_AddItem>(true);
			UIPanel_AddItem panel = null;
			Assert.True(Frames.Until(() => (panel = Session.Find<UIPanel_AddItem>()) != null));
			// An empty gold entry is refused with a message; "777" then gives 10777 on both sides.
			panel.m_Input_Gold.value = string.Empty;
			panel.OnButton_AddGold();
			Assert.True(Frames.Until(() => Session.Find<UIPanel_Message>() != null));

			panel.m_Input_Gold.value = "777";
			panel.OnButton_AddGold();
			Assert.True(Frames.Until(() => a.User.gold == 10777));
			Assert.True(Frames.Until(() => DataManager.Instance.m_RecvUserData.m_nGold == 10777));

			// An item code no table holds is refused; a hero token sent after it is added.
			foreach (long code in new long[] { 999, TableData.Long(TableData.Rows("heroInfo")[0], "tokenCode") })
			{
				// The panel is made visible again before each entry: code 999 is refused and not
				// counted, the first heroInfo row's tokenCode is added and shows the gacha result.
				UI.SetVisiblePanel<UIPanel_AddItem>(true);
				panel.m_Input_ItemCode.value = code.ToString();
				panel.m_Input_ItemCount.value = "1";
				panel.m_Input_ItemTotalCount.value = "1";
				panel.OnButton_CreateItem();
			}
			Assert.True(Frames.Until(() => UI.IsVisiblePanel<UIPanel_Gacha_Result>()));
			Assert.Equal(0, a.ItemCount(999));
		}
	}
}
