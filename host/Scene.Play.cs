// The scene's game board: the stage maps, the board of each size, the play panel with its moves,
// timer, hints and clear panels, and the stage tutorial overlay.
using UnityEngine;
using UnityEngine.UI;

public sealed partial class Scene
{
    /// <summary>
    /// Builds the play side of the scene, where StageMaps names the map files loaded for the
    /// chapters, the best maps and PvP. GamePlay fills the MapDataManager's chapters from those
    /// maps, builds the board panel with its GamePlay and MapInfo links and the info bar with
    /// hints, and then hands over to ClearPanels and StageTutorial. Tutorial builds the 5x5
    /// tutorial with its two prepared boards. PvP builds matching, the versus banner and two
    /// boards, one for the player and one for the opponent, using MultiTile for their tiles. Panels
    /// mostly start hidden, and buttons are tied to manager methods by name, often with a second
    /// listener that closes a panel.
    /// </summary>
    public static readonly string[] StageMaps = { "Stage01", "Stage02", "Stage03", "Stage04", "Stage05", "Stage06" };
    /// <summary>
    /// The number of tile shape sprites loaded for the map data.
    /// </summary>
    public const int TileShapeCount = 4;

    void GamePlay()
    {
        var data = System.GetComponent<MapDataManager>();
        data.mapDirectory = Maps;
        data.tileShapes = Sprites("TileShape", TileShapeCount);
        // Both hint lists start empty.
        data.tempStartPointHint = new System.Collections.Generic.List<ushort>();
        data.tempEndPointHint = new System.Collections.Generic.List<ushort>();
        var maps = new TextAsset[StageMaps.Length];
        for (int i = 0; i < maps.Length; i++) maps[i] = Map(StageMaps[i]);
        // Chapter c, stage s gets maps[(c + s) % 6]. Chapter 0 stage 0 is Stage01, chapter 1 stage
        // 0 is Stage02, and chapter 0 stage 7 is Stage02, so each chapter starts one map later.
        for (int c = 0; c < data.colorModeChapter.Length; c++)
        {
            data.colorModeChapter[c] = new MapDataManager.StageLevelData();
            for (int s = 0; s < 24; s++) data.colorModeChapter[c].stageLevel[s] = maps[(c + s) % maps.Length];
        }

        var panel = Off(Obj("GamePlay"));
        System.gamePlayPanel = panel;
        var mapInfo = MapInfo;

        var boardObject = Obj("Board", panel);
        var play = Add<GamePlay>(boardObject);
        // A GameManager is added next to GamePlay on the same object.
        Add<GameManager>(boardObject);
        System.gamePlay = play;
        mapInfo.gamePlay = boardObject;
        // Each tile of each board size is set up by MainTile.
        var boards = PlayBoards(boardObject, MainTile);
        play.tileSizeTypeObject = boards;
        mapInfo.sizeTypeObjects = WithNone(boards, boardObject);
        play.effTime = 0.2f;
        play.effColor = 0.3f;
        play.touchNonePanel = Off(Obj("TouchBlock", panel));

        var info = Obj("GameInfo", panel);
        play.clearCountText = mapInfo.clearCount = Label("Moves", info);
        // The same RectTransform serves as both the clear image and the count image.
        play.clearImage = play.clearCountText.GetComponent<RectTransform>();
        play.countImage = play.clearImage;
        mapInfo.targetColorTypeImage = Add<Image>("Target", info);
        Time.GetComponent<Timer>().timeText = Label("Timer", info, "00:00");
        mapInfo.stageCount = Label("Stage/Number", info);
        // The Stage object holding the number label starts hidden; GamePlay keeps it as stageText.
        Off(Obj("Stage", info));
        Aws.stageClearText = Label("ClearRate", info);
        mapInfo.StageClearRate = Add<Slider>("ChapterClears", info);
        // The slider's maximum is 24, the number of stages filled into each chapter above.
        mapInfo.StageClearRate.maxValue = 24;
        mapInfo.oneClearIcon = Add<Image>("OneClear", info).gameObject;
        mapInfo.globalClearIcon = Add<Image>("GlobalClear", info).gameObject;
        mapInfo.clearInfoSprite = Sprites("ClearInfo", 4);
        play.stageText = Obj("Stage", info);

        var best = Off(Obj("BestCount", info));
        Label("Count", best);
        play.bestCountObject = mapInfo.bestCountObject = best;
        // Child 0 of BestCount is the Count label created just above.
        play.bestClrarCountText = best.transform.GetChild(0).GetComponent<Text>();
        var aboutMap = Off(Obj("MapInfo", info));
        play.mapInfo = mapInfo.mapInfo = aboutMap;
        mapInfo.mapName = Label("MapName", aboutMap);
        mapInfo.userID = Label("UserID", aboutMap);
        play.editorInfo = mapInfo.editerInfo = Off(Obj("EditorInfo", info));
        mapInfo.baseModeObject = Off(Obj("BaseMode", info));
        mapInfo.editerModeObject = Off(Obj("EditorMode", info));

        var hint = Wire("Hint", play, "HintCheckPanelSetActive", null, info);
        Children(hint.gameObject, "On", "Off");
        play.hintButton = mapInfo.hintButton = hint.gameObject;
        var check = Off(Obj("HintCheckPanel", panel));
        play.hintCheckPanel = check;
        // Yes runs HintButton(false) and then closes the check. No closes it and runs
        // GetStarPanelMove(false).
        var yes = Wire("Yes", play, "HintButton", false, check);
        yes.onClick.AddPersistentListener(check, "SetActive", false);
        var no = Wire("No", check, "SetActive", false, check);
        no.onClick.AddPersistentListener(play, "GetStarPanelMove", false);
        var steps = Obj("HintSteps", panel);
        // hintObject order: Next, Previous, HintInfo, HintCost, GetStar; only GetStar starts
        // hidden.
        play.hintObject = new[] { Wire("Next", play, "NextHintStep", null, steps).gameObject, Wire("Previous", play, "PreviousHintStep", null, steps).gameObject, Obj("HintInfo", panel), Obj("HintCost", panel), Off(Obj("GetStar", panel)) };
        play.noneHintObject = Obj("NoHint", panel);

        var random = Wire("Random", mapInfo, "ColorRandomModeButton", null, info);
        mapInfo.randomButton = random.gameObject;
        mapInfo.colorRandomModeButton = random.GetComponent<Image>();
        // Two sprites for the random mode button.
        mapInfo.colorRandomModeSprites = Sprites("RandomMode", 2);
        mapInfo.colorShopButton = Wire("Shop", System, "ColorShopStart", null, info).gameObject;
        Wire("Back", System, "GamePlayEndPopUp", null, info);
        Wire("Retry", mapInfo, "MapRetry", false, info);

        ClearPanels(panel, play, mapInfo);
        StageTutorial(panel, play, mapInfo);
    }

