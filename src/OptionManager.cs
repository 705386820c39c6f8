/*
 * Handles the option screen buttons: the sound and notification toggles, mail, and the cloud save
 * and load confirmation panels. Each action is passed on to SoundManager, FireBaseManager,
 * UserData, UltimateMobileManager, AWS_Manager or GooglePlayManager.
 */
using UnityEngine;
using UnityEngine.UI;
public class OptionManager : MonoBehaviour
{
    public GameObject cloudSavePanel;
    public GameObject cloudLoadPanel;
    public GameObject cloudResultPanel;

    public GameObject loadingPanel;

    // 알림 켜짐,꺼짐
    public Image notificationImage;

    public Sprite[] OffnotificationImage;

    // 사운드 켜짐,꺼짐
    public Sprite[] bgmImage;
    public Sprite[] sfxImage;

    public Image[] soundButton;

    public bool isNotification = true;

    void Start()
    {

    }

    public void SoundSetting()
    {
        // A stored 0 sets the matching SoundManager flag to true and then runs that toggle
        // handler; GetInt also returns 0 when the key is missing. Any other stored value leaves
        // the sound settings untouched here.
        int isSfxonoff = PlayerPrefs.GetInt("SFX_OnOff");
        int isBgmonoff = PlayerPrefs.GetInt("BGM_OnOff");
        if (isSfxonoff == 0)
        {
            SoundManager.Instance.isSFX = true;
            SFX_OnOff();
        }
        if (isBgmonoff == 0)
        {
            SoundManager.Instance.isBGM = true;
            BGM_OnOff();
        }
    }

    public void SFX_OnOff()
    {
        // soundButton index 0 is the SFX button and index 1 is the BGM button, and each takes its
        // own pair of sprites.
        SoundManager.Instance.SetSFXOnOff(soundButton[0], sfxImage[0], sfxImage[1]);
    }

    public void BGM_OnOff()
    {
        SoundManager.Instance.SetBGMOnOff(soundButton[1], bgmImage[0], bgmImage[1]);
    }

    //----------------------------------------------------------------------------//
    /// <summary>
    /// 메세지 알림 on off
    /// </summary>
    public void Notification_OnOff()
    {
        // Flips isNotification and keeps four things in step: the push subscription, the saved
        // UserData flag, the icon (sprite 1 for off, sprite 0 for on) and local notifications.
        // Local notifications are cancelled when turning off and restarted with 0 when turning on.
        if (isNotification)
        {
            isNotification = false;

            FireBaseManager.Instance.FireBaseMessagingUnSubscribe();
            
            UserData.SetIsNotification(false);
            notificationImage.sprite = OffnotificationImage[1];
            UltimateMobileManager.Instance.LocalNotificationCancel();
        }
        else
        {
            isNotification = true;

            FireBaseManager.Instance.FireBaseMessagingSubscribe();

            UserData.SetIsNotification(true);
            notificationImage.sprite = OffnotificationImage[0];

            UltimateMobileManager.Instance.LocalNotificationStart(0);
        }
    }
    //---------------------------------------------------------------------------//

    #region 메일 보내기
    /// <summary>
    /// 메일 보내기 버튼
    /// </summary>
    public void MailPostButton()
    {
        UltimateMobileManager.Instance.IssueEmailPostButton();
    }

    #endregion

    #region 클라우드
    /// <summary>
    /// 클라우드 저장 버튼
    /// </summary>
    public void CloudSaveButton()
    {
        cloudSavePanel.SetActive(true);
    }
    /// <summary>
    /// 클라우드 로드 버튼
    /// </summary>
    public void CloudLoadButton()
    {
        cloudLoadPanel.SetActive(true);
    }

    /// <summary>
    /// 클러우드 저장 확인 
    /// </summary>
    public void SaveStartButton()
    {
        cloudSavePanel.SetActive(false);
        AWS_Manager.Instance.UserDataSynchronizeAsync();
        // The Cognito sync runs everywhere; the cloud save itself is only wired for Android.
        if (Application.platform == RuntimePlatform.Android)
        {
            GooglePlayManager.Instance.UserDataSaveGame();
        }
    }

    /// <summary>
    /// 클라우드 로드 확인 버튼
    /// </summary>
    public void LoadStartButton()
    {
        // The panel closes on every platform, but the load only runs on Android.
        cloudLoadPanel.SetActive(false);
        if (Application.platform == RuntimePlatform.Android)
        {
            GooglePlayManager.Instance.UserDataLoadGame();
        }
    }

    #endregion
}
