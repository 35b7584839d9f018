using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Static panel registry of the game's screens. A panel is found by its type; on first use it is
/// loaded from its layout Resources "UI/" + type name, instantiated under UI.Root, registers itself
/// (UI_Panel.OnAwake -> AddPanel) and is kept until the scene ends. Also the message boxes, the
/// toast, the busy indicator and the back queue of panels.
/// </summary>
public static class UI
{
	private static Dictionary<Type, UI_Panel> m_Panels = new Dictionary<Type, UI_Panel>();
	// Messages waiting for the box, each with its background-click setting.
	private static List<KeyValuePair<MessageBoxInfo, bool>> m_MessageQueue = new List<KeyValuePair<MessageBoxInfo, bool>>();
	private static Stack<UI_Panel> m_QueuePanel = new Stack<UI_Panel>();
	private static GameObject m_Root = null;
	private static bool m_Indicator = false;

	/// <summary>
	/// Parent of every loaded panel: the scene's "UI Root" object, made when the scene has none.
	/// </summary>
	public static GameObject Root
	{
		get
		{
			if (m_Root == null)
			{
				m_Root = GameObject.Find("UI Root");
				if (m_Root == null)
					m_Root = new GameObject("UI Root");
			}
			return m_Root;
		}
	}

	/// <summary>
	/// True while the busy indicator is up (a request is on its way).
	/// </summary>
	public static bool IsIndicator
	{
		get { return m_Indicator; }
	}

	#region Panels
	public static void AddPanel(UI_Panel panel)
	{
		if (panel == null)
			return;
		m_Panels[panel.GetType()] = panel;
	}

	private static T FindPanel<T>() where T : UI_Panel
	{
		UI_Panel panel;
		if (m_Panels.TryGetValue(typeof(T), out panel))
		{
			if (panel != null)
				return (T)panel;
			// Destroyed with its scene.
			m_Panels.Remove(typeof(T));
		}
		return null;
	}

	private static T LoadPanel<T>() where T : UI_Panel
	{
		T panel = FindPanel<T>();
		if (panel != null)
			return panel;

		GameObject prefab = Resources.Load<GameObject>("UI/" + typeof(T).Name);
		if (prefab == null)
		{
			Debug.LogWarning("UI: no layout for " + typeof(T).Name);
			return null;
		}
		GameObject obj = UnityEngine.Object.Instantiate(prefab, Root.transform);
		panel = obj.GetComponent<T>();
		if (panel == null)
		{
			Debug.LogWarning("UI: layout UI/" + typeof(T).Name + " has no " + typeof(T).Name);
			UnityEngine.Object.Destroy(obj);
			return null;
		}
		AddPanel(panel);
		return panel;
	}

	public static void SetVisiblePanel<T>(bool visible, UnityAction<T> callback = null) where T : UI_Panel
	{
		SetVisiblePanel<T>(visible, false, callback);
	}

	/// <summary>
	/// Shows or hides panel T, loading it first when shown. closeMain: a full-screen panel opened
	/// from the lobby hides the lobby (UIPanel_MainUI), whose own close shows it again.
	/// The callback gets the panel (null when it could not be loaded).
	/// </summary>
	public static void SetVisiblePanel<T>(bool visible, bool closeMain, UnityAction<T> callback = null) where T : UI_Panel
	{
		T panel;
		if (visible)
		{
			panel = LoadPanel<T>();
			if (panel != null)
				panel.SetVisible(true);
		}
		else
		{
			panel = FindPanel<T>();
			if (panel != null)
				panel.SetVisible(false);
			else
				return;
		}

		if (callback != null)
			callback(panel);

		if (visible && closeMain && typeof(T) != typeof(UIPanel_MainUI))
		{
			UIPanel_MainUI main = FindPanel<UIPanel_MainUI>();
			if (main != null)
				main.SetVisible(false);
		}
	}

	/// <summary>
	/// The panel if it was loaded in this scene, else null.
	/// </summary>
	public static T GetPanel<T>() where T : UI_Panel
	{
		return FindPanel<T>();
	}

	public static void GetPanel<T>(UnityAction<T> callback) where T : UI_Panel
	{
		T panel = FindPanel<T>();
		if (callback != null)
			callback(panel);
	}

	public static bool IsVisiblePanel<T>() where T : UI_Panel
	{
		T panel = FindPanel<T>();
		return panel != null && panel.IsVisible();
	}

	public static void PushQueuePanel(UI_Panel panel)
	{
		if (panel != null)
			m_QueuePanel.Push(panel);
	}

	/// <summary>
	/// The last panel pushed, or null when none is left.
	/// </summary>
	public static UI_Panel PopQueuePanel()
	{
		while (m_QueuePanel.Count > 0)
		{
			UI_Panel panel = m_QueuePanel.Pop();
			if (panel != null)
				return panel;
		}
		return null;
	}

	/// <summary>
	/// The scene ends: the registry, queues and root are dropped (the panels go with the scene).
	/// </summary>
	public static void TerminateScene()
	{
		m_Panels.Clear();
		m_MessageQueue.Clear();
		m_QueuePanel.Clear();
		m_Indicator = false;
		m_Root = null;
	}
	#endregion

	#region Message box
	private static string GetText(int key)
	{
		return LocalizationManager.Instance.GetTextValue(key, LanguageDefine.Type.Common, LanguageDefine.StringType.name);
	}

	public static void OpenMessageBox(int title, int message, bool singleButton = true, bool backGroundClick = true, UnityAction<bool> callback = null)
	{
		OpenMessageBox(GetText(title), GetText(message), singleButton, backGroundClick, false, callback);
	}

