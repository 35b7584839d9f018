using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Root object kept across scene loads: managers that must live through every scene sit under it
/// (LocalizationManager parents SmartLocalization's LanguageManager here). It also picks the art
/// and text of the PVE loading screen, and starts the game's first scene (SceneLogin).
/// </summary>
public class GameFramework : MonoBehaviour
{
	public static GameFramework Instance = null;

	/// <summary>
	/// The scene the game goes on to once SceneInit's managers are up (empty: stay).
	/// </summary>
	public string m_FirstScene = "SceneLogin";

	/// <summary>
	/// How many loading pictures and loading texts PVELoading holds.
	/// </summary>
	public int m_LoadingTextureCount = 1;
	public int m_LoadingDescCount = 1;

	private void Awake()
	{
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}

	private void Start()
	{
		if (string.IsNullOrEmpty(m_FirstScene) == false)
			SceneManager.LoadScene(m_FirstScene);
	}

	private void OnDestroy()
	{
		if (Instance == this)
			Instance = null;
	}

	public int GetSelectLoadingTextureNumber()
	{
		return Random.Range(0, m_LoadingTextureCount);
	}

	public int GetSelectLoadingDescNumber()
	{
		return Random.Range(0, m_LoadingDescCount);
	}
}