    /// <summary>A clear's reward button: the tap pays and turns the button off, until ClearManager puts it back for the next clear.</summary>
    static Button PayOnce(Button reward)
    {
        // The listener is added after the reward listener that Wire already set, so the payment
        // runs before the button turns off. The button is returned so that calls can be chained.
        reward.onClick.AddPersistentListener(reward, "set_interactable", false);
        return reward;
    }

    void ClearPanels(GameObject panel, GamePlay play, MapInfoManager mapInfo)
    {
        var clear = Add<ClearManager>("Clear", panel);
        play.clearMgr = mapInfo.clearMgr = clear;
        clear.gameInfoPanel = Obj("GameInfo", panel);
        clear.mainCanvas = Canvas;
        clear.clearInfoPanel = Off(Obj("ClearInfo", panel));
        clear.stageClearRateSlider = Add<Slider>("ChapterClears", clear.clearInfoPanel);
        // The chapter slider on the clear info goes to 240, while the one in play goes to 24.
        clear.stageClearRateSlider.maxValue = 240;
        clear.stageClearRateText = Label("ChapterClearRate", clear.clearInfoPanel);
        clear.brainPointRankText = Label("BrainRank", clear.clearInfoPanel);
        clear.myRankIcon = Add<Image>("BrainLevel", clear.clearInfoPanel);
        clear.oneClearIcon = Obj("OneClear", clear.clearInfoPanel).GetComponent<RectTransform>();
        clear.globalClearIcon = Obj("GlobalClear", clear.clearInfoPanel).GetComponent<RectTransform>();
        var timer = Time.GetComponent<Timer>();
        timer.nowTimeText = Label("Time", clear.clearInfoPanel);
        timer.topTimeText = Label("BestTime", clear.clearInfoPanel);
        timer.globalTimeText = Label("GlobalTime", clear.clearInfoPanel);
        clear.percentType = new[] { 50, 50 };
        clear.b_rewardStar = 10;

        var chapterClear = Off(Obj("ChapterMapClear", panel));
        clear.baseModeClearPanel = chapterClear;
        clear.rewardStarText = Label("Reward", chapterClear);
        // [1] is the next button; at the last stage [2] takes its place and says there is none.
        clear.before_NextButton = new[] { Wire("Previous", mapInfo, "PreviousStage", null, chapterClear).gameObject, Wire("Next", mapInfo, "NextStage", null, chapterClear).gameObject, Off(Wire("NoNext", mapInfo, "NextStage", null, chapterClear).gameObject) };
        var retry = Wire("Retry", clear, "BaseModeClearPanelOff", null, chapterClear);
        retry.onClick.AddPersistentListener(mapInfo, "MapRetry", false);
        var exit = Wire("Exit", clear, "BaseModeClearPanelOff", null, chapterClear);
        exit.onClick.AddPersistentListener(mapInfo, "MapPlayEnd");
        clear.rewardType = Obj("RewardType", chapterClear);
        // rewardButton[0] is the ads reward and [1] the bonus reward, both hidden, each with a
        // child Button that pays once.
        clear.rewardButton = new[] { Off(Obj("AdsReward", clear.rewardType)), Off(Obj("BonusReward", clear.rewardType)) };
        PayOnce(Wire("Button", clear, "AdsRewardButton", null, clear.rewardButton[0]));
        PayOnce(Wire("Button", clear, "BounsRewardButton", null, clear.rewardButton[1]));

        var editorClear = Off(Obj("EditorMapClear", panel));
        clear.editorModeClearPanel = editorClear;
        var trophy = Wire("Trophy", mapInfo, "MapLikeCountUp", null, editorClear);
        mapInfo.clearLikeCount = Label("Count", trophy.gameObject);
        clear.trophyButton = trophy.gameObject;
        clear.editorModeRewardType = Obj("RewardType", editorClear);
        // In editor mode only the ads reward goes through PayOnce; the bonus button is wired
        // plainly.
        Off(PayOnce(Wire("AdsReward", clear, "AdsRewardButton", null, clear.editorModeRewardType)).gameObject);
        Off(Wire("BonusReward", clear, "BounsRewardButton", null, clear.editorModeRewardType).gameObject);
        // Exit and Retry both close the editor clear panel first, then end the map or retry it
        // with false.
        var editorExit = Wire("Exit", clear, "EditorModeClearPanelSetAcitve", false, editorClear);
        editorExit.onClick.AddPersistentListener(mapInfo, "MapPlayEnd");
        var editorRetry = Wire("Retry", clear, "EditorModeClearPanelSetAcitve", false, editorClear);
        editorRetry.onClick.AddPersistentListener(mapInfo, "MapRetry", false);
        Wire("Report", mapInfo, "ReportCountUp", null, editorClear);
        clear.randomNextStageButton = Off(Wire("RandomNext", mapInfo, "RandomNextStage", null, editorClear).gameObject);
        // One button is shared by the clear manager and the play component.
        play.randomNextStageButton = clear.randomNextStageButton;

        var bestClear = Off(Obj("BestMapClear", panel));
        clear.bestMapModeClearPanel = bestClear;
        var bestExit = Wire("Exit", clear, "BestMapModeClearPanelSetAcitve", false, bestClear);
        bestExit.onClick.AddPersistentListener(mapInfo, "MapPlayEnd");
        var bestRetry = Wire("Retry", clear, "BestMapModeClearPanelSetAcitve", false, bestClear);
        bestRetry.onClick.AddPersistentListener(mapInfo, "MapRetry", false);

        // The share card is drawn on a canvas of its own, as the main canvas is hidden for the picture.
        clear.effects = Obj("Effects", panel);
        var share = Off(Obj("Share", Root("ShareCanvas")));
        clear.sharePanel = share;
        var baseCard = Off(Obj("BaseMode", share));
        var editorCard = Off(Obj("EditorMode", share));
        // Seven slots: 0 and 1 on the base card, 2 to 4 on the editor card, and the last two left
        // null.
        clear.shareTexts = new[] { Label("Stage", baseCard), Label("Clears", baseCard), Label("Clears", editorCard), Label("MapName", editorCard), Label("Author", editorCard), null, null };
        clear.baseModeMapDatas = Boards(baseCard, "Size", MainTile);
        clear.editorModeMapDatas = Boards(editorCard, "Size", MainTile);
        // Every share board starts hidden.
        foreach (var board in clear.baseModeMapDatas) Off(board);
        foreach (var board in clear.editorModeMapDatas) Off(board);
        // Each clear panel shares to Facebook or to the other apps, with the card of its mode.
        foreach (var (card, first) in new[] { (chapterClear, 5), (editorClear, 1), (bestClear, 7) })
        {
            Wire("Share/FaceBook", clear, "ShareRewardButton", first, card);
            Wire("Share/Other", clear, "ShareRewardButton", first + 1, card);
        }
    }

