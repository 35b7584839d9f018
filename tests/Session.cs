using System;
using System.Collections.Generic;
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
		List<T> all = All<T>();
		return all.Count > 0 ? all[0] : null;
	}

	/// The active components of type T, in the order the world holds them (list rows).
	public static List<T> All<T>() where T : Component
	{
		List<T> list = new List<T>();
		foreach (Component c in EngineHost.AllComponents(false))
			if (c is T && c.gameObject.activeInHierarchy)
				list.Add((T)c);
		return list;
	}

	/// The toast shows the text of that key.
	public static bool Toast(int key)
	{
		UIPanel_ToastNotice toast = Find<UIPanel_ToastNotice>();
		return toast != null && toast.m_Label_Message.text == LocalizationManager.Instance.GetTextValue(key);
	}

	/// The account of id on the stand-in, made before the login so a test can set its state.
	public Account Prepare(string id)
	{
		return Server.Accounts.Login(1, id);
	}

	/// Waits for the login screen, then logs the account in as a user does; a new account has
	/// its tutorial marked done first, so the main menu comes up.
	public void LoginToMainMenu(string id)
	{
		Prepare(id).TutorialStep = 100;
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
