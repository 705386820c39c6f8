/*
 * Switches the game's top-level UI panels as the player moves between title, chapter map, map
 * editor, map lists, map creation, stage play, shops, options and rank screens, and routes the
 * Escape (back) key through the same switches. A shared MainState singleton holds the current
 * screen state, plus a substate for overlays such as the color shop and options. Each Start method
 * hides the current state's panel, shows its own and usually sets the state; the matching End
 * method reads that state to decide which panel to restore. Update checks open popups in a fixed
 * order, so back closes inner layers before leaving a screen. Ads, connectivity, map data and
 * chapter purchases are delegated to other singletons and to UserData.
 */
using UnityEngine;
using UI.Pagination;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SystemManager : MonoBehaviour
{
    /// <summary>
    /// Static, so it outlives this component within the process; MainChapterStart clears it on its
    /// first call, which makes the entry interstitial a once-per-run chance.
    /// </summary>
    private static bool isFirstAds = true;
    private static bool isFirst = true;

    public User_MapToolManager userMapMgr;
    public User_MapToolGamePlay userMapGameMgr;
    public ColorShopManager colorShopMgr;
    public ColorShopItemManager colorShopItemMgr;
    public GameObject newColorShopMgr;  // 신규 상점
    public BestEditorManager bestEditorMgr;
    public EditorMapManager editorMapMgr;
    public MapInfoManager gamePlayMgr;
    /// <summary>
    /// Read for hint mode by Update and GamePlayEnd, and its star panel is moved back when the hint
    /// check panel closes.
    /// </summary>
    public GamePlay gamePlay; // 광고 등장 체크를 위해서만
    public TimeManager timeMgr;
    public TutorialStageManager tutorialStageMgr;
    public StageSetting stageSetting;
    /// <summary>
    /// Upper bound for ChapterSetting's loop, which visits children 1 to chapterMax of chapters;
    /// with the default 10 that is children 1 through 10, so chapters needs at least chapterMax + 1
    /// children.
    /// </summary>
    public int chapterMax = 10;
    public int stageMax = 24;

    /// <summary>
    /// ChapterinfoSetting refreshes every element in order, so each entry must be assigned.
    /// </summary>
    public ChapterInfo[] chapterInfo;
    public FaceBookManager FBMgr;
    public LanguageManager LanguageMgr;
    public ColorShopController colorShopController;

    public GameObject backgroundPanel;
    public GameObject weekendRewardPanel;
    public GameObject mainTitlePanel;
    public GameObject mainChapterPanel;
    public GameObject userMapEditor;
    public GameObject userMapListPanel;
    public GameObject myMapListPanel;
    public GameObject mapCreatePanel;
    public GameObject colorShopPanel;
    public GameObject inAppStorePanel;
    public GameObject optionPanel;
    public GameObject gamePlayPanel;
    public GameObject bestEditorPanel;
    public GameObject tutorialPanel;
    public GameObject exceptionHandlingPanel;
    public GameObject loadingPanel;
    public GameObject tutorialStagePanel;
    public GameObject stageButtonPanel;
    public GameObject brainRankPanel;
    public GameObject[] n_StagePanel;
    public GameObject chapters;
    public GameObject chapterLocks;
    public GameObject rewardPanel;
    public GameObject creditPanel;
    public GameObject cloudSavePanel;
    public GameObject cloudLoadPanel;
    public GameObject cloud_result;
    public GameObject languagePanel;
    public GameObject stageUnLockPanel;
    public GameObject brainPointInfo1;
    public GameObject brainPointInfo2;
    public GameObject bestClearCount;
    /// <summary>
    /// Indexed 0 to 2 by InAppStoreSetting; the sprite array below is read at indices 1, 3 and 5,
    /// so it needs at least six entries.
    /// </summary>
    public Image[] non_consumableInAppButton;
    public Sprite[] non_consumableInAppButtonSprite;
    public GameObject chapterCount;
    public Sprite[] chapterCountImage;
    public AudioClip titleBgm;

    /// <summary>
    /// One-shot flag: GamePlayEnd(2) raises the popup once while it is set and clears it, so it has
    /// to be set again before the popup can reappear.
    /// </summary>
    public bool isReview;
    /// <summary>
    /// Index 0 is the left arrow and index 1 the right arrow, toggled by ChapterCounting.
    /// </summary>
    public GameObject[] chapterMoveButton;
    public PagedRect pageRect;
    /// <summary>
    /// Refreshed from saved data in MapCreatEnd, after map creation may have changed the count.
    /// </summary>
    public Text myMapCount;



    //인치당 cm
    private const float inchToCm = 2.54f;
    /// <summary>
    /// EventSystem whose pixel drag threshold is rescaled in Awake; when unassigned, its threshold
    /// is left as configured.
    /// </summary>
    [SerializeField]
    EventSystem eventSystem;
    /// <summary>
    /// Physical drag distance in centimetres before a touch counts as a drag; SetDragThreshold
    /// turns it into pixels so the feel stays the same across screen densities.
    /// </summary>
    [SerializeField]
    float dragThresholdCM = 0.5f;

    /// <summary>
    /// Runs the conversion in Awake so the threshold is set before the first Update reads input.
    /// </summary>
    void Awake()
    {
        SetDragThreshold();
    }

    void Start()
    {
    }

    void Update()
    {
        // While loading is shown, back is ignored so no screen change can interleave with loading.
        if (loadingPanel.activeSelf)
        {
            return;
        }

        // Checks run in priority order: best clear count, exception popup, reward panel, play
        // screen, options, then the current MainState screen. An earlier active panel shadows
        // every later check.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            /// 이전 일반적인 예외처리 GameEnd 부분
            if (bestClearCount.activeSelf)
            {
                bestClearCount.SetActive(false);
            }
            else if (exceptionHandlingPanel.activeSelf)
            {
                // Each child under the popup's first child is one popup kind, and the index passed
                // to ExceptionHandlingExit matches the child index. If none of the three is
                // active, the press does nothing.
                if (exceptionHandlingPanel.transform.GetChild(0).GetChild(0).gameObject.activeSelf) // ExceptionHandlingInformation
                {
                    ExceptionHandlingManager.Instance.ExceptionHandlingExit(0);
                }
                else if (exceptionHandlingPanel.transform.GetChild(0).GetChild(1).gameObject.activeSelf) // ExceptionHandlingGameExit
                {
                    ExceptionHandlingManager.Instance.ExceptionHandlingExit(1);
                }
                else if (exceptionHandlingPanel.transform.GetChild(0).GetChild(2).gameObject.activeSelf) // ExceptionHandlingVoteSubmitNot
                {
                    ExceptionHandlingManager.Instance.ExceptionHandlingExit(2);
                }
            }
            else if (rewardPanel.activeSelf)
            {
                // Closes through RewardStarManager on this same GameObject, so that component has
                // to sit beside SystemManager.
                gameObject.GetComponent<RewardStarManager>().RewardPanelOff();
            }
            // 게임중일 때 백버튼 방법
            else if (gamePlayPanel.activeSelf)
            {
                // In hint mode back acts only while isHintDelay is set, raising the HintEnd popup.
                // Otherwise the press is swallowed and none of the later play checks run.
                if (gamePlay.isHintMode)
                {
                    if (gamePlay.isHintDelay)
                    {
                        ExceptionHandlingManager.Instance.ExceptionType("HintEnd");
                    }
                }
                else if (gamePlayPanel.transform.FindChild("ChapterMapClear").gameObject.activeSelf || gamePlayPanel.transform.FindChild("EditorMapClear").gameObject.activeSelf || gamePlayPanel.transform.FindChild("BestMapClear").gameObject.activeSelf)
                {
                    // 클리어창 나갈땐 이전으로 돌아가게끔
                    return;
                }
                else if (gamePlayPanel.transform.FindChild("HintCheckPanel").gameObject.activeSelf)
                {
                    // Closing the hint check is paired with GetStarPanelMove(false), so the star
                    // panel returns along with it.
                    gamePlayPanel.transform.FindChild("HintCheckPanel").gameObject.SetActive(false);
                    gamePlay.GetStarPanelMove(false);
                }
                else
                {
                    // With no overlay open, back asks to leave the stage; the play panel is
                    // active, so GamePlayEndPopUp raises the GameEnd popup.
                    GamePlayEndPopUp();
                }
            }
            // 옵션일 때 백버튼 방법
            else if (optionPanel.activeSelf)
            {
                // The language picker is checked first and returns, so the cloud and credit checks
                // wait for a later press.
                if (languagePanel.activeSelf)
                {
                    languagePanel.SetActive(false);
                    return;
                }

                if (cloudSavePanel.activeSelf)
                {
                    cloudSavePanel.SetActive(false);
                }
                else if (cloudLoadPanel.activeSelf)
                {
                    cloudLoadPanel.SetActive(false);
                }
                else if (creditPanel.GetComponent<RectTransform>().localScale.x != 0f)
                {
                    // Whether the credit panel is open is judged by a non-zero x scale rather than
                    // activeSelf, and it is closed through PanelActiveAnimation.PanelActiveOff.
                    creditPanel.GetComponent<PanelActiveAnimation>().PanelActiveOff();
                    return;
                }
                else
                {
                    // Closes only the first active cloud result child and stops there. Options
                    // close, and sound resumes through PauseController(false), only when no result
                    // child is showing.
                    for (int i = 0; i < cloud_result.transform.childCount; i++)
                    {
                        if (cloud_result.transform.GetChild(i).gameObject.activeSelf)
                        {
                            cloud_result.transform.GetChild(i).gameObject.SetActive(false);
                            return;
                        }
                    }
                    OptionEnd();
                    SoundManager.Instance.PauseController(false);
                }
            }
            else
            {
                // 메인 타이틀에서 백버튼 방법
                if (MainState.Instance.state == MainState.State.MainTitle)
                {
                    // Title screen: brain rank, best editor, in-app store and color shop take
                    // precedence in that order. With none of them open, back raises the GameExit
                    // popup through GamePlayEndPopUp.
                    if (brainRankPanel.activeSelf)
                    {
                        // The info popups stack: the second is closed before the first, and the
                        // rank panel closes only after both are hidden. The same nesting repeats
                        // for the chapter and editor states.
                        if (brainPointInfo1.activeSelf)
                        {
                            if (brainPointInfo2.activeSelf)
                            {
                                brainPointInfo2.SetActive(false);
                                return;
                            }
                            else
                            {
                                brainPointInfo1.SetActive(false);
                                return;
                            }
                        }
                        else
                        {
                            BrainPointRankPaenlEnd();
                            return;
                        }
                    }
                    else if (bestEditorPanel.activeSelf)
                    {
                        // The report panel inside the best editor closes first. Both branches
                        // return, so one press never closes both.
                        if (bestEditorPanel.transform.FindChild("Report_Panel").gameObject.activeSelf)
                        {
                            bestEditorPanel.transform.FindChild("Report_Panel").gameObject.SetActive(false);
                        }
                        else
                        {
                            BestEditorEnd();
                        }
                        return;
                    }
                    else if (inAppStorePanel.activeSelf)
                    {
                        InAppStoreEnd();
                        return;
                    }
                    else if (colorShopPanel.activeSelf)
                    {
                        ColorShopEnd();
                        return;
                    }
                    else
                    {
                        GamePlayEndPopUp();
                    }
                }
                    // 챕터화면에서 백버튼 방법
                else if (MainState.Instance.state == MainState.State.MainChapter)
                {
                    // Chapter screen: the stage buttons and their unlock popup come first, then
                    // rank, store and shop. With none of them open, back changes scene to the
                    // title and runs MainChapterEnd.
                    if (stageButtonPanel.activeSelf)
                    {
                        if (stageUnLockPanel.activeSelf)
                        {
                            stageUnLockPanel.SetActive(false);
                        }
                        else
                        {
                            StageButtonPanelEnd();
                        }
                        return;
                    }
                    else if (brainRankPanel.activeSelf)
                    {
                        if (brainPointInfo1.activeSelf)
                        {
                            if (brainPointInfo2.activeSelf)
                            {
                                brainPointInfo2.SetActive(false);
                                return;
                            }
                            else
                            {
                                brainPointInfo1.SetActive(false);
                                return;
                            }
                        }
                        else
                        {
                            BrainPointRankPaenlEnd();
                            return;
                        }
                    }
                    else if (inAppStorePanel.activeSelf)
                    {
                        InAppStoreEnd();
                        return;
                    }
                    else if (colorShopPanel.activeSelf)
                    {
                        ColorShopEnd();
                        return;
                    }
                    else
                    {
                        // TitleSceneChange is found with FindObjectOfType on each press, so one
                        // has to exist in the loaded scene.
                        FindObjectOfType<TitleSceneChange>().SceneChangeChapterToTitle();
                        MainChapterEnd();
                    }
                }
                    // 에디터에서 백버튼 방법
                else if (MainState.Instance.state == MainState.State.UserMapTool)
                {
                    // The editor state mirrors the title checks, but its fallback is
                    // UserMapEditorEnd, which returns to title or chapter according to
                    // MainState.isTitle.
                    if (brainRankPanel.activeSelf)
                    {
                        if (brainPointInfo1.activeSelf)
                        {
                            if (brainPointInfo2.activeSelf)
                            {
                                brainPointInfo2.SetActive(false);
                                return;
                            }
                            else
                            {
                                brainPointInfo1.SetActive(false);
                                return;
                            }
                        }
                        else
                        {
                            BrainPointRankPaenlEnd();
                            return;
                        }
                    }
                    else if (bestEditorPanel.activeSelf)
                    {
                        if (bestEditorPanel.transform.FindChild("Report_Panel").gameObject.activeSelf)
                        {
                            bestEditorPanel.transform.FindChild("Report_Panel").gameObject.SetActive(false);
                        }
                        else
                        {
                            BestEditorEnd();
                        }
                        return;
                    }
                    else if (inAppStorePanel.activeSelf)
                    {
                        InAppStoreEnd();
                        return;
                    }
                    else if (colorShopPanel.activeSelf)
                    {
                        ColorShopEnd();
                        return;
                    }
                    else
                    {
                        UserMapEditorEnd();
                    }
                }
                    // 유저맵 리스트 화면에서 백버튼 방법
                else if (MainState.Instance.state == MainState.State.UserMapList)
                {
                    // Closing search also clears the text of the input's Text child. With search
                    // closed, back leaves the list through UserMapListEnd.
                    if (userMapListPanel.transform.FindChild("Search_Panel").gameObject.activeSelf)
                    {
                        userMapListPanel.transform.FindChild("Search_Panel").gameObject.SetActive(false);
                        userMapListPanel.transform.FindChild("Search_Panel").FindChild("InputField").FindChild("Text").GetComponent<Text>().text = null;
                        return;
                    }
                    else
                    {
                        UserMapListEnd();
                    }
                }
                    // 맵 생성시 백버튼 방법
                else if (MainState.Instance.state == MainState.State.MapCreat)
                {
                    // Map creation closes its size and upload popups first. An open upload check
                    // panel instead confirms success through MapUpLoadSuccessCheck and leaves map
                    // creation in the same press.
                    if (mapCreatePanel.transform.FindChild("Size_Panel").gameObject.activeSelf)
                    {
                        mapCreatePanel.transform.FindChild("Size_Panel").gameObject.SetActive(false);
                        return;
                    }
                    else if (mapCreatePanel.transform.FindChild("Upload_Panel").gameObject.activeSelf)
                    {
                        userMapGameMgr.MapUpLoadPanelSetActive(false);
                        return;
                    }
                    else if (mapCreatePanel.transform.FindChild("UploadCheck_Panel").gameObject.activeSelf)
                    {
                        userMapGameMgr.MapUpLoadSuccessCheck();
                        MapCreatEnd();
                        return;
                    }
                    else if (inAppStorePanel.activeSelf)
                    {
                        InAppStoreEnd();
                        return;
                    }
                    else if (colorShopPanel.activeSelf)
                    {
                        ColorShopEnd();
                        return;
                    }
                    else
                    {
                        // Leaving map creation with no popup open ends the tool, then resets the
                        // hint list after MapCreatEnd has restored the editor panel.
                        MapCreatEnd();
                        // 먼저 쌓인 힌트 다 내리고 얻은 힌트 초기화
                        MapDataManager.Instance.HintListReset();
                    }
                }
                    // My맵 리스트 화면에서 백버튼 방법
                else if (MainState.Instance.state == MainState.State.MyMapList)
                {
                    // The my map list has no inner popups here, so back always leaves it.
                    MyMapListEnd();
                }

                // Reached only by branches above that did not return, such as leaving the user map
                // list. If the color shop is still active at that point, it is closed as well.
                if (colorShopPanel.activeSelf)
                {
                    ColorShopEnd();
                }
            }
        }
    }

    void OnApplicationPause(bool paused)
    {
        if (paused)
        {
        }
        else
        {
        }
    }

    /// <summary>
    /// Picks the popup by the active panel: the play panel gives GameEnd, the title gives GameExit,
    /// and with neither active nothing is raised. The play check wins when both are active.
    /// </summary>
    public void GamePlayEndPopUp()
    {
        if (gamePlayPanel.activeSelf)
        {
            ExceptionHandlingManager.Instance.ExceptionType("GameEnd");
        }
        else if (mainTitlePanel.activeSelf)
        {
            ExceptionHandlingManager.Instance.ExceptionType("GameExit");
        }
    }

    /// <summary>
    /// The order matters here: map creation resets tiles, otherwise hint mode is left through
    /// HintButton(false), otherwise play ends or the app quits. The final else governs the whole
    /// trailing if/else-if despite the blank lines, so ending play and quitting happen only when
    /// neither earlier case applies.
    /// </summary>
    public void GamePlayEnd()
    {
        if (mapCreatePanel.activeSelf)
        {
            userMapMgr.TileReset();
        }
        else if (gamePlay.isHintMode)
        {
            gamePlay.HintButton(false);
        }
        else


            if (gamePlayPanel.activeSelf)
            {
                // A tutorial stage is marked finished for UserData.nowStage before MapPlayEnd
                // tears the map down.
                if (tutorialStagePanel.activeSelf)
                {
                    tutorialStageMgr.SetTutorialEnd(UserData.Instance.nowStage);
                }

                gamePlayMgr.MapPlayEnd();
            }
            else if (mainTitlePanel.activeSelf)
            {
                // Quitting is reached only from the title with no map creation or hint mode
                // active; in the editor, Application.Quit has no effect.
                Application.Quit();
            }
    }

    /// <summary>
    /// 로딩 끝날 때 실행
    /// </summary>
    public void LoadEnd()
    {
        SoundManager.Instance.BGMPlay(titleBgm);
        // Sets isFirst false on both TimeManager and the FreeStarADS_TimeManager component on the
        // same object, so that component has to be present there.
        timeMgr.isFirst = false;
        timeMgr.GetComponent<FreeStarADS_TimeManager>().isFirst = false;

        // The default page and the editor-selected page are both the chapter level plus two;
        // chapter level 3 opens the paged view on page 5.
        pageRect.DefaultPage = UserData.GetChapterLevel() + 2;
        pageRect.SetEditorSelectedPage(UserData.GetChapterLevel() + 2);
    }

    /// <summary>
    /// 메인 타이틀 시작
    /// </summary>
    public void MainTitleStart()
    {
        MainTitlePanelSetActive(true);
        MainState.Instance.state = MainState.State.MainTitle;
    }

    /// <summary>
    /// 메인 챕터 시작
    /// </summary>
    public void MainChapterStart()
    {
        // The interstitial runs only while isFirstAds is still set and adsFirst is false.
        // isFirstAds is cleared below either way, so a first visit with adsFirst true uses up the
        // chance without an ad.
        if (isFirstAds == true && UserData.Instance.adsFirst == false)
        {
            Debug.Log("초기유저 아님 광고 실행");
            isFirstAds = false;
            UltimateMobileManager.Instance.InterstitialAdStart(1);
        }
        isFirstAds = false;

        // State is set before the panels switch, and ChapterinfoSetting runs last, so chapter info
        // is refreshed each time the chapter screen opens.
        MainState.Instance.state = MainState.State.MainChapter;
        MainChapterPanelSetActive(true);
        MainTitlePanelSetActive(false);
        ChapterinfoSetting();
    }

    /// <summary>
    /// 메인 챕터 종료
    /// </summary>
    public void MainChapterEnd()
    {
        MainChapterPanelSetActive(false);
        MainTitlePanelSetActive(true);

        MainState.Instance.state = MainState.State.MainTitle;
        // The promo object is found by name on each return to the title; UserMapEditorEnd's title
        // path makes the same call.
        GameObject.Find("ZplayPromoInit").GetComponent<ZplayPromoSdkPlugin>().PromoShow(); // 메인으로 넘어갔을 때 보여주게
    }

    /// <summary>
    /// 챕터에서 유저맵 에디터 시작
    /// </summary>
    public void Ch_UserMapEditorStart()
    {
        // Entering the editor needs a live connection. On failure only the InternetFail popup
        // appears and the chapter panel stays shown; on success rank points load after the state
        // switch.
        if (MainState.Instance.NowInternetConnectCheck())
        {
            MainChapterPanelSetActive(false);
            UserMapEditorPanelSetActive(true);
            MainState.Instance.state = MainState.State.UserMapTool;
            AWS_Manager.Instance.MapRankPointLoad();
        }
        else
        {
            ExceptionHandlingManager.Instance.ExceptionType("InternetFail");
        }
    }

    /// <summary>
    /// 유저맵 에디터 시작
    /// </summary>
    public void UserMapEditorStart()
    {
        // Same as Ch_UserMapEditorStart, except that it hides the title panel instead of the
        // chapter panel; UserEditerButton picks between the two.
        if (MainState.Instance.NowInternetConnectCheck())
        {
            MainTitlePanelSetActive(false);
            UserMapEditorPanelSetActive(true);
            MainState.Instance.state = MainState.State.UserMapTool;
            AWS_Manager.Instance.MapRankPointLoad();
        }
        else
        {
            ExceptionHandlingManager.Instance.ExceptionType("InternetFail");
        }
    }

    /// <summary>
    /// 유저맵 에디터 종료
    /// </summary>
    public void UserMapEditorEnd()
    {
        // The return target depends on MainState.isTitle, which UserEditerButton sets when the
        // editor opens. True goes to the title with the promo call; false goes to the chapter
        // screen.
        if (MainState.Instance.isTitle)
        {
            userMapEditor.SetActive(false);
            MainTitlePanelSetActive(true);

            MainState.Instance.state = MainState.State.MainTitle;
            GameObject.Find("ZplayPromoInit").GetComponent<ZplayPromoSdkPlugin>().PromoShow();
        }
        else if (!MainState.Instance.isTitle)
        {
            userMapEditor.SetActive(false);
            MainState.Instance.state = MainState.State.MainChapter;
            MainChapterPanelSetActive(true);
        }
    }

    /// <summary>
    /// 유저맵 리스트 시작
    /// </summary>
    public void UserMapListStart()
    {
        // Online-only. On success the editor is swapped for the user map list, and the UserMapList
        // state routes the back key to UserMapListEnd.
        if (MainState.Instance.NowInternetConnectCheck())
        {
            UserMapEditorPanelSetActive(false);
            UserMapListPanelSetActive(true);
            MainState.Instance.state = MainState.State.UserMapList;
            BackGroundSetActive(false);
        }
        else
        {
            ExceptionHandlingManager.Instance.ExceptionType("InternetFail");
        }
    }

    /// <summary>
    /// 유저맵 리스트 종료
    /// </summary>
    public void UserMapListEnd()
    {
        // Open report and sort popups are shut first, the sort one without animation, so neither
        // is left open behind the hidden list.
        if (userMapListPanel.transform.FindChild("Report_Panel").gameObject.activeSelf)
        {
            userMapListPanel.transform.FindChild("Report_Panel").gameObject.SetActive(false);
        }

        if (userMapListPanel.transform.FindChild("Sorting_Button").GetComponent<Sort_Button_PopAnim>().isOn)
        {
            userMapListPanel.transform.FindChild("Sorting_Button").GetComponent<Sort_Button_PopAnim>().CloseNoneAnimation();
        }

        UserMapListPanelSetActive(false);
        UserMapEditorPanelSetActive(true);

        // Clears the list entries and their tile data, then MapDataManager's data, before
        // reloading rank points for the editor view.
        editorMapMgr.ListReset();
        editorMapMgr.MapListTileDataReset();
        
        MainState.Instance.state = MainState.State.UserMapTool;
        BackGroundSetActive(true);
        MapDataManager.Instance.MapDataReset();
        AWS_Manager.Instance.MapRankPointLoad();
    }

    /// <summary>
    /// My맵 리스트 시작
    /// </summary>
    public void MyMapListStart()
    {
        // Online-only counterpart of UserMapListStart for the player's own maps; the MyMapList
        // state routes back to MyMapListEnd.
        if (MainState.Instance.NowInternetConnectCheck())
        {
            UserMapEditorPanelSetActive(false);
            MyMapListPanelSetActive(true);
            MainState.Instance.state = MainState.State.MyMapList;
            BackGroundSetActive(false);
        }
        else
        {
            ExceptionHandlingManager.Instance.ExceptionType("InternetFail");
        }
    }

    /// <summary>
    /// My맵 리스트 종료
    /// </summary>
    public void MyMapListEnd()
    {
        // Mirrors UserMapListEnd without the report and sort handling, and clears tile data
        // through MyMapListTileDataReset instead.
        MyMapListPanelSetActive(false);
        UserMapEditorPanelSetActive(true);

        editorMapMgr.ListReset();
        editorMapMgr.MyMapListTileDataReset();

        MainState.Instance.state = MainState.State.UserMapTool;
        BackGroundSetActive(true);
        MapDataManager.Instance.MapDataReset();
        AWS_Manager.Instance.MapRankPointLoad();
    }

    /// <summary>
    /// 맵 생성 시작
    /// </summary>
    public void MapCreatStart()
    {
        // Online-only. UserMapToolStart runs after the state becomes MapCreat. Both banner systems
        // are hidden unless GetIsAds or GetNoAds_x2Get is true; MapCreatEnd resumes them under the
        // same test, so hide and show stay paired.
        if (MainState.Instance.NowInternetConnectCheck())
        {
            UserMapEditorPanelSetActive(false);
            MapCreatPanelSetActive(true);

            MainState.Instance.state = MainState.State.MapCreat;
            userMapMgr.UserMapToolStart();
            BackGroundSetActive(false);
            if (!UserData.GetIsAds() && !UserData.GetNoAds_x2Get())
            {
                //emptyBG를 써야하므로 광고 꺼둠
                AdsManager.Instance.DismissBanner();
                UltimateMobileManager.Instance.AdmobHideBanner();
            }
        }
        else
        {
            ExceptionHandlingManager.Instance.ExceptionType("InternetFail");
        }
    }

    /// <summary>
    /// 맵 생성 종료
    /// </summary>
    public void MapCreatEnd()
    {
        // Undoes MapCreatStart: it restores the editor panel and state, exits the tool, requests
        // the map count and rank points, and shows the banners again under the same flag test.
        MapCreatPanelSetActive(false);
        UserMapEditorPanelSetActive(true);

        MainState.Instance.state = MainState.State.UserMapTool;
        userMapMgr.UserMapToolExit();
        AWS_Manager.Instance.MapCountLoad();
        BackGroundSetActive(true);
        if (!UserData.GetIsAds() && !UserData.GetNoAds_x2Get())
        {
            AdsManager.Instance.ResumeBanner();
            UltimateMobileManager.Instance.AdmobShowBanner();
        }
        AWS_Manager.Instance.MapRankPointLoad();

        // The label is read from saved data right after the loads are requested, so it shows
        // whatever value is saved at this moment.
        myMapCount.text = UserData.Instance.saveData.myMapCount.ToString();

    }

    /// <summary>
    /// 보석 상점 시작
    /// </summary>
    public void ColorShopStart()
    {
        // Hides the panel of the current state and shows the shop; only these five states swap
        // panels. From play, the Timer is switched off, and ColorShopEnd switches it back on.
        if (MainState.Instance.state == MainState.State.MainChapter)
        {
            MainChapterPanelSetActive(false);
            ColorShopPanelSetActive(true);
        }
        else if (MainState.Instance.state == MainState.State.MainTitle)
        {
            MainTitlePanelSetActive(false);
            ColorShopPanelSetActive(true);
        }
        else if (MainState.Instance.state == MainState.State.UserMapTool)
        {
            UserMapEditorPanelSetActive(false);
            ColorShopPanelSetActive(true);
        }
        else if (MainState.Instance.state == MainState.State.MapCreat)
        {
            MapCreatPanelSetActive(false);
            ColorShopPanelSetActive(true);

        }
        else if (MainState.Instance.state == MainState.State.MapPlay)
        {

            GamePlayPanelSetActive(false);
            ColorShopPanelSetActive(true);
            timeMgr.GetComponent<Timer>().SetTimerOnOff(false);

        }

        // The ColorShop substate makes InAppStoreStart and InAppStoreEnd swap with the shop
        // instead of the base screen.
        MainState.Instance.subState = MainState.SubState.ColorShop;

        // Shop contents are rebuilt on every open from components on newColorShopMgr, in order:
        // tile shapes, the special list, then the kept special packages.
        newColorShopMgr.GetComponent<ShapeManager>().TileShapeSetting();
        newColorShopMgr.GetComponent<SpecialPackageManager>().SpecialListSetting();
        newColorShopMgr.GetComponent<SpecialPackageManager>().KeepSpecialPackageSetting();

        BackGroundSetActive(false);
    }

    /// <summary>
    /// 보석 상점 종료
    /// </summary>
    public void ColorShopEnd()
    {

        // Restores the panel of the current state, which opening the shop left unchanged. Map
        // creation skips the background and calls ColorShopExitSetting. Play reapplies colors
        // through random mode or ColorShopExitSetting, then restarts the Timer.
        if (MainState.Instance.state == MainState.State.MainChapter)
        {
            MainChapterPanelSetActive(true);
            ColorShopPanelSetActive(false);
            BackGroundSetActive(true);
        }
        else if (MainState.Instance.state == MainState.State.MainTitle)
        {
            MainTitlePanelSetActive(true);
            ColorShopPanelSetActive(false);
            BackGroundSetActive(true);
        }
        else if (MainState.Instance.state == MainState.State.UserMapTool)
        {
            UserMapEditorPanelSetActive(true);
            ColorShopPanelSetActive(false);
            BackGroundSetActive(true);
        }
        else if (MainState.Instance.state == MainState.State.MapCreat)
        {
            MapCreatPanelSetActive(true);
            ColorShopPanelSetActive(false);

            userMapMgr.ColorShopExitSetting();
        }
        else if (MainState.Instance.state == MainState.State.MapPlay)
        {
            GamePlayPanelSetActive(true);
            ColorShopPanelSetActive(false);
            if (gamePlayMgr.colorRandomMode)
            {
                gamePlayMgr.ColorRandomModeButton();
            }
            else
            {
                gamePlayMgr.ColorShopExitSetting();
            }
            timeMgr.GetComponent<Timer>().SetTimerOnOff(true);
        }
        // The shop reopens on category 0. Clearing the substate makes later store opens target the
        // base screen again.
        colorShopController.CategoryButton(0); // 초기값으로 세팅
        MainState.Instance.subState = MainState.SubState.None;
    }

    /// <summary>
    /// 인앱 스토어 시작
    /// </summary>
    public void InAppStoreStart()
    {
        //광고제거 인앱 세팅
        InAppStoreSetting();

        // Store buttons are configured before the panel shows. With the shop open, only the shop
        // panel is hidden, so InAppStoreEnd can reopen it over the untouched base screen.
        InAppStorePanelSetActive(true);

        if (MainState.Instance.subState == MainState.SubState.ColorShop)
        {
            ColorShopPanelSetActive(false);
        }
        else
        {
            if (MainState.Instance.state == MainState.State.MainTitle)
            {
                MainTitlePanelSetActive(false);
            }
            else if (MainState.Instance.state == MainState.State.UserMapTool)
            {
                UserMapEditorPanelSetActive(false);
            }
            else if (MainState.Instance.state == MainState.State.MainChapter)
            {
                MainChapterPanelSetActive(false);
            }
            BackGroundSetActive(false);
        }
    }

    /// <summary>
    /// 인앱 스토어 종료
    /// </summary>
    public void InAppStoreEnd()
    {
        // Reads the same substate as InAppStoreStart. If the substate changes while the store is
        // open, a different panel comes back.
        InAppStorePanelSetActive(false);

        if (MainState.Instance.subState == MainState.SubState.ColorShop)
        {
            ColorShopPanelSetActive(true);
        }
        else
        {
            if (MainState.Instance.state == MainState.State.MainTitle)
            {
                MainTitlePanelSetActive(true);
            }
            else if (MainState.Instance.state == MainState.State.UserMapTool)
            {
                UserMapEditorPanelSetActive(true);
            }
            else if (MainState.Instance.state == MainState.State.MainChapter)
            {
                MainChapterPanelSetActive(true);
            }
            BackGroundSetActive(true);
        }
    }

    /// <summary>
    /// 옵션 시작
    /// </summary>
    public void OptionStart()
    {
        // Options overlay the current screen without hiding it. The substate becomes Option, and
        // FBMgr's login check runs on each open.
        OptionPanelSetActive(true);
        MainState.Instance.subState = MainState.SubState.Option;
        FBMgr.OptionFBLoginCheck();
    }

    /// <summary>
    /// 옵션 종료
    /// </summary>
    public void OptionEnd()
    {
        // The substate returns to None whatever it was before options opened.
        OptionPanelSetActive(false);
        MainState.Instance.subState = MainState.SubState.None;
    }


    /// <summary>
    /// 게임 플레이 시작
    /// </summary>
    /// 
    /// <param name="modeType">Mode type.</param>
    public void GamePlayStart(int modeType)
    {
        // Banners hide unless one of the two purchase flags is set; GamePlayEnd resumes them under
        // the same test.
        if (!UserData.GetIsAds() && !UserData.GetNoAds_x2Get())
        {
            AdsManager.Instance.DismissBanner();
            UltimateMobileManager.Instance.AdmobHideBanner();
        }

        // Only mode 2 switches the state to MapPlay, so the color shop's MapPlay handling applies
        // only to chapter stages; every other mode keeps the previous state. An unlisted code just
        // shows the play panel.
        if (modeType == 1) // 유저맵
        {
            UserMapListPanelSetActive(false);
        }
        else if (modeType == 2) // 기본맵
        {
            stageButtonPanel.SetActive(false);
            BackGroundSetActive(false);
            MainState.Instance.state = MainState.State.MapPlay;
        }
        else if (modeType == 3) // 자신의 맵
        {
            MyMapListPanelSetActive(false);
        }
        else if (modeType == 4) // 에디터 맵
        {
            UserMapEditorPanelSetActive(false);
            BackGroundSetActive(false);
        }
        else if (modeType == 5) // 베스트 맵
        {
            BestEditorPanelSetActive(false);
            // onlyUpSwipe is true while a best map is played; GamePlayEnd(5) and BestEditorStart
            // clear it, and BestEditorEnd sets it again.
            bestEditorMgr.onlyUpSwipe = true;
        }
        else if (modeType == 6) // 일일 퍼즐맵
        {
            MainChapterPanelSetActive(false);
            BackGroundSetActive(false);
        }

        GamePlayPanelSetActive(true);
    }

    /// <summary>
    /// 게임 플레이 종료
    /// </summary>
    /// <param name="modeType">Mode type.</param>
    public void GamePlayEnd(int modeType)
    {
        if (!UserData.GetIsAds() && !UserData.GetNoAds_x2Get())
        {
            AdsManager.Instance.ResumeBanner();
            UltimateMobileManager.Instance.AdmobShowBanner();
        }

        // Returning from user, own or editor maps requests interstitial 4, chapter stages request
        // 2, and best and daily maps request none.
        if (modeType == 1) // 유저맵
        {
            UserMapListPanelSetActive(true);
            UltimateMobileManager.Instance.InterstitialAdStart(4);
        }
        else if (modeType == 2) // 기본맵
        {
            Debug.Log("챕터화면 전환");
            // Returning from a stage restores the MainChapter state, shows and refreshes the stage
            // buttons, and rechecks the current chapter's clear state before chapter info is
            // rebuilt.
            MainState.Instance.state = MainState.State.MainChapter;
            stageButtonPanel.SetActive(true);
            stageSetting.SetStageButtonsSetting();
            stageSetting.AllChapterStartClearCheck(UserData.GetNowChater());
        ChapterinfoSetting();

            UltimateMobileManager.Instance.InterstitialAdStart(2);

            if (isReview)
            {
                Debug.Log("리뷰!!!!!!!!!!!");
                //1 = 리뷰팝업, 2= 광고제거 팝업
                ExceptionHandlingManager.Instance.ExceptionHandlingStart(2, null);
                isReview = false;
            }
        }
        else if (modeType == 3) // 자신의 맵
        {
            MyMapListPanelSetActive(true);
            UltimateMobileManager.Instance.InterstitialAdStart(4);
        }
        else if (modeType == 4) // 에디터 맵
        {
            UserMapEditorPanelSetActive(true);
            BackGroundSetActive(true);
            UltimateMobileManager.Instance.InterstitialAdStart(4);
        }
        else if (modeType == 5) // 베스트 맵
        {
            BestEditorPanelSetActive(true);
            bestEditorMgr.onlyUpSwipe = false;
        }
        else if (modeType == 6) // 일일 퍼즐맵
        {
            MainChapterPanelSetActive(true);
            BackGroundSetActive(true);
        }

        // The play panel is hidden last, after the destination panel is already active.
        GamePlayPanelSetActive(false);
    }

    /// <summary>
    /// 베스트 에디터 시작
    /// </summary>
    public void BestEditorStart(int modeType)
    {
        // Mode 1 hides the title and mode 2 hides the editor; any other value opens the best
        // editor over whatever is shown.
        if (modeType == 1) // 메인 타이틀
        {
            MainTitlePanelSetActive(false);
        }
        else if (modeType == 2) // 에디터 화면
        {
            UserMapEditorPanelSetActive(false);
        }

        BestEditorPanelSetActive(true);
        BackGroundSetActive(false);
        bestEditorMgr.onlyUpSwipe = false;
    }

    /// <summary>
    /// 베스트 에디터 종료
    /// </summary>
    public void BestEditorEnd()
    {
        // The restore target comes from MainState.state, not from the mode used to open. Opening
        // the best editor does not change state, so the title or the editor is shown again, and
        // map data is reset afterwards.
        BestEditorPanelSetActive(false);
        BackGroundSetActive(true);

        if (MainState.Instance.state == MainState.State.MainTitle)
        {
            MainTitlePanelSetActive(true);
        }
        else if (MainState.Instance.state == MainState.State.UserMapTool)
        {
            UserMapEditorPanelSetActive(true);
        }
        bestEditorMgr.onlyUpSwipe = true;
        MapDataManager.Instance.MapDataReset();
    }

    /// <summary>
    /// 스테이지 버튼 패널 시작
    /// </summary>
    public void StageButtonPanelStart()
    {
        // Stage buttons replace the chapter panel directly; Update closes them on back while the
        // state is MainChapter.
        StageButtonPanelSetActive(true);
        mainChapterPanel.SetActive(false);
        BackGroundSetActive(false);
    }

    /// <summary>
    /// 스테이지 버튼 패널 종료
    /// </summary>
    public void StageButtonPanelEnd()
    {
        StageButtonPanelSetActive(false);
        mainChapterPanel.SetActive(true);
        BackGroundSetActive(true);
    }


    /// <summary>
    /// 두뇌 레벨 정보 패널 시작
    /// </summary>
    public void BrainPointRankPaenlStart()
    {
        // Hides the panel of the current state (chapter, editor or title), and
        // BrainPointRankPaenlEnd restores the same one by the same test.
        if (MainState.Instance.state == MainState.State.MainChapter)
        {
            MainChapterPanelSetActive(false);
        }
        else if (MainState.Instance.state == MainState.State.UserMapTool)
        {
            UserMapEditorPanelSetActive(false);
        }
        else if (MainState.Instance.state == MainState.State.MainTitle)
        {
            MainTitlePanelSetActive(false);
        }
        brainRankPanel.SetActive(true);

    }

    /// <summary>
    /// 두뇌 레벨 정보 패널 종료
    /// </summary>
    public void BrainPointRankPaenlEnd()
    {
        if (MainState.Instance.state == MainState.State.MainChapter)
        {
            MainChapterPanelSetActive(true);
        }
        else if (MainState.Instance.state == MainState.State.UserMapTool)
        {
            UserMapEditorPanelSetActive(true);
        }
        else if (MainState.Instance.state == MainState.State.MainTitle)
        {
            MainTitlePanelSetActive(true);
        }
        brainRankPanel.SetActive(false);

    }

    /// <summary>
    /// 주말 스타 획득 기능
    /// </summary>
    private void WeekendRewardPanelSetActive(bool isActive)
    {
        // This wrapper and the ones below forward isActive to SetActive on a single panel, so
        // every panel swap in the Start and End methods is one call.
        if (isActive)
        {
            weekendRewardPanel.SetActive(true);
        }
        else
        {
            weekendRewardPanel.SetActive(false);
        }
    }

    private void MainTitlePanelSetActive(bool isActive)
    {
        if (isActive)
        {
            mainTitlePanel.SetActive(true);
        }
        else
        {
            mainTitlePanel.SetActive(false);
        }
    }

    private void MainChapterPanelSetActive(bool isActive)
    {
        if (isActive)
        {
            mainChapterPanel.SetActive(true);
        }
        else
        {
            mainChapterPanel.SetActive(false);
        }
    }

    private void UserMapEditorPanelSetActive(bool isActive)
    {
        if (isActive)
        {
            userMapEditor.SetActive(true);
        }
        else
        {
            userMapEditor.SetActive(false);
        }
    }

    private void UserMapListPanelSetActive(bool isActive)
    {
        if (isActive)
        {
            userMapListPanel.SetActive(true);
        }
        else
        {
            userMapListPanel.SetActive(false);
        }
    }

    private void MyMapListPanelSetActive(bool isActive)
    {
        if (isActive)
        {
            myMapListPanel.SetActive(true);
        }
        else
        {
            myMapListPanel.SetActive(false);
        }
    }

    private void MapCreatPanelSetActive(bool isActive)
    {
        if (isActive)
        {
            mapCreatePanel.SetActive(true);
        }
        else
        {
            mapCreatePanel.SetActive(false);
        }
    }

    private void ColorShopPanelSetActive(bool isActive)
    {
        if (isActive)
        {
            colorShopPanel.SetActive(true);
        }
        else
        {
            colorShopPanel.SetActive(false);
        }
    }

    private void InAppStorePanelSetActive(bool isActive)
    {
        if (isActive)
        {
            inAppStorePanel.SetActive(true);
        }
        else
        {
            inAppStorePanel.SetActive(false);
        }
    }

    private void OptionPanelSetActive(bool isActive)
    {
        if (isActive)
        {
            optionPanel.SetActive(true);
        }
        else
        {
            optionPanel.SetActive(false);
        }
    }

    private void GamePlayPanelSetActive(bool isActive)
    {
        if (isActive)
        {
            gamePlayPanel.SetActive(true);
        }
        else
        {
            gamePlayPanel.SetActive(false);
        }
    }

    private void BestEditorPanelSetActive(bool isActive)
    {
        if (isActive)
        {
            bestEditorPanel.SetActive(true);
        }
        else
        {
            bestEditorPanel.SetActive(false);
        }
    }

    private void TutorialPanelSetActive(bool isActive)
    {
        if (isActive)
        {
            tutorialPanel.SetActive(true);
        }
        else
        {
            tutorialPanel.SetActive(false);
        }
    }

    private void StageButtonPanelSetActive(bool isActive)
    {
        if (isActive)
        {
            stageButtonPanel.SetActive(true);
        }
        else
        {
            stageButtonPanel.SetActive(false);
        }
    }

    /// <summary>
    /// 뒷 배경 활성화 여부
    /// </summary>
    /// <param name="isActive">활성화 여부</param>
    public void BackGroundSetActive(bool isActive)
    {
        if (isActive)
        {
        }
    }

    /// <summary>
    /// 챕터 인포 세팅
    /// </summary>
    public void ChapterinfoSetting()
    {
        // Each entry updates its info before its lock, in array order.
        for (int i = 0; i < chapterInfo.Length; i++)
        {
            chapterInfo[i].ChapterInfoSetting();
            chapterInfo[i].ChapterLockSetting();
        }
    }

    /// <summary>
    /// 챕터 세팅
    /// </summary>
    public void ChapterSetting()
    {
        // Child 0 of chapters is skipped; child i stands for chapter i, and its child 1 is the
        // lock overlay.
        for (int i = 1; i < chapterMax + 1; i++)
        {
            // A chapter counts as bought when its zero-based index is at most the bought chapter's
            // index. For example, a value of 2 (chapter 3 bought) unlocks children 1 to 3.
            if (i - 1 <= UserData.GetChapterBuy())
            {
                chapters.transform.GetChild(i).GetChild(1).gameObject.SetActive(false);
            }
            else
            {
                chapters.transform.GetChild(i).GetChild(1).gameObject.SetActive(true);

                // Among locked chapters, the one whose index equals the chapter level swaps its
                // overlay's inner children, hiding child 0 and showing child 1; level 3 marks
                // child 4. Other locked chapters keep their inner children as they are.
                if (i - 1 == UserData.GetChapterLevel())
                {
                    chapters.transform.GetChild(i).GetChild(1).GetChild(0).gameObject.SetActive(false);
                    chapters.transform.GetChild(i).GetChild(1).GetChild(1).gameObject.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// 챕터를 구매합니다
    /// </summary>
    /// <param name="chapter"> 챕터 </param>
    /// <param name="price"> 가격 </param>
    public void ChapterBuy(int chapter, int price)
    {
        // The purchase goes through only when stars cover the price, so a price of 0 always passes
        // and too few stars changes nothing. The stored value is chapter - 1 to match
        // ChapterSetting: buying chapter 4 stores 3 and hides child 4's overlay.
        if (UserData.GetUserStar() >= price)
        {
            UserData.SetUserStar(-price, true);
            UserData.SetChapterBuy(chapter - 1);
            chapters.transform.GetChild(chapter).GetChild(1).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 인앱 스토어 세팅
    /// </summary>
    public void InAppStoreSetting()
    {
        //UI 언어 세팅
        LanguageMgr.LanguageSetting_171103();

        // The three checks are independent and can all apply. Button 2 is disabled when any flag
        // is set, and the last check covers all three buttons. A disabled button gets a fixed
        // sprite and its first child hidden; nothing here enables a button again.
        if (UserData.GetIsAds())
        {
            non_consumableInAppButton[0].raycastTarget = false;
            non_consumableInAppButton[2].raycastTarget = false;
            non_consumableInAppButton[0].sprite = non_consumableInAppButtonSprite[1];
            non_consumableInAppButton[2].sprite = non_consumableInAppButtonSprite[5];
            non_consumableInAppButton[0].transform.GetChild(0).gameObject.SetActive(false);
            non_consumableInAppButton[2].transform.GetChild(0).gameObject.SetActive(false);
        }
        if (UserData.Getx2_Get())
        {
            non_consumableInAppButton[1].raycastTarget = false;
            non_consumableInAppButton[2].raycastTarget = false;
            non_consumableInAppButton[1].sprite = non_consumableInAppButtonSprite[3];
            non_consumableInAppButton[2].sprite = non_consumableInAppButtonSprite[5];
            non_consumableInAppButton[1].transform.GetChild(0).gameObject.SetActive(false);
            non_consumableInAppButton[2].transform.GetChild(0).gameObject.SetActive(false);
        }
        if (UserData.GetNoAds_x2Get())
        {
            non_consumableInAppButton[0].raycastTarget = false;
            non_consumableInAppButton[1].raycastTarget = false;
            non_consumableInAppButton[2].raycastTarget = false;
            non_consumableInAppButton[0].sprite = non_consumableInAppButtonSprite[1];
            non_consumableInAppButton[1].sprite = non_consumableInAppButtonSprite[3];
            non_consumableInAppButton[2].sprite = non_consumableInAppButtonSprite[5];
            non_consumableInAppButton[0].transform.GetChild(0).gameObject.SetActive(false);
            non_consumableInAppButton[1].transform.GetChild(0).gameObject.SetActive(false);
            non_consumableInAppButton[2].transform.GetChild(0).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 유저맵 에디터 버튼 시작
    /// </summary>
    /// <param name="type">타입 0= Title 1= Chapter </param>
    public void UserEditerButton(int type)
    {
        // Opens the editor from the title (0) or the chapter screen (1), then records isTitle for
        // UserMapEditorEnd. isTitle and MapCountLoad are still applied when the connection check
        // inside the start call fails; any other type only loads the map count.
        switch (type)
        {
            case 0:// 타이틀
                UserMapEditorStart();
                MainState.Instance.isTitle = true;
                break;
            case 1:// 챕터
                Ch_UserMapEditorStart();
                MainState.Instance.isTitle = false;
                break;
        }
        AWS_Manager.Instance.MapCountLoad();
    }

    /// <summary>
    /// 챕터 선택
    /// </summary>
    /// <param name="chapter">주차 기준임으로 -1하여 Jason파일 참조.</param>
    public void ChapterSelect(int chapter)
    {
        // The stored chapter and nowChater are both chapter - 1, so chapter 1 stores 0.
        UserData.SetChapterSelect(chapter - 1);
        UserData.Instance.nowChater = chapter - 1;
        ChapterCounting(chapter);
        // From chapter 3 on, the previous chapter's lock object is found by name, so chapter 4
        // looks up Chapter3. While its Lock child is active, the second child's Image stops
        // receiving raycasts; otherwise it receives them. Chapters 1 and 2 skip this step.
        if (chapter > 2)
        {
            if (chapterLocks.transform.FindChild("Chapter" + (chapter - 1).ToString()).GetChild(0).FindChild("Lock").gameObject.activeSelf)
            {
                chapterLocks.transform.FindChild("Chapter" + (chapter - 1).ToString()).GetChild(1).GetComponent<Image>().raycastTarget = false;
            }
            else
            {
                chapterLocks.transform.FindChild("Chapter" + (chapter - 1).ToString()).GetChild(1).GetComponent<Image>().raycastTarget = true;
            }
        }
    }

    /// <summary>
    /// 메인 챕터에서 챕터 좌우 버튼
    /// </summary>
    /// <param name="count">현재 챕터 번호 주차와 같음.</param>
    public void ChapterCounting(int count)
    {
        //좌 우 이동버튼
        if (count == 1)//1주차 일때 
        {
            // Count 1 hides only the left arrow and 11 hides only the right; counts 2 to 10 show
            // both. Any other count leaves both arrows as they are.
            chapterMoveButton[0].SetActive(false);
        }
        else if (count > 1 && count < 11)//2주차 ~ 10주차
        {
            chapterMoveButton[0].SetActive(true);
            chapterMoveButton[1].SetActive(true);
        }
        else if (count == 11)//11주차
        {
            chapterMoveButton[1].SetActive(false);
        }

        //하단의 동그라미
        for (int i = 0; i < chapterCount.transform.childCount; i++)
        {
            // The dot at index count - 1 gets sprite 1 and all others sprite 0, so count 3
            // highlights dot 2. A count outside the child range highlights none.
            if (i == count - 1)
            {
                chapterCount.transform.GetChild(i).GetComponent<Image>().sprite = chapterCountImage[1];
            }

            else
            {
                chapterCount.transform.GetChild(i).GetComponent<Image>().sprite = chapterCountImage[0];
            }
        }
    }

    private void SetDragThreshold()
    {
        if (eventSystem != null)
        {
            // Converts centimetres to pixels via inches: 0.5 cm at 320 dpi gives 0.5 × 320 / 2.54
            // ≈ 62.99, which the cast truncates to 62. A dpi of 0 gives a threshold of 0.
            eventSystem.pixelDragThreshold =(int)( dragThresholdCM * Screen.dpi / inchToCm);
        }
    }
}
