using UnityEngine;
using UnityEngine.Purchasing;
using com.adjust.sdk;
using Facebook.Unity;

/// <summary>
/// A single scene-held instance is exposed through Get. Awake overwrites it, so the object that
/// runs Awake last wins.
/// </summary>
public class AdJustManager : MonoBehaviour
{
    #region INSTANCE
    private static AdJustManager instance = null;
    /// <summary>
    /// Returns null before any Awake has run, or when no AdJustManager exists in the scene.
    /// </summary>
    public static AdJustManager Get() { return instance; }
    #endregion

    private bool TestMode;
    public string testKey = "YOUR_ADJUST_TEST_KEY";
    public string appid = "YOUR_ADJUST_APP_TOKEN";

    private bool m_On = true;

    public void Awake()
    {
        instance = this;
    }
    public void Start()
    {
        Oninit();
    }


    /// <summary>
    /// Starts the Adjust SDK. Both branches route every SDK message to Debug.Log at verbose level
    /// and differ only in the environment passed.
    /// </summary>
    public void Oninit()
    {

        if (!m_On) return;

        if (TestMode)
        {
            AdjustConfig adjustConfig = new AdjustConfig(appid, AdjustEnvironment.Sandbox);
            adjustConfig.setLogLevel(AdjustLogLevel.Verbose);
            adjustConfig.setLogDelegate((msg) =>
            {
                Debug.Log(msg);
            });
            Adjust.start(adjustConfig);
        }
        else
        {
            AdjustConfig adjustConfig = new AdjustConfig(appid, AdjustEnvironment.Production);
            adjustConfig.setLogLevel(AdjustLogLevel.Verbose);
            adjustConfig.setLogDelegate((msg) =>
            {
                Debug.Log(msg);
            });
            Adjust.start(adjustConfig);

        }
    }

    /// <summary>
    /// Revenue is attached only when the amount is nonzero, and always in KRW. A zero amount sends
    /// a plain event with no revenue.
    /// </summary>
    public void SetEvent(string eventID, double tempKRW = 0)
    {
        if (!m_On) return;

        AdjustEvent adjustEvent = new AdjustEvent(eventID);

        if (tempKRW != 0)
            adjustEvent.setRevenue(tempKRW, "KRW");

        Adjust.trackEvent(adjustEvent);
    }

    public void SetEventPram(string eventID, string key = "GP", string value = "none")
    {
        AdjustEvent adjustEvent = new AdjustEvent(eventID);
        adjustEvent.addCallbackParameter(key, value);
        Adjust.trackEvent(adjustEvent);
    }


}
