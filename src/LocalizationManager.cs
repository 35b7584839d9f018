/*
 * Loads per-category text tables for one of English, Korean or Japanese and answers text lookups
 * from them. Awake picks the language from the saved option (or the device language when the
 * option is 0) and sets up the SmartLocalization LanguageManager; Start registers seventeen
 * integer-keyed file names and, unless loading is deferred, runs the Process coroutine. Process
 * reads each file in order, preferring a FileManager copy over StreamingAssets, and parses it into
 * a dictionary per category. Lookups fall back to the key's text whenever the category, key or
 * field is missing, and ChangeLanguage clears everything before reloading.
 */
using UnityEngine;
using SmartLocalization;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;

public class LocalizationManager : MonoBehaviour
{
    /// <summary>
    /// Points at the most recently awakened instance and is cleared in OnDestroy.
    /// </summary>
    public static LocalizationManager Instance = null;
    public List<string> currentLanguageKeys;
    public List<SmartCultureInfo> availableLanguages;

    /// <summary>
    /// When true, Start registers the files but leaves loading to LoadLanguage.
    /// </summary>
    public bool m_DelayLoadLanguage = false;
    /// <summary>
    /// When true, Start loads nothing; this flag takes priority over m_DelayLoadLanguage.
    /// </summary>
    public bool _singleMode = false;
    public delegate void CallbackFun();

    /// <summary>
    /// Run once at the end of Process; set by LoadLanguage and dropped by ChangeLanguage, so a
    /// language switch does not fire a pending callback.
    /// </summary>
    CallbackFun m_Callback = null;

    enum KeyType { Integer, String };

    /// <summary>
    /// Category to id to text; a category is present only once its file has parsed, and an absent
    /// category makes every lookup return the key.
    /// </summary>
    Dictionary<LanguageDefine.Type, Dictionary<long, LanguageString>> intLanguageDict = new Dictionary<LanguageDefine.Type, Dictionary<long, LanguageString>>();
    /// <summary>
    /// Category to string key to text; filled only by ParsingFromString, which runs for files
    /// registered with KeyType.String.
    /// </summary>
    Dictionary<LanguageDefine.Type, Dictionary<string, LanguageString>> stringLanguageDict = new Dictionary<LanguageDefine.Type, Dictionary<string, LanguageString>>();

    public SystemLanguage currentLanguage = SystemLanguage.English;
    /// <summary>
    /// Filled by AddLanguageList and consumed in order by Process; cleared before each rebuild so
    /// entries do not pile up.
    /// </summary>
    List<LanguageInfo> languageFileList = new List<LanguageInfo>();   // 읽을 언어 파일

    struct LanguageInfo
    {
        public KeyType keyType;
        public LanguageDefine.Type langType;
        public string fileName;
    }

    public static bool Initialized
    {
        get;
        private set;
    }

    void Awake()
    {
        Instance = this;
        Initialized = false;
        // An option value of 0 means the device language is used, narrowed to the three supported
        // languages.
        if (OptionManager.Language.Equals(0))
        {
            currentLanguage = Application.systemLanguage;
            if (currentLanguage != SystemLanguage.English &&
                currentLanguage != SystemLanguage.Korean &&
                currentLanguage != SystemLanguage.Japanese)
            {
                currentLanguage = SystemLanguage.English;
            }
            // Stores the unnarrowed device language; Initialize narrows the option value again, so
            // an unsupported device language still ends up as English.
            OptionManager.Language = (int)Application.systemLanguage;
        }

        Initialize();
    }

    /// <summary>
    /// Reruns only the SmartLocalization setup in Initialize; the text tables are not reloaded.
    /// </summary>
    public void Restart()
    {
        Initialized = false;
        Initialize();
    }
    
    void OnDestroy()
    {
        Instance = null;
    }

