/*
 * Resolves and writes patched copies of tables and language files under the app's persistent data
 * folder. Get, Awake and OnDestroy keep a single instance: Get builds a GameObject that survives
 * scene loads on first use, Awake registers whichever component starts, and OnDestroy clears the
 * slot only while it still points here. The Save methods write a finished request's downloaded
 * bytes to the same path that the Check methods test.
 */
using System.IO;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Files patched from the CDN (Patcher): tables at persistentDataPath/Table/name.bytes, language
/// files at persistentDataPath/Language/name.txt. A table or language file found there replaces the
/// shipped one.
/// </summary>
public class FileManager : MonoBehaviour
{
	private static FileManager m_Instance = null;

	public static FileManager Get()
	{
		if (m_Instance == null)
		{
			GameObject obj = new GameObject("FileManager");
			DontDestroyOnLoad(obj);
			m_Instance = obj.AddComponent<FileManager>();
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

	public string GetTablePath(string name)
	{
		// For name "unit" this gives persistentDataPath/Table/unit.bytes.
		return Path.Combine(Path.Combine(Application.persistentDataPath, "Table"), name + ".bytes");
	}

	public string GetLanguagePath(string name)
	{
		return Path.Combine(Path.Combine(Application.persistentDataPath, "Language"), name + ".txt");
	}

	public bool CheckTableFile(string name)
	{
		return File.Exists(GetTablePath(name));
	}

	public bool CheckLanguageFile(string name)
	{
		return File.Exists(GetLanguagePath(name));
	}

	public void SaveTable(UnityWebRequest request, string name)
	{
		Save(GetTablePath(name), request.downloadHandler.data);
	}

	public void SaveLanguage(UnityWebRequest request, string name)
	{
		Save(GetLanguagePath(name), request.downloadHandler.data);
	}

	private void Save(string path, byte[] data)
	{
		// CreateDirectory does nothing when the folder already exists, so the first save into
		// Table or Language needs no separate setup step.
		Directory.CreateDirectory(Path.GetDirectoryName(path));
		File.WriteAllBytes(path, data);
	}
}
