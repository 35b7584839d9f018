/*
 * Carries the title, text, button flag and bool callback that describe one message box.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class MessageBoxInfo
{
    public string title;
    public string message;
    public bool singleButton;
    public UnityAction<bool> callback;

    /// <summary>
    /// Copies each argument into its matching field as given, with no null or empty checks.
    /// </summary>
    public MessageBoxInfo(string t, string m, bool s, UnityAction<bool> c)
    {
        title = t;
        message = m;
        singleButton = s;
        callback = c;
    }
}
