/*
 * Runs a one-hour gift countdown as a coroutine that ticks once a second, hiding the gift timer
 * objects while it runs and showing them again at zero. On pause or quit the remaining seconds and
 * an unbiased timestamp go to PlayerPrefs; on resume the elapsed time is subtracted to restart or
 * clear the countdown. A daily reward compares today's yyyyMMdd number with the stored last day,
 * advances a 1–7 cycle, toggles the panel's child objects to match, and pays stars directly or
 * through an ad. A separate gift button grants a random star amount.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TimeManager : MonoBehaviour
{
    public float nowTimeH = 0;
    public float nowTimeM = 0;
    public float nowTimeS = 0;
    public Text testTime;
    public Text testTime2;
    short nowYear = 0;
    short nowMonth = 0;
    short nowDay = 0;
    short nowHour = 0;
    short nowMin = 0;
    short nowSec = 0;
    public GameObject dayRewardPanel;
    public GameObject dayRewardCounts;
    public GameObject dayRewardBilnds;
    public GameObject dayRewardToday;
    public bool isFirst = true;
    IEnumerator timeStart;
    public GameObject timerObject;
    public GameObject timerObject2;
    public GameObject timerObject3;
    public GameObject giftPanel;
    public RewardStarManager rewardMgr;

    public ZplayPromoSdkPlugin promoMgr;
    void Awake()
    {
        // Every start and stop uses this one enumerator, so Awake must run first. A restart
        // resumes the same enumerator rather than a fresh one.
        timeStart = TimerStart();
    }
    // Use this for initialization
    void Start()
    {

    }

    public IEnumerator TimerStart()
    {
        while (true)
        {
            // Seconds drop before any check, so StartCoroutine runs one tick at once.
            // GiftButtonMove(false) on every tick keeps the gift timer objects hidden while
            // counting.
            nowTimeS--;
            GiftButtonMove(false);
            if (nowTimeS < 1)
            {
                if (nowTimeM < 1)
                {
                    if (nowTimeH < 1)
                    {
                        // At 0:0:0 the coroutine is stopped and not resumed, so the objects shown
                        // next stay visible until TimeStart runs again.
                        GetComponent<TimeManager>().StopCoroutine(timeStart);
                        GiftButtonMove(true);
                    }
                    else
                    {
                        // Example: H=1, M=0, S=1 ticks to S=0, giving M=60, H=0. The next tick
                        // makes S=-1, which the branch below turns into 59 and M=59.
                        nowTimeM = 60;
                        nowTimeH--;
                    }
                }
                else if (nowTimeS < 0)
                {
                    // A minute boundary takes two ticks. From M=1, S=1 the first tick leaves S=0
                    // unchanged, and the second gives S=-1, which becomes S=59, M=0.
                    nowTimeS = 59;
                    nowTimeM--;
                }
            }
            yield return new WaitForSeconds(1);
        }
    }
    public void TimeStart()
    {
        GiftButtonMove(false);
        nowTimeH = 0;
        nowTimeM = 59;
        nowTimeS = 59;
        // The first tick runs inside StartCoroutine, so GetSumTime below already reads 3598 rather
        // than 3599.
        GetComponent<TimeManager>().StartCoroutine(timeStart);
        AnalyticsManager.Instance.GiftBoxClickEvent();
        // The local notification is scheduled for the remaining seconds, and only when the user
        // has notifications on.
        if (UserData.GetIsNotification() && GetSumTime() > 0)
        {
            UltimateMobileManager.Instance.LocalNotificationStart((int)GetSumTime());
        }
    }

    public void GiftButtonMove(bool isAcitve)
    {
        if (isAcitve)
        {
            timerObject.SetActive(true);
            timerObject2.SetActive(true);
            timerObject3.SetActive(true);
        }
        else
        {
            timerObject.SetActive(false);
            timerObject2.SetActive(false);
            timerObject3.SetActive(false);
        }
        
    }

    public float[] timeHMS = new float[3];
    public string GetNowTime()
    {
        // Hours are left out and nothing is zero-padded, so 5 minutes 7 seconds reads "5 : 7".
        return nowTimeM + " : " + nowTimeS;
    }
    public float GetSumTime()
    {
        // Example: 0 h 20 m 5 s gives 1205 seconds.
        float time = nowTimeH * 3600 + nowTimeM * 60 + nowTimeS;
        return time;
    }
    public void NowTimeDataSave()
    {
        PlayerPrefs.SetFloat("SaveSumTime", GetSumTime());
        // The time is written with ToString and read back with DateTime.Parse, both using the
        // current culture, so the round trip depends on the culture not changing between save and
        // load.
        PlayerPrefs.SetString("SaveLastTime", UnbiasedTime.Instance.Now().ToString());
        PlayerPrefs.Save();
    }
    public void NowTimeDateLoad()
    {
        // Stopping first keeps a resume from running the enumerator twice.
        GetComponent<TimeManager>().StopCoroutine(timeStart);
        float time = 0;
        string timeData;
        
        time = PlayerPrefs.GetFloat("SaveSumTime");
        timeData = PlayerPrefs.GetString("SaveLastTime");
        System.DateTime lastTime = System.DateTime.Parse(timeData);

        System.TimeSpan datetime = UnbiasedTime.Instance.Now() - lastTime;
        // Example: 1800 seconds saved and 600 elapsed leaves subTime 1200, which splits into H=0,
        // M=20, S=0 before the countdown restarts.
        if (time > (float)datetime.TotalSeconds)
        {
            float subTime = time-(float)datetime.TotalSeconds;
            nowTimeH = 0;
            nowTimeM = 0;
            if (System.Math.Truncate(subTime / 3600) > 0)
            {
                nowTimeH = (float)System.Math.Truncate(subTime / 3600);
            }
            if (System.Math.Truncate((subTime - (nowTimeH * 3600)) / 60) > 0)
            {
                nowTimeM = (float)System.Math.Truncate((subTime - (nowTimeH * 3600)) / 60);
            }
            nowTimeS = (float)System.Math.Truncate(subTime - (nowTimeH * 3600) - (nowTimeM * 60));

            StartCoroutine(timeStart);
        }
        else
        {
            // If as much time has passed as was left, or more, the countdown is zeroed and the
            // gift objects are shown.
            ClearTimeInfo();
        }
    }

    public void ClearTimeInfo()
    {
        nowTimeH = 0;
        nowTimeM = 0;
        nowTimeS = 0;
        GiftButtonMove(true);
    }
    void OnApplicationQuit()
    {
        NowTimeDataSave();
    }

    void OnApplicationPause(bool paused)
    {
        // 사용자가 홈버튼을 누르거나 백그라운드로 빠질 때 호출, 빌드할때만 바르게 작동
        if (paused)
        {
            // While isFirst is true, pausing or resuming neither stops, saves nor reloads the
            // countdown.
            if (!isFirst)
            {
                GetComponent<TimeManager>().StopCoroutine(timeStart);
                NowTimeDataSave();
            }
        }
        else
        {
            if (!isFirst)
            {
                Debug.Log("일시정지 끝");
                NowTimeDateLoad();
            }
        }
    }

    public void DayRewardCheck()
    {
        if (DayPassCheck())
        {
            StartCoroutine(DayRewardPanelActiveOn());
            // The reward panel opens only once per day. The last day is written on every call, so
            // a second call on the same day finds no day passed.
            promoMgr.count = 0;
        }
        UserData.SetUserLastDay(GetNowDay());
    }

    public bool DayPassCheck()
    {
        if (UserData.GetUserLastDay() < GetNowDay())
        {
            return true;
        }
        return false;
    }

    public int GetNowDay()
    {
        // yyyyMMdd integers sort in calendar order, so any later day is larger, even across a
        // month or year change.
        return System.Convert.ToInt32(UnbiasedTime.Instance.Now().ToString("yyyyMMdd"));
    }

    public IEnumerator DayRewardPanelActiveOn()
    {
        dayRewardPanel.SetActive(true);
        // Any later day advances the count by one, whether or not days were skipped. The count
        // runs 1 to 7 and then wraps to 1, and a count of 0 also becomes 1.
        if (UserData.GetUserDayRewardCount() < 7)
        {
            UserData.SetUserDayRewardCount(UserData.GetUserDayRewardCount() + 1);
        }
        else
        {
            UserData.SetUserDayRewardCount(1);
        }

        StartCoroutine(DayPointStart());
        StartCoroutine(DayBilndStart());
        StartCoroutine(TodayStart());
        yield return 0;
    }

    public IEnumerator DayPointStart()
    {
        for (int i = 0; i < dayRewardCounts.transform.childCount; i++)
        {
            // Only the child for today is shown, so a count of 3 activates child 2 alone.
            if (i == UserData.GetUserDayRewardCount() - 1)
            {
                dayRewardCounts.transform.GetChild(i).gameObject.SetActive(true);
            }
            else
            {
                dayRewardCounts.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
        yield return 0;
    }

    public IEnumerator TodayStart()
    {
        for (int i = 0; i < dayRewardToday.transform.childCount; i++)
        {
            if (i == UserData.GetUserDayRewardCount() - 1)
            {
                dayRewardToday.transform.GetChild(i).gameObject.SetActive(true);
            }
            else
            {
                dayRewardToday.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
        yield return 0;
    }

    public IEnumerator DayBilndStart()
    {
        // The loop starts at 1 and uses child i-1, so blinds cover the days before today and the
        // later ones, the last child too, are cleared.
        for (int i = 1; i <= dayRewardBilnds.transform.childCount; i++)
        {
            // Example: a count of 3 blinds children 0 and 1 and clears the rest.
            if (i < UserData.GetUserDayRewardCount())
            {
                dayRewardBilnds.transform.GetChild(i-1).gameObject.SetActive(true);
            }
            else
            {
                dayRewardBilnds.transform.GetChild(i-1).gameObject.SetActive(false);
            }
        }
        yield return 0;
    }
    public void GiveButton(int type)
    {
        // Type 0 pays 30, 40, 60, 80, 100, 150 or 200 stars for days 1–7 and closes the panel.
        if(type == 0)
        {
            if (UserData.GetUserDayRewardCount() == 1)
            {
                StartCoroutine(rewardMgr.RewardPanelStart(30));
            }
            else if (UserData.GetUserDayRewardCount() == 2)
            {
                StartCoroutine(rewardMgr.RewardPanelStart(40));
            }
            else if (UserData.GetUserDayRewardCount() == 3)
            {
                StartCoroutine(rewardMgr.RewardPanelStart(60));
            }
            else if (UserData.GetUserDayRewardCount() == 4)
            {
                StartCoroutine(rewardMgr.RewardPanelStart(80));
            }
            else if (UserData.GetUserDayRewardCount() == 5)
            {
                StartCoroutine(rewardMgr.RewardPanelStart(100));
            }
            else if (UserData.GetUserDayRewardCount() == 6)
            {
                StartCoroutine(rewardMgr.RewardPanelStart(150));
            }
            else if (UserData.GetUserDayRewardCount() == 7)
            {
                StartCoroutine(rewardMgr.RewardPanelStart(200));
            }
            // Blinding today's slot marks the reward as taken in the panel.
            dayRewardBilnds.transform.GetChild(UserData.GetUserDayRewardCount() - 1).gameObject.SetActive(true);
            DayRewardPanelOff();
        }
        else if(type == 1)
        {
            // Type 1 needs a network connection and returns with nothing changed otherwise. It
            // starts an ad worth double the type 0 amount and leaves the panel open.
            if(Application.internetReachability == NetworkReachability.NotReachable)
            {
                return;
            }
            if (UserData.GetUserDayRewardCount() == 1)
            {
                AdsManager.Instance.UnityAdsStart(60, "DayReward");
            }
            else if (UserData.GetUserDayRewardCount() == 2)
            {
                AdsManager.Instance.UnityAdsStart(80, "DayReward");
            }
            else if (UserData.GetUserDayRewardCount() == 3)
            {
                AdsManager.Instance.UnityAdsStart(120, "DayReward");
            }
            else if (UserData.GetUserDayRewardCount() == 4)
            {
                AdsManager.Instance.UnityAdsStart(160, "DayReward");

            }
            else if (UserData.GetUserDayRewardCount() == 5)
            {
                AdsManager.Instance.UnityAdsStart(200, "DayReward");
            }
            else if (UserData.GetUserDayRewardCount() == 6)
            {
                AdsManager.Instance.UnityAdsStart(300, "DayReward");
            }
            else if (UserData.GetUserDayRewardCount() == 7)
            {
                AdsManager.Instance.UnityAdsStart(400, "DayReward");
            }

            dayRewardBilnds.transform.GetChild(UserData.GetUserDayRewardCount() - 1).gameObject.SetActive(true);
        }
    }
    public void DayRewardPanelOff()
    {
        dayRewardPanel.SetActive(false);
    }

    public void GiftButton()
    {
        int giftStar=0;
        // Random.Range with int bounds excludes the upper bound, so the gift is 10 to 25 stars.
        giftStar = UnityEngine.Random.Range(10, 26);
        giftPanel.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = giftStar.ToString();
        giftPanel.SetActive(true);
        UserData.SetUserStar(giftStar,false);
    }
}