    void StageTutorial(GameObject panel, GamePlay play, MapInfoManager mapInfo)
    {
        var tutorial = Add<TutorialStageManager>("TutorialStageManager", panel);
        var overlay = Off(Obj("TutorialStage", panel));
        System.tutorialStagePanel = tutorial.tu_Objects = overlay;
        // A single tutorial manager fills the system field and both MapInfo fields.
        System.tutorialStageMgr = mapInfo.tutorialMgr = mapInfo.tuMgr = tutorial;
        var tu01 = Off(Obj("Tu01", overlay));
        var step1 = Label("Step1", tu01, "Drag a colour onto another colour").gameObject;
        // Tapping step 1 hides it and then starts Tu01_3Start.
        Wire(step1, step1, "SetActive", false).onClick.AddPersistentListener(tutorial, "Tu01_3Start");
        tutorial.tu01_Objects = new[] { step1 };
        tutorial.tu01_Finger = Obj("Finger", tu01).GetComponent<RectTransform>();
        tutorial.tu01_notTileObject = Off(Label("NotTile", tu01, "Press a tile and drag").gameObject);
        // Tu02 and Tu03Intro are created hidden and kept in no field.
        Off(Obj("Tu02", overlay));
        Off(Obj("Tu03Intro", overlay));
        var tu03 = Off(Obj("Tu03", overlay));
        tutorial.tu03_Finger = Off(Obj("Finger", tu03)).GetComponent<RectTransform>();
        tutorial.tu03_Text = Off(Label("Hint", tu03, "The target colour must stay on the board").gameObject);
    }

