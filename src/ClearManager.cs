/*
 * Runs the end-of-stage screens: it shows the clear panel for base, editor or best-map play,
 * records the clear, grants stars and brain points, and animates the results. For a base-mode
 * clear, BaseModeClearPanelSetAcitve(true) calls GetBaseModeReward, which stops the timer, stores
 * the best time and global-clear state, marks the stage cleared on a first clear, and then calls
 * OneClaarEndGlobalClearCheck to animate the one-clear and global-clear icons and award brain
 * points. Several coroutines then count the star reward and the chapter clear rate upward on
 * screen. Share buttons hide the main canvas and show a share layout filled from the map data.
 * ScreenShotPostEnd, subscribed in Start, restores the canvas and clears that layout once the
 * share post ends.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;

public class ClearManager : MonoBehaviour {

    /// <summary>
    /// Records which share layout ShareRewardButton opened, so ScreenShotPostEnd knows which map
    /// grid and texts to clear; None means there is nothing to clean up.
    /// </summary>
    public enum ShareType
    {
        None,
        Base,
        Editor
    }

    public GameObject baseModeClearPanel;
    //보상 타입
    public GameObject rewardType;
    /// <summary>
    /// Two cumulative percent thresholds for RandomRewardType: a roll below [0] picks reward child
    /// 0, and a roll below [0] + [1] picks child 1.
    /// </summary>
    public int[] percentType;

    /// <summary>
    /// The editor-mode panel; its reward children are picked by EditerRewardType and reset by
    /// EditerRewardOff.
    /// </summary>
    public GameObject editorModeClearPanel;
    public GameObject editorModeRewardType;
    public GameObject bestMapModeClearPanel;

    public GameObject gameInfoPanel;
    public GameObject clearInfoPanel;


    /// <summary>
    /// Hidden when the editor clear panel closes, if it was showing.
    /// </summary>
    public GameObject randomNextStageButton;

    public Image b_rweardImage;
    public Sprite b_rewardSprite_Off;
    public Sprite b_rewardSprite_On;
    //획득한 별 개수
    public int b_rewardStar;


    //광고 스테이지 이동 버튼
    public GameObject[] before_NextButton;

    //보상 타입 선택 버튼
    public GameObject[] rewardButton;
    /// <summary>
    /// Index 0 is the base reward button's idle sprite and index 1 is the idle sprite for the
    /// second reward button and for the editor reward child 0; DestoryEffect and EditerRewardOff
    /// put these back.
    /// </summary>
    public Sprite[] rewardButtonTypeOffSprites;

    //별 연출
    public RewardStarManager rewardStarMgr;

    //보상 연출 위치
    public GameObject baseRewardEffPos;

    public GameObject trophyButton;
    /// <summary>
    /// Index 0 is the normal trophy sprite; index 1 is shown when the current map is already in the
    /// user's like list.
    /// </summary>
    public Sprite[] trophyButtonSprite;

    //쉐어 정보
    public GameObject sharePanel;
    public GameObject mainCanvas;

    /// <summary>
    /// Slots 0 and 1 belong to the base-mode share layout (stage label, clear count); 2 to 4 belong
    /// to the editor layout (clear count, map name, author); 5 and 6 are read as the author and
    /// map-name sources for share types 3 and 4.
    /// </summary>
    public Text[] shareTexts;
    /// <summary>
    /// One map grid per map size, indexed by the map's sizeType minus 1.
    /// </summary>
    public GameObject[] baseModeMapDatas;
    public GameObject[] editorModeMapDatas;


    public MapInfoManager mapinfoMgr;
    public ShareType shareType;
    public User_MapToolManager user_MapToolMgr;
    public SystemManager sysMgr;

    public GameObject effects;


    public Slider stageClearRateSlider;
    public Text stageClearRateText;
    /// <summary>
    /// Number of cleared stages in the current chapter, set by ChapterClearRateSetting and read
    /// later by SetClearRateCount to animate the percentage.
    /// </summary>
    float stageClearRateCount;

    public Text userStarText;
    public Text rewardStarText;

    public GameObject stageClearUserInfo;

    //원클리어 글로벌클리어 표시 
    public RectTransform oneClearIcon;
    public RectTransform globalClearIcon;

    public Image myRankIcon;
    public BrainPointRankManager brainPointMgr;
    /// <summary>
    /// Brain points captured before this clear adds any, so OneClaarEndGlobalClearCheck can test
    /// whether the new total passes the next rank above the old one.
    /// </summary>
    int tempBrainPoint;
    public Text brainPointRankText;

    private void Start()
    {
        // ScreenShotPostEnd undoes what ShareRewardButton changed, so it must be hooked up before
        // any share is started.
        UltimateMobileManager.postEnd += ScreenShotPostEnd;
        
    }

    /// <summary>
    /// Picks the icon animation and brain-point award from the stored one-clear and global-clear
    /// flags for the stage, whether this play counts as a first clear (isStageClear), and the two
    /// record flags for this play. For example, on a first clear with both flags already stored and
    /// both records set now, both icons pop in (the global one 0.5 s later) and 40 points are
    /// added. On a repeat clear with neither flag stored, both icons stay hidden and no points are
    /// added. An icon is left at full scale when its flag is stored but no new record was set.
    /// </summary>
    public void OneClaarEndGlobalClearCheck(int ch, int stage, bool isStageClear,bool isGlobalClear, bool isOneClear)
    {   
        float effectTime = 1.0f;
        // First-clear branch: awards are 40 for both records, 30 for a single record, and 20 when
        // neither flag was ever stored.
        if (isStageClear) // == true 이번에 클리어 한 경우
        {
            if (UserData.GetOneClearStage(ch, stage)) // 원클러어를 했을 경우
            {
                if (UserData.GetGlobalClearStage(ch, stage)) // 글로벌 클리어를 했을 경우
                {
                    if (isGlobalClear)// 신기록
                    {
                        if (isOneClear) // 원클리어와 글로벌클리어 둘다 한 경우
                        {
                            StartCoroutine(OneClearEndGlobalClearEvent(oneClearIcon, true));
                            StartCoroutine(OneClearEndGlobalClearEvent(globalClearIcon, true,0.5f));
                            UserData.SetBrainPoint(40, true);
                        }
                        else // 신기록 갱신 해서 글로벌은 온 원클리어는 한 경우
                        {
                            oneClearIcon.localScale = new Vector3(1f, 1f, 1f);
                            StartCoroutine(OneClearEndGlobalClearEvent(globalClearIcon, true));
                            UserData.SetBrainPoint(30, true);
                        }
                    }
                    else //신기록이 아닌 경우 
                    {
                        if (isOneClear)// 원클래어는 했지만 글로벌클리어는 못하고 원클리어한게 신기록인경우
                        {
                            globalClearIcon.localScale = new Vector3(1f, 1f, 1f);
                            StartCoroutine(OneClearEndGlobalClearEvent(oneClearIcon, true));
                            UserData.SetBrainPoint(30, true);
                        }
                        else // 원클리어 했지만 기록을 갱신 못함 과 , 원클래어도 못한경우 
                        {
                            globalClearIcon.localScale = new Vector3(1f, 1f, 1f);
                            oneClearIcon.localScale = new Vector3(1f, 1f, 1f);
                        }
                    }
                    effectTime = 1.0f;
                }
                else // 글로벌 클리어를 못했을 경우
                {
                    StartCoroutine(OneClearEndGlobalClearEvent(globalClearIcon, false));                           
                    effectTime = 1.0f;
                    if (isOneClear) // 원클리어를 했을 경우
                    {
                        StartCoroutine(OneClearEndGlobalClearEvent(oneClearIcon, true));
                        UserData.SetBrainPoint(30, true);
                    }
                    else // 원클리어를 못한 경우
                    {
                        oneClearIcon.localScale = new Vector3(1f, 1f, 1f);
                    }
                }
            }
            else // 원클리어를 못했을 경우
            {
                StartCoroutine(OneClearEndGlobalClearEvent(oneClearIcon, false));
                if (UserData.GetGlobalClearStage(ch, stage)) // 글로벌 클리어를 했을 경우
                {
                    if (isGlobalClear)// 신기록
                    {
                        StartCoroutine(OneClearEndGlobalClearEvent(globalClearIcon, true));
                        UserData.SetBrainPoint(30, true);
                    }
                    else //신기록이 아닌 경우 
                    {
                        globalClearIcon.localScale = new Vector3(1f, 1f, 1f);
                    }
                    effectTime = 1.0f;
                }
                else // 글로벌 클리어를 못했을 경우
                {
                    StartCoroutine(OneClearEndGlobalClearEvent(globalClearIcon, false));
                    effectTime = 1.0f;

                    // Only a first clear with neither flag stored reaches this award.
                    UserData.SetBrainPoint(20, true);
                }
            }
        }
        else// == false 이번에 클리어 못함
        {
            if (UserData.GetOneClearStage(ch, stage)) // 원클러어를 했을 경우
            {
                // The one-clear icon is set here first; the nested branches below may set it
                // again.
                if (isOneClear)
                {
                    StartCoroutine(OneClearEndGlobalClearEvent(oneClearIcon, true));
                }
                else
                {
                    oneClearIcon.localScale = new Vector3(1f, 1f, 1f);
                }

                if (UserData.GetGlobalClearStage(ch, stage)) // 글로벌 클리어를 했을 경우
                {
                    if (isGlobalClear)// 신기록
                    {
                        if (isOneClear) // 원클리어와 글로벌클리어 둘다 한 경우
                        {
                            StartCoroutine(OneClearEndGlobalClearEvent(oneClearIcon, true));
                            StartCoroutine(OneClearEndGlobalClearEvent(globalClearIcon, true,0.5f));
                            UserData.SetBrainPoint(20, true);
                        }
                        else // 신기록 갱신 해서 글로벌은 온 원클리어는 한 경우
                        {
                            oneClearIcon.localScale = new Vector3(1f, 1f, 1f);
                            StartCoroutine(OneClearEndGlobalClearEvent(globalClearIcon, true));
                            UserData.SetBrainPoint(10, true);
                        }
                    }
                    else //신기록이 아닌 경우 
                    {
                        if (isOneClear)// 원클래어는 했지만 글로벌클리어는 못하고 원클리어한게 신기록인경우
                        {
                            globalClearIcon.localScale = new Vector3(1f, 1f, 1f);
                            StartCoroutine(OneClearEndGlobalClearEvent(oneClearIcon, true));
                            UserData.SetBrainPoint(10, true);
                        }
                        else // 원클리어 했지만 기록을 갱신 못함 과 , 원클래어도 못한경우 
                        {
                            globalClearIcon.localScale = new Vector3(1f, 1f, 1f);
                            oneClearIcon.localScale = new Vector3(1f, 1f, 1f);
                        }
                    }
                    effectTime = 1.0f;
                }
                else // 글로벌 클리어를 못했을 경우
                {
                    StartCoroutine(OneClearEndGlobalClearEvent(globalClearIcon, false));
                    effectTime = 1.0f;
                    if (isOneClear) // 원클리어를 했을 경우
                    {
                        StartCoroutine(OneClearEndGlobalClearEvent(oneClearIcon, true));
                        UserData.SetBrainPoint(10, true);
                    }
                    else // 원클리어를 못한 경우
                    {
                        oneClearIcon.localScale = new Vector3(1f, 1f, 1f);
                    }
                }
            }
            else // 원클리어를 못했을 경우
            {
                StartCoroutine(OneClearEndGlobalClearEvent(oneClearIcon, false));
                if (UserData.GetGlobalClearStage(ch, stage)) // 글로벌 클리어를 했을 경우
                {
                    if (isGlobalClear)// 신기록
                    { 
                        StartCoroutine(OneClearEndGlobalClearEvent(globalClearIcon, true));
                        UserData.SetBrainPoint(10, true);
                    }
                    else //신기록이 아닌 경우 
                    {
                        globalClearIcon.localScale = new Vector3(1f, 1f, 1f);
                    }
                    effectTime = 1.0f;
                }
                else // 글로벌 클리어를 못했을 경우
                {
                    StartCoroutine(OneClearEndGlobalClearEvent(globalClearIcon, false));
                    effectTime = 1.0f;
                }
            }
        }

        // Looks up the brain-point threshold of the rank one above the rank held before this
        // clear. If the new total reaches it, the rank icon is swapped after a delay. The lookup
        // reads index rank + 1, so brainPointList needs an entry past the current rank.
        if (UserData.GetBrainPoint() >= brainPointMgr.brainPointList[(brainPointMgr.SetRankLevel(tempBrainPoint) + 1)])
        {
            StartCoroutine(RankUpEvent(effectTime));
        }
    }
    /// <summary>
    /// Hides the icon at scale zero first. When isOn is true, it waits `time` seconds and then
    /// elastically scales the icon to full size over 1.5 s; otherwise the icon stays hidden.
    /// </summary>
    IEnumerator OneClearEndGlobalClearEvent(RectTransform icon,bool isOn, float time = 0.0f)
    {
        icon.localScale = new Vector3(0, 0, 0);
        if (isOn)
        {
            yield return new WaitForSeconds(time);
            LeanTween.scale(icon, new Vector3(1, 1, 1), 1.5f).setEase(LeanTweenType.easeOutElastic);
            
        }
        else
        {
            icon.localScale = new Vector3(0, 0, 0);
        }
    }

    public void BaseModeClearPanelOff()
    {
        BaseModeClearPanelSetAcitve(false);
    }
    /// <summary>
    /// Opening runs the random reward roll and then the whole reward flow in GetBaseModeReward, so
    /// each opening records one clear. Closing restores the game info panel, clears effects through
    /// ClearPanelOnOff and turns off every reward-type child, so the next roll starts with none
    /// showing.
    /// </summary>
    public void BaseModeClearPanelSetAcitve(bool isActive, bool isOnClear = false)
    {
        if (isActive)
        {
            gameInfoPanel.SetActive(false);
            StartCoroutine(ClearPanelOnOff(isActive));
            baseModeClearPanel.SetActive(true);
            //보상 0~1
            RandomRewardType();
            GetBaseModeReward(isOnClear);
        }
        else
        {
            gameInfoPanel.SetActive(true);
            StartCoroutine(ClearPanelOnOff(isActive));
            baseModeClearPanel.SetActive(false);
            for (int i = 0; i < rewardType.transform.childCount; i++)
            {
                if (rewardType.transform.GetChild(i).gameObject.activeSelf)
                {
                    rewardType.transform.GetChild(i).gameObject.SetActive(false);
                }
            }
        }

       
    }

    /// <summary>
    /// Opening starts the two clear effects, rolls an editor reward and shows the map's like count
    /// on the trophy button. The trophy button is greyed out if the user already liked this map.
    /// Closing undoes this through EditerRewardOff and EffectDestory.
    /// </summary>
    public void EditorModeClearPanelSetAcitve(bool isActive)
    {
        if (isActive)
        {
            rewardStarMgr.EffectStart("StageClear1");
            rewardStarMgr.EffectStart("StageClear2");

            gameInfoPanel.SetActive(false);
            editorModeClearPanel.SetActive(true);
            clearInfoPanel.SetActive(true);
            EditerRewardType();

            trophyButton.transform.GetChild(0).
             GetComponent<Text>().text = MapDataManager.Instance.likeCount.ToString();

            if (!MapTrophyCheck())
            {               
                trophyButton.GetComponent<Image>().sprite = trophyButtonSprite[1];
                trophyButton.GetComponent<Button>().interactable = false;
            }
        }
        else
        {
            gameInfoPanel.SetActive(true);
            clearInfoPanel.SetActive(false);
            editorModeClearPanel.SetActive(false);
            EditerRewardOff();
            EffectDestory();

            if (randomNextStageButton.activeSelf)
            {
                randomNextStageButton.SetActive(false);
            }
            
        }
        
    }

    /// <summary>
    /// Same as the editor panel but with no reward roll and no trophy state to manage.
    /// </summary>
    public void BestMapModeClearPanelSetAcitve(bool isActive)
    {
        if (isActive)
        {
            rewardStarMgr.EffectStart("StageClear1");
            rewardStarMgr.EffectStart("StageClear2");

            gameInfoPanel.SetActive(false);
            clearInfoPanel.SetActive(true);
            bestMapModeClearPanel.SetActive(true);
         }
        else
        {
            gameInfoPanel.SetActive(true);
            clearInfoPanel.SetActive(false);
            bestMapModeClearPanel.SetActive(false);
            EffectDestory();
        }
    }
    #region BaseMode
    /// <summary>
    /// Random.Range with ints excludes the upper bound, so the roll is 0 to 100. For example, with
    /// percentType {30, 50}, rolls 0–29 show child 0, 30–79 show child 1, and 80–100 show neither.
    /// </summary>
    void RandomRewardType()
    {
       int randcount = 0;
       randcount = UnityEngine.Random.Range(0, 101);

        if (randcount < percentType[0])
        {
            rewardType.transform.GetChild(0).gameObject.SetActive(true);
        }
        else if (randcount >= percentType[0] && randcount < percentType[0] + percentType[1])
        {
            rewardType.transform.GetChild(1).gameObject.SetActive(true);
        }

        
    }
    #endregion
    #region EditorMode
    /// <summary>
    /// The roll is 1 to 99, so 29 of the 99 values (1–28 and 29) pick child 0 and the rest pick
    /// child 1.
    /// </summary>
    void EditerRewardType()
    {       
        int randcount = 0;

        randcount = UnityEngine.Random.Range(1, 100);

        if (randcount < 30)
        {
            editorModeRewardType.transform.GetChild(0).gameObject.SetActive(true);
        }
        else
        {
            editorModeRewardType.transform.GetChild(1).gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Restores the trophy button and the editor reward children to their idle state, so the next
    /// editor clear starts fresh.
    /// </summary>
    void EditerRewardOff()
    {
        trophyButton.GetComponent<Image>().sprite = trophyButtonSprite[0];
        trophyButton.GetComponent<Button>().interactable = true;

        editorModeRewardType.transform.GetChild(0).gameObject.SetActive(false);
        editorModeRewardType.transform.GetChild(0).GetComponent<Button>().interactable = true;
        editorModeRewardType.transform.GetChild(0).GetComponent<Image>().sprite = rewardButtonTypeOffSprites[1];
        editorModeRewardType.transform.GetChild(1).gameObject.SetActive(false);
    }
#endregion
    /// <summary>
    /// Order matters: the brain points are snapshotted into tempBrainPoint before
    /// OneClaarEndGlobalClearCheck adds any. The timer is stopped before its count is compared with
    /// the global time. ChapterClearRateSetting runs before the stage is marked cleared, so on a
    /// first clear it shows the old percentage, which the coroutines then animate up.
    /// </summary>
    public void GetBaseModeReward(bool isOnClear)
    {
       

        brainPointRankText.text = UserData.Instance.userRank.ToString();
        // Counts every base-mode clear, including repeats.
        UserData.Instance.mapClearCount += 1;
        bool setGlobalClear = false;

        tempBrainPoint = UserData.GetBrainPoint();
        myRankIcon.sprite = brainPointMgr.brainPointLevelSprites[brainPointMgr.SetRankLevel(UserData.GetBrainPoint())];
        Timer.Instance.ClearPanel_NowTimeText();
        Timer.Instance.ClearPanel_GlobalTimeText();
        Timer.Instance.SetTimerOnOff(false);

        // A global clear is recorded only once per stage, when the elapsed time is at or under the
        // stored global time. setGlobalClear marks that it happened on this play.
        if (!UserData.GetGlobalClearStage(UserData.Instance.nowChater,
            UserData.Instance.nowStage))
        {
            if(Timer.Instance.globalTime >= Timer.GetTimerCount())
            {
                UserData.SetGlobalClearStage(UserData.Instance.nowChater, 
                    UserData.Instance.nowStage);
                setGlobalClear = true;
            }
        }
       

        // Dims the previous-stage button on stage 1 and swaps the next-stage buttons on stage 24
        // while the panel is open.
        StageFirstLastCheck(false);
        ChapterClearRateSetting();

        rewardStarMgr.EffectStart("StageClear1");
        rewardStarMgr.EffectStart("StageClear2");

        // Stage-clear flags are zero-based, hence the minus one on chapter and stage. A stage
        // already cleared gives no stars and only updates the best time when this run is faster.
        if (UserData.GetColorStageClear(UserData.GetNowChater() - 1, UserData.GetNowStage() -1))
        {
            rewardStarText.text = "(+" + (0).ToString() + ")";

            if(UserData.GetMyTopTimeStage 
                (UserData.Instance.nowChater, UserData.Instance.nowStage) > Timer.GetTimerCount())
            {
                UserData.SetMyTopTimeStage
                    (UserData.Instance.nowChater, UserData.Instance.nowStage, Timer.GetTimerCount());
            }
            Timer.Instance.ClearPanel_MyTopTimeText(false);
            OneClaarEndGlobalClearCheck(
                UserData.Instance.nowChater,
                UserData.Instance.nowStage, false, setGlobalClear,isOnClear);

            return;
        }
        else
        {
            // First clear: the run's time becomes the best time as it stands, and the clear and
            // time are reported to the server counters.
            UserData.SetMyTopTimeStage(UserData.Instance.nowChater,
                UserData.Instance.nowStage, Timer.GetTimerCount());
            Timer.Instance.ClearPanel_MyTopTimeText(true);

            AWS_Manager.Instance.StageClearCountUpdate(UserData.Instance.nowChater,
                UserData.Instance.nowStage);
            AWS_Manager.Instance.StageTimeCountUpdate(UserData.Instance.nowChater,
                UserData.Instance.nowStage, Timer.GetTimerCount());
            UserData.SetColorStageClear(UserData.GetNowChater() - 1, UserData.GetNowStage() - 1);
            // Chapters hold 24 stages, so the stage after 24 is not unlocked here.
            if (UserData.GetNowStage() < 24)
            {
                UserData.SetColorStageLock(UserData.GetNowChater(), UserData.GetNowStage() + 1);
            }

            //만약 이 스테이지가 챕터의 마지막 스테이지였다면 스테이지 클리어 색상을 정해준다.
            ChapterLevelCheck();
           

            // Either doubler flag doubles the stars credited and shows the doubled amount with a
            // different effect.
            if (UserData.Getx2_Get() || UserData.GetNoAds_x2Get())
            {
                StartCoroutine(SetStarRewardTime(2));
                rewardStarText.text = "(+" + (b_rewardStar * 2).ToString() + ")";

                rewardStarMgr.EffectStart("StageClear4");
            }
            else
            {
                StartCoroutine(SetStarRewardTime(1));
                rewardStarText.text = "(+" + b_rewardStar.ToString() + ")";
                rewardStarMgr.EffectStart("StageClear3");
            }

            // These two coroutines animate the slider and the percentage from the old clear count
            // to the new one.
            StartCoroutine(SetClearRateAdd());
            StartCoroutine(SetClearRateCount());

            OneClaarEndGlobalClearCheck(
                UserData.Instance.nowChater,
                UserData.Instance.nowStage, true, setGlobalClear,isOnClear);
        }            
    }

    /// <summary>
    /// Waits a fixed 1.5 s so the clear icons animate first, then pops in the rank icon for the new
    /// brain-point total.
    /// </summary>
    IEnumerator RankUpEvent(float time = 1.0f)
    {
        yield return new WaitForSeconds(1.5f);
        myRankIcon.GetComponent<RectTransform>().localScale = new Vector3(0, 0, 0);
        myRankIcon.sprite = brainPointMgr.brainPointLevelSprites[brainPointMgr.SetRankLevel(UserData.GetBrainPoint())];
        LeanTween.scale(myRankIcon.GetComponent<RectTransform>(), 
            new Vector3(1, 1, 1), 0.8f).setEase(LeanTweenType.easeOutElastic);
    }

   /// <summary>
   /// Counts the cleared stages of the chapter at the user's chapter level. At exactly 8 clears in
   /// chapter 1 it flags the map-info review prompt if the user's review flag is set. At 24 clears
   /// it unlocks achievements and raises the chapter level. The loop bound calls GetChapterLevel
   /// again on each pass. If that call returns the raised level, the loop goes on to the next
   /// chapter and stops at the first one with fewer than 24 clears.
   /// </summary>
   public void ChapterLevelCheck()
    {
        //스테이지 클리어시 해당 챕터의 클리어 레벨 확인
        for (int i = UserData.GetChapterLevel(); i < UserData.GetChapterLevel() + 1; i++)
        {
            int clear = 0;
            for (int j = 0; j < 24; j++)
            {
                if (UserData.GetColorStageClear(i, j))
                {
                    clear += 1;
                }
            }

            if(UserData.Instance.nowChater == 1 && clear == 8 && UserData.GetUserIsReview())
            {
                mapinfoMgr.isReview = true;
            }
            //리뷰 보냈는지  
            switch (clear)
            {
                case 24:
                    // Receives the chapter level plus one, so chapter level 0 maps to achievement
                    // chapter 1.
                    Ach_ChapterClearCheck(UserData.GetChapterLevel() + 1);
                    UserData.SetChapterLevel(i + 1);
                    if (UserData.GetUserIsReview())
                    {
                        sysMgr.isReview = true;
                    }
                    break;
                default:
                    break;

            }
        }
    }

    /// <summary>
    /// Only chapters 1, 3, 5 and 8 unlock an achievement; any other value does nothing.
    /// </summary>
    void Ach_ChapterClearCheck(int chapter)
    {
        if(chapter == 1)
        {
            GooglePlayManager.Instance. 
                AchievementUnLock(GooglePlayManager.Instance.ach_01);
        }
        if (chapter == 3)
        {
            GooglePlayManager.Instance.
                AchievementUnLock(GooglePlayManager.Instance.ach_02);
        }
        if (chapter == 5)
        {
            GooglePlayManager.Instance.
                AchievementUnLock(GooglePlayManager.Instance.ach_03);
        }
        if (chapter == 8)
        {
            GooglePlayManager.Instance.
                AchievementUnLock(GooglePlayManager.Instance.ach_04);
        }
    }

    /// <summary>
    /// false dims the previous button on stage 1 (alpha 0.1, no raycasts) and swaps buttons 1 and 2
    /// on stage 24. true reverses both, and DestoryEffect calls it that way when the panel closes.
    /// </summary>
    void StageFirstLastCheck(bool isActive)
    {
         if(isActive)
        {
            if(UserData.GetNowStage() == 1)
            {
               
                before_NextButton[0].GetComponent<Image>().color = new Vector4(1, 1, 1, 1);
                before_NextButton[0].GetComponent<Image>().raycastTarget = true;
            }

            if(UserData.GetNowStage() == 24)
            {               
                before_NextButton[1].SetActive(true);
                before_NextButton[2].SetActive(false);
            }
        }
         else
        {
            if (UserData.GetNowStage() == 1)
            {
                
                before_NextButton[0].GetComponent<Image>().color = new Vector4(1, 1, 1, 0.1f);
                before_NextButton[0].GetComponent<Image>().raycastTarget = false;
            }

            if (UserData.GetNowStage() == 24)
            {              
                before_NextButton[1].SetActive(false);
                before_NextButton[2].SetActive(true);
            }
        }
    }


    /// <summary>
    /// Odd types share through SNSShare(0) and even types through SNSShare(1). Types 1–4 and 7–8
    /// fill the editor layout and 5–6 the base layout. The main canvas and effects are hidden first
    /// so only the share panel remains; ScreenShotPostEnd brings them back. A type outside 1–8
    /// still hides the canvas but opens no layout.
    /// </summary>
    public void ShareRewardButton(int type)
    {
        mainCanvas.SetActive(false);
        sharePanel.SetActive(true);
        effects.SetActive(false);

        //베이스 혹은 에디터에서 이전 혹은 다음 스테이지
        if (type == 1) // 레드이스테이지
        {
            shareType = ShareType.Editor;
            sharePanel.transform.FindChild("EditorMode").gameObject.SetActive(true);
            shareTexts[2].GetComponent<Text>().text=MapDataManager.Instance.mapData.clearCount.ToString();

            // IDs longer than 16 characters show only the part from index 16 on; for example, a
            // 20-character ID shows its last 4 characters.
            if(MapDataManager.Instance.mapUserID.Length > 16)
            {
                shareTexts[4].GetComponent<Text>().text =
                    MapDataManager.Instance.mapUserID.Substring(16);
            }
            else
            {
                shareTexts[4].GetComponent<Text>().text =
                   MapDataManager.Instance.mapUserID;
            }
            shareTexts[3].GetComponent<Text>().text = MapDataManager.Instance.mapData.mapName;
            MapDataSetting(2);
            UltimateMobileManager.Instance.SNSShare(0);
        }
        else if(type == 2)
        {
            shareType = ShareType.Editor;
            sharePanel.transform.FindChild("EditorMode").gameObject.SetActive(true);
            shareTexts[2].GetComponent<Text>().text = MapDataManager.Instance.mapData.clearCount.ToString();

            if (MapDataManager.Instance.mapUserID.Length > 16)
            {
                shareTexts[4].GetComponent<Text>().text =
                    MapDataManager.Instance.mapUserID.Substring(16);
            }
            else
            {
                shareTexts[4].GetComponent<Text>().text =
                   MapDataManager.Instance.mapUserID;
            }
            shareTexts[3].GetComponent<Text>().text = MapDataManager.Instance.mapData.mapName;
            MapDataSetting(2);
            UltimateMobileManager.Instance.SNSShare(1);
        }
        else if (type == 3)
        {
            shareType = ShareType.Editor;
            sharePanel.transform.FindChild("EditorMode").gameObject.SetActive(true);
            // Types 3 and 4 take the author and map name from text slots 5 and 6 instead of the
            // map data.
            shareTexts[4].GetComponent<Text>().text = shareTexts[5].GetComponent<Text>().text;
            shareTexts[2].GetComponent<Text>().text = MapDataManager.Instance.mapData.clearCount.ToString();
            shareTexts[3].GetComponent<Text>().text = shareTexts[6].GetComponent<Text>().text;
            MapDataSetting(2);
            UltimateMobileManager.Instance.SNSShare(0);

        }
        else if (type == 4)
        {
            shareType = ShareType.Editor;
            sharePanel.transform.FindChild("EditorMode").gameObject.SetActive(true);
            shareTexts[4].GetComponent<Text>().text = shareTexts[5].GetComponent<Text>().text;
            shareTexts[2].GetComponent<Text>().text = 
                MapDataManager.Instance.mapData.clearCount.ToString();
            shareTexts[3].GetComponent<Text>().text = shareTexts[6].GetComponent<Text>().text;
            MapDataSetting(2);
            UltimateMobileManager.Instance.SNSShare(1);
        }
        else if (type == 5)
        {
            shareType = ShareType.Base;
            sharePanel.transform.FindChild("BaseMode").gameObject.SetActive(true);
            // Builds a label such as "3-12" from the current chapter and stage.
            shareTexts[0].GetComponent<Text>().text = UserData.Instance.nowChater.ToString() + "-" + UserData.Instance.nowStage;
            shareTexts[1].GetComponent<Text>().text = MapDataManager.Instance.mapData.clearCount.ToString();
            MapDataSetting(1);
            UltimateMobileManager.Instance.SNSShare(0);
          
        }
        else if (type == 6)
        {
            shareType = ShareType.Base;
            sharePanel.transform.FindChild("BaseMode").gameObject.SetActive(true);
            shareTexts[0].GetComponent<Text>().text = UserData.Instance.nowChater.ToString() + "-" + UserData.Instance.nowStage;
            shareTexts[1].GetComponent<Text>().text =MapDataManager.Instance.mapData.clearCount.ToString();
            MapDataSetting(1);
            UltimateMobileManager.Instance.SNSShare(1);
        }
        else if (type == 7)
        {
            shareType = ShareType.Editor;
            sharePanel.transform.FindChild("EditorMode").gameObject.SetActive(true);
            shareTexts[2].GetComponent<Text>().text = MapDataManager.Instance.mapData.clearCount.ToString();
            shareTexts[3].GetComponent<Text>().text = MapDataManager.Instance.mapData.mapName;
            // Types 7 and 8 credit the current user as author and draw tiles with the map tool's
            // colors.
            shareTexts[4].GetComponent<Text>().text = UserData.GetUserName();
            MapDataSetting(3);
            UltimateMobileManager.Instance.SNSShare(0);
        }
        else if (type == 8)
        {
            shareType = ShareType.Editor;
            sharePanel.transform.FindChild("EditorMode").gameObject.SetActive(true);
            shareTexts[2].GetComponent<Text>().text = MapDataManager.Instance.mapData.clearCount.ToString();
            shareTexts[3].GetComponent<Text>().text = MapDataManager.Instance.mapData.mapName;
            shareTexts[4].GetComponent<Text>().text = UserData.GetUserName();
            MapDataSetting(3);
            UltimateMobileManager.Instance.SNSShare(1);
        }
    }

    /// <summary>
    /// Activates the grid for the map's size (sizeType minus 1) and paints each child tile i from
    /// tileData[i]. The grid's child count must not exceed tileData's length. Type 1 uses the
    /// user's chosen tile shape, type 2 the map's own shape with color-package colors, and type 3
    /// the map's shape with colors copied from the map tool's color buttons.
    /// </summary>
    public void MapDataSetting(int type)
    {
        //베이스 모드일 때
        if(type == 1)
        {
            baseModeMapDatas[MapDataManager.Instance.mapData.sizeType-1].SetActive(true);
            for (int i = 0; i < baseModeMapDatas[MapDataManager.Instance.mapData.sizeType - 1].transform.childCount; i++)
            {
                baseModeMapDatas[MapDataManager.Instance.mapData.sizeType - 1].transform.GetChild(i).
                    GetComponent<Main_TileType>().ColorDataSeting
                    (mapinfoMgr.colorPackage[MapDataManager.Instance.mapData.tileData[i]]);
                int shapeData = UserData.Instance.saveData.userTileShapeSelect;
                baseModeMapDatas[MapDataManager.Instance.mapData.sizeType - 1].
                    transform.GetChild(i).GetComponent<Image>().sprite
                    = MapDataManager.Instance.tileShapes[shapeData];

            }
                
        }
        //에디터 모드일 때
        else if(type == 2)
        {
            editorModeMapDatas[MapDataManager.Instance.mapData.sizeType - 1].SetActive(true);
            for (int i = 0; i < editorModeMapDatas[MapDataManager.Instance.mapData.sizeType - 1].transform.childCount; i++)
            {
                editorModeMapDatas[MapDataManager.Instance.mapData.sizeType - 1].transform.GetChild(i).
                    GetComponent<Main_TileType>().ColorDataSeting
                    (mapinfoMgr.colorPackage[MapDataManager.Instance.mapData.tileData[i]]);
                int shapeData = MapDataManager.Instance.mapData.tileShape;
                editorModeMapDatas[MapDataManager.Instance.mapData.sizeType - 1].
                    transform.GetChild(i).GetComponent<Image>().sprite
                    = MapDataManager.Instance.tileShapes[shapeData];

            }
               
        }
        //베스트에서 온 경우
        else if(type == 3)
        {
            editorModeMapDatas[MapDataManager.Instance.mapData.sizeType - 1].SetActive(true);
            for (int i = 0; i < editorModeMapDatas[MapDataManager.Instance.mapData.sizeType - 1].transform.childCount; i++)
            {
                editorModeMapDatas[MapDataManager.Instance.mapData.sizeType - 1].transform.GetChild(i).
                    GetComponent<Image>().color = user_MapToolMgr.
                    colorData[MapDataManager.Instance.mapData.tileData[i]].
                    GetComponent<Image>().color;
                int shapeData = MapDataManager.Instance.mapData.tileShape;
                editorModeMapDatas[MapDataManager.Instance.mapData.sizeType - 1].
                    transform.GetChild(i).GetComponent<Image>().sprite
                    = MapDataManager.Instance.tileShapes[shapeData];

            }
               
        }
        
    }

    /// <summary>
    /// Runs when the share post ends: it restores the canvas and effects and clears the layout that
    /// shareType records. It then resets shareType to None, so a second call only restores the
    /// canvas.
    /// </summary>
    void ScreenShotPostEnd()
    {
        mainCanvas.SetActive(true);
        sharePanel.SetActive(false);
        effects.SetActive(true);

        if(shareType == ShareType.Base)
        {
            baseModeMapDatas[MapDataManager.Instance.mapData.sizeType - 1].SetActive(false);
            sharePanel.transform.FindChild("BaseMode").gameObject.SetActive(false);
            shareTexts[0].GetComponent<Text>().text = null;
            shareTexts[1].GetComponent<Text>().text = null;
        }
        else if(shareType == ShareType.Editor)
        {
            editorModeMapDatas[MapDataManager.Instance.mapData.sizeType - 1].SetActive(false);
            sharePanel.transform.FindChild("EditorMode").gameObject.SetActive(false);
            shareTexts[2].GetComponent<Text>().text = null;
            shareTexts[3].GetComponent<Text>().text = null;
            shareTexts[4].GetComponent<Text>().text = null;
        }
        shareType = ShareType.None;
    }

    /// <summary>
    /// Requests a rewarded ad with an amount from 40 to 60 inclusive.
    /// </summary>
    public void AdsRewardButton()
    {
        int randNum = 0;
        randNum = UnityEngine.Random.Range(40, 61);
        AdsManager.Instance.UnityAdsStart(randNum,string.Empty);
    }

    #region 보너스 🎃별 1~5개 보상 
    //보너스 보상 버튼
    public void BounsRewardButton()
    {
        StartCoroutine(BounsRewardStart());
    }

    /// <summary>
    /// Starts the star reward panel with 5 and returns after one frame.
    /// </summary>
    public IEnumerator BounsRewardStart()
    {
        StartCoroutine(rewardStarMgr.RewardPanelStart(5));
        yield return 0;
    }

    #endregion
    #region  🎃보상타입
        /// <summary>
        /// Closing also clears all clear effects and resets the reward buttons through
        /// DestoryEffect.
        /// </summary>
        public IEnumerator ClearPanelOnOff(bool isActive)
    {
        if(isActive)
        {
            clearInfoPanel.SetActive(true);
        }
        else
        {
            clearInfoPanel.SetActive(false);
            DestoryEffect();
        }

        yield return 0;
        
    }

    //효과들을 다 없앤다.
    public void DestoryEffect()
    {
        rewardStarMgr.EffectEnd("StageClear1");
        rewardStarMgr.EffectEnd("StageClear2");
        rewardStarMgr.EffectEnd("StageClear3");
        rewardStarMgr.EffectEnd("StageClear4");
        rewardStarMgr.EffectEnd("StageClear5");

        EffectDestory();

       

        rewardButton[0].transform.GetChild(0).GetComponent<Image>().sprite = rewardButtonTypeOffSprites[0];
        rewardButton[1].transform.GetChild(0).GetComponent<Image>().sprite = rewardButtonTypeOffSprites[1];

        rewardButton[0].transform.GetChild(0).GetComponent<Button>().interactable = true;
        rewardButton[1].transform.GetChild(0).GetComponent<Button>().interactable = true;


        StageFirstLastCheck(true);
    }
    /// <summary>
    /// Ends the five clear effects and destroys every object spawned under baseRewardEffPos.
    /// Destroy takes effect at the end of the frame, so the child count stays fixed while the loop
    /// runs.
    /// </summary>
    void EffectDestory()
    {
        rewardStarMgr.EffectEnd("StageClear1");
        rewardStarMgr.EffectEnd("StageClear2");
        rewardStarMgr.EffectEnd("StageClear3");
        rewardStarMgr.EffectEnd("StageClear4");
        rewardStarMgr.EffectEnd("StageClear5");

        for (int i = 0; i < baseRewardEffPos.transform.childCount; i++)
        {
            Destroy(baseRewardEffPos.transform.GetChild(i).gameObject);
        }
    }
#endregion

    /// <summary>
    /// Returns true when the current map's ID is not yet in the user's like list, meaning the
    /// trophy (like) button may still be used.
    /// </summary>
    public bool MapTrophyCheck()
    {
        if (!UserData.Instance.saveData.editorMapLikeList.Contains(AWS_Manager.Instance.nowMapID))
        {           
            return true;           
        }
        else
        {
            return false;
        }
            
    }

    /// <summary>
    /// Sends the decrement to the server clear counter and subtracts it from the cached count. The
    /// cast to sbyte wraps outside -128..127, so for example 5 - 2 gives 3, but -127 - 2 wraps to
    /// 127.
    /// </summary>
    public void MapClearCountDown(int count)
    {
        AWS_Manager.Instance.CountUpdate("ClearCount", AWS_Manager.Instance.nowMapID,count);
        MapDataManager.Instance.aws_ClearCount = (sbyte)(MapDataManager.Instance.aws_ClearCount - count);
        // A random map did not come from a list row, so only the game's own copy changes.
        if (mapinfoMgr.mode != MapInfoManager.Mode.Random)
        {
            MapDataManager.Instance.mapdataImfo.clearCount = MapDataManager.Instance.aws_ClearCount;
        }
    }

    /// <summary>
    /// Counts the cleared stages in the current chapter out of 24. The slider is set to ten units
    /// per stage and the text to the rounded percentage; for example, 6 clears give slider 60 and
    /// "25%".
    /// </summary>
    public void ChapterClearRateSetting()
    {
        float clearCount = 0;
        for (int i = 0; i < 24; i++)
        {
            if (UserData.GetColorStageClear(UserData.Instance.nowChater - 1, i))
            {
                clearCount += 1;
            }
        }

        stageClearRateCount = clearCount;
        stageClearRateSlider.value = clearCount * 10;
        float value = ((clearCount / 24) * 100);
        stageClearRateText.text = Math.Round(value, 0).ToString() + "%";
    }

    /// <summary>
    /// After 1 s, raises the slider by 10 in steps of 1 every 0.05 s, the width of one stage.
    /// </summary>
    IEnumerator SetClearRateAdd()
    {
        yield return new WaitForSeconds(1f);
        for (int i = 0; i < 10; i++)
        {
            stageClearRateSlider.value += 1;
            yield return new WaitForSeconds(0.05f);
        }
    }

    /// <summary>
    /// Animates the text from the old percentage to the one-more-stage percentage in 1% steps every
    /// 0.1 s. For example, with 6 cleared it goes from 25% through 26, 27 and 28 to 29% (7/24
    /// rounds to 29).
    /// </summary>
    IEnumerator SetClearRateCount()
    {
        yield return new WaitForSeconds(1f);

        double rate1 = Math.Round(((stageClearRateCount / 24) * 100), 0);
        double rate2 = Math.Round((((stageClearRateCount + 1) / 24) * 100), 0);
        double value = (rate2 - rate1);
        for (int i = 0; i < value; i++)
        {
            rate1 += 1;
            stageClearRateText.text = rate1.ToString() + "%";
            yield return new WaitForSeconds(0.1f);
        }

    }

    //스테이지 정보 쪽에 내 스타를 표시해주는 UI
    public void StageClearInfoSetActive(bool isActive)
    {
        if (isActive)
        {
            stageClearUserInfo.SetActive(true);
            userStarText.text = UserData.GetUserStar().ToString();
        }
        else
        {
          
            stageClearUserInfo.SetActive(false);
            userStarText.text = (0).ToString();
        }
    }

    /// <summary>
    /// After 1 s, credits b_rewardStar (type 1) or twice that (type 2) to the user's stars, then
    /// starts the on-screen countdown. Any other type credits nothing.
    /// </summary>
    IEnumerator SetStarRewardTime(int type)
    {
        yield return new WaitForSeconds(1f);
        if(type == 1)
        {
           
            UserData.SetUserStar(b_rewardStar,true);
            StartCoroutine(RewardStarDownCount(type));
        }
        else if(type == 2)
        {
            UserData.SetUserStar(b_rewardStar*2,true);
            StartCoroutine(RewardStarDownCount(type));
        }
        
    }

    /// <summary>
    /// Counts the shown reward down from 10 (or 20 for type 2) to 0 over about 0.5 s, at a rate of
    /// currentCount / 0.5 per second; for 20 that is 40 per second. The last step can go below
    /// zero, so the text is forced to "(+0)" at the end.
    /// </summary>
    IEnumerator RewardStarDownCount(int type)
    {
        float currentCount;
        if (type == 2)
        {
            currentCount = 20;
        }
        else
        {
            currentCount = 10;
        }
        

        float time = 0.5f;
        float star = 0;
        float offset = (currentCount - star) / time;        
        while (currentCount > star)
        {
            currentCount -= offset * Time.deltaTime;
            rewardStarText.text = "(+" + ((int)(currentCount)).ToString() + ")";
            yield return null;
        }
        currentCount = 0;
        rewardStarText.text = "(+" + ((int)(currentCount)).ToString() + ")";
    }
}
