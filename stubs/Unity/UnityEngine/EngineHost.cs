// Stand-in extra (no Unity type): the engine's player loop — world reset, frames, script messages, coroutines, Invoke, Destroy, scene loads, log.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		sealed class Invocation
		{
			public MonoBehaviour m_Owner;
			public string m_Method;
			public float m_Time;
			public float m_Repeat;
		}

		sealed class PendingDestroy
		{
			public Object m_Object;
			public float m_Time;
		}

		/// Folder holding Assets/ (env GAME_ROOT overrides; else found by walking up from the current and the program folder).
		public static string ProjectRoot = FindProjectRoot();

		/// Every Debug.Log* (message, stack trace, type).
		public static event Action<string, string, LogType> Log;

		internal static string DataFolder = Path.Combine(Path.GetTempPath(), "unity-standin-" + Guid.NewGuid().ToString("N"));
		internal static int s_BuildingTemplate;
		internal static int s_SuspendAwake;
		internal static string s_ActiveScene;

		static readonly List<GameObject> s_Roots = new List<GameObject>();
		static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		static readonly List<Invocation> s_Invokes = new List<Invocation>();
		static readonly List<PendingDestroy> s_Destroys = new List<PendingDestroy>();
		static readonly Dictionary<(Type, string, int), MethodInfo> s_Methods = new Dictionary<(Type, string, int), MethodInfo>();
		static string s_PendingScene;
		static readonly List<AsyncOperation> s_PendingSceneOps = new List<AsyncOperation>();
		static bool s_InFrame;

		static string FindProjectRoot()
		{
			string env = Environment.GetEnvironmentVariable("GAME_ROOT");
			if (!string.IsNullOrEmpty(env))
				return Path.GetFullPath(env);
			foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
			{
				for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
					if (Directory.Exists(Path.Combine(d.FullName, "Assets", "Resources")))
						return d.FullName;
			}
			return Directory.GetCurrentDirectory();
		}

		/// Resets the world: destroys every object, resets time, PlayerPrefs and persistentDataPath live in dataFolder (default: a new temp folder).
		public static void Init(string dataFolder = null)
		{
			s_PendingScene = null;
			s_PendingSceneOps.Clear();
			foreach (GameObject root in s_Roots.ToArray())
				DestroyNow(root);
			s_Roots.Clear();
			s_Behaviours.Clear();
			s_Coroutines.Clear();
			s_Invokes.Clear();
			s_Destroys.Clear();
			s_ActiveScene = null;
			s_InFrame = false;
			s_SuspendAwake = 0;
			s_BuildingTemplate = 0;
			Application.s_QuitRequested = false;
			Time.Reset();
			DataFolder = dataFolder != null ? Path.GetFullPath(dataFolder)
				: Path.Combine(Path.GetTempPath(), "unity-standin-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(DataFolder);
			PlayerPrefs.Forget();
			Resources.ClearCache();
			Layout.ClearCache();
		}

		/// One frame: pending scene load, Start, Update, Invoke, coroutines, LateUpdate, end-of-frame coroutines, Destroy, scene load.
		public static void Tick(float deltaSeconds)
		{
			s_InFrame = true;
			try
			{
				ProcessSceneLoad();
				Time.s_FrameCount++;
				Time.s_UnscaledDeltaTime = deltaSeconds;
				Time.s_UnscaledTime += deltaSeconds;
				Time.s_DeltaTime = deltaSeconds * Time.timeScale;
				Time.s_Time += Time.s_DeltaTime;

				MonoBehaviour[] all = s_Behaviours.ToArray();
				foreach (MonoBehaviour mb in all)
				{
					if (mb.m_Started || !mb.m_Awoken || !mb.isActiveAndEnabled)
						continue;
					mb.m_Started = true;
					object r = Call(mb, "Start");
					if (r is IEnumerator)
						StartCoroutine(mb, (IEnumerator)r);
				}
				foreach (MonoBehaviour mb in all)
					if (mb.m_Started && mb.isActiveAndEnabled)
						Call(mb, "Update");
				RunInvokes();
				RunCoroutines(false);
				foreach (MonoBehaviour mb in all)
					if (mb.m_Started && mb.isActiveAndEnabled)
						Call(mb, "LateUpdate");
				RunCoroutines(true);
				RunDestroys();
				ProcessSceneLoad();
			}
			finally
			{
				s_InFrame = false;
			}
		}

		/// Runs frames for `seconds` of unscaled time.
		public static void Run(float seconds, float frame = 1f / 30f)
		{
			int n = Math.Max(1, (int)Math.Round(seconds / frame));
			for (int i = 0; i < n; i++)
				Tick(frame);
		}

		/// Sends OnApplicationQuit to every live script (what Unity does when the player closes).
		public static void ApplicationQuit()
		{
			foreach (MonoBehaviour mb in s_Behaviours.ToArray())
				if (!mb.m_Destroyed && mb.m_Awoken)
					Call(mb, "OnApplicationQuit");
		}

		/// Sends OnApplicationPause(paused) to every live script.
		public static void ApplicationPause(bool paused)
		{
			foreach (MonoBehaviour mb in s_Behaviours.ToArray())
				if (!mb.m_Destroyed && mb.isActiveAndEnabled)
					Call(mb, "OnApplicationPause", paused);
		}

		/// Every live component (the Player's `tap`, `type` and `show` look through them).
		public static Component[] AllComponents(bool includeInactive)
		{
			List<Component> list = new List<Component>();
			foreach (Object o in EnumerateLiveObjects(typeof(Component), includeInactive))
				list.Add((Component)o);
			return list.ToArray();
		}

		// ---------------- log ----------------
		internal static void Write(string message, string stackTrace, LogType type)
		{
			try
			{
				Action<string, string, LogType> h = Log;
				if (h != null)
					h(message, stackTrace, type);
			}
			catch (Exception)
			{
			}
			try
			{
				Application.RaiseLog(message, stackTrace, type);
			}
			catch (Exception)
			{
			}
		}

		// ---------------- messages ----------------
		static MethodInfo FindMethod(Type type, string name, int argc)
		{
			var key = (type, name, argc);
			MethodInfo m;
			lock (s_Methods)
			{
				if (s_Methods.TryGetValue(key, out m))
					return m;
			}
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (mi.Name == name && mi.GetParameters().Length == argc && !mi.IsGenericMethodDefinition)
					{
						m = mi;
						break;
					}
				}
				if (m != null)
					break;
			}
			lock (s_Methods)
				s_Methods[key] = m;
			return m;
		}

		internal static object Call(MonoBehaviour mb, string name, params object[] args)
		{
			MethodInfo m = FindMethod(mb.GetType(), name, args.Length);
			if (m == null)
				return null;
			try
			{
				return m.Invoke(mb, args.Length == 0 ? null : args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e);
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
			return null;
		}

		// ---------------- hierarchy & lifecycle ----------------
		internal static void AddRoot(GameObject go)
		{
			if (!go.m_Template && !go.m_Destroyed && !s_Roots.Contains(go))
				s_Roots.Add(go);
		}

		internal static void RemoveRoot(GameObject go)
		{
			s_Roots.Remove(go);
		}

		internal static GameObject[] Roots()
		{
			return s_Roots.ToArray();
		}

		internal static IEnumerable<Object> EnumerateLiveObjects(Type type, bool includeInactive)
		{
			foreach (GameObject root in Roots())
				foreach (Object o in EnumerateIn(root, type, includeInactive))
					yield return o;
		}

		static IEnumerable<Object> EnumerateIn(GameObject go, Type type, bool includeInactive)
		{
			if (go.m_Destroyed || (!includeInactive && !go.m_ActiveSelf))
				yield break;
			if (type.IsInstanceOfType(go))
				yield return go;
			foreach (Component c in go.m_Components.ToArray())
				if (!c.m_Destroyed && type.IsInstanceOfType(c))
					yield return c;
			foreach (Transform child in go.transform.m_Children.ToArray())
				foreach (Object o in EnumerateIn(child.m_GameObject, type, includeInactive))
					yield return o;
		}

		internal static void OnComponentAdded(Component c)
		{
			GameObject go = c.m_GameObject;
			if (!go.IsLive)
				return;
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null)
				return;
			s_Behaviours.Add(mb);
			if (s_SuspendAwake > 0 || !go.activeInHierarchy)
				return;
			mb.m_Awoken = true;
			Call(mb, "Awake");
			if (mb.m_Enabled && !mb.m_Destroyed && !mb.m_OnEnableCalled && go.activeInHierarchy)
			{
				mb.m_OnEnableCalled = true;
				Call(mb, "OnEnable");
			}
		}

		internal static void ActivateTree(GameObject go)
		{
			if (s_SuspendAwake > 0 || !go.IsLive || !go.activeInHierarchy)
				return;
			foreach (Component c in go.m_Components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.m_Destroyed)
					continue;
				if (!mb.m_Awoken)
				{
					mb.m_Awoken = true;
					Call(mb, "Awake");
				}
				if (!go.activeInHierarchy)
					return;
				if (mb.m_Enabled && !mb.m_Destroyed && !mb.m_OnEnableCalled)
				{
					mb.m_OnEnableCalled = true;
					Call(mb, "OnEnable");
				}
			}
			foreach (Transform child in go.transform.m_Children.ToArray())
			{
				if (!go.activeInHierarchy)
					return;
				if (child.m_GameObject.m_ActiveSelf && child.m_Parent == go.transform)
					ActivateTree(child.m_GameObject);
			}
		}

		internal static void DeactivateTree(GameObject go)
		{
			if (s_SuspendAwake > 0 || !go.IsLive)
				return;
			foreach (Component c in go.m_Components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null)
					continue;
				StopCoroutines(mb, null);
				if (mb.m_OnEnableCalled)
				{
					mb.m_OnEnableCalled = false;
					Call(mb, "OnDisable");
				}
			}
			foreach (Transform child in go.transform.m_Children.ToArray())
				if (child.m_GameObject.m_ActiveSelf)
					DeactivateTree(child.m_GameObject);
		}

		internal static void EnableBehaviour(MonoBehaviour mb)
		{
			if (s_SuspendAwake > 0)
				return;
			if (!mb.m_Awoken)
			{
				mb.m_Awoken = true;
				Call(mb, "Awake");
			}
			if (mb.m_Enabled && !mb.m_OnEnableCalled && !mb.m_Destroyed)
			{
				mb.m_OnEnableCalled = true;
				Call(mb, "OnEnable");
			}
		}

		internal static void DisableBehaviour(MonoBehaviour mb)
		{
			if (mb.m_OnEnableCalled)
			{
				mb.m_OnEnableCalled = false;
				Call(mb, "OnDisable");
			}
		}

		// ---------------- destroy ----------------
		internal static void QueueDestroy(Object obj, float delay)
		{
			PendingDestroy p = new PendingDestroy();
			p.m_Object = obj;
			p.m_Time = Time.time + delay;
			s_Destroys.Add(p);
		}

		static void RunDestroys()
		{
			foreach (PendingDestroy p in s_Destroys.ToArray())
			{
				if (p.m_Time > Time.time)
					continue;
				s_Destroys.Remove(p);
				DestroyNow(p.m_Object);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (ReferenceEquals(obj, null) || obj.m_Destroyed)
				return;
			GameObject owner = obj is Component ? ((Component)obj).m_GameObject : obj as GameObject;
			if (owner != null && owner.m_Template)
			{
				Debug.LogError("Destroying assets is not permitted to avoid data loss (" + owner.name + ").");
				return;
			}
			GameObject go = obj as GameObject;
			if (go != null)
			{
				if (go.activeInHierarchy)
					DeactivateTree(go);
				DestroyTree(go);
				Transform t = go.transform;
				if (t.m_Parent != null)
					t.m_Parent.m_Children.Remove(t);
				else
					RemoveRoot(go);
				return;
			}
			if (obj is Transform)
			{
				Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
				return;
			}
			Component c = obj as Component;
			if (c != null)
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && c.m_GameObject.IsLive)
				{
					StopCoroutines(mb, null);
					DisableBehaviour(mb);
					if (mb.m_Awoken)
						Call(mb, "OnDestroy");
					s_Behaviours.Remove(mb);
				}
				c.m_Destroyed = true;
				c.m_GameObject.m_Components.Remove(c);
				return;
			}
			obj.m_Destroyed = true;
		}

		static void DestroyTree(GameObject go)
		{
			foreach (Transform child in go.transform.m_Children.ToArray())
				DestroyTree(child.m_GameObject);
			bool live = go.IsLive;
			foreach (Component c in go.m_Components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && live)
				{
					StopCoroutines(mb, null);
					if (mb.m_Awoken && !mb.m_Destroyed)
						Call(mb, "OnDestroy");
					s_Behaviours.Remove(mb);
				}
				c.m_Destroyed = true;
			}
			go.m_Destroyed = true;
		}

		// ---------------- coroutines ----------------
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null)
			{
				Debug.LogError("StartCoroutine: routine is null");
				return null;
			}
			if (owner.m_Destroyed || owner.m_GameObject == null || !owner.m_GameObject.IsLive || !owner.m_GameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + (owner.m_GameObject == null ? "" : owner.m_GameObject.name) + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine(owner, routine);
			s_Coroutines.Add(c);
			c.Step();
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner, IEnumerator routine)
		{
			foreach (Coroutine c in s_Coroutines.ToArray())
				if (c.m_Owner == (object)owner && (routine == null || ReferenceEquals(c.Root, routine)))
					c.Stop();
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in s_Coroutines.ToArray())
			{
				if (c.m_Done)
					continue;
				MonoBehaviour o = c.m_Owner;
				if (o.m_Destroyed || !o.m_GameObject.activeInHierarchy)
				{
					c.Stop();
					continue;
				}
				if (c.Ready(endOfFrame))
					c.Step();
			}
			s_Coroutines.RemoveAll(x => x.m_Done);
		}

		// ---------------- Invoke ----------------
		internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
		{
			Invocation inv = new Invocation();
			inv.m_Owner = owner;
			inv.m_Method = method;
			inv.m_Time = Time.time + Math.Max(0f, time);
			inv.m_Repeat = repeat;
			s_Invokes.Add(inv);
		}

		internal static void CancelInvoke(MonoBehaviour owner, string method)
		{
			s_Invokes.RemoveAll(i => i.m_Owner == (object)owner && (method == null || i.m_Method == method));
		}

		static void RunInvokes()
		{
			foreach (Invocation inv in s_Invokes.ToArray())
			{
				if (!s_Invokes.Contains(inv))
					continue;
				if (inv.m_Owner.m_Destroyed)
				{
					s_Invokes.Remove(inv);
					continue;
				}
				if (inv.m_Time > Time.time)
					continue;
				if (inv.m_Repeat > 0f)
					inv.m_Time += inv.m_Repeat;
				else
					s_Invokes.Remove(inv);
				if (FindMethod(inv.m_Owner.GetType(), inv.m_Method, 0) == null)
					Debug.LogError("Trying to Invoke method: " + inv.m_Owner.GetType().Name + "." + inv.m_Method + " couldn't be called.");
				else
					Call(inv.m_Owner, inv.m_Method);
			}
		}

		// ---------------- scenes ----------------
		internal static void RequestSceneLoad(string sceneName, AsyncOperation op)
		{
			s_PendingScene = sceneName;
			if (op != null)
				s_PendingSceneOps.Add(op);
		}

		static void ProcessSceneLoad()
		{
			if (s_PendingScene == null)
				return;
			string name = s_PendingScene;
			AsyncOperation[] ops = s_PendingSceneOps.ToArray();
			s_PendingScene = null;
			s_PendingSceneOps.Clear();
			if (!Layout.SceneExists(name))
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has no layout (Assets/Resources/Scenes/" + name + ".scene.json).");
				return;
			}
			foreach (GameObject root in s_Roots.ToArray())
				if (!root.m_DontDestroyOnLoad)
					DestroyNow(root);
			s_ActiveScene = name;
			Layout.InstantiateScene(name);
			foreach (AsyncOperation op in ops)
				op.SetDone();
		}
	}
}