	public static void OpenMessageBox(int title, string message, bool singleButton = true, bool backGroundClick = true, UnityAction<bool> callback = null)
	{
		OpenMessageBox(GetText(title), message, singleButton, backGroundClick, false, callback);
	}

	public static void OpenMessageBox(int title, string message, bool singleButton, bool backGroundClick, bool option, UnityAction<bool> callback = null)
	{
		OpenMessageBox(GetText(title), message, singleButton, backGroundClick, option, callback);
	}

	public static void OpenMessageBox(string title, string message, bool singleButton = true, UnityAction<bool> callback = null)
	{
		OpenMessageBox(title, message, singleButton, true, false, callback);
	}

	/// <summary>
	/// Shows UIPanel_Message, or queues the message while another is up (a callback may open the
	/// next box before its own box closes). backGroundClick: a tap beside the box answers it.
	/// option: no caller's box differs by it.
	/// </summary>
	public static void OpenMessageBox(string title, string message, bool singleButton, bool backGroundClick, bool option, UnityAction<bool> callback = null)
	{
		MessageBoxInfo info = new MessageBoxInfo(title, message, singleButton, callback);
		if (IsVisiblePanel<UIPanel_Message>())
		{
			m_MessageQueue.Add(new KeyValuePair<MessageBoxInfo, bool>(info, backGroundClick));
			return;
		}
		ShowMessageBox(info, backGroundClick);
	}

	private static void ShowMessageBox(MessageBoxInfo info, bool backGroundClick)
	{
		SetVisiblePanel<UIPanel_Message>(true, (panel) =>
		{
			if (panel != null)
			{
				panel.SetMessage(info.title, info.message, info.singleButton, info.callback);
				panel.SetBoxBackGround(backGroundClick);
			}
		});
	}

	/// <summary>
	/// Closes the message box and shows the next queued one. closeAll also closes the stage clear
	/// box (its No button closes through here).
	/// </summary>
	public static void OnClose_MessageBox(bool closeAll)
	{
		SetVisiblePanel<UIPanel_Message>(false);
		if (closeAll)
			SetVisiblePanel<UIPanel_StageClearMessage>(false);

		if (m_MessageQueue.Count > 0)
		{
			KeyValuePair<MessageBoxInfo, bool> next = m_MessageQueue[0];
			m_MessageQueue.RemoveAt(0);
			ShowMessageBox(next.Key, next.Value);
		}
	}

	public static void OpenMessageBox_UseGold(MessageBoxStyle style, string message, int useGold, int useElixir, UnityAction<bool> callback = null)
	{
		SetVisiblePanel<UIPanel_Message_UseGold>(true, (panel) =>
		{
			if (panel == null)
				return;
			if (useGold > 0 && useElixir > 0)
				panel.SetMessage_GoldElixir(10000, message, useGold, useElixir, callback);
			else if (useElixir > 0)
				panel.SetMessage_Elixir(10000, message, useElixir, callback);
			else
				panel.SetMessage_Gold(10000, message, useGold, callback);
		});
	}

	public static void OpenStageClearMessageBox(string title, string message, bool singleButton = true, UnityAction<bool> callback = null)
	{
		SetVisiblePanel<UIPanel_StageClearMessage>(true, (panel) =>
		{
			if (panel != null)
				panel.SetMessage(title, message, singleButton, callback);
		});
	}

	public static void OpenStageClearMessageBox(string title, string message, string title2, bool singleButton = true, UnityAction<bool> callback = null)
	{
		SetVisiblePanel<UIPanel_StageClearMessage>(true, (panel) =>
		{
			if (panel != null)
				panel.SetMessage(title, message, title2, singleButton, callback);
		});
	}

	public static void OnClose_StageClearMessageBox(bool closeAll)
	{
		SetVisiblePanel<UIPanel_StageClearMessage>(false);
		if (closeAll)
			SetVisiblePanel<UIPanel_Message>(false);
	}

	/// <summary>
	/// Message box of the login screen (before the game's boxes are usable): UIPanel_SelectServer's.
	/// </summary>
	public static void OpenLoginMessageBox(string title, string message, bool singleButton = true, UnityAction<bool> callback = null)
	{
		SetVisiblePanel<UIPanel_SelectServer>(true, (panel) =>
		{
			if (panel != null)
				panel.SetMessageBox(title, message, singleButton, callback);
		});
	}

	public static void OpenSelectServer(UnityAction<string> callback = null)
	{
		SetVisiblePanel<UIPanel_SelectServer>(true, (panel) =>
		{
			if (panel != null)
				panel.SetSelectServer(callback);
		});
	}
	#endregion

	#region Toast / indicator
	public static void OpenToastNotice(int message_key)
	{
		SetVisiblePanel<UIPanel_ToastNotice>(true, (panel) => { if (panel != null) panel.SetMessage(message_key); });
	}

	public static void OpenToastNotice(string message)
	{
		SetVisiblePanel<UIPanel_ToastNotice>(true, (panel) => { if (panel != null) panel.SetMessage(message); });
	}

	public static void OpenToastNotice(int message_key, Vector3 pos)
	{
		SetVisiblePanel<UIPanel_ToastNotice>(true, (panel) => { if (panel != null) panel.SetMessage(message_key, pos); });
	}

	public static void OpenToastNotice(string message, Vector3 pos)
	{
		SetVisiblePanel<UIPanel_ToastNotice>(true, (panel) => { if (panel != null) panel.SetMessage(message, pos); });
	}

	public static void OpenIndicator()
	{
		m_Indicator = true;
	}

	public static void CloseIndicator()
	{
		m_Indicator = false;
	}
	#endregion
}