    /// <summary>
    /// Looks up a string key; stringType picks which of the four fields is returned, and any miss
    /// on category, key or field yields the key itself.
    /// </summary>
    public string GetTextValue(string key, LanguageDefine.Type type = LanguageDefine.Type.Common, LanguageDefine.StringType stringType = LanguageDefine.StringType.name)
    {
        string value = string.Empty;
        LanguageString languageString;
        Dictionary<string, LanguageString> languageDict;
        if (stringLanguageDict.TryGetValue(type, out languageDict))
        {
            // A missing key leaves languageString at its default, with every field null, so the
            // branches below fall back to the key.
            languageDict.TryGetValue(key, out languageString);

            if (stringType.Equals(LanguageDefine.StringType.name))
            {
                if (languageString.name == null)
                {
                    value = key;
                }
                else
                {
                    value = languageString.name;
                }
            }
            else if (stringType.Equals(LanguageDefine.StringType.desc))
            {
                if (languageString.desc == null)
                {
                    value = key;
                }
                else
                {
                    value = languageString.desc;
                }
            }
            else if (stringType.Equals(LanguageDefine.StringType.desc2))
            {
                if (languageString.desc2 == null)
                {
                    value = key;
                }
                else
                {
                    value = languageString.desc2;
                }
            }
            else if (stringType.Equals(LanguageDefine.StringType.desc3))
            {
                if (languageString.desc3 == null)
                {
                    value = key;
                }
                else
                {
                    value = languageString.desc3;
                }
            }
            else
            {
                value = key;
            }
        }
        else
        {
            value = key;
        }

        return value;
    }

    /// <summary>
    /// Same lookup for numeric keys, falling back to the key's decimal text; for example key 1001
    /// absent from Common returns "1001".
    /// </summary>
    public string GetTextValue(long key, LanguageDefine.Type type = LanguageDefine.Type.Common, LanguageDefine.StringType stringType = LanguageDefine.StringType.name)
    {
        string value = string.Empty;
        LanguageString languageString;
        Dictionary<long, LanguageString> languageDict;
        if (intLanguageDict.TryGetValue(type, out languageDict))
        {
            languageDict.TryGetValue(key, out languageString);

            if (stringType.Equals(LanguageDefine.StringType.name))
            {
                if (languageString.name == null)
                {
                    value = key.ToString();
                }
                else
                {
                    value = languageString.name;
                }
            }
            else if (stringType.Equals(LanguageDefine.StringType.desc))
            {
                if (languageString.desc == null)
                {
                    value = key.ToString();
                }
                else
                {
                    value = languageString.desc;
                }
            }
            else if (stringType.Equals(LanguageDefine.StringType.desc2))
            {
                if (languageString.desc2 == null)
                {
                    value = key.ToString();
                }
                else
                {
                    value = languageString.desc2;
                }
            }
            else if (stringType.Equals(LanguageDefine.StringType.desc3))
            {
                if (languageString.desc3 == null)
                {
                    value = key.ToString();
                }
                else
                {
                    value = languageString.desc3;
                }
            }
            else
            {
                value = key.ToString();
            }
        }
        else
        {
            value = key.ToString();
        }

        return value;
    }
    /// <summary>
    /// Returns all four fields at once; only name decides whether the entry counts as found, and on
    /// a miss all four fields hold the key's text.
    /// </summary>
    public LanguageString GetTextAllValue(long key, LanguageDefine.Type type = LanguageDefine.Type.Common)
    {
        LanguageString languageString;
        LanguageString value = new LanguageString();

        Dictionary<long, LanguageString> languageDict;
        if (intLanguageDict.TryGetValue(type, out languageDict))
        {
            languageDict.TryGetValue(key, out languageString);
            if (languageString.name == null)
            {
                value.name = key.ToString();
                value.desc = key.ToString();
                value.desc2 = key.ToString();
                value.desc3 = key.ToString();
            }
            else
            {
                value = languageString;
            }
        }
        else
        {
            value.name = key.ToString();
            value.desc = key.ToString();
            value.desc2 = key.ToString();
            value.desc3 = key.ToString();
        }
        
        return value;
    }

