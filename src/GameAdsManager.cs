using UnityEngine;

/// <summary>
/// Rewarded ads of the game (lobby gold, daily mission, mailbox), shown through AdsManager (Unity
/// Ads). The callback gets (true, "succ") after a watched ad; (false, "No ads") when no ad is ready,
/// (false, "skip"/"error") otherwise.
/// </summary>
public class GameAdsManager : MonoBehaviour
{
	public delegate void AdsCallBack(bool how, string code);

	// Placement index of AdsManager.
	public const int MAIN_GOLD = 0;
	public const int DAILYMISSION = 1;
	public const int MAILBOX = 2;

	private static GameAdsManager m_Instance = null;

	private AdsManager m_AdsManager = null;

	public static GameAdsManager Get()
	{
		if (m_Instance == null)
		{
			GameObject obj = new GameObject("GameAdsManager");
			DontDestroyOnLoad(obj);
			m_Instance = obj.AddComponent<GameAdsManager>();
		}
		return m_Instance;
	}

	private void Awake()
	{
		m_Instance = this;
		m_AdsManager = GetComponent<AdsManager>();
		if (m_AdsManager == null)
			m_AdsManager = gameObject.AddComponent<AdsManager>();
	}

	private void OnDestroy()
	{
		if (m_Instance == this)
			m_Instance = null;
	}

	public void Play(int slot, AdsCallBack callBack)
	{
		m_AdsManager.SetCallBack(callBack);
		if (m_AdsManager.ShowRewardedAd(slot) == false)
		{
			if (callBack != null)
				callBack(false, "No ads");
		}
	}
}
