/*
 * Sets an NGUI label's text from the localization manager, treating the key as an integer code
 * looked up under the chosen language type. OnEnable caches the label, and the first time a loaded
 * culture is available it starts the Localize coroutine; Start also starts it. SetKey updates the
 * text at once, but only if the manager is already initialized. A key that isn't an integer leaves
 * the label unchanged.
 */
using UnityEngine;
using System;
using System.Collections;
using SmartLocalization;


public class NGUILocalizeWidget : MonoBehaviour
{
    public string key;
    public LanguageDefine.Type languageType;

    UILabel label;
    SmartCultureInfo currentlyLoadedCulture = null;

    void Start()
    {
        StartCoroutine(Localize());
    }

    void OnEnable()
    {
        if (label == null)
        {
            label = GetComponent<UILabel>();
        }

        // Once the culture is recorded, later enables skip this block, so re-enabling does not
        // localize again.
        if (currentlyLoadedCulture == null && LocalizationManager.Instance != null)
        {
            currentlyLoadedCulture = LocalizationManager.Instance.CurrentlyLoadedCulture;
            StartCoroutine(Localize());
        }
    }

    IEnumerator Localize()
    {
        if (label == null || string.IsNullOrEmpty(key) )
            yield break;

        // Waits one frame at a time, so a widget enabled before the manager is ready still gets
        // its text.
        while (!LocalizationManager.Initialized)
            yield return null;

        int keyValue = 0;
        if( int.TryParse(key, out keyValue) )
        {
            label.text = LocalizationManager.Instance.GetTextValue(keyValue, languageType, LanguageDefine.StringType.name);
        }
    }

    void RefreshLocalize()
    {
        if (label == null || string.IsNullOrEmpty(key))
            return;

        // Unlike Localize, this returns at once when the manager isn't initialized, so the label
        // keeps its old text.
        while (!LocalizationManager.Initialized)
            return;

        int keyValue = 0;
        if (int.TryParse(key, out keyValue))
        {
            label.text = LocalizationManager.Instance.GetTextValue(keyValue, languageType, LanguageDefine.StringType.name);
        }
    }

    public void SetKey(string _key)
    {
        key = _key;
        RefreshLocalize();
    }
}
