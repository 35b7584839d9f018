/*
 * Keeps a UI Text showing the string for localizedKey. It fills the text at Start and subscribes
 * to language changes so the text refreshes on each change. It unsubscribes when destroyed.
 */
using UnityEngine;
using SmartLocalization;
using UnityEngine.UI;

namespace SmartLocalization.Editor
{
	[RequireComponent(typeof(Text))]
	public class LocalizedText : MonoBehaviour
	{
		public string localizedKey = "INSERT_KEY_HERE";
		private Text textObject;

		void Start ()
		{
			textObject = GetComponent<Text>();
			LanguageManager languageManager = LanguageManager.Instance;

			// It subscribes first and then calls the handler once, so the current language appears
			// without waiting for a change.
			languageManager.OnChangeLanguage += OnChangeLanguage;
			OnChangeLanguage(languageManager);
		}

		void OnDestroy()
		{
			// Unsubscribing only when an instance exists means destroy never reaches for Instance
			// when there is none.
			if(LanguageManager.HasInstance)
			{
				LanguageManager.Instance.OnChangeLanguage -= OnChangeLanguage;
			}
		}

		private void OnChangeLanguage (LanguageManager languageManager)
		{
			textObject.text = LanguageManager.Instance.GetTextValue (localizedKey);
		}
	}
}
