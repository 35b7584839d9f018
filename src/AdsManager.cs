using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Events;

public class AdsManager : MonoBehaviour
{
    const string android_game_id = "YOUR_UNITY_ADS_ANDROID_GAME_ID";
    const string ios_game_id = "YOUR_UNITY_ADS_IOS_GAME_ID";

    bool test = false;

    /// <summary>
    /// The type argument indexes this array, so only 0 to 2 are valid. Any other value throws
    /// IndexOutOfRangeException in ShowRewardedAd and CheckAds.
    /// </summary>
    string[] placementID = { "mainGold_aos", "dailymission_aos", "mailbox_aos" };

    GameAdsManager.AdsCallBack lastCall;
    // Start is called before the first frame update
    void Start()
    {
        Initialize();
    }
    private void Initialize()
    {
        Advertisement.Initialize(android_game_id, test);
    }

    /// <summary>
    /// Returns false and shows nothing when the placement is not ready. When it returns true, the
    /// outcome arrives later through HandleShowResult.
    /// </summary>
    public bool ShowRewardedAd(int type)
    {
        if (Advertisement.IsReady(placementID[type]))
        {
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show(placementID[type], options);
            return true;
        }
        return false;
    }

    public bool CheckAds(int type)
    {
        if (Advertisement.IsReady(placementID[type]))
            return true;

        return false;
    }

    /// <summary>
    /// Only Finished reports success. Skipped and Failed both report false, with a distinct reason
    /// string for each.
    /// </summary>
    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("[devlog]The ad was successfully shown.");
                if (lastCall != null)
                    lastCall(true, "succ");
                break;
            case ShowResult.Skipped:
                Debug.Log("[devlog]The ad was skipped before reaching the end.");
                if (lastCall != null)
                    lastCall(false, "skip");
                break;
            case ShowResult.Failed:
                Debug.LogError("[devlog]The ad failed to be shown.");
                if (lastCall != null)
                    lastCall(false, "error");
                break;
        }
    }

    /// <summary>
    /// Only one callback is kept, and setting a new one replaces the previous. It stays registered
    /// after an ad completes.
    /// </summary>
    public void SetCallBack(GameAdsManager.AdsCallBack call)
    {
        lastCall = call;
    }

}
