using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// 광고 : rewarded ads pay their stars through the reward panel once watched to the end; the
/// day-reward ad also closes the day-reward panel, and the stage ad opens the stage it was offered
/// for. Interstitials and the banner stop once no-ads is bought.
/// </summary>
public class AdsManager : MonoBehaviour {

    static AdsManager adsMgr;

    public static AdsManager Instance
    {
        get
        {
            if (adsMgr == null)
            {
                adsMgr = new AdsManager();
            }
            return adsMgr;
        }
    }

    public string gameId;
    public string rewardedPlacement = "rewardedVideo";
    public string videoPlacement = "video";
    public string interstitialPlacement = "interstitial";
    public string bannerPlacement = "banner";

    public RewardStarManager rewardMgr;
    public TimeManager timeMgr;
    public StageSetting stageSetting;

    void Awake()
    {
        adsMgr = this;
        DontDestroyOnLoad(this);
        Advertisement.Initialize(gameId);
    }

    /// <summary>
    /// 보상형 광고 : reward stars are given only when the ad was watched to the end.
    /// </summary>
    public void UnityAdsStart(int reward, string type)
    {
        if (!Advertisement.IsReady(rewardedPlacement))
        {
            return;
        }
        ShowOptions options = new ShowOptions();
        options.resultCallback = (ShowResult result) =>
        {
            if (result == ShowResult.Finished)
            {
                if (reward > 0)
                {
                    StartCoroutine(rewardMgr.RewardPanelStart(reward));
                }
                if (type == "DayReward")
                {
                    timeMgr.DayRewardPanelOff();
                }
                else if (type == "StageUnLock")
                {
                    stageSetting.ADS_Clear();
                }
            }
        };
        Advertisement.Show(rewardedPlacement, options);
    }

    /// <summary>
    /// 스테이지 광고 창 버튼 : an ad opens the stage offered on the stage grid.
    /// </summary>
    public void StageUnLockAdsStart()
    {
        UnityAdsStart(0, "StageUnLock");
    }

    /// <summary>
    /// 전면 광고 : skipped after no-ads is bought; isVideo picks the video placement.
    /// </summary>
    public void ShowInterstitialAd(bool isVideo)
    {
        if (UserData.GetIsAds() || UserData.GetNoAds_x2Get())
        {
            return;
        }
        string placement = isVideo ? videoPlacement : interstitialPlacement;
        if (Advertisement.IsReady(placement))
        {
            Advertisement.Show(placement, new ShowOptions());
        }
    }

    public void NoAdsBuy()
    {
        Advertisement.Banner.Hide(true);
    }

    public void DismissBanner()
    {
        Advertisement.Banner.Hide();
    }

    public void ResumeBanner()
    {
        if (UserData.GetIsAds() || UserData.GetNoAds_x2Get())
        {
            return;
        }
        Advertisement.Banner.Show(bannerPlacement);
    }
}
