using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Loads art, UI layouts and effects by name. The project ships no asset bundle, so every load
/// reads Resources (layouts; art the project lacks comes back as a blank object).
/// </summary>
public static class AssetBundleManager
{
	private static bool m_Initialized = false;

	public static string GetPlatformFolderAssetBundles()
	{
		return "Android";
	}

	/// <summary>
	/// Called when the asset-bundle patch is done.
	/// </summary>
	public static void Initialize()
	{
		m_Initialized = true;
	}

	public static void LoadTexture(string name, UnityAction<Texture> callback = null)
	{
		Texture tex = Resources.Load<Texture>("Texture/Texture/" + name);
		if (callback != null)
			callback(tex);
	}

	/// <summary>
	/// A UI layout by name: a panel/widget "UI/name" or a cell "UI/Cell/name".
	/// </summary>
	public static void LoadUI(string name, UnityAction<GameObject> callback)
	{
		GameObject obj = Resources.Load<GameObject>("UI/" + name);
		if (callback != null)
			callback(obj);
	}

	public static void LoadGameObject(string path, string name, UnityAction<GameObject> callback)
	{
		GameObject obj = Resources.Load<GameObject>(path + name);
		if (callback != null)
			callback(obj);
	}

	public static GameObject LoadGameObjectSync(string path)
	{
		return Resources.Load<GameObject>(path);
	}

	public static Texture2D LoadGameObjectSyncTex(string path, string name)
	{
		return Resources.Load<Texture2D>(path + name);
	}

	public static void LoadAssetAsync<T>(string path, string name, UnityAction<T> callback) where T : Object
	{
		T obj = Resources.Load<T>(path + name);
		if (callback != null)
			callback(obj);
	}
}
