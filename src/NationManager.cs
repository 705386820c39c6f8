/*
 * Shows one nation flag on every Image in nationObjects and decides the player's nation. Awake
 * loads the NationCode table. GetNationCodeIndex turns a country code into a row number, which
 * IconChage uses to pick from nationIcons, so that array must follow the table's row order. The
 * parameterless NationSetting derives nation and UI language from the device language, and
 * NationSelect stores a chosen code. Both then redraw from the stored nation, while
 * NationSetting(string) only redraws.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;


public class NationManager : MonoBehaviour
{
    public Sprite[] nationIcons;
    public Image[] nationObjects;
    /// <summary>
    /// Rows of the nation table, compared by their country_code column.
    /// </summary>
    private List<Dictionary<string, object>> nationCode;      //국적 설정 CSV

    private void Awake()
    {
        nationCode = CSVReader.Read("NationCode");
    }

    // Use this for initialization
    void Start()
    {
    }
    /// <summary>
    /// Redraws the icons for the given code without storing it in UserData.
    /// </summary>
    public void NationSetting(string code)
    {
        IconChage(GetNationCodeIndex(code));
    }

    /// <summary>
    /// Stores the code as the player's nation and redraws; unlike the parameterless NationSetting,
    /// it leaves the UI language as it is.
    /// </summary>
    public void NationSelect(string nationCode)
    {
        UserData.SetUserNation(nationCode);
        // The icon comes from the value read back from UserData after storing, not from the
        // argument.
        IconChage(GetNationCodeIndex(UserData.GetUserNation()));
    }

    /// <summary>
    /// Puts the same sprite on every Image in nationObjects; type indexes nationIcons, so it must
    /// be below that array's length.
    /// </summary>
    public void IconChage(int type)
    {
        for (int i = 0; i < nationObjects.Length; i++)
        {
            nationObjects[i].sprite = nationIcons[type];
        }
    }

    /// <summary>
    /// Linear search of the first 211 rows; index counts the rows passed before the first match, so
    /// a code in row 5 returns 5. With no match the loop finishes and returns 211. The table needs
    /// at least 211 rows, since reading a missing row throws.
    /// </summary>
    public int GetNationCodeIndex(string code)
    {
        int index = 0;
        for (int i = 0; i < 211; i++)
        {
            if (nationCode[i]["country_code"].ToString() == code)
            {
                break;
            }
            index++;
        }
        return index;
    }

    /// <summary>
    /// Chooses nation and UI language from Application.systemLanguage; it is the only entry point
    /// here that also changes the language, through LanguageManager.Instance.
    /// </summary>
    public void NationSetting()
    {
        string nation = Application.systemLanguage.ToString();
        Debug.Log(nation);
        // Each case stores a two-letter nation code and requests a UI language. Catalan, Faroese
        // and Spanish get Spanish. Chinese and ChineseSimplified get ChineseSimplified, and
        // ChineseTraditional gets ChineseTraditional. Japanese, Korean and Russian get their own
        // language, and every other case gets English.
        switch (Application.systemLanguage)
        {
            case SystemLanguage.Afrikaans:
                UserData.SetUserNation("ZA");
                LanguageManager.Instance.LanguageButton("English");
                break;
            case SystemLanguage.Arabic:
                UserData.SetUserNation("SA");
                LanguageManager.Instance.LanguageButton("English");
                break;
            // Basque stores nation ES like Catalan, Faroese and Spanish, but keeps the English UI.
            case SystemLanguage.Basque:
                UserData.SetUserNation("ES");
                LanguageManager.Instance.LanguageButton("English");
                break;
            case SystemLanguage.Belarusian:
                UserData.SetUserNation("BY");
                LanguageManager.Instance.LanguageButton("English");
                break;
            case SystemLanguage.Bulgarian:
                UserData.SetUserNation("BG");
                LanguageManager.Instance.LanguageButton("English");
                break;
            case SystemLanguage.Catalan:
                UserData.SetUserNation("ES");
                LanguageManager.Instance.LanguageButton("Spanish");
                break;
            // Chinese with no script given is treated like ChineseSimplified and shares nation CN.
            case SystemLanguage.Chinese:
                UserData.SetUserNation("CN");
                LanguageManager.Instance.LanguageButton("ChineseSimplified");
                break;
            case SystemLanguage.ChineseSimplified:
                UserData.SetUserNation("CN");
                LanguageManager.Instance.LanguageButton("ChineseSimplified");
                break;
            case SystemLanguage.ChineseTraditional:
                UserData.SetUserNation("TW");
                LanguageManager.Instance.LanguageButton("ChineseTraditional");
                break;
            case SystemLanguage.Czech:
                UserData.SetUserNation("CZ");
                LanguageManager.Instance.LanguageButton("English");
                break;
            case SystemLanguage.Danish:
                UserData.SetUserNation("DK");
                LanguageManager.Instance.LanguageButton("English");
                break;
            case SystemLanguage.Dutch:
                UserData.SetUserNation("NL");
                LanguageManager.Instance.LanguageButton("English");
                break;
            case SystemLanguage.English:
                UserData.SetUserNation("US");
                LanguageManager.Instance.LanguageButton("English");
                break;
            case SystemLanguage.Estonian:
                UserData.SetUserNation("EE");
                LanguageManager.Instance.LanguageButton("English");
                break;
            case SystemLanguage.Faroese:
                UserData.SetUserNation("ES");
                LanguageManager.Instance.LanguageButton("Spanish");
                break;
            case SystemLanguage.Finnish:
                UserData.SetUserNation("FI");
                LanguageManager.Instance.LanguageButton("English");
                break;
            case SystemLanguage.French:
                UserData.SetUserNation("FR");
                LanguageManager.Instance.LanguageButton("English");
                break;
            case SystemLanguage.German:
                UserData.SetUserNation("DE");
                LanguageManager.Instance.LanguageButton("English");
                break;
            case SystemLanguage.Greek:
                UserData.SetUserNation("GR");
                LanguageManager.Instance.LanguageButton("English");
                break;
            case SystemLanguage.Hebrew:
                UserData.SetUserNation("IL");
                LanguageManager.Instance.LanguageButton("English");
                break;
            case SystemLanguage.Hungarian:
                UserData.SetUserNation("HU");
                LanguageManager.Instance.LanguageButton("English");
                break;
            case SystemLanguage.Icelandic:
                UserData.SetUserNation("IS");
                LanguageManager.Instance.LanguageButton("English");
                break;
            case SystemLanguage.Indonesian:
                UserData.SetUserNation("ID");
                LanguageManager.Instance.LanguageButton("English");
                break;
            case SystemLanguage.Italian:
                UserData.SetUserNation("IT");
                LanguageManager.Instance.LanguageButton("English");
                break;
            case SystemLanguage.Japanese:
                UserData.SetUserNation("JP");
                LanguageManager.Instance.LanguageButton("Japanese");
                break;
            case SystemLanguage.Korean:
                UserData.SetUserNation("KR");
                LanguageManager.Instance.LanguageButton("Korean");
                break;
            case SystemLanguage.Latvian:
                UserData.SetUserNation("LV");
                LanguageManager.Instance.LanguageButton("English");
                break;
            case SystemLanguage.Lithuanian:
                UserData.SetUserNation("LT");
                LanguageManager.Instance.LanguageButton("English");
                break;
            case SystemLanguage.Norwegian:
                UserData.SetUserNation("NO");
                LanguageManager.Instance.LanguageButton("English");
                break;
            case SystemLanguage.Polish:
                UserData.SetUserNation("PL");
                LanguageManager.Instance.LanguageButton("English");
                break;
            case SystemLanguage.Portuguese:
                UserData.SetUserNation("PT");
                LanguageManager.Instance.LanguageButton("English");
                break;
            case SystemLanguage.Romanian:
                UserData.SetUserNation("RO");
                LanguageManager.Instance.LanguageButton("English");
                break;
            case SystemLanguage.Russian:
                UserData.SetUserNation("RU");
                LanguageManager.Instance.LanguageButton("Russian");
                break;
            case SystemLanguage.SerboCroatian:
                UserData.SetUserNation("HR");
                LanguageManager.Instance.LanguageButton("English");
                break;
            case SystemLanguage.Slovak:
                UserData.SetUserNation("SK");
                LanguageManager.Instance.LanguageButton("English");
                break;
            case SystemLanguage.Slovenian:
                UserData.SetUserNation("SI");
                LanguageManager.Instance.LanguageButton("English");
                break;
            case SystemLanguage.Spanish:
                UserData.SetUserNation("ES");
                LanguageManager.Instance.LanguageButton("Spanish");
                break;
            case SystemLanguage.Swedish:
                UserData.SetUserNation("SE");
                LanguageManager.Instance.LanguageButton("English");
                break;
            case SystemLanguage.Thai:
                UserData.SetUserNation("TH");
                LanguageManager.Instance.LanguageButton("English");
                break;
            case SystemLanguage.Turkish:
                UserData.SetUserNation("TR");
                LanguageManager.Instance.LanguageButton("English");
                break;
            case SystemLanguage.Ukrainian:
                UserData.SetUserNation("UA");
                LanguageManager.Instance.LanguageButton("English");
                break;
            case SystemLanguage.Vietnamese:
                UserData.SetUserNation("VN");
                LanguageManager.Instance.LanguageButton("English");
                break;
            // Unknown and every language without its own case fall back to US with English.
            case SystemLanguage.Unknown:
                UserData.SetUserNation("US");
                LanguageManager.Instance.LanguageButton("English");
                break;
            default:
                UserData.SetUserNation("US");
                LanguageManager.Instance.LanguageButton("English");
                break;
        }
        // Icons are redrawn from the stored nation, so they follow whichever case ran above.
        IconChage(GetNationCodeIndex(UserData.GetUserNation()));
    }
}
