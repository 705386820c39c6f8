/*
 * Runs a countdown that keeps a button locked until it reaches zero, and carries the remaining
 * time across app pauses and quits. Awake creates one iterator from TimerStart, and every start
 * and stop acts on that same object, so a restart resumes its loop after the last yield instead of
 * from the top. TimeStart and FreeTimeStart set 39:59 and start it, and each tick updates
 * timeText. On pause or quit the remaining seconds and a timestamp go to PlayerPrefs; on resume
 * NowTimeDateLoad subtracts the elapsed time and either continues or clears.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;

public class FreeStarADS_TimeManager : MonoBehaviour {
    public float nowTimeH;
    public float nowTimeM;
    public float nowTimeS;
    private IEnumerator timeStart;
    public GameObject buttonLockImage;
    public Text timeText;
    /// <summary>
    /// While true, pause and resume events neither save nor reload the timer.
    /// </summary>
    public bool isFirst = true;
    private void Awake()
    {
        timeStart = TimerStart();
    }

    void Start()
    {
  
    }

    public IEnumerator TimerStart()
    {
        SetTimeText();

        while(true)
        {
            //가장 처음임.
            nowTimeS--;

            // Seconds wrap to 59 below 0 and one minute is taken off; when minutes are already 0,
            // minutes are reloaded from an hour.
            if (nowTimeS < 1)
            {

                // Example: at 1:00 the decrement gives -1 with minutes nonzero, so seconds become
                // 59 and minutes 0, shown as 00:59; at 0:01 all three are zero, so the routine
                // stops itself and the button unlocks.
                if (nowTimeM < 1)
                {
                    if (nowTimeH < 1)
                    {
                        // Stopping from inside only takes effect at the next yield, so SetTimeText
                        // below still runs and shows 00:00.
                        GetComponent<FreeStarADS_TimeManager>().StopCoroutine(timeStart);
                        ButtonOnOff(true);
                    }
                    else
                    {
                        nowTimeM = 60;
                        nowTimeH--;
                    }
                }
                else if (nowTimeS < 0)
                {
                    nowTimeS = 59;
                    nowTimeM--;
                }
            }

            SetTimeText();

            yield return new WaitForSeconds(1);
        }
    }

    public void TimeStart()
    {
        // Acts only when idle, so a press during a countdown neither restarts it nor plays an ad.
        if (nowTimeH == 0 && nowTimeM == 0 && nowTimeS == 0)
        {
            ButtonOnOff(false);
            nowTimeH = 0;
            nowTimeM = 39;
            nowTimeS = 59;

            GetComponent<FreeStarADS_TimeManager>().StartCoroutine(timeStart);

            int randAdsRewards = 0;


            // The int overload excludes its upper bound, so the value is 30 to 70 inclusive.
            randAdsRewards = UnityEngine.Random.Range(30, 71);
            AdsManager.Instance.UnityAdsStart(randAdsRewards, string.Empty);
        }
    }

    /// <summary>
    /// Unlike TimeStart, this resets and restarts regardless of the current time and plays no ad.
    /// </summary>
    public void FreeTimeStart()
    {
        ButtonOnOff(false);
        nowTimeH = 0;
        nowTimeM = 39;
        nowTimeS = 59;

        // A countdown already running is stopped first, so one routine drives the iterator.
        GetComponent<FreeStarADS_TimeManager>().StopCoroutine(timeStart);
        GetComponent<FreeStarADS_TimeManager>().StartCoroutine(timeStart); 
        
        Debug.Log("광고보고 별 보상");
    }

    public void ButtonOnOff(bool isAcitve)
    {
        if (isAcitve)
        {
            buttonLockImage.SetActive(false);
        }
        else
        {
            buttonLockImage.SetActive(true);
        }
    }

    public void SetTimeText()
    {
        timeText.text = GetNowTime();
    }

    /// <summary>
    /// Pads minutes and seconds to two digits, e.g. M=5 and S=7 give "05:07"; hours are left out of
    /// the text.
    /// </summary>
    public string GetNowTime()
    {
        if (nowTimeM > 9 && nowTimeS > 9)
        {
            return nowTimeM + ":" + nowTimeS;
        }
        else if (nowTimeM < 10 && nowTimeS > 9)
        {

            return "0" + nowTimeM + ":" + nowTimeS;
        }
        else if (nowTimeM > 9 && nowTimeS < 10)
        {
            return nowTimeM + ":0" + nowTimeS;
        }
        else if (nowTimeM < 10 && nowTimeS < 10)
        {
            return "0" + nowTimeM + ":0" + nowTimeS;
        }
        else
        {
            return nowTimeM + ":" + nowTimeS;
        }
    }

    public float GetSumTime()
    {
        // Total seconds remaining, e.g. 0 h 39 m 59 s gives 2399.
        float sumTime = nowTimeH * 3600 + nowTimeM * 60 + nowTimeS;
        return sumTime;
    }

    public void NowTimeDataSave()
    {
        PlayerPrefs.SetFloat("SaveFreeADSSumTime", GetSumTime());
        // The timestamp is stored as text in the default DateTime format and read back with
        // DateTime.Parse in NowTimeDateLoad.
        PlayerPrefs.SetString("SaveFreeADSLastTime", UnbiasedTime.Instance.Now().ToString());
        PlayerPrefs.Save();
    }

    public void NowTimeDateLoad()
    {
        //코루틴을 종료후.
        GetComponent<FreeStarADS_TimeManager>().StopCoroutine(timeStart);
        //코루틴 종료후 감소되지 않은 시간을 불러와서 확인하고 저장된 시간과 기기 시간이 지난 후 확인해보고 시간만큼 더 돌려줌.
        float saveTime = PlayerPrefs.GetFloat("SaveFreeADSSumTime");
        string saveLastTime = PlayerPrefs.GetString("SaveFreeADSLastTime");
        DateTime tempTime = DateTime.Parse(saveLastTime);
        TimeSpan passTime = UnbiasedTime.Instance.Now() - tempTime;

        // Example: 600 saved seconds with 150 elapsed leaves 450, split into 0 hours, 7 minutes
        // and 30 seconds; if elapsed time is equal or longer, the timer is cleared and the button
        // unlocked.
        if (saveTime > (float)passTime.TotalSeconds)
        {
            //남은 시간 계산. 금액이 지나가도 계속 진행 되고. 앱을 껐을때만 체크.
            float temp = saveTime - (float)passTime.TotalSeconds;
            nowTimeH = 0;
            nowTimeM = 0;

            // Truncation keeps whole units and passes the remainder down to minutes and then
            // seconds, dropping any fraction of a second.
            if (Math.Truncate(temp / 3600) > 0)
            {
                nowTimeH = (float)Math.Truncate(temp / 3600);
            }

            //최근 데이터를 시간으로 바꾼거
            if (Math.Truncate((temp - nowTimeH * 3600) / 60) > 0)
            {
                nowTimeM = (float)Math.Truncate((temp - nowTimeH * 3600) / 60);
            }

            nowTimeS = (float)Math.Truncate((temp - nowTimeH * 3600) - nowTimeM * 60);


            GetComponent<FreeStarADS_TimeManager>().StartCoroutine(timeStart);
            ButtonOnOff(false);


        }
        else
        {
            ClearTimeInfo();
        }
    }

    public void ClearTimeInfo()
    {
        nowTimeH = 0;
        nowTimeM = 0;
        nowTimeS = 0;
        ButtonOnOff(true);
    }


    private void OnApplicationQuit()
    {
        // Saves the remaining time and the quit timestamp so a later NowTimeDateLoad can subtract
        // the time the app was closed.
        NowTimeDataSave();
    }

    /// <summary>
    /// Pausing stops the countdown and saves it; resuming reloads it, so time spent in the
    /// background is subtracted once.
    /// </summary>
    void OnApplicationPause(bool paused)
    {

        if (paused)
        {
            if(!isFirst)
            {
                GetComponent<FreeStarADS_TimeManager>().StopCoroutine(timeStart);
                NowTimeDataSave();
            }
        }
        else
        {
            if(!isFirst)
            {
                Debug.Log("일시정지 끝");
                NowTimeDateLoad();
            }
       
        }
    }

}
