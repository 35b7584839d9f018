// Stand-in for Unity's Resources: prefab layouts, text assets and blank art placeholders from Assets/Resources.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly string[] s_TextExtensions = { ".txt", ".bytes", ".xml", ".json", ".csv" };
		static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();

		internal static void ClearCache()
		{
			s_Cache.Clear();
		}

		public static Object Load(string path)
		{
			return Load(path, typeof(Object));
		}

		public static T Load<T>(string path) where T : Object
		{
			return Load(path, typeof(T)) as T;
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			if (path == null)
				return null;
			Type type = systemTypeInstance ?? typeof(Object);
			path = path.Replace('\\', '/').Trim('/');
			if (type == typeof(Object))
			{
				GameObject prefab = Layout.LoadPrefab(path);
				if (prefab != null)
					return prefab;
				TextAsset text = LoadText(path);
				if (text != null)
					return text;
				// untyped art (textures mostly): a blank Texture2D
				Type tex = Layout.FindTypeAny("UnityEngine.Texture2D");
				return tex == null ? null : Blank(path, tex);
			}
			if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
			{
				GameObject prefab = Layout.LoadPrefab(path);
				// A path with no prefab gives a cached placeholder GameObject here, with the asked
				// component added, where Unity's Resources.Load returns null.
				if (prefab == null)
					prefab = PlaceholderPrefab(path, type);
				if (type == typeof(GameObject))
					return prefab;
				return prefab.GetComponent(type);
			}
			if (type == typeof(TextAsset))
				return LoadText(path);
			// Any other type gives a blank instance, cached by type and path, where Unity would
			// return null for a path it cannot find.
			return Blank(path, type);
		}

		public static AsyncOperation UnloadUnusedAssets()
		{
			AsyncOperation op = new AsyncOperation();
			// Finished at once, unlike Unity, where unloading runs on over later frames.
			op.SetDone();
			return op;
		}

		static string LastName(string path)
		{
			return path.Substring(path.LastIndexOf('/') + 1);
		}

		static TextAsset LoadText(string path)
		{
			Object cached;
			if (s_Cache.TryGetValue("text:" + path, out cached))
				return (TextAsset)cached;
			foreach (string ext in s_TextExtensions)
			{
				string file = Layout.FindFile(path, ext);
				if (file == null)
					continue;
				TextAsset t = new TextAsset(File.ReadAllBytes(file));
				t.name = LastName(path);
				s_Cache["text:" + path] = t;
				return t;
			}
			return null;
		}

		static GameObject PlaceholderPrefab(string path, Type type)
		{
			string key = "prefab:" + path;
			Object cached;
			GameObject go;
			if (s_Cache.TryGetValue(key, out cached))
				go = (GameObject)cached;
			else
			{
				EngineHost.s_BuildingTemplate++;
				try
				{
					go = new GameObject(LastName(path));
				}
				finally
				{
					EngineHost.s_BuildingTemplate--;
				}
				s_Cache[key] = go;
			}
			if (type != typeof(GameObject) && !type.IsAbstract && go.GetComponent(type) == null)
			{
				EngineHost.s_BuildingTemplate++;
				try
				{
					go.AddComponent(type);
				}
				finally
				{
					EngineHost.s_BuildingTemplate--;
				}
			}
			return go;
		}

		static Object Blank(string path, Type type)
		{
			string key = type.FullName + ":" + path;
			Object cached;
			if (s_Cache.TryGetValue(key, out cached))
				return cached;
			if (type.IsAbstract || type.GetConstructor(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null)
				return null;
			Object o = (Object)Activator.CreateInstance(type, true);
			o.name = LastName(path);
			s_Cache[key] = o;
			return o;
		}
	}
}