    /// <summary>
    /// Returns the live dictionary for the category, not a copy, so changes to it alter later
    /// lookups; a category that has not loaded yields null.
    /// </summary>
    public Dictionary<long, LanguageString> GetTextList( LanguageDefine.Type type = LanguageDefine.Type.Common )
    {
        Dictionary<long, LanguageString> languageDict;
        intLanguageDict.TryGetValue(type, out languageDict);

        return languageDict;
    }

    void AddLanguage(KeyType keyType, LanguageDefine.Type langType)
    {
        // Builds a name like Language.Hero.Korean.txt; Japanese files use the suffix Japan instead
        // of the enum name, giving Language.Hero.Japan.txt.
        StringBuilder path = new StringBuilder();
        path.Append("Language");
        path.Append(".");
        path.Append(langType.ToString());
        path.Append(".");
        if (currentLanguage == SystemLanguage.Japanese)
        {
            path.Append("Japan");
        }
        else
        {
            path.Append(currentLanguage.ToString());
        }
        path.Append(".txt");

        // Only records the file; nothing is read until Process runs.
        languageFileList.Add(new LanguageInfo()
        {
            keyType = keyType,
            langType = langType,
            fileName = path.ToString()
        });
    }

    void Start()
    {
        // The file list must exist before Process runs; with loading deferred, LoadLanguage relies
        // on this call having happened.
        AddLanguageList();

        if( _singleMode )
        {

        }
        else if (!m_DelayLoadLanguage)
        {
            StartCoroutine(Process());
        }
    }

    public void ChangeLanguage( SystemLanguage language )
    {
        // Does nothing when the language is unchanged, so it cannot be used to force a reload of
        // the same language.
        if( currentLanguage != language )
        {
            m_Callback = null;

            currentLanguage = language;

            languageFileList.Clear();

            // Clearing the dictionaries matters because ParsingFromInteger skips any category
            // already present; without this the old language's text would stay.
            intLanguageDict.Clear();
            stringLanguageDict.Clear();

            AddLanguageList();

            // Files load over several frames, so until each category finishes, its lookups return
            // keys.
            StartCoroutine(Process());
        }
    }

    /// <summary>
    /// Rebuilds the file list for currentLanguage and empties all text, but starts no load; a
    /// following LoadLanguage refills the tables.
    /// </summary>
    public void ResetLanguage()
    {
        languageFileList.Clear();

        intLanguageDict.Clear();
        stringLanguageDict.Clear();

        AddLanguageList();
    }

    void AddLanguageList()
    {
        AddLanguage(KeyType.Integer, LanguageDefine.Type.Login);
        AddLanguage(KeyType.Integer, LanguageDefine.Type.Common);
        AddLanguage(KeyType.Integer, LanguageDefine.Type.Dialogue);
        AddLanguage(KeyType.Integer, LanguageDefine.Type.Hero);
        AddLanguage(KeyType.Integer, LanguageDefine.Type.Item);
        AddLanguage(KeyType.Integer, LanguageDefine.Type.Rune);
        AddLanguage(KeyType.Integer, LanguageDefine.Type.Skill);
        AddLanguage(KeyType.Integer, LanguageDefine.Type.Stage);
        AddLanguage(KeyType.Integer, LanguageDefine.Type.Unit);
        AddLanguage(KeyType.Integer, LanguageDefine.Type.Error);
        AddLanguage(KeyType.Integer, LanguageDefine.Type.Shop);
        AddLanguage(KeyType.Integer, LanguageDefine.Type.Mission);
        AddLanguage(KeyType.Integer, LanguageDefine.Type.Nation);
        AddLanguage(KeyType.Integer, LanguageDefine.Type.Help);
        AddLanguage(KeyType.Integer, LanguageDefine.Type.percentInfo);
        AddLanguage(KeyType.Integer, LanguageDefine.Type.nickInfo);
        AddLanguage(KeyType.Integer, LanguageDefine.Type.Term);
    }

