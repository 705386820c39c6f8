/*
 * Gathers device and user details into a multi-line text report, and on start logs a test string
 * with its non-alphanumeric characters removed. Each Get method returns one "Label : value" line
 * that ends in a newline, so the results can be joined without extra separators. MailBody reads
 * the clock from UnbiasedTime and the ID from UserData, so both singletons must be ready before it
 * is called.
 */
using UnityEngine;
using System;
using System.Text.RegularExpressions;

public class EmailPostManager : MonoBehaviour
{
    public string eMailAddress = "support@studio.example";
    public string subject = "[ColorPop]";

    // Use this for initialization
    void Start ()
    {
        Test1();
    }
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    public void EmailPostStart()
    {
    }
    //cpu,os정보, 
    public string GetPlatform()
    {
        // Only Android and iPhone players are told apart; the editor and every other platform fall
        // through to the PC line.
        if (Application.platform == RuntimePlatform.Android)
        {
            return "Platform : Android\n";
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return "Platform : ios\n";
        }
        else
        {
            return "Platform : PC\n";
        }
    }
    public string GetNowDayTime()
    {
        return "Time : " + UnbiasedTime.Instance.Now().ToString() + "\n";
    }
    public string GetUserID()
    {
        return "ID : " + UserData.Instance.userId + "\n";
    }
    public string GetSystemLanguage()
    {
        return "Language : " + Application.systemLanguage.ToString() + "\n";
    }
    public string GetAppVersion()
    {
        return "Ver : " + Application.version.ToString() + "\n";
    }
    public string GetDeviceModel()
    {
        return "모델명 : " + SystemInfo.deviceModel.ToString() + "\n";
    }
    public string GetOperatingSystem()
    {
        return "OS : " + SystemInfo.operatingSystem.ToString() + "\n";
    }

    public string MailBody()
    {
        // The lines come in the order time, OS, version, model, language, ID, and the body ends
        // with the ID line's newline.
        string body =
            GetNowDayTime() +
            GetOperatingSystem() +
            GetAppVersion() +
            GetDeviceModel() + 
            GetSystemLanguage() +
            GetUserID();

        return body;
    }

    public void Test1()
    {
        string target = "@@@@@@@dead dadDDD아주";
        // The pattern keeps only ASCII letters and digits, so spaces, symbols and non-Latin
        // letters are all removed.
        target = Regex.Replace(target, @"[^a-zA-Z0-9]", string.Empty, RegexOptions.IgnorePatternWhitespace);
        Debug.Log(target);
    }
}
