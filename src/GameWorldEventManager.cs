using System.Collections.Generic;

/// <summary>
/// Event hub of the battle world: listeners per WORLD_EVENT_TYPE, called in the order they were added.
/// </summary>
public class GameWorldEventManager
{
	public delegate void GameWorldOnEvent(WORLD_EVENT_TYPE eEventType, object param1, object param2);

	static GameWorldEventManager m_Instance = null;

	Dictionary<WORLD_EVENT_TYPE, List<GameWorldOnEvent>> m_dicListener = new Dictionary<WORLD_EVENT_TYPE, List<GameWorldOnEvent>>();

	public static GameWorldEventManager Get()
	{
		if (m_Instance == null)
		{
			m_Instance = new GameWorldEventManager();
		}
		return m_Instance;
	}

	public void AddListener(WORLD_EVENT_TYPE eEventType, GameWorldOnEvent listener)
	{
		if (listener == null)
			return;

		List<GameWorldOnEvent> list;
		if (!m_dicListener.TryGetValue(eEventType, out list))
		{
			list = new List<GameWorldOnEvent>();
			m_dicListener.Add(eEventType, list);
		}
		list.Add(listener);
	}

	public void RemoveListener(WORLD_EVENT_TYPE eEventType, GameWorldOnEvent listener)
	{
		List<GameWorldOnEvent> list;
		if (m_dicListener.TryGetValue(eEventType, out list))
		{
			list.Remove(listener);
		}
	}

	/// <summary>Drops every listener of the event type.</summary>
	public void RemoveEvent(WORLD_EVENT_TYPE eEventType)
	{
		m_dicListener.Remove(eEventType);
	}

	/// <summary>Drops every listener (a new battle starts clean).</summary>
	public void Clear()
	{
		m_dicListener.Clear();
	}

	public void PostNotification(WORLD_EVENT_TYPE eEventType, object param1 = null, object param2 = null)
	{
		List<GameWorldOnEvent> list;
		if (!m_dicListener.TryGetValue(eEventType, out list))
			return;

		// A copy, so a listener may add or remove listeners while the event is delivered.
		GameWorldOnEvent[] arr = list.ToArray();
		for (int i = 0; i < arr.Length; i++)
		{
			// A listener whose component was destroyed is skipped.
			UnityEngine.Object target = arr[i].Target as UnityEngine.Object;
			if (arr[i].Target is UnityEngine.Object && target == null)
			{
				list.Remove(arr[i]);
				continue;
			}
			// As the engine does for a failing handler, the exception is logged and the other
			// listeners still hear the event.
			try
			{
				arr[i](eEventType, param1, param2);
			}
			catch (System.Exception e)
			{
				UnityEngine.Debug.LogError(e.ToString());
			}
		}
	}
}