    // 각 언어파일을 파싱해서 딕션에 추가
    IEnumerator Process()
    {
        // Files are read one after another, each waiting on its own request, so loading spreads
        // over several frames.
        for( int i = 0; i < languageFileList.Count; ++i )
        {
            LanguageInfo languageInfo = languageFileList[i];
            // A language file patched from the CDN (FileManager) replaces the shipped one.
            string name = Path.GetFileNameWithoutExtension(languageInfo.fileName);
            string path = "file://" + (FileManager.Get().CheckLanguageFile(name) ? FileManager.Get().GetLanguagePath(name) : Application.streamingAssetsPath + "/" + languageInfo.fileName);
            using (WWW www = new WWW(path))
            {
                yield return www;

                // A failed read is logged and skipped, leaving that category absent so its lookups
                // return keys.
                if( string.IsNullOrEmpty( www.error ) )
                {
                    switch( languageInfo.keyType )
                    {
                        case KeyType.Integer:
                            ParsingFromInteger( languageInfo.langType, www.text );
                            break;

                        case KeyType.String:
                            ParsingFromString(languageInfo.langType, www.text);
                            break;
                    }
                }
                else
                {
                    Debug.LogWarningFormat("{0}.{1} 언어파일이 없습니다!!", languageInfo.langType, currentLanguage);
                }
            }
        }

        // Fires after every file has been attempted, whether or not all of them loaded.
        if( m_Callback != null )
        {
            m_Callback();
        }
    }

    /// <summary>
    /// Does not clear the tables, so categories already loaded are kept as they are and only
    /// missing ones get parsed.
    /// </summary>
    public void LoadLanguage( CallbackFun callback = null )
    {
        m_Callback = callback;
        StartCoroutine(Process());
    }

