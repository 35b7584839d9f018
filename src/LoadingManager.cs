using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The boot flow of SceneLogin: starts Patcher (metainfo, then language, table, language-file and
/// asset-bundle patches), shows its progress, loads the tables, then the terms (first start) and
/// the login form. In SceneLoading (m_SceneLoading) it only loads the scene
/// GameSceneManager.LoadAfterScene names.
/// </summary>
public class LoadingManager : MonoBehaviour
{
	private static LoadingManager m_Instance = null;

	public bool m_SceneLoading = false;

	public UILoadingBar m_LoadingBar;
	public UILabel m_Label_Info;
	public GameObject m_Group_Loading;
	public GameObject m_Group_Login;

	public static LoadingManager Get()
	{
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

	private void Start()
	{
		if (m_SceneLoading)
		{
			StartCoroutine(LoadAfterScene());
			return;
		}

		m_Group_Login.SetActive(false);
		m_Group_Loading.SetActive(true);
		// The stored language (changed in settings) is loaded before metainfo, whose update
		// messages it shows.
		LocalizationManager.Instance.Restart();
		LocalizationManager.Instance.ResetLanguage();
		LocalizationManager.Instance.LoadLanguage(Patcher.m_Instance.CheckServerStart);
	}

	private IEnumerator LoadAfterScene()
	{
		yield return null;
		GameSceneManager.Instance.EndScene();
		SceneManager.LoadScene(GameSceneManager.Instance.LoadAfterScene);
	}

	/// <summary>
	/// metainfo answered status 0 (or a server was chosen): the data patch starts.
	/// </summary>
	public void CheckDataFileStart()
	{
		Patcher.m_Instance.CheckDataStart();
	}

	/// <summary>
	/// Every patch is done: the tables load, then the terms show on first start, else the login.
	/// </summary>
	public void PatchComplete()
	{
		SetLoading(1, 1, string.Empty);
		TableManager.Get().immediateLoadingTable();

		if (OptionManager.Policy == false)
		{
			UI.SetVisiblePanel<UIPanel_Policy>(true);
			return;
		}
		SetLogin();
	}

	public void SetLogin()
	{
		m_Group_Loading.SetActive(false);
		m_Group_Login.SetActive(true);
	}

	public void SetInfo(string text)
	{
		m_Label_Info.text = text;
	}

	public void SetLoadingText(string text)
	{
		m_LoadingBar.SetLabel(text);
	}

	public void SetLoading(int count, int totalCount, string text)
	{
		m_LoadingBar.SetProg(totalCount > 0 ? (float)count / totalCount : 0f);
		m_LoadingBar.SetLabel(text);
	}

	public void SetLoading_Percent(float percent, int count, int totalCount, string text)
	{
		m_LoadingBar.SetProg(percent);
		m_LoadingBar.SetLabel(text);
	}
}
