/*
 * Keeps one object alive across scene loads to handle mobile services: local notifications, ad
 * gating, mailto report links and screenshot sharing. Awake records the instance that Instance
 * returns. Sharing runs as a coroutine that waits for the end of the frame, reads the screen into
 * a texture and saves it as a PNG under the persistent data path. On Android it then opens a
 * system share chooser with that file, and after a one-second pause it raises postEnd so listeners
 * know sharing has finished.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.IO;

public class UltimateMobileManager : MonoBehaviour
{
    public delegate void SharePostEnd();
    /// <summary>
    /// Raised at the end of FaceBookPosting; it is invoked without a null check, so a handler must
    /// be subscribed before a share starts.
    /// </summary>
    public static event SharePostEnd postEnd;

    public string eMailAddress = "support@colorpop.example";
    public string suject_map = "[ColorPop] - Map";
    public string suject_issue = "[ColorPop] - issue";

    private static UltimateMobileManager ultimateMobileMgr;

    /// <summary>
    /// Returns the object that Awake stored; if Instance is read before any Awake has run, it
    /// builds one with new instead.
    /// </summary>
    public static UltimateMobileManager Instance
    {
        get
        {
            if( ultimateMobileMgr == null)
            {
                ultimateMobileMgr = new UltimateMobileManager();
            }
            return ultimateMobileMgr;
        }
    }

    private int bannerAdsInfo;
    /// <summary>
    /// Holds the id from the most recent Schedule call, so LocalNotificationCancel can only cancel
    /// the latest notification scheduled.
    /// </summary>
    private int notificationId;

    private string leaderBoard_Id = "Trophy";

    /// <summary>
    /// Title and message handed to LocalNotification.Schedule when a notification is scheduled.
    /// </summary>
    public string localNotificationTilte;
    public string localNotificationMessage;

    public Texture2D shareImage;
    public Texture2D testicon;

    /// <summary>
    /// Ad unit ids are kept per platform, one for Android and one for iOS.
    /// </summary>
    private string adUnitId  = "YOUR_ANDROID_AD_UNIT_ID";         //Android
    private string iosAdUnitId = "YOUR_IOS_AD_UNIT_ID";        //IOS

    /// <summary>
    /// Each of the five flags belongs to one interstitial slot and is set by the matching
    /// EventAdClose handler.
    /// </summary>
    private bool isDostory1;
    private bool isDostory2;
    private bool isDostory3;
    private bool isDostory4;
    private bool isDostory5;

    private bool isInit;
    
    void Awake()
    {
        // Assigning here, before any Start runs, makes this scene object the one Instance hands
        // out.
        ultimateMobileMgr = this;
        DontDestroyOnLoad(this);
    }

    void Start()
    {

    }

    public void InterstitialInit_01()
    {
        
    }

    public void InterstitialInit_02()
    {
        
    }

    public void InterstitialInit_03()
    {
        
    }

    public void InterstitialInit_04()
    {
        
    }

    public void InterstitialInit_05()
    {
        
    }

    void AdMobInit()
    {
    }

    /// <summary>
    /// When slot 1's ad closes, this marks the slot and calls its init method to prepare the next
    /// ad; EventAdClose2 to EventAdClose5 do the same for slots 2 to 5.
    /// </summary>
    public void EventAdClose(object sender, EventArgs args)
    {
        isDostory1 = true;
        InterstitialInit_01();
    }

    public void EventAdClose2(object sender, EventArgs args)
    {
        isDostory2 = true;
        InterstitialInit_02();
    }

    public void EventAdClose3(object sender, EventArgs args)
    {
        isDostory3 = true;
        InterstitialInit_03();
    }

    public void EventAdClose4(object sender, EventArgs args)
    {
        isDostory4 = true;
        InterstitialInit_04();
    }

    public void EventAdClose5(object sender, EventArgs args)
    {
        isDostory5 = true;
        InterstitialInit_05();
    }

    public void UltimateInit()
    {
        AdMobInit();
    }

    public void ShowAchievmentUI()
    {
        
    }

    public void AchievementUnlock(string achid)
    {
        
    }
    
    public void ShowLeaderBoardUI()
    {
        
    }

    public void SetLeaderBoardScore(int count)
    {

        
    }

    public void AdmobShowBanner()
    {
        // Editor runs return here, so the banner calls only go further on a device build.
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
        {
            return;
        }

        if (isInit)
        {
        }
    }

    public void AdmobHideBanner()
    {
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
        {
            return;
        }

        if (isInit)
        {
        }
    }

    public void InterstitialAdStart(int type)
    {
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
        {
            return;
        }

        // If UserData reports either no-ads flag as set, this logs NOADS and shows no
        // interstitial.
        if (UserData.GetIsAds() || UserData.GetNoAds_x2Get())
        {
            Debug.Log("NOADS");
            return;
        }
    }

    private void HandleOnInterstitialClosed()
    {
        Debug.Log("Interstitial Ad was closed");

    }

    private void HandleOnInterstitialLoadFail()
    {
        Debug.Log("Interstitial is failed to load");
        
    }

    private void HandleOnInterstitialLoaded()
    {
        Debug.Log("Interstitial ad content ready");
        
    }
    
    public void LocalNotificationStart(int time)
    {
        // The returned id is kept so a later cancel can target this notification.
        notificationId = LocalNotification.Schedule(localNotificationTilte, localNotificationMessage, time);
    }

    public void LocalNotificationCancel()
    {
        LocalNotification.Cancel(notificationId);
    }

    public void UserDataCluodSave()
    {


    }

    public void UserDataIosCluodSave()
    {
    }

    public void BestMapEmailPostButton()
    {
        Debug.Log(BestMapEmailBody());
        StartCoroutine(BestMapEmailPost());
    }

    IEnumerator BestMapEmailPost()
    {
        // Waiting for the end of the frame lets the current frame finish before the mail app is
        // opened.
        yield return new WaitForEndOfFrame();
        
        // Builds a mailto link from the address field, the map subject and the body text.
        Application.OpenURL("mailto:" + eMailAddress+"?subject=" + suject_map + "&body=" + BestMapEmailBody());
    }

    public string BestMapEmailBody()
    {
        string body = "---------------------------------------------";
        return body;
    }

    public void IssueEmailPostButton()
    {
        StartCoroutine(IssueEmailPost());
    }

    IEnumerator IssueEmailPost()
    {
        yield return new WaitForEndOfFrame();
        
        Application.OpenURL("mailto:help@publisher.example?subject=" + suject_issue + "&body=" + IssueEmailBody());
    }

    public string IssueEmailBody()
    {
        // Requires an EmailPostManager component on the same GameObject, whose MailBody text is
        // appended below the divider line.
        string body = "---------------------------------------------\n" + GetComponent<EmailPostManager>().MailBody();
        return body;
    }

    public void PostScreenShot()
    {
        StartCoroutine(ScreenShotPosting());
    }

    public IEnumerator ScreenShotPosting()
    {
        yield return new WaitForEndOfFrame();
    }

    void HandleOnShareIntentCallback(bool status, string package)
    {
    }


    public void SNSShare(int type)
    {
        StartCoroutine(FaceBookPosting());          //스크린 샷 캡쳐
    }

    public IEnumerator FaceBookPosting()       //캡쳐 후 카카오톡 or 페이스북 화면 띄운다
    {
        yield return new WaitForEndOfFrame();
        
        // RGB24 without mipmaps and sized to the full screen, so ReadPixels can copy the whole
        // rendered frame from the origin.
        Texture2D _screenShot = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        _screenShot.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        // Apply uploads the pixels just read, so the texture holds the captured frame.
        _screenShot.Apply();
        shareImage = _screenShot;
        byte[] screenshot = _screenShot.EncodeToPNG();

        // Each share overwrites the same ShareImage.png file in persistent storage.
        var path = Application.persistentDataPath + "/ShareImage.png";
        System.IO.File.WriteAllBytes(path, screenshot); 
        POSTStart(path, _screenShot);
        Destroy(_screenShot);

        // The one-second pause gives the share chooser time to open before postEnd is raised.
        yield return new WaitForSeconds(1.0f);

        postEnd();        //종료
    }

    void POSTStart(string path, Texture2D _textureShareImage)     //공유 시작
    {
        // Android-only Java interop: other platforms keep the saved picture and open no chooser.
        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
        intentObject.Call<AndroidJavaObject>("setType", "image/*");

        AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
        AndroidJavaObject fileObject = new AndroidJavaObject("java.io.File", path);
        AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("fromFile", fileObject);

        bool fileExist = fileObject.Call<bool>("exists");
        Debug.Log("[GeneralShare] File exist : " + fileExist);
        Debug.Log("[GeneralShare] file path : " + uriObject.Call<string>("getPath"));

        // The image is attached as EXTRA_STREAM only when the file exists; otherwise the chooser
        // opens with no attachment.
        if (fileExist)
        {
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
        }

        // The chooser is started from Unity's current activity, read as a static field of
        // UnityPlayer.
        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");

        AndroidJavaObject chooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, "Share Via");
        currentActivity.Call("startActivity", chooser);

    }

    public IEnumerator TwitterPosting()
    {
        yield return new WaitForEndOfFrame();
    }
}