    /// <summary>
    /// Parses lines of the form id;name;desc;desc2;desc3 into the category's dictionary, but only
    /// when the category is not yet present, so reparsing a category never replaces its text.
    /// </summary>
    void ParsingFromInteger( LanguageDefine.Type type, string data )
    {
        Dictionary<long, LanguageString> languageDict;
        if (!intLanguageDict.TryGetValue(type, out languageDict))
        {
            languageDict = new Dictionary<long, LanguageString>();
            intLanguageDict.Add(type, languageDict);

            using (StringReader sr = new StringReader(data))
            {
                // 첫 줄은 태그이므로 무시
                string line = sr.ReadLine();
                //한줄씩 읽기
                while ((line = sr.ReadLine()) != null)
                {
                    if (string.IsNullOrEmpty(line) == false)
                    {
                        string[] str = line.Split(';');

                        long idx;
                        // Skips lines whose first field is not a whole number or whose name field
                        // is missing or empty; a repeated id keeps its first text and logs a
                        // warning.
                        if (long.TryParse(str[0], out idx) && str.Length > 1 && string.IsNullOrEmpty(str[1]) == false)
                        {
                            if (languageDict.ContainsKey(idx))
                            {
                                Debug.LogWarningFormat("{0}.{1} 언어파일 {2}키값 중복됨!!", type, currentLanguage, idx);
                            }
                            else
                            {
                                LanguageString value;
                                if (str.Length > 1)
                                {
                                    // Each [n] in the text becomes a platform newline.
                                    value.name = str[1].Replace("[n]", System.Environment.NewLine);
                                }
                                else
                                {
                                    value.name = idx.ToString();
                                }

                                // Missing trailing fields take the id's text; for example
                                // 12;Sword;Sharp gives name Sword, desc Sharp, and desc2 and desc3
                                // both "12".
                                if (str.Length > 2)
                                {
                                    value.desc = str[2].Replace("[n]", System.Environment.NewLine);
                                }
                                else
                                {
                                    value.desc = idx.ToString();
                                }

                                if (str.Length > 3)
                                {
                                    value.desc2 = str[3].Replace("[n]", System.Environment.NewLine);
                                }
                                else
                                {
                                    value.desc2 = idx.ToString();
                                }

                                if (str.Length > 4)
                                {
                                    value.desc3 = str[4].Replace("[n]", System.Environment.NewLine);
                                }
                                else
                                {
                                    value.desc3 = idx.ToString();
                                }

                                languageDict.Add(idx, value);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Parses lines keyed by their first field; unlike ParsingFromInteger it adds to an existing
    /// dictionary, so a second parse of the same category appends new keys and warns on repeated
    /// ones.
    /// </summary>
    void ParsingFromString(LanguageDefine.Type type, string data)
    {
        Dictionary<string, LanguageString> languageDict;
        if (!stringLanguageDict.TryGetValue(type, out languageDict))
        {
            languageDict = new Dictionary<string, LanguageString>();
            stringLanguageDict.Add(type, languageDict);
        }

        using (StringReader sr = new StringReader(data))
        {
            // 첫 줄은 태그이므로 무시
            string line = sr.ReadLine();
            //한줄씩 읽기
            while ((line = sr.ReadLine()) != null)
            {
                if (string.IsNullOrEmpty(line) == false)
                {
                    string[] str = line.Split(';');

                    // Each line is expected to hold at least four semicolon-separated fields,
                    // since fields 1 to 3 are read without a length check; lines with an empty key
                    // or name are logged whole and skipped.
                    if (string.IsNullOrEmpty(str[0]) == false && string.IsNullOrEmpty(str[1]) == false)
                    {
                        string key = str[0];
                        if (languageDict.ContainsKey(key))
                        {
                            Debug.LogWarningFormat("{0}.{1} 언어파일 {2}키값 중복됨!!", type, currentLanguage, key);
                        }
                        else
                        {
                            LanguageString value;
                            value.name = str[1].Replace("[n]", System.Environment.NewLine);
                            value.desc = str[2].Replace("[n]", System.Environment.NewLine);
                            value.desc2 = str[3].Replace("[n]", System.Environment.NewLine);
                            value.desc3 = str[3].Replace("[n]", System.Environment.NewLine);
                            languageDict.Add(key, value);
                        }
                    }
                    else
                    {
                        Debug.LogWarning(line);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Guarded by Initialized, so only the first call after Awake or Restart does any work.
    /// </summary>
    private void Initialize()
    {
        if (Initialized)
        {
            return;
        }

        // Reloads the language from the option, overriding what Awake chose, and narrows anything
        // other than English, Korean or Japanese to English.
        currentLanguage = (SystemLanguage)OptionManager.Language;
        if (currentLanguage != SystemLanguage.English &&
            currentLanguage != SystemLanguage.Korean &&
            currentLanguage != SystemLanguage.Japanese)
        {
            currentLanguage = SystemLanguage.English;
        }

        // The SmartLocalization culture follows the device, independently of currentLanguage, so
        // the plugin and the text tables can use different languages.
        SmartCultureInfo defaultDeviceCulture = LanguageManager.Instance.GetDeviceCultureIfSupported();

        if (defaultDeviceCulture != null)					// could find a match for the device language?
        {
            LanguageManager.Instance.ChangeLanguage(defaultDeviceCulture);
        }
        else												// no matches found
        {
            Debug.Log("The device language is not available in the current application. Loading default.");
        }

        // Key and language lists are copied only when the plugin has at least one language;
        // otherwise they keep whatever they held.
        if (LanguageManager.Instance.NumberOfSupportedLanguages > 0)
        {
            currentLanguageKeys = LanguageManager.Instance.GetAllKeys();
            availableLanguages = LanguageManager.Instance.GetSupportedLanguages();
        }
        else
        {
            Debug.LogError("No languages are created!, Open the Smart Localization plugin at Window->Smart Localization and create your language!");
        }

        // Attaching LanguageManager under GameFramework ties its lifetime to that object; without
        // a GameFramework it is kept across scene loads instead.
        if (GameFramework.Instance != null)
        {
            LanguageManager.Instance.gameObject.transform.SetParent(GameFramework.Instance.transform);
        }
        else
        {
            DontDestroyOnLoad(LanguageManager.Instance.gameObject);
        }
        Initialized = true;
    }

    // ** 언어 읽기
    public SmartCultureInfo CurrentlyLoadedCulture
    {
        // Reports the plugin's culture, which can differ from currentLanguage.
        get
        {
            return LanguageManager.Instance.CurrentlyLoadedCulture;
        }
    }
}
