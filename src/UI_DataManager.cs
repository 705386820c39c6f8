/*
 * Keeps the player's stars, brain points, brain rank, map trophies and name in step across several
 * Text copies of each, reading the values from UserData. The counting coroutines move a number
 * from an old value to a new one over a fixed time, writing its integer part each frame and the
 * exact target at the end. Start makes this object the shared instance, keeps it across scene
 * loads and subscribes to BrainPointRankManager's rank result. SetUserMapRankCount shows pending
 * trophies, and SetUserMapRank claims them by paying brain points and posting the total to the
 * leaderboard.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UI_DataManager : MonoBehaviour
{
    static UI_DataManager _uiDataManager;
    public static UI_DataManager Instance
    {
        // Returns the object set in Start; if Start has not run yet, the getter constructs one
        // itself.
        get
        {
            if (_uiDataManager == null)
            {
                _uiDataManager = new UI_DataManager();
            }
            return _uiDataManager;
        }
    }

    //user별 Star Count UI
    public Text[] userStar;
    //user별 Map Ranking Count UI
    public Text[] userMapRankCount;
    //user별 Brain Ranking Count UI
    public Text[] userBrainRank;
    //user별 brain pointCount
    public Text[] userBrainPoint;
    //user별 name
    public Text[] userName;

    public Text addPointCount;

    //Profile Edit Button Image
    public Image editButton;
    //Profile Edit Button On State Sprite
    public Sprite editButton_On;

    //BrainPoint manager Settings;
     public BrainPointRankManager brainMgr;
    //myMap Count Text
    public Text myMapCountText;
    //map Ranking Count;
    public int mapRankCount;
    //myMap Rank GetTrophy Button
    public GameObject getTrophyButton;



	// Use this for initialization
	void Start ()
    {
        _uiDataManager = this;
        DontDestroyOnLoad(this);
        // The rank the server answers is shown counting from the rank held before.
        brainMgr.getMyRankEvent += (int rank) => { SetRankCounting(UserData.Instance.userRank, rank); UserData.Instance.userRank = rank; };
	}
	
	// Update is called once per frame
	void Update ()
    {
	}

    public void SetUserStarCount(int count)
    {
        for (int i = 0; i < userStar.Length; i++)
        {
            userStar[i].text = count.ToString();
        }
    }

    public void SetUserInfoSetting()
    {
        SetUserNameText();
        SetBrainPointText();

        //brainmgr
        brainMgr.SetUserBrainPointSetting(UserData.GetBrainPoint());
    }

    //counting
    public void SetUserStarCounting(int current, int star, bool isCounting = false, bool isUp = true)
    {
        // Without counting, the final star value is written at once, and current and isUp are
        // ignored.
        if (isCounting)
        {
            if (isUp)
            {
                StartCoroutine(Count(current, star));
            }
            else
            {
                StartCoroutine(DownCount(current, star));
            }
        }
        else
        {
            for (int i = 0; i < userStar.Length; i++)
            {
                userStar[i].text = star.ToString();
            }
        }
    }

    public void SetUserMapRankCount(int count)
    {
        for (int i = 0; i < userMapRankCount.Length; i++)
        {
            // Only the first Text shows "stored (+pending)", with a Chinese label for either
            // Chinese language; the others show count. For example, stored 10 and count 13 give
            // "10(+3)" and mapRankCount 3.
            if (i == 0)
            {
                if (UserData.GetUserLanguage()== "ChineseSimplified")
                {
                    userMapRankCount[i].text = "我的地图奖杯 " + UserData.GetUserMapRankPoint() + "(+" + (count - UserData.GetUserMapRankPoint()).ToString() + ")";
                }
                else if (UserData.GetUserLanguage() == "ChineseTraditional")
                {
                    userMapRankCount[i].text = "我的地圖獎杯 " + UserData.GetUserMapRankPoint() + "(+" + (count - UserData.GetUserMapRankPoint()).ToString() + ")";
                }
                else
                {
                    userMapRankCount[i].text = UserData.GetUserMapRankPoint() + "(+" + (count - UserData.GetUserMapRankPoint()).ToString() + ")";
                }
                mapRankCount = count - UserData.GetUserMapRankPoint();
                // The claim button is shown here only for a positive difference; SetUserMapRank
                // hides it after claiming.
                if (mapRankCount > 0)
                {
                    getTrophyButton.SetActive(true);
                }
            }
            else
            {
                userMapRankCount[i].text = count.ToString();
                
            }
        }
    }
    /// <summary>
    /// 랭킹 올리고 보상 받는 기능 수행
    /// </summary>
    public void SetUserMapRank()
    {
        // Each pending trophy pays 40 brain points, so 3 trophies give 120. SetUserMapRankPoint
        // gets the pending count, and the leaderboard then gets the total UserData reports.
        UserData.SetBrainPoint(mapRankCount * 40, true);
        UserData.SetUserMapRankPoint(mapRankCount);

        GooglePlayManager.Instance.SetLeaderboardScore(UserData.GetUserMapRankPoint());

        userMapRankCount[0].text = UserData.GetUserMapRankPoint() + "(+" + 0 + ")";

        // Resetting to 0 means a second claim before the next SetUserMapRankCount pays nothing.
        mapRankCount = 0;

        getTrophyButton.SetActive(false);

    }

    //star count update
    IEnumerator Count(float current, int star)
    {
        float _current = current;
        float starMax = star;

        float time = 0.5f;
        // offset is in units per second, so any gap closes in about 0.5 s: counting from 10 to 30
        // runs at 40 per second.
        float offset = (starMax - _current) / time;

        // If star is not above current, the loop is skipped. A frame can overshoot, so the exact
        // target is written afterwards.
        while (_current < starMax)
        {
            _current += offset * Time.deltaTime;

            for (int i = 0; i < userStar.Length; i++)
            {
                userStar[i].text = ((int)_current).ToString();
            }

            yield return null;
        }
        _current = starMax;
        
        for (int i = 0; i < userStar.Length; i++)
        {
            userStar[i].text = ((int)_current).ToString();
        }
    }

    //star count --
    IEnumerator DownCount(float current, int star)
    {
        float _current = current;
        float starMax = star;

        float time = 0.5f;
        // DownCount mirrors Count: going from 30 to 10 falls at 40 per second, and if star is not
        // below current the target is written at once.
        float offset = (_current - starMax) / time;

        while (_current > starMax)
        {
            _current -= offset * Time.deltaTime;
            for (int i = 0; i < userStar.Length; i++)
            {
                userStar[i].text = ((int)_current).ToString();
            }
            yield return null;
        }
        _current = starMax;
        for (int i = 0; i < userStar.Length; i++)
        {
            userStar[i].text = ((int)_current).ToString();
        }
    }

    public void SetPointCounting(string type, int current, int point, bool isCounting, float time = 0.0f)
    {
        if (isCounting)
        {
            StartCoroutine(SetCounting(type, current, point, time));
        }
        else
        {
            // brainMgr is updated for every type, but the text only for "Brain".
            brainMgr.SetUserBrainPointSetting(UserData.GetBrainPoint());
            if (type == "Brain")
            {
                SetBrainPointText();
            }
            
        }
    }

    IEnumerator SetCounting(string type, float current, int point, float starttime)
    {
        float _current = current;
        float pointMax = point;
        float time = 0.5f;
        float offset = (pointMax - _current) / time;

        // PointUpCount counts the "(+n)" label up from 0 to the gain during the start delay.
        // PointCount then counts it back down to 0 while the total rises, each taking about 0.5 s.
        addPointCount.text = "(+0)";

        // The gain is point - (int)current: from 100 to 150 the label rises to +50 and falls to
        // +0, while the total goes from 100 to 150.
        StartCoroutine(PointUpCount(point - (int)current));
        yield return new WaitForSeconds(starttime);
        
        StartCoroutine(PointCount(point - (int)current));

        while (_current < pointMax)   
        {
            _current += offset * Time.deltaTime;
            // Only the "Brain" type changes the total texts and brainMgr; other types animate just
            // the "(+n)" label.
            if (type == "Brain")
            {
                for (int i = 0; i < userBrainPoint.Length; i++)
                {
                    userBrainPoint[i].text = ((int)_current).ToString();
                }
                //brain 관련 작업도 수행
                brainMgr.SetUserBrainPointSetting((int)_current);
            }

            yield return null;
        }

        _current = pointMax;

        if (type == "Brain")
        {
            for (int i = 0; i < userBrainPoint.Length; i++)
            {
                userBrainPoint[i].text = pointMax.ToString();
            }
            brainMgr.SetUserBrainPointSetting((int)pointMax);
        }

    }

    //point count down
    IEnumerator PointCount(int point)
    {
        float current = point;
        float time = 0.5f;
        float offset = current / time;

        // For a zero or negative point, the loop is skipped and the label ends as "(+0)".
        while (current > 0)
        {
            current -= offset * Time.deltaTime;
            addPointCount.text = "(+" + ((int)current).ToString() +")";
            yield return null;
        }

        current = 0;
        addPointCount.text = "(+" + ((int)current).ToString() + ")";
    }
    //point count up
    IEnumerator PointUpCount(int point)
    {
        float current = 0;
        float time = 0.5f;
        float offset = point / time;

        // For a zero or negative point, this loop is skipped too, and the label is set straight to
        // that value.
        while (current < point)
        {
            current += offset * Time.deltaTime;
            addPointCount.text = "(+" + ((int)current).ToString() + ")";
            yield return null;
        }

        current = point;
        addPointCount.text = "(+" + ((int)current).ToString() + ")";
    }

    /// <summary>
    /// username 설정
    /// </summary>
    void SetUserNameText()
    {
        {
            for (int i = 0; i < userName.Length; i++)
            {
                userName[i].text = UserData.GetUserName().ToString();
            }
        }
    }
    
    /// <summary>
    /// brain point text setting
    /// </summary>
    void SetBrainPointText()
    {
        for (int i = 0; i < userBrainPoint.Length; i++)
        {
            userBrainPoint[i].text = UserData.GetBrainPoint().ToString();
        }
    }


    public void SetMyMapCountText()
    {
        myMapCountText.text = UserData.GetMyMapCount().ToString();
    }

    public void SetRankCounting(int currentRank, int targetRank)
    {
        // A current rank of 0 counts as having no earlier rank, so the target is written directly.
        if (currentRank == 0)
        {
            for (int i = 0; i < userBrainRank.Length; i++)
            {
                userBrainRank[i].text = targetRank.ToString();
            }
        }
        else
        {
            StartCoroutine(SetRankCountingStart(currentRank, targetRank));
        }
    }

    IEnumerator SetRankCountingStart(float current, int point)
    {
        // After a 1.5 s pause the rank counts down over 1.3 s; from 120 to 100 it falls about 15.4
        // per second. If the new rank is larger, the loop is skipped and the target is written
        // after the pause.
        yield return new WaitForSeconds(1.5f);
        float _current = current;
        float pointMax = point;
        float time = 1.3f;
        float offset = (_current - pointMax) / time;

        while (_current > pointMax)
        {
            _current -= offset * Time.deltaTime;
            for (int i = 0; i < userBrainRank.Length; i++)
            {
                userBrainRank[i].text = ((int)_current).ToString();
            }
            yield return null;
        }

        for (int i = 0; i < userBrainRank.Length; i++)
        {
            userBrainRank[i].text = point.ToString();
        }
    }
}
