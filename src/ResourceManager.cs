using UnityEngine;

/// <summary>
/// Where resources come from: asset bundles (else Resources), and whether tables and language
/// files are patched from the CDN (Patcher.NextPatch).
/// </summary>
public class ResourceManager : MonoBehaviour
{
	private static ResourceManager m_Instance = null;

	public bool m_UseAssetBundle = false;
	public bool m_UseTablePatch = true;
	public bool m_UseLanguagePatch = true;

	public static ResourceManager Get()
	{
		if (m_Instance == null)
		{
			GameObject obj = new GameObject("ResourceManager");
			DontDestroyOnLoad(obj);
			m_Instance = obj.AddComponent<ResourceManager>();
		}
		return m_Instance;
	}

	private void Awake()
	{
		m_Instance = this;
	}

	private void OnDestroy()
	{
		if (m_Instance == this)
			m_Instance = null;
	}
}
