using UnityEngine;

/// <summary>
/// Game Center sign-in for the account link of UIPanel_Setting, over UnityEngine.Social's local
/// user. The callback gets the player id, or "erro" when sign-in fails.
/// </summary>
public class GameCenterManager : MonoBehaviour
{
	public delegate void AuthCallBackLogin(string id);

	private static GameCenterManager m_Instance = null;

	private bool m_IsLogin = false;

	public static GameCenterManager Get()
	{
		if (m_Instance == null)
		{
			GameObject obj = new GameObject("GameCenterManager");
			DontDestroyOnLoad(obj);
			m_Instance = obj.AddComponent<GameCenterManager>();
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

	public void LoginCall(AuthCallBackLogin callBack)
	{
		Social.localUser.Authenticate((bool success) =>
		{
			m_IsLogin = success;
			if (callBack == null)
				return;
			if (success)
				callBack(Social.localUser.id);
			else
				callBack("erro");
		});
	}

	public void LogOut()
	{
		m_IsLogin = false;
	}
}
