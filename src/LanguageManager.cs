using UnityEngine;

/// <summary>
/// 언어 설정 : keeps the UI language in UserData and shows, in every localized group, the child
/// named after that language ("Korean", "English", "ChineseSimplified", "ChineseTraditional",
/// "Japanese", "Spanish", "Russian").
/// </summary>
public class LanguageManager : MonoBehaviour {

    static LanguageManager languageMgr;

    public static LanguageManager Instance
    {
        get
        {
            if (languageMgr == null)
            {
                languageMgr = new LanguageManager();
            }
            return languageMgr;
        }
    }

    // 언어별 UI 묶음 (자식 이름 = 언어)
    public GameObject[] languageObjects;
    public GameObject languagePanel;

    void Awake()
    {
        languageMgr = this;
    }

    public void LanguageButton(string language)
    {
        UserData.SetUserLanguage(language);
        LanguageSetting_171103();
        if (languagePanel != null)
        {
            languagePanel.SetActive(false);
        }
    }

    public void LanguageSetting_171103()
    {
        string language = UserData.GetUserLanguage();
        for (int i = 0; i < languageObjects.Length; i++)
        {
            for (int j = 0; j < languageObjects[i].transform.childCount; j++)
            {
                Transform child = languageObjects[i].transform.GetChild(j);
                child.gameObject.SetActive(child.name == language);
            }
        }
    }
}