    /// <summary>The 5x5 tutorial: its panel, board, two steps of tile data, texts and fingers.</summary>
    void Tutorial()
    {
        var panel = Off(Obj("Tutorial"));
        System.tutorialPanel = panel;
        var mgr = Add<TutorialManager>("TutorialManager");
        // A 5x5 board where each tile gets a tutorial tile type from its callback type.
        mgr.tutorial = Board(panel, "Board", 5, 5, (go, i, type) => Add<Tutotial_TileType>(go)._ColorChageType = (Tutotial_TileType.colorChangeType)type);
        // Inactive tiles are included too, since the panel starts hidden.
        mgr.tiletypes = mgr.tutorial.GetComponentsInChildren<Tutotial_TileType>(true);
        mgr.tutorialText_01 = Off(Label("Text01", panel, "Drag a colour onto another colour to paint that region").gameObject);
        mgr.tutorialText_02 = Off(Label("Text02", panel, "Leave only the target colour on the board").gameObject);
        mgr.finger = Off(Obj("Finger", panel)).GetComponent<RectTransform>();
        mgr.finger2 = Off(Obj("Finger2", panel)).GetComponent<RectTransform>();
        mgr.targetColor = Add<Image>("Target", panel);
        mgr.clearCountText = Label("Moves", panel);
        // Six colours, where index 0 matches the empty tile colour used by the map tools.
        var basic = new[] { new Color(1f, 1f, 1f, 0.0196f), new Color(235 / 255f, 87 / 255f, 87 / 255f), new Color(64 / 255f, 64 / 255f, 64 / 255f), new Color(250 / 255f, 210 / 255f, 60 / 255f), new Color(70 / 255f, 130 / 255f, 220 / 255f), new Color(90 / 255f, 190 / 255f, 110 / 255f) };
        mgr.colors = basic;
        // Step 1: one move paints the right side red. Step 2: two moves leave only grey.
        mgr.tu01_TileData = new sbyte[25];
        mgr.tu02_TileData = new sbyte[25];
        for (int i = 0; i < 25; i++)
        {
            // Columns 0 to 2 get 1 and columns 3 and 4 get 3: i = 7 is column 2 and gives 1, while
            // i = 8 is column 3 and gives 3.
            mgr.tu01_TileData[i] = (sbyte)(i % 5 < 3 ? 1 : 3);
            // Rows 0 and 1 (i < 10) get 2, rows 2 and 3 get 4, and row 4 gets 1.
            mgr.tu02_TileData[i] = (sbyte)(i < 10 ? 2 : i < 20 ? 4 : 1);
        }
        Wire("Title/Tutorial", mgr, "TutorialStart");
        // Close hides the panel and then calls TutorialEnd.
        var close = Wire("Close", panel, "SetActive", false, panel);
        close.onClick.AddPersistentListener(mgr, "TutorialEnd");
    }

