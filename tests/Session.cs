using System;
using GameServer;
using UnityEngine;
using UnityEngine.SceneManagement;

/// The game against the server stand-in run in-process: a fresh world booted from SceneInit
/// through the patch flow to the login screen, and an account logged in to the main menu.
sealed class Session : IDisposable
{
	public readonly GameServerHost Server;
	readonly string m_OldMap;

	public Session(bool policyAccepted = true)
	{
		Server = GameServerHost.Start(0);
		m_OldMap = Environment.GetEnvironmentVariable("UNITY_HOST_MAP");
		Environment.SetEnvironmentVariable("UNITY_HOST_MAP", "*.example=127.0.0.1:" + Server.Port);
		EngineHost.Init();
		OptionManager.Policy = policyAccepted;
		SceneManager.LoadScene("SceneInit");
		EngineHost.Tick(0f);
	}

	public static T Find<T>() where T : Component
	{
		foreach (Component c in EngineHost.AllComponents(false))
			if (c is T && c.gameObject.activeInHierarchy)
				return (T)c;
		return null;
	}

	/// Waits for the login screen, then logs the account in as a user does; a new account has
	/// its tutorial marked done first, so the main menu comes up.
	public void LoginToMainMenu(string id)
	{
		Server.Accounts.Login(1, id).TutorialStep = 100;
		// The patch flow asks before it downloads: the user answers yes.
		if (!Frames.Until(() =>
			{
				UIPanel_SelectServer box = Find<UIPanel_SelectServer>();
				if (box != null)
					box.OnButton_Message_Yes();
				return Find<UILogin>() != null;
			}, 60f))
			throw new Exception("the login screen did not come up");
		Find<UILogin>().UIInputID.value = id;
		Find<UILogin>().OnClidk_CompleteLogin();
		if (!Frames.Until(() => UI.IsVisiblePanel<UIPanel_MainUI>(), 30f))
			throw new Exception("the main menu did not come up");
	}

	public void Dispose()
	{
		Server.Dispose();
		Environment.SetEnvironmentVariable("UNITY_HOST_MAP", m_OldMap);
	}
}
