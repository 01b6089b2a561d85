/*
 * Loads the language table from a CSV asset into Localization once, keeps a single persistent
 * instance, and switches Localization.language whenever currentLanguage changes or reLoad is
 * ticked. The enum value indexes langNames, so the array order must match the enum: English 0,
 * Polski 1.
 */
using UnityEngine;


[ExecuteInEditMode]
public class LocalizationManager : MonoBehaviour {

    public enum Languages { 
        English  = 0,
        Polski = 1
    }
    public TextAsset languagesFile;
    public Languages currentLanguage = Languages.English;
    private Languages prevLang;
    public bool reLoad = false;
    public static LocalizationManager Instance;
    // Use this for initialization
    void Awake () {
        if (Instance == null) {
            Localization.LoadCSV(languagesFile);
            Localization.language = langNames[(int)currentLanguage];
            prevLang = currentLanguage;
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else {
            DestroyImmediate(gameObject);
        }
    }
	
	// Update is called once per frame
	void Update () {
        if (prevLang != currentLanguage) {
            prevLang = currentLanguage;
            Localization.language = langNames[(int)currentLanguage];
        }

        // reLoad is a one-shot flag: it rereads the CSV, then reapplies the current language.
        if (reLoad) {
            reLoad = false;
            Localization.LoadCSV(languagesFile);
            Localization.language = langNames[(int)currentLanguage];
        }
	}

    public string[] langNames = { "ENGLISH", "POLSKI"};
}
