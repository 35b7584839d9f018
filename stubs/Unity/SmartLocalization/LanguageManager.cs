// Stand-in for Smart Localization's LanguageManager: languages and texts read from Resources/Localization.
//   Localization/SmartCultureInfoCollection (text): one language a line, "languageCode;englishName;nativeName".
//   Localization/Language.<languageCode> (text): one text a line, "key;value" ("[n]" is a line break).
// Without those files no language is supported and GetTextValue answers null.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace SmartLocalization
{
	public class LanguageManager : MonoBehaviour
	{
		static LanguageManager s_Instance;

		readonly List<SmartCultureInfo> m_Languages = new List<SmartCultureInfo>();
		readonly Dictionary<string, string> m_Texts = new Dictionary<string, string>();

		public event ChangeLanguageEventHandler OnChangeLanguage;

		/// <summary>The manager; made on its own GameObject on first use.</summary>
		public static LanguageManager Instance
		{
			get
			{
				if (s_Instance == null)
				{
					GameObject go = new GameObject("LanguageManager");
					s_Instance = go.AddComponent<LanguageManager>();
				}
				return s_Instance;
			}
		}

		public static bool HasInstance { get { return s_Instance != null; } }

		public SmartCultureInfo CurrentlyLoadedCulture { get; private set; }

		public int NumberOfSupportedLanguages { get { return m_Languages.Count; } }

		void Awake()
		{
			if (s_Instance == null) s_Instance = this;
			LoadLanguageList();
		}

		void OnDestroy()
		{
			if (ReferenceEquals(s_Instance, this)) s_Instance = null;
		}

		void LoadLanguageList()
		{
			m_Languages.Clear();
			TextAsset list = Resources.Load<TextAsset>("Localization/SmartCultureInfoCollection");
			if (list == null) return;
			using (StringReader sr = new StringReader(list.text))
			{
				string line;
				while ((line = sr.ReadLine()) != null)
				{
					string[] parts = line.Split(';');
					if (parts.Length < 2 || string.IsNullOrWhiteSpace(parts[0])) continue;
					string code = parts[0].Trim();
					string english = parts[1].Trim();
					string native = parts.Length > 2 ? parts[2].Trim() : english;
					m_Languages.Add(new SmartCultureInfo(code, english, native));
				}
			}
		}

		public List<SmartCultureInfo> GetSupportedLanguages()
		{
			return new List<SmartCultureInfo>(m_Languages);
		}

		/// <summary>The supported language whose English name is the device language; null when none is.</summary>
		public SmartCultureInfo GetDeviceCultureIfSupported()
		{
			string device = Application.systemLanguage.ToString();
			foreach (SmartCultureInfo c in m_Languages)
				if (string.Equals(c.englishName, device, StringComparison.OrdinalIgnoreCase)) return c;
			return null;
		}

		/// <summary>Loads the culture's texts (when it is supported) and tells OnChangeLanguage.</summary>
		public void ChangeLanguage(SmartCultureInfo cultureInfo)
		{
			if (cultureInfo == null) return;
			string languageCode = cultureInfo.languageCode;
			SmartCultureInfo culture = m_Languages.Find(c => c.languageCode == languageCode);
			if (culture == null)
			{
				Debug.LogWarning("LanguageManager: language " + languageCode + " is not supported");
				return;
			}

			m_Texts.Clear();
			TextAsset asset = Resources.Load<TextAsset>("Localization/Language." + languageCode);
			if (asset != null)
			{
				using (StringReader sr = new StringReader(asset.text))
				{
					string line;
					while ((line = sr.ReadLine()) != null)
					{
						int sep = line.IndexOf(';');
						if (sep <= 0) continue;
						string key = line.Substring(0, sep);
						if (!m_Texts.ContainsKey(key))
							m_Texts.Add(key, line.Substring(sep + 1).Replace("[n]", Environment.NewLine));
					}
				}
			}
			CurrentlyLoadedCulture = culture;

			ChangeLanguageEventHandler handler = OnChangeLanguage;
			if (handler != null) handler(this);
		}

		public List<string> GetAllKeys()
		{
			return new List<string>(m_Texts.Keys);
		}

		/// <summary>The loaded language's text for key; null when the key is unknown.</summary>
		public string GetTextValue(string key)
		{
			string value;
			if (key != null && m_Texts.TryGetValue(key, out value)) return value;
			return null;
		}
	}
}
