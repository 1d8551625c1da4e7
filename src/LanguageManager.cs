/*
 * Holds the localized strings for one language and serves them by key. It keeps its own instance,
 * found or created on first use, which survives scene loads. On Awake it picks a language, turning
 * any auto-detected language other than Chinese into English. It then loads that language's JSON
 * file from Resources into a flat map of keys to strings.
 */
using UnityEngine;
using System.Collections.Generic;
using MiniJSON;

public class LanguageManager : MonoBehaviour {

    //when do the project -- submit the store. Should check this if language should auto Detect.
    public bool autoDetect = false;
    public SystemLanguage language = SystemLanguage.English;
    public Dictionary<string, string> languageDict = new Dictionary<string, string>();
    private string languagePath = "Languages/";

    private static LanguageManager _instance = null;

    public static LanguageManager inst
    {
        get
        {
            if (_instance == null)
            {
                _instance = GameObject.FindObjectOfType(typeof(LanguageManager)) as LanguageManager;

                if (_instance == null)
                {
                    Debug.LogWarning("LanguageManager is not in this Scene");
                    GameObject temp = new GameObject("LanguageManager");
                    _instance = temp.AddComponent<LanguageManager>();
                }
            }
            return _instance;
        }
    }

    void Awake()
    {
        DontDestroyOnLoad(this);
        if (autoDetect)
        {
            language = Application.systemLanguage;
            if (language != SystemLanguage.Chinese)
            {
                language = SystemLanguage.English;
            }
        }
        LoadLanguage(language);
    }

    public void LoadLanguage(SystemLanguage language)
    {
        // The path is the enum name under Languages/, for example Languages/English. If the file
        // is missing, the strings already loaded stay unchanged.
        string path = languagePath + language.ToString();
        TextAsset textLanguage = Resources.Load(path, typeof(TextAsset)) as TextAsset;

        if (textLanguage == null)
        {
            Debug.LogWarning(language + " not exit! ");
            return;
        }

        // Clearing first is needed because Add throws on a key already present from the previous
        // language.
        languageDict.Clear();

        // The file must deserialize to a JSON object, and each of its values is stored through
        // ToString.
        Dictionary<string, object> textJson = Json.Deserialize(textLanguage.text) as Dictionary<string, object>;

        foreach (string key in textJson.Keys)
        {
            languageDict.Add(key, textJson[key].ToString());
        }

    }

    public string GetValue(string key)
    {
        // A missing key returns the key itself. In a stored string, the two-character sequence
        // backslash-n becomes a real newline.
        if (languageDict.ContainsKey(key))
        {
            return languageDict[key].Replace("\\n", "\n");
        }
        return key;
    }

    public string GetValue(string key, params object[] values)
    {
        if (languageDict.ContainsKey(key))
        {
            string value = languageDict[key];
            // Each argument replaces its numbered marker, so "Depth {0}m" with 120 becomes "Depth
            // 120m".
            for (int i = 0; i < values.Length; ++i)
            {
                value = value.Replace("{" + i + "}", values[i].ToString());
            }
            return value.Replace("\\n", "\n");
        }
        return key;
    }

    void OnDestroy()
    {
        _instance = null;
    }

}
