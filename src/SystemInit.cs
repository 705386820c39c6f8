using UnityEngine;
using System.Collections;

/// <summary>
/// 게임 시작 : at launch it sets up the player's data, language, sound, shop, timers and ranking,
/// then ends the loading with SystemManager.LoadEnd and shows the title. It also takes the result of
/// the Facebook login into the player's data and UI.
/// </summary>
public class SystemInit : MonoBehaviour {

    // 개발자 맵 로드 모드 (맵툴의 크기 변경시 타일을 비우지 않음)
    public bool isDev_MapLoad;

    public SystemManager systemMgr;
    public NationManager nationMgr;
    public OptionManager optionMgr;
    public FaceBookManager FBMgr;
    public BrainPointRankManager brainPointMgr;
    public ColorShopController colorShopController;
    public Purchaser purchaser;
    public FreeStarADS_TimeManager freeStarTimeMgr;

    IEnumerator Start()
    {
        systemMgr.loadingPanel.SetActive(true);
        // 다른 매니저들의 Start 가 끝난 후 시작
        yield return null;

        if (UserData.Instance.adsFirst)
        {
            // 첫 실행 : 기기 언어로 국가와 언어 설정
            nationMgr.NationSetting();
        }
        else
        {
            nationMgr.NationSetting(UserData.GetUserNation());
            LanguageManager.Instance.LanguageSetting_171103();
        }

        optionMgr.SoundSetting();
        optionMgr.isNotification = UserData.GetIsNotification();
        optionMgr.notificationImage.sprite = optionMgr.OffnotificationImage[UserData.GetIsNotification() ? 0 : 1];

        UI_DataManager.Instance.SetUserStarCounting(0, UserData.GetUserStar());
        UI_DataManager.Instance.SetUserInfoSetting();
        UI_DataManager.Instance.SetMyMapCountText();
        colorShopController.ColorShopNoticeLoad();

        systemMgr.ChapterSetting();
        systemMgr.ChapterinfoSetting();

        purchaser.InAppPurchaserInit();

        // 선물상자, 무료 별 타이머 이어서 진행
        if (PlayerPrefs.HasKey("SaveLastTime"))
        {
            systemMgr.timeMgr.NowTimeDateLoad();
        }
        else
        {
            systemMgr.timeMgr.ClearTimeInfo();
        }
        if (PlayerPrefs.HasKey("SaveFreeADSLastTime"))
        {
            freeStarTimeMgr.NowTimeDateLoad();
        }
        else
        {
            freeStarTimeMgr.ClearTimeInfo();
        }
        systemMgr.timeMgr.DayRewardCheck();

        brainPointMgr.UserInfoHashExists(UserData.GetUniqueID());
        brainPointMgr.StageModeGetMyRank();

        // 페이스북 연동 유저는 다시 로그인
        if (UserData.Instance.saveData.isFBConnect)
        {
            FBMgr.FBInit();
        }

        systemMgr.loadingPanel.SetActive(false);
        systemMgr.LoadEnd();
        systemMgr.MainTitleStart();
    }

    /// <summary>
    /// 페이스북 로그인 결과 : the Facebook name, country and id become the player's.
    /// </summary>
    public void FaceBookLoginCallBack(bool isLogin, string name, string nation, string id)
    {
        if (!isLogin)
        {
            return;
        }
        UserData.Instance.FBMyID = id;
        UserData.Instance.saveData.isFBConnect = true;
        UserData.SetUserName(name);
        nationMgr.NationSelect(nation);

        UI_DataManager.Instance.SetUserInfoSetting();
        FBMgr.OptionFBLoginCheck();
        brainPointMgr.FaceBookLoginButtonSetting();

        AWS_Manager.Instance.S3_FB_UserIDSave(id);
        brainPointMgr.TESTHashID_POST(UserData.GetUniqueID(), UserData.GetUserName(), UserData.GetUserNation(), id);
    }
}