    /// <summary>The PvP race: matching by zone, the versus banner, the player's board and the opponent's.</summary>
    void PvP()
    {
        var root = Root("PvPManager");
        var google = Add<GoogleMultiPlayerManager>(root);
        var maps = Add<MultiMapInfoManager>(root);
        google.mapInfoMgr = maps;
        maps.googleMultiMgr = google;
        // The PvP map list loads every stage map.
        maps.multiMapData = global::System.Array.ConvertAll(StageMaps, Map);

        var panel = Off(Obj("PvP"));
        google.pvp_Panel = panel;
        // The PvP button on the main title opens this panel.
        Wire("PvP", panel, "SetActive", true, System.mainTitlePanel);
        // The two zone buttons pass 1 and 2.
        Wire("Zone1", google, "ZoneButton", 1, panel);
        Wire("Zone2", google, "ZoneButton", 2, panel);
        var start = Obj("Start", panel);
        Wire(start, Add<PvPButton>(start), "Click");
        Wire("Close", google, "PvP_PanelOff", null, panel);
        google.lodingPanel = Off(Obj("Matching", panel));
        Wire("Cancel", google, "GoogleMultiPlayerMatchCancel", null, google.lodingPanel);

        var game = Off(Obj("PvPGame"));
        google.gamePanel = game;
        var vs = Obj("VS", game);
        // The versus banner starts at zero scale.
        vs.transform.localScale = Vector3.zero;
        google.VsPanel = Add<RectTransform>(vs);
        maps.vsInfo = vs;
        google.myID = Label("Me", vs);
        google.enemyID = Label("Opponent", vs);
        maps.countText = Label("Count", game);
        var race = Off(Obj("Race", game));
        var mine = Obj("MyBoard", race);
        var play = Add<MultiGamePlayManager>(mine);
        maps.gamePlay = mine;
        google._gmaeMgr = play;
        play.mapInfoMgr = maps;
        play.googleMultiMgr = google;
        play.tileSizeTypeObject = PlayBoards(mine, MultiTile);
        // The boards are passed through WithNone before MapInfo gets them, as for the main board.
        maps.sizeTypeObjects = WithNone(play.tileSizeTypeObject, mine);
        play.clearCountText = maps.clearCount = Label("Moves", race);
        maps.targetColorTypeImage = Add<Image>("Target", race);
        play.touchNonePanel = Off(Obj("TouchBlock", race));
        play.effTime = 0.2f;
        play.effColor = 0.3f;
        play.mapCountObject = Obj("MyMaps", race);
        var theirs = Obj("OpponentBoard", race);
        var enemy = Add<e_MultiGamePlayManager>(theirs);
        maps.e_gamePlay = theirs;
        google.gameMgr = enemy;
        enemy.mapInfoMgr = maps;
        // The opponent's manager keeps a reference to the player's.
        enemy.mapPlayMgr = play;
        enemy.tileSizeTypeObject = PlayBoards(theirs, MultiTile);
        maps.e_sizeTypeObjects = WithNone(enemy.tileSizeTypeObject, theirs);
        enemy.effTime = 0.2f;
        enemy.effColor = 0.3f;
        enemy.mapCountObject = Obj("OpponentMaps", race);
        // MyMaps and OpponentMaps each get hidden Cleared marks under Map1 and Map2.
        foreach (var count in new[] { play.mapCountObject, enemy.mapCountObject })
            for (int i = 1; i <= 2; i++) Off(Obj("Map" + i + "/Cleared", count));
        Wire("Retry", maps, "MapRetry", null, race);

        var result = Off(Obj("Result", game));
        // One Result panel serves both the player's clear object and the result of the match.
        play.clearObject = google.resultPanel = result;
        play.clearText = Obj("Text", result);
        // Both result texts start hidden.
        Off(Label("Victory", play.clearText, "You win").gameObject);
        Off(Label("Defeat", play.clearText, "You lose").gameObject);
        Wire("Exit", google, "PvPGameExit", null, game);
    }

    static void MultiTile(GameObject go, int index, int type)
    {
        // Gives the tile a multiplayer tile type and casts the callback type to its colour change
        // type.
        Add<Multi_TileTypes>(go)._ColorChageType = (Multi_TileTypes.colorChangeType)type;
    }
}
