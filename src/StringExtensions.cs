/*
 * Lets a key string be localized by calling it as an extension method.
 */
using UnityEngine;

public static class StringExtensions
{
	public static string Localize (this string key)
	{
		return SmartLocalization.LanguageManager.Instance.GetTextValue (key);
	}
}
