/*
 * Runs the play screen for every game mode: MapLoadStart takes a mode number (1 editor, 2 base, 3
 * my map, 4 random, 5 best, 6 chapter best), records it in `mode`, and fills the board through one
 * of two routes. Downloaded maps go through AWSMapLoadEnd, which also shows the map name, maker
 * and best count. Base, best and chapter-best maps go through MapLoadEnd, which base mode reaches
 * through the mapLoadEnd subscription rather than a direct call. Both routes pick the tile-size
 * panel, build the six-colour palette in ColorPackageSeting, then paint the tiles in TileDataApply
 * and start the tile animation. Retry, next and previous stage, the random-colour toggle and
 * MapPlayEnd all re-enter this path, sharing `mode`, `isRetry`, `colorRandomMode`, `randomtype`
 * and the two stored random colour names.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 맵 정보 관리(모드 이미지나 난이도 이미지 변경, 게임 시작과 종료 관리)
/// </summary>
public class MapInfoManager : MonoBehaviour
{ 
    /// <summary>
    /// Receives GamePlayStart and GamePlayEnd with the same 1–6 mode numbers that MapLoadStart
    /// takes. These numbers are not the numeric values of the Mode enum.
    /// </summary>
    public SystemManager systemMgr;
    //클리어 창 매니저
    public ClearManager clearMgr;
    //맵에 대입할 데이터 값
    public RandomMapInfo randomMapInfo;
    /// <summary>
    /// 튜토리얼 스테이지 매니저
    /// </summary>
    public TutorialStageManager tutorialMgr;
    /// <summary>
    /// 게임 실행 오브젝트
    /// </summary>
    public GameObject gamePlay;
    /// <summary>
    /// 타일 사이즈별 오브젝트
    /// </summary>
    public GameObject[] sizeTypeObjects;
    /// <summary>
    /// 클리어 카운트 표시 텍스트
    /// </summary>
    public Text clearCount;
    /// <summary>
    /// 타켓 색상 이미지
    /// </summary>
    public Image targetColorTypeImage;
    /// <summary>
    /// 베스트 클리어 표시(에디터 버튼)
    /// </summary>
    public GameObject bestCountObject;
    /// <summary>
    /// 현재 모드
    /// </summary>
    public Mode mode;
    /// <summary>
    /// 힌트 버튼
    /// </summary>
    public GameObject hintButton;
    /// <summary>
    /// 색상 상점 버튼
    /// </summary>
    public GameObject colorShopButton;
    /// <summary>
    /// 베이스 모드 오브젝트
    /// </summary>
    public GameObject baseModeObject;
    /// <summary>
    /// 점정 모드 오브젝트
    /// </summary>
    public GameObject editerModeObject;
    /// <summary>
    /// 맵 좋아요 표시 텍스트
    /// </summary>
    public Text clearLikeCount;
    /// <summary>
    /// 스테이지 카운트 표시
    /// </summary>
    public Text stageCount;
    /// <summary>
    /// 맵 정보
    /// </summary>
    public GameObject mapInfo;
    /// <summary>
    /// 맵 에디터 정보
    /// </summary>
    public GameObject editerInfo;
    /// <summary>
    /// 맵 이름
    /// </summary>
    public Text mapName;
    /// <summary>
    /// 제작자 정보
    /// </summary>
    public Text userID;
    /// <summary>
    /// 튜토리얼 관련 스크립트
    /// </summary>
    public TutorialStageManager tuMgr;
    /// <summary>
    /// When true, NextStage starts exception-handling case 2 after loading the next stage, then
    /// clears the flag so it fires only once.
    /// </summary>
    public bool isReview;
    /// <summary>
    /// 클리어 비율 슬라이더
    /// </summary>
    public Slider StageClearRate;
    /// <summary>
    /// 원클리어 아이콘
    /// </summary>
    public GameObject oneClearIcon;
    /// <summary>
    /// 글로벌 클리어 아이콘
    /// </summary>
    public GameObject globalClearIcon;
    /// <summary>
    /// 원클리어 글로벌 클리어 이미지 배열[0] = 원클리어 X | [1] = 원클리어 O | [2] = 글로벌 클리어 X | [3] = 글로벌 클리어 O 
    /// </summary>
    public Sprite[] clearInfoSprite;
    /// <summary>
    /// 색상 랜덤 모드 버튼 이미지
    /// </summary>
    public Image colorRandomModeButton;
    /// <summary>
    /// 색상 랜덤 모드 버튼 스프라이트 배열 [0] = off [1] = On
    /// </summary>
    public Sprite[] colorRandomModeSprites;
    /// <summary>
    /// 색상 랜덤 모드
    /// </summary>
    public bool colorRandomMode;
    /// <summary>
    /// 리트라이
    /// </summary>
    public bool isRetry;
    /// <summary>
    /// 랜덤 타입
    /// </summary>
    public int randomtype;
    /// <summary>
    /// 일반 랜덤 색상네임 (스페셜+목록)
    /// </summary>
    public string NrandomColorName = string.Empty;
    /// <summary>
    /// 스페셜 랜덤 색상네임 (스페셜+목록)
    /// </summary>
    public string SrandomColorName = string.Empty;
    /// <summary>
    /// 색상 팩키지 벡터 배열
    /// </summary>
    public Vector4[] colorPackage = new Vector4[6];
    /// <summary>
    /// 첫 랜덤인가
    /// </summary>
    bool isRandomFirst = false;
    /// <summary>
    /// 버튼 딜레이
    /// </summary>
    bool randomDelay = false;
    /// <summary>
    /// 랜덤 버튼 (색상 판매차례에서 뒤로가기로 되돌아 올 떄 버튼표시를 위해...)
    /// </summary>
    public GameObject randomButton;
    // Use this for initialization
    void Start()
    {
        //맵 로드가 완료 됐을때 함수 추가
        MapDataManager.mapLoadEnd += MapLoadEnd;
        // Base mode never calls MapLoadEnd directly; it starts MapDataManager's load coroutine,
        // and tile setup happens when this subscription fires. Chapter-best loads arrive through
        // the second event and are routed to mode 6.
        MapDataManager.ch_bestMapLoadEnd += ChapterBestMapLoadEnd;
    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// Removes both handlers from the static events. Without this, the static delegates would keep
    /// pointing at this component after it is destroyed.
    /// </summary>
    public void OnDestroy()
    {
        // Must match the subscription made in Start, or MapLoadEnd would run on a dead object the
        // next time a map loads.
        MapDataManager.mapLoadEnd -= MapLoadEnd;
        MapDataManager.ch_bestMapLoadEnd -= ChapterBestMapLoadEnd;
    }
    /// <summary>
    /// Sets both clear icons for the given chapter and stage. The one-clear icon uses sprite 1 when
    /// cleared and 0 when not, and the global icon uses 3 or 2, so clearInfoSprite needs at least
    /// four entries.
    /// </summary>
    public void OneClaarEndGlobalClearCheck(int ch, int stage)
    {
        // Reads saved clear flags only; nothing here changes them.
        if (UserData.GetOneClearStage(ch, stage))
            oneClearIcon.GetComponent<Image>().sprite = clearInfoSprite[1];
        else
            oneClearIcon.GetComponent<Image>().sprite = clearInfoSprite[0];
        if (UserData.GetGlobalClearStage(ch, stage))
            globalClearIcon.GetComponent<Image>().sprite = clearInfoSprite[3];
        else
            globalClearIcon.GetComponent<Image>().sprite = clearInfoSprite[2];
    }
    /// <summary>
    /// 챕터 베스팩 맵 로드가 완료되었을때
    /// </summary>
    public void ChapterBestMapLoadEnd()
    {
        // Handles a chapter-best load exactly like a request for mode 6, with the Ch_Best palette
        // and tile shape.
        MapLoadStart(6);
    }
    /// <summary>
    /// 맵 정보가 변결될 떄 수행
    /// </summary>
    /// <param name="modeType"></param>
    public void MapLoadStart(int modeType)
    {
        // Shows an interstitial before any mode starts once five or more maps have been counted.
        // For example, a count of 5 shows the ad and is reset to 0, so the next ad waits until the
        // count reaches 5 again.
        if (UserData.Instance.mapClearCount >= 5)
        {
            // Only the editor mode passes true to the ad call; every other mode number passes
            // false.
            if (modeType == 1)
                AdsManager.Instance.ShowInterstitialAd(true);
            else
                AdsManager.Instance.ShowInterstitialAd(false);
            // Reset even if the load below then returns early, for example because the internet
            // check fails.
            UserData.Instance.mapClearCount = 0;
        }
        // A number outside 1–6 matches no case, so the board is left untouched, although the ad
        // check above still ran.
        switch (modeType)
        {
            //EditMode
            case 1:
                // The online modes bail out before GamePlayStart, so the screen does not switch
                // when there is no connection.
                if (MainState.Instance.NowInternetConnectCheck() == false)
                {
                    // Shows the internet-failure message and leaves the current screen as it is.
                    ExceptionHandlingManager.Instance.ExceptionType("InternetFail");
                    return;
                }
                // An empty map name means no downloaded map is present, so this returns silently
                // without any message.
                if (string.IsNullOrEmpty(MapDataManager.Instance.mapData.mapName) == true)
                {
                    return;
                }
                // Screen switch comes first. `mode` must be set before AWSMapLoadEnd and
                // MapPlayCountUp, because the palette, the tile shape and the local play-count
                // update all branch on it.
                systemMgr.GamePlayStart(modeType); 
                // Must be set before AWSMapLoadEnd, since ColorPackageSeting and TileDataApply
                // choose the map's own palette and tile shape by mode.
                mode = Mode.Editor;
                // Fills the board, the best-count banner and the map name and maker from the
                // downloaded map.
                AWSMapLoadEnd();
                // Counts a play only on a fresh start; MapRetry does not call this, so retries add
                // no plays.
                MapPlayCountUp();
                // Hint button is turned on for all six modes.
                hintButton.SetActive(true); 
                editerModeObject.SetActive(true);
                // Logs analytics for an editor-map play.
                AnalyticsManager.Instance.EditerMapPlayEvent("EditorMap");
                break;
            //BaseMode
            case 2:
                // A fresh base-mode start is flagged as a one-clear attempt; MapRetry and
                // TileDataReset may turn this off.
                gamePlay.GetComponent<GamePlay>().isOneClear = true;
                // Refreshes the clear-rate slider for the current chapter before the stage loads.
                SetStageClearRate();
                // Logs analytics for a play of the current chapter and stage.
                AnalyticsManager.Instance.StageResultEvent("Play", UserData.Instance.nowChater, UserData.Instance.nowStage);
                // Switches the screen to gameplay before the base map data starts loading.
                systemMgr.GamePlayStart(modeType);
                // Set before the load coroutine starts, so the MapLoadEnd it triggers builds the
                // palette from the player's own colour choice.
                mode = Mode.Base;
                // Only starts the asynchronous load; the board is filled later by MapLoadEnd
                // through the mapLoadEnd event.
                StartCoroutine(MapDataManager.Instance.MapDataLoad());
                // Shows the hint button for this stage.
                hintButton.SetActive(true); 
                // Shows the base-mode objects, which MapPlayEnd hides again.
                baseModeObject.SetActive(true);
                // Shows the parent object of the stage label, which MapPlayEnd hides again.
                stageCount.transform.parent.gameObject.SetActive(true);
                // For example, chapter 1 stage 3 gives the label "1-3".
                stageCount.text = UserData.Instance.nowChater + "-" + UserData.Instance.nowStage;
                // Only stages 1 to 4 of chapter 1 run the tutorial; stage numbers start at 1, as
                // PreviousStage shows.
                if(UserData.Instance.nowStage < 5 && UserData.Instance.nowChater == 1)
                {
                    // Sets up the tutorial for the current stage number.
                    tutorialMgr.TutorialSetting(UserData.Instance.nowStage);
                }
                // Asks the server for this stage's clear rate.
                AWS_Manager.Instance.StageClearRateLoad(UserData.Instance.nowChater, UserData.Instance.nowStage);
                // Restarts the stage timer from zero and turns it on for this attempt.
                Timer.SetTimerReset();
                // The timer runs only in base mode; MapPlayEnd turns it off again.
                Timer.Instance.SetTimerOnOff(true);
                // The saved first-start flag makes the server play count go up only once per stage
                // for this save.
                if(UserData.GetFirstStageStart(UserData.Instance.nowChater, UserData.Instance.nowStage) == false)
                {
                    // Set before the server call, so a second start of the same stage skips the
                    // update even if the server call fails.
                    UserData.SetFirstStageStart(UserData.Instance.nowChater, UserData.Instance.nowStage);
                    // Sends the one-time play-count update for this stage to the server.
                    AWS_Manager.Instance.StagePlayCountUpdate(UserData.Instance.nowChater, UserData.Instance.nowStage);
                }
                // Refreshes the one-clear and global-clear icons for the stage that is loading.
                OneClaarEndGlobalClearCheck(UserData.Instance.nowChater, UserData.Instance.nowStage);
                break;
            //MyMap
            case 3:
                // Same internet guard as editor mode; my-map plays need the server too.
                if (MainState.Instance.NowInternetConnectCheck() == false)
                {
                    // Shows the internet-failure message and leaves the current screen as it is.
                    ExceptionHandlingManager.Instance.ExceptionType("InternetFail");
                    return;
                }
                // An empty map name means no map is loaded, so this returns without starting play.
                if (string.IsNullOrEmpty(MapDataManager.Instance.mapData.mapName) == true)
                {
                    // Returns before GamePlayStart, so neither the screen nor `mode` changes.
                    return;
                }
                // Same order as editor mode: switch the screen, set the mode, then fill and count.
                systemMgr.GamePlayStart(modeType);
                // Must be set before the fill, so the palette and tile shape come from the map's
                // own data.
                mode = Mode.MyMap;
                // Fills the board, the best-count banner and the map name and maker from the
                // downloaded map.
                AWSMapLoadEnd();
                // In MyMap mode this also updates the local counters on the my-map panel.
                MapPlayCountUp();
                hintButton.SetActive(true); 
                editerModeObject.SetActive(true);
                // Logs analytics for a my-map play.
                AnalyticsManager.Instance.EditerMapPlayEvent("MyMap");
                break;
            //RandomMode
            case 4:
                // Random mode has no internet check or empty-name check here; it assumes a map is
                // already in MapDataManager.
                Debug.Log("맵 로드 완료 셋팅시작");
                // Switches the screen to gameplay for a random map.
                systemMgr.GamePlayStart(modeType);
                // Set before the fill, so the palette and tile shape come from the map's own data.
                mode = Mode.Random;
                // Fills the board, the best-count banner and the map name and maker from the
                // random map.
                AWSMapLoadEnd();
                // For Random, only the server play count is updated; no local panel counter is
                // touched.
                MapPlayCountUp();
                hintButton.SetActive(true); 
                editerModeObject.SetActive(true);
                // Logs analytics for a random-map play.
                AnalyticsManager.Instance.EditerMapPlayEvent("RandomMap");
                break;
            //BestMode
            case 5:
                // The best modes use MapLoadEnd, so no best-count banner, map name or maker ID is
                // filled and no play is counted.
                systemMgr.GamePlayStart(modeType);
                // Set before MapLoadEnd, which also uses Mode.Best to decide whether the map-info
                // panels are shown.
                mode = Mode.Best;
                // Fills the board straight from the map data already held.
                MapLoadEnd();
                // Shows the hint button for this map.
                hintButton.SetActive(true); 
                editerModeObject.SetActive(true);
                // Ends the best-mode case.
                break;
            //ChapterBestMode
            case 6:
                // Same as best mode, except MapLoadEnd hides the map-info panels for Ch_Best.
                systemMgr.GamePlayStart(modeType);
                // Set before MapLoadEnd, so the palette and tile shape come from the map's own
                // data.
                mode = Mode.Ch_Best;
                // Fills the board straight from the map data already held.
                MapLoadEnd();
                hintButton.SetActive(true); 
                editerModeObject.SetActive(true);
                // Ends the chapter-best case.
                break;
        }
    }
    /// <summary>
    /// 리트라이
    /// </summary>
    public void MapRetry(bool isOneCelar)
    {
        // MapLoadEnd reads this flag to keep the previous random colours instead of rolling new
        // ones. ColorPackageSeting clears it, so only the next palette build sees it.
        isRetry = true;
        // Clears the previous attempt's play values before the board is refilled.
        gamePlay.GetComponent<GamePlay>().ValueReset();
        // With Mode.None, none of the cases match, so a retry only resets values.
        switch (mode)
        {
            //Editor
            case Mode.Editor:
                // Refills the board, banner and map details from the map data already held.
                AWSMapLoadEnd();
                // Shows the hint button again for the retry.
                hintButton.SetActive(true); 
                editerModeObject.SetActive(true);
                break;
            //BaseMode
            case Mode.Base:
                // A retry flagged as one-clear turns the one-clear attempt off and keeps the
                // running timer.
                if (isOneCelar)
                    gamePlay.GetComponent<GamePlay>().isOneClear = false;
                else
                {
                    // Otherwise the attempt counts as a fresh one-clear run: the timer restarts
                    // from zero and the icons refresh.
                    gamePlay.GetComponent<GamePlay>().isOneClear = true;
                    // Resets the timer to zero for the fresh run.
                    Timer.SetTimerReset();
                    // Turns the timer back on for the fresh run.
                    Timer.Instance.SetTimerOnOff(true);
                    // Refreshes the one-clear and global-clear icons for the current stage.
                    OneClaarEndGlobalClearCheck(UserData.Instance.nowChater, UserData.Instance.nowStage);
                }
                    // Reloads the stage data; the board is refilled later through the mapLoadEnd
                    // event, with isRetry still true.
                    StartCoroutine(MapDataManager.Instance.MapDataLoad());
                // Shows the hint button again for the retry.
                hintButton.SetActive(true); 
                // Shows the base-mode objects again.
                baseModeObject.SetActive(true);
                break;
            //MyMap
            case Mode.MyMap:
                // Refills the board from the map data already held, with no new play counted.
                AWSMapLoadEnd();
                // Shows the hint button again for the retry.
                hintButton.SetActive(true); 
                // Shows the editor-mode objects again.
                editerModeObject.SetActive(true);
                break;
            //Random
            case Mode.Random:
                // Refills the board from the map data already held, with no new play counted.
                AWSMapLoadEnd();
                // Shows the hint button again for the retry.
                hintButton.SetActive(true); 
                // Shows the editor-mode objects again.
                editerModeObject.SetActive(true);
                break;
            //Best
            case Mode.Best:
                // Rebuilds the palette in retry mode, then repaints the tiles.
                MapLoadEnd();
                // Shows the hint button again for the retry.
                hintButton.SetActive(true); 
                // Shows the editor-mode objects again.
                editerModeObject.SetActive(true);
                break;
            //ChapterBest
            case Mode.Ch_Best:
                // Same as a best-mode retry, with Ch_Best rules for the palette and tile shape.
                MapLoadEnd();
                // Shows the hint button again for the retry.
                hintButton.SetActive(true); 
                // Shows the editor-mode objects again.
                editerModeObject.SetActive(true);
                break;
        }
    }
    /// <summary>
    /// 랜덤모드 다음 스테이지 입장
    /// </summary>
    public void RandomNextStage()
    {
        // Asks the random-map helper for a new map, then requests interstitial case 5.
        randomMapInfo.MapRandomStart();
        // The ad is requested after the new map is asked for.
        UltimateMobileManager.Instance.InterstitialAdStart(5);

    }
    /// <summary>
    /// 베이스 다음 스테이지
    /// </summary>
    public void NextStage()
    {
        // Stages run from 1 to 24. At stage 24 this shows the no-next-stage message; at stage 23
        // it moves on to 24.
        if(UserData.GetNowStage() > 23)
        {
            // Logs that there is no next stage.
            Debug.Log("다음 스테이지가 없습니다");
            // Shows the no-next-stage message and leaves the current stage loaded.
            ExceptionHandlingManager.Instance.ExceptionType("NoneNextStage");
            // Returns before any state is touched.
            return;
        }
        // 클리어갯수가 10 이상이면 광고 보여주기
        if (StageClearCountingAds() == true)
        {
            // Interstitial case 3 is shown when StageClearCountingAds finds ten or more cleared
            // stages.
            UltimateMobileManager.Instance.InterstitialAdStart(3);
        }
        // Closes the base clear panel before the next stage loads over it.
        clearMgr.BaseModeClearPanelSetAcitve(false, false);
        // Clears the finished stage's play values.
        gamePlay.GetComponent<GamePlay>().ValueReset();
        // The saved stage number is moved before MapLoadStart, which reads it for the label, the
        // tutorial check and the server calls.
        UserData.SetNowStage(UserData.GetNowStage() + 1);
        // Runs the full base-mode start for the new stage.
        MapLoadStart(2);
        // Runs after the new stage has started loading.
        if(isReview)
        {
            Debug.Log("리뷰!!!!!!!!!!!");
            // Starts exception-handling case 2 with no extra data.
            ExceptionHandlingManager.Instance.ExceptionHandlingStart(2, null);
            // Cleared so the prompt is not shown again on the following stage.
            isReview = false;
        }
    }
    /// <summary>
    /// 베이스 이전 스테이지
    /// </summary>
    public void PreviousStage()
    {
        // Stage 1 has no previous stage, so this shows a message and returns.
        if(UserData.GetNowStage() < 2)
        {
            // Logs that there is no previous stage.
            Debug.Log("이전 스테이지 없음");
            // Shows the no-previous-stage message and leaves the current stage loaded.
            ExceptionHandlingManager.Instance.ExceptionType("NonePreviousStage");
            // Returns before any state is touched.
            return;
        }
        // 클리어갯수가 10 이상이면 광고 보여주기
        if (StageClearCountingAds() == true)
        {
            // Same ad rule as NextStage: interstitial case 3 once ten or more stages are cleared.
            UltimateMobileManager.Instance.InterstitialAdStart(3);
        }
        // Closes the base clear panel before the previous stage loads over it.
        clearMgr.BaseModeClearPanelSetAcitve(false, false);
        // Clears the current stage's play values.
        gamePlay.GetComponent<GamePlay>().ValueReset();
        // Moves the saved stage number back one before MapLoadStart reads it.
        UserData.SetNowStage(UserData.GetNowStage() - 1);
        // Runs the full base-mode start for the previous stage.
        MapLoadStart(2);
    }
    /// <summary>
    /// 광고를 보여줄 수 있는지 체크 : 클리어한 갯수가 10개 이상 이때 광고를 보여줌
    /// </summary>
    /// <returns></returns>
    bool StageClearCountingAds()
    {
        // This local shadows the `clearCount` Text field inside this method only.
        int clearCount = 0;
        // Looks only at chapter index 0 and its 24 stages, whatever chapter is being played.
        for (int i = 0; i < 24; i++)
        {
            // Counts each stage whose saved flag is true.
            if(UserData.Instance.saveData.colorModeChapter[0].stageLevel[i] == true)
            {
                clearCount++;
            }
        }
        // For example, 9 cleared stages return false and 10 return true.
        if(clearCount >= 10)
        {
            //광고 보여줘!!!
            return true;
        }
        // Fewer than ten cleared stages means no ad.
        return false;
    }
    /// <summary>
    /// 게임 플레이 종료
    /// </summary>
    public void MapPlayEnd()
    {
        // Values are reset first for every mode, including None.
        gamePlay.GetComponent<GamePlay>().ValueReset();
        // Each case passes GamePlayEnd the 1–6 mode number used by MapLoadStart (Base is 2 and
        // MyMap 3), not the enum value.
        switch (mode)
        {
            //Ediitor
            case Mode.Editor:
                // Ends play for the editor map.
                systemMgr.GamePlayEnd(1);
                // Hides the best-count banner that AWSMapLoadEnd may have shown.
                bestCountObject.SetActive(false);
                // Hides the editor-mode objects.
                editerModeObject.SetActive(false);
                // Clears the best-count flag so the next map starts without one.
                gamePlay.GetComponent<GamePlay>().isBestClearCount = false;
                Debug.Log("eqwedqaed");
                break;
            //BaseMode
            case Mode.Base:
                // Runs the tutorial manager's clear event before leaving base mode.
                tutorialMgr.ClearEvent();
                // Ends play for base mode.
                systemMgr.GamePlayEnd(2);
                // Hides the stage label's parent object, which only base mode shows.
                stageCount.transform.parent.gameObject.SetActive(false);
                // Hides the base-mode objects.
                baseModeObject.SetActive(false);
                // Map data is reset only for base and random modes; the other modes leave
                // MapDataManager's data in place.
                MapDataManager.Instance.MapDataReset();
                // Stops the stage timer, which only base mode uses.
                Timer.Instance.SetTimerOnOff(false);
                break;
            //MyMap
            case Mode.MyMap:
                // Ends play for the my-map mode.
                systemMgr.GamePlayEnd(3);
                // Hides the best-count banner.
                bestCountObject.SetActive(false);
                // Hides the editor-mode objects.
                editerModeObject.SetActive(false);
                // Clears the best-count flag so the next map starts without one.
                gamePlay.GetComponent<GamePlay>().isBestClearCount = false;
                break;
            //RandomMode
            case Mode.Random:
                // Ends play for random mode.
                systemMgr.GamePlayEnd(4);
                // Hides the best-count banner.
                bestCountObject.SetActive(false);
                // Hides the editor-mode objects.
                editerModeObject.SetActive(false);
                // Clears the random map's data.
                MapDataManager.Instance.MapDataReset();
                // Clears the best-count flag so the next map starts without one.
                gamePlay.GetComponent<GamePlay>().isBestClearCount = false;
                break;
            //BestMode
            case Mode.Best:
                // Ends play for best mode.
                systemMgr.GamePlayEnd(5);
                // Best modes show no banner, so only the mode objects are hidden.
                editerModeObject.SetActive(false);
                break;
            //ChpterBestMode`
            case Mode.Ch_Best:
                // Ends play for chapter-best mode.
                systemMgr.GamePlayEnd(6);
                // Hides the editor-mode objects.
                editerModeObject.SetActive(false);
                break;
        }
        // After this, retry matches no case until MapLoadStart sets a mode again.
        mode = Mode.None;
    }
    /// <summary>
    /// 맵 정보 세팅(게임 오브젝트)
    /// </summary>
    void MapLoadEnd()
    {
        //타일의 사이즈에 따른 추가 설정
        TileSizeSetting();
        // The random-colour button is shown only when more than one colour package is owned in
        // total. For example, one normal plus one special package is 2, so it is shown.
        if ((UserData.GetColorPackageBuyList().Count + UserData.GetSpecialPackageBuyList().Count) > 1)
            randomButton.SetActive(true);
        else
            randomButton.SetActive(false);
        // A fresh load may roll new random colours; a retry keeps the colours rolled before.
        if (isRetry == false)
        {
            // Passing true allows a new random roll when random-colour mode is on.
            ColorPackageSeting(true);
        }
        else
        {
            // Passing false rebuilds the palette without rolling.
            ColorPackageSeting(false);
        }
        // Shows the map's clear count.
        clearCount.text = MapDataManager.Instance.mapData.clearCount.ToString();
        // Gives GamePlay the same clear count.
        gamePlay.GetComponent<GamePlay>()._clearCount = MapDataManager.Instance.mapData.clearCount;
        // Must come after ColorPackageSeting, because targetColorType indexes the palette that
        // call has just built.
        targetColorTypeImage.color = colorPackage[MapDataManager.Instance.mapData.targetColorType];
        // Tells GamePlay which tile size the map uses.
        gamePlay.GetComponent<GamePlay>().TileDataTypeInit(MapDataManager.Instance.mapData.sizeType);
        // Called after the board is painted, so GamePlay starts the attempt from clean values.
        gamePlay.GetComponent<GamePlay>().ValueReset();
        // Of the modes that use MapLoadEnd, only Best shows the map-info and editor-info panels.
        if(mode == Mode.Best)
        {
            // Shows the map-info panel.
            mapInfo.SetActive(true);
            // Shows the editor-info panel.
            editerInfo.SetActive(true);
        }
        else
        {
            // Hides the map-info panel for the other modes.
            mapInfo.SetActive(false);
            // Hides the editor-info panel for the other modes.
            editerInfo.SetActive(false);
        }
    }
    /// <summary>
    /// Fills the board and details for downloaded maps. Unlike MapLoadEnd, it never rolls random
    /// colours and always shows the map name and maker.
    /// </summary>
    void AWSMapLoadEnd()
    {
        // Logs that the downloaded map is ready.
        Debug.Log("AWS맵 로드 완료");
        // The banner appears only when the map's clear count is above aws_ClearCount. For example,
        // a map count of 12 and a stored count of 8 shows 8 as the best count.
        if (MapDataManager.Instance.mapData.clearCount > MapDataManager.Instance.aws_ClearCount)
        {
            // Shows the best-count banner.
            bestCountObject.SetActive(true);
            // The banner's first child holds the text showing the best count.
            bestCountObject.transform.GetChild(0).GetComponent<Text>().text = MapDataManager.Instance.aws_ClearCount.ToString();
            // Tells GamePlay to track a best count for this map.
            gamePlay.GetComponent<GamePlay>().isBestClearCount = true;
            // Gives GamePlay the best count to compare against.
            gamePlay.GetComponent<GamePlay>().bestClearCount = MapDataManager.Instance.aws_ClearCount;
        }
        //타일의 사이즈에 따른 추가 설정
        TileSizeSetting();
        // Always false, so downloaded maps use the palette stored with the map.
        ColorPackageSeting(false);
        // Shows the map's clear count.
        clearCount.text = MapDataManager.Instance.mapData.clearCount.ToString();
        // Gives GamePlay the same clear count.
        gamePlay.GetComponent<GamePlay>()._clearCount = MapDataManager.Instance.mapData.clearCount;
        // Uses the palette just built; targetColorType must be 0–5.
        targetColorTypeImage.color = colorPackage[MapDataManager.Instance.mapData.targetColorType];
        // Tells GamePlay which tile size the map uses.
        gamePlay.GetComponent<GamePlay>().TileDataTypeInit(MapDataManager.Instance.mapData.sizeType);
        // Map-info and editor-info panels are always shown for downloaded maps.
        mapInfo.SetActive(true);
        // Shows the editor-info panel.
        editerInfo.SetActive(true);
        // Shows the map's name.
        mapName.text = MapDataManager.Instance.mapData.mapName;
        // An ID longer than 16 characters is shown without its first 16. For example, 20
        // characters leave the last 4. MapLikeCountUp sends the first 16 to the ranking update.
        if(MapDataManager.Instance.mapUserID.Length > 16)
            userID.text = MapDataManager.Instance.mapUserID.Substring(16);
        else
            userID.text = MapDataManager.Instance.mapUserID;
        // Clears play values after the board is filled.
        gamePlay.GetComponent<GamePlay>().ValueReset();
    }
    /// <summary>
    /// 타일 사이즈에 따른 오브젝트 활성화 및 비활성화
    /// </summary>
    void TileSizeSetting()
    {
        // sizeType 1–5 selects panels 0–4 and any other value selects panel 5. TileDataApply and
        // TileDataReset index with sizeType - 1, which agrees with this only for sizeType 1 to 6.
        switch (MapDataManager.Instance.mapData.sizeType)
        {
            // sizeType 1 selects panel 0.
            case 1:
                // Turns on panel 0 and turns off the rest.
                TileSizeObjectOnOff(0);
                break;
            // sizeType 2 selects panel 1.
            case 2:
                // Turns on panel 1 and turns off the rest.
                TileSizeObjectOnOff(1);
                break;
            // sizeType 3 selects panel 2.
            case 3:
                // Turns on panel 2 and turns off the rest.
                TileSizeObjectOnOff(2);
                break;
            // sizeType 4 selects panel 3.
            case 4:
                // Turns on panel 3 and turns off the rest.
                TileSizeObjectOnOff(3);
                break;
            // sizeType 5 selects panel 4.
            case 5:
                // Turns on panel 4 and turns off the rest.
                TileSizeObjectOnOff(4);
                break;
            // Any other sizeType falls through to here.
            default:
                // Panel 5 is used for every sizeType outside 1 to 5.
                TileSizeObjectOnOff(5);
                break;
        }
    }
    /// <summary>
    /// Leaves exactly one panel active. If the index is not below sizeTypeObjects.Length, every
    /// panel is turned off.
    /// </summary>
    void TileSizeObjectOnOff(int sizeType)
    {
        // Walks every size panel once.
        for (int i = 0; i < sizeTypeObjects.Length; i++)
        {
            // Only the matching index stays on.
            if (i == sizeType)
            {
                // Turns on the selected panel.
                sizeTypeObjects[i].SetActive(true);
            }
            else
            {
                // Turns off every other panel.
                sizeTypeObjects[i].SetActive(false);
            }
        }
    }
    /// <summary>
    /// randomModeButton 드래그 토글 함수
    /// </summary>
    public void ColorRandomModeButton()
    {
        // Ignores presses for one second after each accepted press, because each press rebuilds
        // and re-animates the board.
        if(randomDelay == true)
        {
            // A press during the delay does nothing.
            return;
        }
        // Set before the coroutine starts, so a second press in the same frame is also ignored.
        randomDelay = true;
        // DelayButton clears the flag after one second.
        StartCoroutine(DelayButton());
        //랜덤 모드 true 일때
        if (colorRandomMode == false)
        {
            // Marks the next roll as the first, so randomCountSetting avoids the colour the player
            // has currently selected.
            isRandomFirst = true;
            // Turns random-colour mode on.
            colorRandomMode = true;
            // Shows the "on" sprite.
            colorRandomModeButton.sprite = colorRandomModeSprites[1];
            // isRetry is normally false here, so MapLoadEnd rolls a new random palette and
            // repaints.
            MapLoadEnd();
        }
        //랜덤 모드 false 일때
        else
        {
            // Turning the mode off forgets both stored random names, so the next retry cannot
            // reuse them.
            colorRandomMode = false;
            // Clears the stored special random name.
            SrandomColorName = string.Empty;
            // Clears the stored normal random name.
            NrandomColorName = string.Empty;
            // Shows the "off" sprite.
            colorRandomModeButton.sprite = colorRandomModeSprites[0];
            // Rebuilds the board with the player's selected package.
            MapLoadEnd();
        }
    }
    /// <summary>
    /// 버튼누르는 딜레이 [화면전환 딜레이]
    /// </summary>
    /// <returns></returns>
    IEnumerator DelayButton()
    {
        // Waits one second of scaled game time.
        yield return new WaitForSeconds(1f);
        // Allows the random-colour button to be pressed again.
        randomDelay = false;
    }
    /// <summary>
    /// ColorPacksge seting 호출(ture or false) - 이벤트(랜덤 돌리는 기능 버튼) 용 
    /// </summary>
    public void ColorPackageRandomSetting()
    {
        // Rerolls and repaints the tiles without MapLoadEnd, so the target-colour image and clear
        // count are not refreshed.
        ColorPackageSeting(true);
    }
    /// <summary>
    /// Picks one owned package at random and stores its name plus randomtype (0 normal, 1 special).
    /// The picks are only checked against the current selection on the first roll after random mode
    /// is turned on.
    /// </summary>
    public void randomCountSetting()
    {
        //스페셜 색 목록이 하나 이상이면
        int random = 0;
        // Index into whichever owned list is chosen.
        int index = 0;
        // With any special package owned, a coin flip chooses between the normal and special
        // lists.
        if (UserData.GetSpecialPackageBuyList().Count > 0)
        {
            // The integer Range excludes its upper bound, so this gives 0–100. 51–100 picks a
            // normal package and 0–50 picks a special one.
            random = UnityEngine.Random.Range(0, 101);
            //일반 + 원하는 색상을 위한 색상팩 부분
            if (random > 50)
            {
                // Integer Range excludes the maximum, so the index is always a valid position in
                // the list.
                index = UnityEngine.Random.Range(0, UserData.GetColorPackageBuyList().Count);
                //기존이 없는 첫경우 + 첫 랜덤, 한번도 전에 저장되지 않았을 경우
                if (NrandomColorName == string.Empty && isRandomFirst == true)
                {
                    // Stores the normal package picked.
                    NrandomColorName = UserData.GetColorPackageBuyList()[index];
                    // Marks the pick as a normal package.
                    randomtype = 0;
                    //뽑은 색상이 지금 선택된 색상인 경우 다시 선택 해라!!!
                    if (NrandomColorName == UserData.GetColorSelected())
                    {
                        // Clears the name so the retry also takes the first-roll path.
                        NrandomColorName = string.Empty;
                        // Rolls again, which may choose the special list this time.
                        randomCountSetting();
                        // The inner call finishes the roll and clears isRandomFirst itself.
                        return;
                    }
                }
                //기존이 있는 경우 형식이 지장된 
                else
                {
                    // Later rolls may repeat the previous pick or the selected colour.
                    NrandomColorName = UserData.GetColorPackageBuyList()[index];
                    // Marks the pick as a normal package.
                    randomtype = 0;
                }
            }
            else
            {
                // Special branch, same rules as the normal branch above.
                index = UnityEngine.Random.Range(0, UserData.GetSpecialPackageBuyList().Count);
                //기존이 없는 첫경우 + 첫 랜덤, 한번도 전에 저장되지 않았을 경우
                if (SrandomColorName == string.Empty && isRandomFirst == true)
                {
                    // Stores the special package picked.
                    SrandomColorName = UserData.GetSpecialPackageBuyList()[index];
                    // Marks the pick as a special package.
                    randomtype = 1;
                    //뽑은 색상이 지금 선택된 색상인 경우 다시 선택 해라!!!
                    if (SrandomColorName == UserData.GetSpecialSelected())
                    {
                        // Clears the name so the retry also takes the first-roll path.
                        SrandomColorName = string.Empty;
                        // Rolls again, which may choose the normal list this time.
                        randomCountSetting();
                        // The inner call finishes the roll and clears isRandomFirst itself.
                        return;
                    }
                }
                //기존이 있는 경우 형식이 지장된 
                else
                {
                    // Later rolls may repeat the previous pick or the selected colour.
                    SrandomColorName = UserData.GetSpecialPackageBuyList()[index];
                    // Marks the pick as a special package.
                    randomtype = 1;
                }
            }
        }
        //스페셜 색상이 없는 경우 
        else
        {
            // With no special packages, only the normal list is used.
            index = UnityEngine.Random.Range(0, UserData.GetColorPackageBuyList().Count);
            //기존이 없는 첫경우 + 첫 랜덤, 한번도 전에 저장되지 않았을 경우
            if (NrandomColorName == string.Empty && isRandomFirst == true)
            {
                // Stores the normal package picked.
                NrandomColorName = UserData.GetColorPackageBuyList()[index];
                // Marks the pick as a normal package.
                randomtype = 0;
                //뽑은 색상이 지금 선택된 색상인 경우 다시 선택 해라!!!
                if (NrandomColorName == UserData.GetColorSelected())
                {
                    // Clears the name so the retry also takes the first-roll path.
                    NrandomColorName = string.Empty;
                    // Rolls again from the normal list.
                    randomCountSetting();
                    // The inner call finishes the roll and clears isRandomFirst itself.
                    return;
                }
            }
            //기존이 있는 경우 형식이 지장된 
            else
            {
                // Later rolls may repeat the previous pick or the selected colour.
                NrandomColorName = UserData.GetColorPackageBuyList()[index];
                // Marks the pick as a normal package.
                randomtype = 0;
            }
        }
        // Marks the first roll as done.
        isRandomFirst = false;
    }
    /// <summary>
    /// ColorPackage 셋팅
    /// </summary>
    public void ColorPackageSeting(bool israndom = false)
    {
        // Sixteen strings, read back by index from the package data. Entry 0 is never converted;
        // entries 1–15 hold five RGB triples on a 0–255 scale.
        string[] colorPackageTypeString = new string[16];
        //색 순서 : Base - 일반, 스페셜, 자주, 파랑, 초록 | Editor - 커스텀
        if (colorRandomMode == true)
        {
            if (israndom == true)
            {
                // Skips the roll when only one package is owned in total.
                if (UserData.GetSpecialPackageBuyList().Count + UserData.GetColorPackageBuyList().Count > 1)
                {
                    // Stores a new random package name and randomtype.
                    randomCountSetting();
                }
            }
        }
        // Every mode fills all 16 entries from one package, chosen by mode.
        for (int i = 0; i < colorPackageTypeString.Length; i++)
        {
            // Base mode uses the player's packages; every other mode uses the package named in the
            // map data.
            if (mode == Mode.Base)
            {
                //컬러모드가 off 이거나 0 이 될때 처음사용 될때 현재 선택되어있는 색
                if (colorRandomMode == false || israndom == false)
                {
                    //컬러모드 on 리트라이
                    if (isRetry == true && colorRandomMode == true)
                    {
                        // Logs the random-mode retry path.
                        Debug.Log("랜덤 모드 && 리트라이");
                        //일반 하얀색 자주 파랑 초록
                        if (randomtype == 0)
                        {
                            // Reads entry i of the stored normal package.
                            colorPackageTypeString[i] = UserData.GetColorData(NrandomColorName, i);
                        }
                        //스페셜
                        else if (randomtype == 1)
                        {
                            // Reads entry i of the stored special package.
                            colorPackageTypeString[i] = UserData.GetSpecialData(SrandomColorName, i);
                        }
                    }
                    //컬러모드 off 기본색상
                    else if (colorRandomMode == false)
                    {
                        // With random mode off, package type "N" reads the selected normal package
                        // and "S" reads the selected special one.
                        if (UserData.GetPackageType() == "N")
                        {
                            Debug.Log("일반 선택");
                            // Reads entry i of the selected normal package.
                            colorPackageTypeString[i] = UserData.GetColorData(UserData.GetColorSelected(), i);
                        }
                        else if (UserData.GetPackageType() == "S")
                        {
                            Debug.Log("스페셜 선택");
                            // Reads entry i of the selected special package.
                            colorPackageTypeString[i] = UserData.GetSpecialData(UserData.GetSpecialSelected(), i);
                        }
                    }
                }
                //컬러모드 on 색상 랜덤
                else if (colorRandomMode == true)
                {
                    // The path taken right after a new roll.
                    if (israndom == true)
                    {
                        // Logs the random-mode new-roll path.
                        Debug.Log("랜덤 모드 && 랜던색상");
                        //일반 하얀색 자주 파랑 초록
                        if (randomtype == 0)
                        {
                            // Reads entry i of the newly rolled normal package.
                            colorPackageTypeString[i] = UserData.GetColorData(NrandomColorName, i);
                        }
                        //스페셜
                        else if (randomtype == 1)
                        {
                            // Reads entry i of the newly rolled special package.
                            colorPackageTypeString[i] = UserData.GetSpecialData(SrandomColorName, i);
                        }
                    }
                }
            }
            else if (mode == Mode.Editor)
            {
                // A map's package name may belong to either table. A "NULL" answer from the normal
                // table makes the special table be used.
                if (UserData.GetColorData(MapDataManager.Instance.mapData.colorPackage, i) == "NULL")
                {
                    // The name is not in the normal table, so the special table is read.
                    colorPackageTypeString[i] = UserData.GetSpecialData(MapDataManager.Instance.mapData.colorPackage, i);
                }
                else
                {
                    // The name is in the normal table, so it is read there.
                    colorPackageTypeString[i] = UserData.GetColorData(MapDataManager.Instance.mapData.colorPackage, i);
                }
            }
            else if (mode == Mode.MyMap)
            {
                // Same two-table lookup for my maps.
                if (UserData.GetColorData(MapDataManager.Instance.mapData.colorPackage, i) == "NULL")
                {
                    // The name is not in the normal table, so the special table is read.
                    colorPackageTypeString[i] = UserData.GetSpecialData(MapDataManager.Instance.mapData.colorPackage, i);
                }
                else
                {
                    // The name is in the normal table, so it is read there.
                    colorPackageTypeString[i] = UserData.GetColorData(MapDataManager.Instance.mapData.colorPackage, i);
                }
            }
            else if (mode == Mode.Random)
            {
                // Logs the random map's package name.
                Debug.Log(MapDataManager.Instance.mapData.colorPackage);
                // Same two-table lookup for random maps.
                if (UserData.GetColorData(MapDataManager.Instance.mapData.colorPackage, i) == "NULL")
                {
                    // The name is not in the normal table, so the special table is read.
                    colorPackageTypeString[i] = UserData.GetSpecialData(MapDataManager.Instance.mapData.colorPackage, i);
                }
                else
                {
                    // The name is in the normal table, so it is read there.
                    colorPackageTypeString[i] = UserData.GetColorData(MapDataManager.Instance.mapData.colorPackage, i);
                }
            }
            else if (mode == Mode.Best)
            {
                // Same two-table lookup for best maps.
                if (UserData.GetColorData(MapDataManager.Instance.mapData.colorPackage, i) == "NULL")
                {
                    // The name is not in the normal table, so the special table is read.
                    colorPackageTypeString[i] = UserData.GetSpecialData(MapDataManager.Instance.mapData.colorPackage, i);
                }
                else
                {
                    // The name is in the normal table, so it is read there.
                    colorPackageTypeString[i] = UserData.GetColorData(MapDataManager.Instance.mapData.colorPackage, i);
                }
            }
            else if (mode == Mode.Ch_Best)            
            {
                // Same two-table lookup for chapter-best maps.
                if (UserData.GetColorData(MapDataManager.Instance.mapData.colorPackage, i) == "NULL")
                {
                    // The name is not in the normal table, so the special table is read.
                    colorPackageTypeString[i] = UserData.GetSpecialData(MapDataManager.Instance.mapData.colorPackage, i);
                }
                else
                {
                    // The name is in the normal table, so it is read there.
                    colorPackageTypeString[i] = UserData.GetColorData(MapDataManager.Instance.mapData.colorPackage, i);
                }
            }
        }
        // Cleared once the palette is chosen, so the next load rolls normally unless MapRetry sets
        // the flag again.
        if (isRetry == true)
            isRetry = false;
        // Slot 0 is always a near-transparent white and does not depend on the package.
        colorPackage[0] = new Vector4(1, 1, 1, 0.0196f);
        // Each slot divides one 0–255 triple by 255. For example, "255", "128" and "0" give (1,
        // 0.502, 0, 1). Slots 1–5 use entries 1–3, 4–6, 7–9, 10–12 and 13–15.
        colorPackage[1] = new Vector4(Convert.ToSingle(colorPackageTypeString[1]) / 255, Convert.ToSingle(colorPackageTypeString[2]) / 255, Convert.ToSingle(colorPackageTypeString[3]) / 255, 1);
        colorPackage[2] = new Vector4(Convert.ToSingle(colorPackageTypeString[4]) / 255, Convert.ToSingle(colorPackageTypeString[5]) / 255, Convert.ToSingle(colorPackageTypeString[6]) / 255, 1);
        colorPackage[3] = new Vector4(Convert.ToSingle(colorPackageTypeString[7]) / 255, Convert.ToSingle(colorPackageTypeString[8]) / 255, Convert.ToSingle(colorPackageTypeString[9]) / 255, 1);
        colorPackage[4] = new Vector4(Convert.ToSingle(colorPackageTypeString[10]) / 255, Convert.ToSingle(colorPackageTypeString[11]) / 255, Convert.ToSingle(colorPackageTypeString[12]) / 255, 1);
        colorPackage[5] = new Vector4(Convert.ToSingle(colorPackageTypeString[13]) / 255, Convert.ToSingle(colorPackageTypeString[14]) / 255, Convert.ToSingle(colorPackageTypeString[15]) / 255, 1);
        // Repaints the tiles straight away with the new palette.
        TileDataApply();
    }
    /// <summary>
    /// 컬러패키지 벡터 배열의 값을 이용해 타일의 색상을 조절
    /// </summary>
    void TileDataApply()
    {
        // sizeType is 1-based in the map data and 0-based for the panel array.
        int sizeType = MapDataManager.Instance.mapData.sizeType - 1;
        // Child i of the size panel takes tileData[i], so tileData must have at least as many
        // entries as the panel has children.
        for (int i = 0; i < sizeTypeObjects[sizeType].transform.childCount; i++)
        {
            // The tile value is the index into the six-slot palette. A tile value above 5 is out of
            // range.
            sizeTypeObjects[sizeType].transform.GetChild(i).GetComponent<Main_TileType>().ColorDataSeting(colorPackage[MapDataManager.Instance.mapData.tileData[i]]);
            // Stores the palette index on the tile, for example tileData[i] = 3 paints
            // colorPackage[3].
            sizeTypeObjects[sizeType].transform.GetChild(i).GetComponent<Main_TileType>().tileType = MapDataManager.Instance.mapData.tileData[i];
            // Base mode uses the player's saved tile shape; every other mode uses the shape stored
            // in the map.
            if (mode == Mode.Base)
            {
                // Reads the player's saved tile-shape choice.
                sizeTypeObjects[sizeType].transform.GetChild(i).GetComponent<Image>().sprite = MapDataManager.Instance.tileShapes[UserData.Instance.saveData.userTileShapeSelect];
            }
            else if (mode == Mode.Editor)
            {
                // Reads the shape stored in the editor map.
                sizeTypeObjects[sizeType].transform.GetChild(i).GetComponent<Image>().sprite = MapDataManager.Instance.tileShapes[MapDataManager.Instance.mapData.tileShape];
            }
            else if (mode == Mode.MyMap)
            {
                // Reads the shape stored in the my-map.
                sizeTypeObjects[sizeType].transform.GetChild(i).GetComponent<Image>().sprite = MapDataManager.Instance.tileShapes[MapDataManager.Instance.mapData.tileShape];
            }
            else if (mode == Mode.Random)
            {
                // Reads the shape stored in the random map.
                sizeTypeObjects[sizeType].transform.GetChild(i).GetComponent<Image>().sprite = MapDataManager.Instance.tileShapes[MapDataManager.Instance.mapData.tileShape];
            }
            else if (mode == Mode.Best)
            {
                // Reads the shape stored in the best map.
                sizeTypeObjects[sizeType].transform.GetChild(i).GetComponent<Image>().sprite = MapDataManager.Instance.tileShapes[MapDataManager.Instance.mapData.tileShape];
            }
            else if (mode == Mode.Ch_Best)
            {
                // Reads the shape stored in the chapter-best map.
                sizeTypeObjects[sizeType].transform.GetChild(i).GetComponent<Image>().sprite = MapDataManager.Instance.tileShapes[MapDataManager.Instance.mapData.tileShape];
            }
        }
        // Animates every repaint, including retries and colour toggles.
        TileAnimation();
    }
    void TileAnimation()
    {
        // The panel size is set before the animation starts, since it takes the same 1-based
        // sizeType.
        gamePlay.GetComponent<TileEffect>().panel_Size = MapDataManager.Instance.mapData.sizeType;
        // Starts the tile animation.
        gamePlay.GetComponent<TileEffect>().TileAnimation();
    }
    /// <summary>
    /// Restores the tiles from the map data with the palette already built, without rerolling. The
    /// loop counts the active panel's children but writes through GamePlay.tiletypes, so that array
    /// needs at least as many entries.
    /// </summary>
    public void TileDataReset(bool isTileAnimation = true)
    {
        // Clears play values before the tiles are restored.
        gamePlay.GetComponent<GamePlay>().ValueReset();
        for (int i = 0; i < sizeTypeObjects[MapDataManager.Instance.mapData.sizeType - 1].transform.childCount; i++)
        {
            // Restores the tile's palette index from the map data.
            gamePlay.GetComponent<GamePlay>().tiletypes[i].tileType = MapDataManager.Instance.mapData.tileData[i];
            // Recolours the tile from the existing palette.
            gamePlay.GetComponent<GamePlay>().tiletypes[i].GetComponent<Image>().color =  colorPackage[MapDataManager.Instance.mapData.tileData[i]];
        }
        // Fixed-map modes restore only the clear count.
        if(mode == Mode.Base || mode == Mode.Best || mode == Mode.Ch_Best)
        {
            // Gives GamePlay the map's clear count again.
            gamePlay.GetComponent<GamePlay>()._clearCount = MapDataManager.Instance.mapData.clearCount;
            // Shows the map's clear count again.
            gamePlay.GetComponent<GamePlay>().clearCountText.text = MapDataManager.Instance.mapData.clearCount.ToString();
        }
        else if(mode == Mode.Editor || mode == Mode.MyMap || mode == Mode.Random)
        {
            // Gives GamePlay the map's clear count again.
            gamePlay.GetComponent<GamePlay>()._clearCount = MapDataManager.Instance.mapData.clearCount;
            // Shows the map's clear count again.
            gamePlay.GetComponent<GamePlay>().clearCountText.text = MapDataManager.Instance.mapData.clearCount.ToString();
            // Gives GamePlay the best count again.
            gamePlay.GetComponent<GamePlay>().bestClearCount = MapDataManager.Instance.aws_ClearCount;
            // Shows the best count again.
            gamePlay.GetComponent<GamePlay>().bestClrarCountText.text = MapDataManager.Instance.aws_ClearCount.ToString();
        }
        // Callers may skip the animation by passing false.
        if(isTileAnimation == true)
            gamePlay.GetComponent<TileEffect>().TileAnimation();
        // A manual reset in base mode ends the one-clear attempt.
        if (mode == Mode.Base)
        {
            // The reset attempt no longer counts as a one-clear.
            gamePlay.GetComponent<GamePlay>().isOneClear = false;
        }
    }
    /// <summary>
    /// 플레이수 카운트업
    /// </summary>
    public void MapPlayCountUp()
    {
        // The server play count goes up on every call; the local counters change only in Editor
        // and MyMap.
        AWS_Manager.Instance.CountUpdate("PlayCount", AWS_Manager.Instance.nowMapID, 0);
        if (mode == Mode.Editor)
        {
            // Updates the cached play count and the number shown on the edit-map panel.
            MapDataManager.Instance.mapdataImfo.playCount++;
            // Also raises MapDataManager's own play count.
            MapDataManager.Instance.playCount++;
            // Shows the new play count on the edit-map panel.
            MapDataManager.Instance.mapdataImfo.editMapPanel.transform.FindChild("PlayCount").GetComponent<Text>().text = MapDataManager.Instance.mapdataImfo.playCount.ToString();
        }
        else if (mode == Mode.MyMap)
        {
            // Same local update, shown on the my-map panel instead.
            MapDataManager.Instance.mapdataImfo.playCount++;
            // Also raises MapDataManager's own play count.
            MapDataManager.Instance.playCount++;
            // Shows the new play count on the my-map panel.
            MapDataManager.Instance.mapdataImfo.myMapPanel.transform.FindChild("PlayCount").GetComponent<Text>().text = MapDataManager.Instance.mapdataImfo.playCount.ToString();
        }
    }
    /// <summary>
    /// 좋아요 카운트업 : 중첩방지기 있음
    /// </summary>
    public void MapLikeCountUp()
    {
        // A map ID already in the saved like list blocks a second like, both locally and on the
        // server.
        if (UserData.Instance.saveData.editorMapLikeList.Contains(AWS_Manager.Instance.nowMapID))
        {
            // Logs that the map was already liked.
            Debug.Log("내가 좋아요 한 맵 리스트에 있음");
            // Returns before any count changes.
            return;
        }
        // Editor and MyMap update their panel counters; Random only raises the shared like count.
        if (mode == Mode.Editor)
        {
            // Raises the cached like count.
            MapDataManager.Instance.mapdataImfo.likeCount++;
            // Also raises MapDataManager's own like count.
            MapDataManager.Instance.likeCount++;
            // Shows the new count in the TrophyCount text of the edit-map panel.
            MapDataManager.Instance.mapdataImfo.editMapPanel.transform.FindChild("TrophyCount").GetComponent<Text>().text = MapDataManager.Instance.mapdataImfo.likeCount.ToString();
        }
        else if (mode == Mode.MyMap)
        {
            // Raises the cached like count.
            MapDataManager.Instance.mapdataImfo.likeCount++;
            // Also raises MapDataManager's own like count.
            MapDataManager.Instance.likeCount++;
            // Shows the new count in the TrophyCount text of the my-map panel.
            MapDataManager.Instance.mapdataImfo.myMapPanel.transform.FindChild("TrophyCount").GetComponent<Text>().text = MapDataManager.Instance.mapdataImfo.likeCount.ToString();
        }
        else if (mode == Mode.Random)
        {
            // Random mode has no panel counter, so only the shared like count goes up.
            MapDataManager.Instance.likeCount++;
        }
        // In Best, Ch_Best or Base, no count is raised, but the server update below still runs.
        clearLikeCount.text = MapDataManager.Instance.likeCount.ToString();
        // Sends the like to the server for this map.
        AWS_Manager.Instance.CountUpdate("LikeCount", AWS_Manager.Instance.nowMapID, 0);
        // Records the like so the guard above blocks repeats.
        UserData.SetMapLikeList(AWS_Manager.Instance.nowMapID);
        // Sends at most the first 16 ID characters; for example, an ID of 10 characters is sent
        // whole.
        AWS_Manager.Instance.RankScoreUpdate(MapDataManager.Instance.mapPlatform, MapDataManager.Instance.mapUserID.Substring(0, Math.Min(16, MapDataManager.Instance.mapUserID.Length)));
    }
    /// <summary>
    /// Sends one report per map ID. The guard checks the saved report list, and the ID is added
    /// after the server update.
    /// </summary>
    public void ReportCountUp()
    {
        // A map already in the report list is not reported again.
        if(UserData.Instance.saveData.editorMapReportList.Contains(AWS_Manager.Instance.nowMapID))
        {
            // Logs that the map was already reported.
            Debug.Log("내가 신고 한 맵 리스트에 있음");
            // Returns before the server is contacted.
            return;
        }
        // Sends the report to the server.
        AWS_Manager.Instance.CountUpdate("ReportCount", AWS_Manager.Instance.nowMapID, 0);
        // Adds the ID straight to the save-data list, so later calls take the guard above.
        UserData.Instance.saveData.editorMapReportList.Add(AWS_Manager.Instance.nowMapID);
    }
    /// <summary>
    /// 색상상점에서 나올때 처리
    /// </summary>
    public void ColorShopExitSetting()
    {
        //클리어 데이터 갱신 
        MapLoadEnd();
    }
    /// <summary>
    /// Puts the raw count of cleared stages (0–24) in the slider, not a fraction. For example, 6
    /// cleared stages set the value to 6.
    /// </summary>
    public void SetStageClearRate()
    {
        // Float, because the slider value is a float.
        float count = 0;
        // Checks all 24 stages of the chapter.
        for (int i = 0; i < 24; i++)
        {
            // nowChater is 1-based, so one is subtracted for the saved chapter index.
            if (UserData.GetColorStageClear(UserData.Instance.nowChater - 1, i) == true)
            {
                // Counts each stage whose clear flag is true.
                count++;
            }
        }
        // Sets the slider to the number of cleared stages.
        StageClearRate.value = count;
    }
    /// <summary>
    /// Editor is 1, MyMap 2 and Base 3, while MapLoadStart and GamePlayEnd use 2 for base and 3 for
    /// my map. Casting between the enum and those numbers therefore mixes up the two modes.
    /// </summary>
    public enum Mode
    {
        /// <summary>
        /// Set by MapPlayEnd; retry does nothing in this state.
        /// </summary>
        None = 0,
        Editor,
        MyMap,
        Base,
        Random,
        Best,
        Ch_Best
    }
}
