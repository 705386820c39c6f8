// The scene's managers, title, chapter screen, stage grid and pop-ups.
using UnityEngine;
using UnityEngine.UI;
using UI.Pagination;

public sealed partial class Scene
{
    /// <summary>
    /// Sizes the chapter arrays below (NormalStagePanel, BlindStagePanel, chapterInfo) and the
    /// chapter pages. The paged view holds ChapterCount + 1 pages because the Daily page comes
    /// before chapter 1, so 10 chapters give 11 pages and 11 dots.
    /// </summary>
    public const int ChapterCount = 10;

    /// <summary>
    /// Sets fields on managers already on the System object: three audio sources, the S3 bucket and
    /// identity pool names, the brain-point level sprites and rank names, and the nation flag
    /// icons. Ranking later reads brainPointMaxLevel, so this runs first.
    /// </summary>
    void Managers()
    {
        var sys = System.gameObject;
        var sound = sys.GetComponent<SoundManager>();
        // Each audio source is a separate child of the System object, so music, UI sounds and
        // gameplay sounds play independently. Only the BGM source loops.
        sound.bgmAudioSourcs = Add<AudioSource>("BGM", sys);
        sound.bgmAudioSourcs.loop = true;
        sound.uiAudioSourcs = Add<AudioSource>("UISound", sys);
        sound.gamePlayAudioSourcs = Add<AudioSource>("GamePlaySound", sys);
        System.titleBgm = new AudioClip("TitleBGM");

        Aws.S3BucketName = "maps";
        Aws.S3BucketName_UserID = "userids";
        Aws.IdentityPoolId = "ap-northeast-2:stand-in-pool";

        var brain = sys.GetComponent<BrainPointRankManager>();
        brain.brainPointMaxLevel = 14;
        // Sprites is given brainPointMaxLevel as its count, so the level sprites and the rank
        // names below both have 14 entries.
        brain.brainPointLevelSprites = Sprites("BrainLevel", brain.brainPointMaxLevel);
        brain.brainPointRankName = new string[brain.brainPointMaxLevel];
        // The names are one-based while the index is zero-based: index 0 gets "Level 1" and index
        // 13 gets "Level 14".
        for (int i = 0; i < brain.brainPointMaxLevel; i++) brain.brainPointRankName[i] = "Level " + (i + 1);

        var nation = sys.GetComponent<NationManager>();
        nation.nationIcons = Sprites("Flag", 212);
        var codes = CSVReader.Read("NationCode");
        // CSV row i renames flag sprite i, so the row order must match the sprite order. The table
        // may not have more rows than the 212 sprites, or the index runs past the array.
        for (int i = 0; i < codes.Count; i++) nation.nationIcons[i].name = "Flag" + codes[i]["country_code"];

    }

    /// <summary>
    /// Builds the title screen and registers it as System.mainTitlePanel and as the TitlePanel of a
    /// TitleSceneChange on the SceneChange object. Chapters looks that TitleSceneChange up again,
    /// extends this screen's star label array, and Options finds the Option button made here, so
    /// Title must run before them.
    /// </summary>
    void Title()
    {
        var title = Obj("Title");
        System.mainTitlePanel = title;
        var change = Add<TitleSceneChange>("SceneChange");
        change.TitlePanel = title;

        // The start button first calls SceneChange on the transition component and then
        // System.MainChapterStart, in the order the listeners are added.
        var start = Wire("Start", change, "SceneChange", null, title);
        start.onClick.AddPersistentListener(System, "MainChapterStart");
        Add<Animator>(start.gameObject);
        MenuButtons(title);

        var ui = System.GetComponent<UI_DataManager>();
        // Each user label field is an array, so one value can fill several screens. Chapters later
        // adds a second star label and keeps this one at index 0.
        ui.userStar = new[] { Label("Star", title) };
        ui.userName = new[] { Label("Name", title) };
        ui.userBrainPoint = new[] { Label("BrainPoint", title) };
        ui.userBrainRank = new[] { Label("BrainRank", title) };

        // TitleObj and AppearChapterObj are read by index: the start button first, then the art
        // the transitions move and fade.
        change.TitleObj = new GameObject[15];
        // Index 0 is the start button. Indices 1 to 14 are the Deco1 to Deco14 art pieces made by
        // Art.
        change.TitleObj[0] = start.gameObject;
        for (int i = 1; i < 15; i++)
            if (change.TitleObj[i] == null) change.TitleObj[i] = Art("Deco" + i, title);
        change.TitleObj[14].AddComponent<Animator>();
    }

    /// <summary>The shop, store, options and ranking buttons that the title and the chapter screen both have.</summary>
    void MenuButtons(GameObject screen)
    {
        Wire("Shop", System, "ColorShopStart", null, screen);
        Wire("Store", System, "InAppStoreStart", null, screen);
        Wire("Option", System, "OptionStart", null, screen);
        var rank = Wire("Rank", System, "BrainPointRankPaenlStart", null, screen);
        // Opening the ranking takes two listeners, System.BrainPointRankPaenlStart and then
        // BrainPointPanelSetActive(true). The ranking's Close button in Ranking mirrors this with
        // the End call and false.
        rank.onClick.AddPersistentListener(System.GetComponent<BrainPointRankManager>(), "BrainPointPanelSetActive", true);
    }

    /// <summary>A piece of title or chapter art: an image (or a text) the transitions fade.</summary>
    GameObject Art(string name, GameObject parent)
    {
        var go = Obj(name, parent);
        Add<Image>(go); Add<Text>(go); Add<Animator>(go);
        return go;
    }

    /// <summary>
    /// Builds the chapter screen: a paged scroll view with a Daily page and one page per chapter,
    /// the page arrows and dots, the back and menu buttons, and the appear art. It ends by building
    /// the shared stage grid. It looks up the SceneChange object that Title made, so it must run
    /// after Title.
    /// </summary>
    void Chapters()
    {
        var chapter = Off(Obj("Chapter"));
        System.mainChapterPanel = chapter;
        var change = Obj("SceneChange").GetComponent<TitleSceneChange>();
        change.ChapterPanel = chapter;
        var chapterMgr = Add<ChapterManager>("SceneChange");
        change.chaterMgr = chapterMgr;
        chapterMgr.chapterMax = ChapterCount;
        chapterMgr.NormalStagePanel = new GameObject[ChapterCount];
        chapterMgr.BlindStagePanel = new GameObject[ChapterCount];

        // MainState reaches the chapters as Chapter/[0]/[0]/[1]: the paged view, its viewport, its content.
        var scroll = Obj("ScrollView", chapter);
        System.pageRect = Add<PagedRect>(scroll);
        Add<ScrollRect>(scroll);
        Obj("Viewport/Mask", scroll);
        var content = Obj("Viewport/Content", scroll);
        // The same content object serves as both the chapter list and the chapter lock container.
        System.chapters = content;
        System.chapterLocks = content;
        System.chapterMax = ChapterCount;

        var daily = Obj("Daily", content);
        // The Daily page passes 1 to ChapterSelect when shown, and chapter n's page passes n + 1.
        // The pages are therefore numbered 1 to 11 in content order.
        Add<Page>(daily).OnShowEvent.AddPersistentListener(System, "ChapterSelect", 1);
        var best = Add<ChpterBestMap>("BestMap", daily);
        best.mapData = Map("Stage06");
        best.userID = "0000000000000000Designer";
        // The Play button under BestMap calls MapPlay on the best-map component, which holds the
        // Stage06 map data set just above.
        Wire("BestMap/Play", best, "MapPlay", null, daily);

        System.chapterInfo = new ChapterInfo[ChapterCount];
        for (int n = 1; n <= ChapterCount; n++)
        {
            var page = Obj("Chapter" + n, content);
            Add<Page>(page).OnShowEvent.AddPersistentListener(System, "ChapterSelect", n + 1);
            var panel = Obj("Panel", page);
            var info = Add<ChapterInfo>(panel);
            // Chapter n goes to chapterInfo[n - 1]. For example, chapter 3 is stored at index 2
            // and its page passes 4 to ChapterSelect.
            System.chapterInfo[n - 1] = info;
            info.chapter = n;
            // Chapter 1 costs 0 and each later chapter adds 500: chapter 3 costs 1000 and chapter
            // 10 costs 4500. The same value is shown on the Price label in the lock.
            info.price = 500 * (n - 1);
            info.slider = Add<Slider>("Slider", panel);
            // The slider's maximum of 24 matches the 24 stage buttons made per chapter below and
            // in StageGrid.
            info.slider.maxValue = 24;
            info.clearRateText = Label("ClearRate", panel);
            var stageButtons = Obj("StageButtons", panel);
            Add<ScrollRect>(stageButtons);
            for (int s = 1; s <= 24; s++) Children(Obj(s.ToString(), stageButtons), "Number", "Clear");
            chapterMgr.NormalStagePanel[n - 1] = stageButtons;
            // Each chapter keeps a normal and a blind stage panel at the same index in
            // ChapterManager's two arrays, with the blind panel passed through Off.
            chapterMgr.BlindStagePanel[n - 1] = Off(Obj("BlindStageButtons", panel));
            Wire("Open", info, "SetStagePanelSetting", null, panel);
            info.lockObjcet = Off(Obj("Lock", panel));
            // The lock holds two states: Buyable, with the price and a Buy button wired to
            // ChapterBuy, and NotYet. The UnLock object is kept beside it for ChapterInfo to
            // switch between.
            Label("Price", Obj("Buyable", info.lockObjcet), info.price.ToString());
            Wire("Buyable/Buy", info, "ChapterBuy", null, info.lockObjcet);
            Obj("NotYet", info.lockObjcet);
            info.unLockObject = Obj("UnLock", panel);
            var cover = Obj("Cover", page);
            Add<Image>(cover);
            // Children returns the created children in the order they are named, so [1] is "Next".
            // That child, and then the whole cover, go through Off.
            Off(Children(cover, "Closed", "Next")[1]);
            Off(cover);
        }

        // The two arrow buttons call the PagedRect's PreviousPage and NextPage directly. Index 0
        // is Left and index 1 is Right.
        System.chapterMoveButton = new[] { Wire("Left", System.pageRect, "PreviousPage", null, chapter).gameObject, Wire("Right", System.pageRect, "NextPage", null, chapter).gameObject };
        System.chapterCount = Obj("Dots", chapter);
        // One dot is made per page, the Daily page included, named 1 to 11. The two Dot sprites
        // are the two looks a dot can take.
        for (int i = 1; i <= ChapterCount + 1; i++) Add<Image>(i.ToString(), System.chapterCount);
        System.chapterCountImage = Sprites("Dot", 2);

        // Back first runs the transition back to the title and then System.MainChapterEnd.
        var back = Wire("Back", change, "SceneChangeChapterToTitle", null, chapter);
        back.onClick.AddPersistentListener(System, "MainChapterEnd");
        MenuButtons(chapter);
        var ui = System.GetComponent<UI_DataManager>();
        // The array is rebuilt rather than appended to, keeping the title's label at index 0 and
        // putting the chapter screen's label at index 1.
        ui.userStar = new[] { ui.userStar[0], Label("Star", chapter) };

        change.AppearChapterObj = new GameObject[13];
        for (int i = 0; i < 13; i++) change.AppearChapterObj[i] = Art("Appear" + i, chapter);
        // StageGrid reads System.chapterInfo, so it can only run after the loop above has filled
        // every slot.
        StageGrid();
    }

    /// <summary>
    /// Builds one 24-button stage grid and one StageSetting shared by every chapter. Each
    /// ChapterInfo's stageButtons points at it, along with an ad pop-up for unlocking a stage and
    /// the all-clear reward button.
    /// </summary>
    void StageGrid()
    {
        var panel = Off(Obj("StageButtonPanel"));
        System.stageButtonPanel = panel;
        var stages = Obj("Stages", panel);
        var setting = Add<StageSetting>(stages);
        System.stageSetting = setting;
        foreach (var info in System.chapterInfo) info.stageButtons = setting;
        setting.chapterText = Label("ChapterText", panel);
        // The stage-unlock ad pop-up is a separate top-level object. Each StageSelect gets it as
        // adsPanel, and its Close button calls SetActive(false) on it.
        var ads = Off(Obj("StageUnLock"));
        System.stageUnLockPanel = ads;
        Wire("Close", ads, "SetActive", false, ads);
        var ads0 = System.GetComponent<AdsManager>();
        ads0.stageSetting = setting;
        // Watch starts the ad through AdsManager and then hides the pop-up, both from the same
        // click.
        Wire("Watch", ads0, "StageUnLockAdsStart", null, ads).onClick.AddPersistentListener(ads, "SetActive", false);
        for (int s = 1; s <= 24; s++)
        {
            var button = Obj(s.ToString(), stages);
            var select = Add<StageSelect>(button);
            select.stageSettingMgr = setting;
            select.adsPanel = ads;
            // This Wire overload takes the button object itself, so the stage button calls
            // StageStart on its own StageSelect.
            Wire(button, select, "StageStart");
            Label("Number", button, s.ToString());
            Children(button, "OneClear", "GlobalClear");
            Add<Image>("UnClear", button);
            Add<Image>("Clear", button);
            // StageSelect's types: 0 an open stage, 1 a cleared one, 2 one offered for an ad, 3 a locked one.
            select.buttonSprite = new[] { new Sprite("StageOpen"), new Sprite("StageCleared"), new Sprite("StageAdOpen"), new Sprite("StageLocked") };
            // Four pushed sprites, in the same order as the four button types in buttonSprite.
            select.buttonPushSprite = Sprites("StagePushed", 4);
        }
        var reward = Obj("AllClearReward", panel);
        setting.allClearRewardButton = Add<Image>(reward);
        // The reward button's image is handed to StageSetting along with four sprites for it. The
        // AllStageClearReward on the same object grants 200 when RewardButton is clicked.
        setting.allClearRewardButtonSprires = Sprites("AllClearReward", 4);
        var allClear = Add<AllStageClearReward>(reward);
        allClear.reward = 200;
        allClear.stageSetting = setting;
        Wire(reward, allClear, "RewardButton");
        Wire("Back", System, "StageButtonPanelEnd", null, panel);
    }

    /// <summary>
    /// Builds the exception pop-ups (information, question, review), the loading panel and the
    /// reward-star panel.
    /// </summary>
    void Popups()
    {
        var exception = Off(Obj("ExceptionHandling"));
        System.exceptionHandlingPanel = exception;
        var popups = Obj("Popups", exception);
        var mgr = System.GetComponent<ExceptionHandlingManager>();
        mgr.exceptionHandling = popups;
        var info = Off(Obj("Information", popups));
        Label("description", info);
        // ExceptionHandlingExit takes a code per button: OK gives 0, Yes and No give 1, Later
        // gives 2 and Review gives 3.
        Wire("OK", mgr, "ExceptionHandlingExit", 0, info);
        var question = Off(Obj("Question", popups));
        Label("description", question);
        var yes = Wire("Yes", System, "GamePlayEnd", null, question);
        // Yes first calls System.GamePlayEnd and then closes the pop-up with code 1, the same code
        // No uses without ending play.
        yes.onClick.AddPersistentListener(mgr, "ExceptionHandlingExit", 1);
        Wire("No", mgr, "ExceptionHandlingExit", 1, question);
        var review = Off(Obj("Review", popups));
        Wire("Review", mgr, "ExceptionHandlingExit", 3, review);
        Wire("Later", mgr, "ExceptionHandlingExit", 2, review);

        System.loadingPanel = Off(Obj("LoadingPanel"));

        var reward = System.GetComponent<RewardStarManager>();
        // The chained assignment gives System and RewardStarManager the same panel object.
        System.rewardPanel = reward.rewardStarPanel = Off(Obj("RewardPanel"));
        reward.ReawedStarText = Label("Star", System.rewardPanel);
        Wire("OK", reward, "RewardPanelOff", null, System.rewardPanel);
    }

    /// <summary>The gift box, the daily reward, the free stars by ad and the weekend reward.</summary>
    void Rewards()
    {
        var time = System.timeMgr;
        var title = System.mainTitlePanel;
        // Both screens get a Gift button that calls GiftButton and then TimeStart. The time
        // manager tracks them as timerObject (title) and timerObject2 (chapter), and the title's
        // badge as timerObject3.
        var gift = Wire("Gift", time, "GiftButton", null, title);
        gift.onClick.AddPersistentListener(time, "TimeStart");
        time.timerObject = gift.gameObject;
        var chapterGift = Wire("Gift", time, "GiftButton", null, System.mainChapterPanel);
        chapterGift.onClick.AddPersistentListener(time, "TimeStart");
        time.timerObject2 = chapterGift.gameObject;
        time.timerObject3 = Obj("GiftBadge", title);
        time.giftPanel = Off(Obj("GiftPanel"));
        Obj("Box", time.giftPanel);
        Label("Reward/Star", time.giftPanel);
        Wire("OK", time.giftPanel, "SetActive", false, time.giftPanel);

        time.dayRewardPanel = Off(Obj("DayReward"));
        time.dayRewardCounts = Obj("Counts", time.dayRewardPanel);
        time.dayRewardBilnds = Obj("Blinds", time.dayRewardPanel);
        time.dayRewardToday = Obj("Today", time.dayRewardPanel);
        // Day d shows stars[d - 1]: day 1 is 30 and day 7 is 200. The label text is built here, so
        // the values live only in these labels.
        int[] stars = { 30, 40, 60, 80, 100, 150, 200 };
        for (int d = 1; d <= 7; d++)
        {
            Label("Day" + d, time.dayRewardCounts, "Day " + d + ": " + stars[d - 1]);
            // Each day has a child named Day1 to Day7 under both Blinds and Today. The same names
            // under different parents keep them apart.
            Off(Obj("Day" + d, time.dayRewardBilnds));
            Off(Obj("Day" + d, time.dayRewardToday));
        }
        // GiveButton takes 0 for the plain claim and 1 for the ad claim.
        Wire("Give", time, "GiveButton", 0, time.dayRewardPanel);
        Wire("GiveAds", time, "GiveButton", 1, time.dayRewardPanel);

        // The free-star timer manager comes from Time, not from the System object. Its button
        // lives on the title screen, holding a Lock object and a Time label.
        var free = Time.GetComponent<FreeStarADS_TimeManager>();
        var freeButton = Wire("FreeStar", free, "TimeStart", null, title);
        free.buttonLockImage = Off(Obj("Lock", freeButton.gameObject));
        free.timeText = Label("Time", freeButton.gameObject);

        var weekend = Off(Obj("WeekendReward"));
        System.weekendRewardPanel = weekend;
        var week = Add<WeekendRewardManager>(weekend);
        week.WeekendPanel = weekend;
        week.NowDayArrow = new GameObject[7];
        week.RewardCheck = new GameObject[7];
        for (int d = 0; d < 7; d++)
        {
            // Arrays are zero-based while the names are one-based: index 0 holds Arrow1 and
            // Check1, and index 6 holds Arrow7 and Check7.
            week.NowDayArrow[d] = Off(Obj("Arrow" + (d + 1), weekend));
            week.RewardCheck[d] = Off(Obj("Check" + (d + 1), weekend));
        }
        week.BoomObj = Off(Obj("Boom", weekend));
        week.Button = Wire("Reward", week, "ClickReward", null, weekend).gameObject;
        // The title's Weekend button only calls SetActive(true) on the panel. Closing it is left
        // to the WeekendRewardManager.
        Wire("Weekend", weekend, "SetActive", true, title);
    }

    /// <summary>The options: sound, notifications, language, nation, Facebook, credits, mail, cloud save.</summary>
    void Options()
    {
        var sys = System.gameObject;
        Add<EmailPostManager>(sys);
        var panel = Off(Obj("OptionPanel"));
        System.optionPanel = panel;
        Add<Animator>(panel);
        var options = sys.GetComponent<OptionManager>();
        var sound = sys.GetComponent<SoundManager>();
        // Both sounds start on, so the buttons start on sprite index 0, the On sprite of each
        // pair.
        sound.isBGM = sound.isSFX = true;
        // soundButton[0] is the SFX button and [1] is the BGM button, matching sfxImage and
        // bgmImage and the sprite setup below.
        options.soundButton = new[] { Wire("SFX", options, "SFX_OnOff", null, panel).image, Wire("BGM", options, "BGM_OnOff", null, panel).image };
        options.sfxImage = new[] { new Sprite("SFXOn"), new Sprite("SFXOff") };
        options.bgmImage = new[] { new Sprite("BGMOn"), new Sprite("BGMOff") };
        options.soundButton[0].sprite = options.sfxImage[0];
        options.soundButton[1].sprite = options.bgmImage[0];
        options.notificationImage = Wire("Notification", options, "Notification_OnOff", null, panel).image;
        options.OffnotificationImage = new[] { new Sprite("NotificationOn"), new Sprite("NotificationOff") };
        var ultimate = sys.GetComponent<UltimateMobileManager>();
        ultimate.localNotificationTilte = "Gift box";
        ultimate.localNotificationMessage = "A new gift is waiting";

        var language = Off(Obj("Language"));
        System.languagePanel = language;
        var languageMgr = System.GetComponent<LanguageManager>();
        languageMgr.languagePanel = language;
        // One button per entry in Languages, each passing its own name to LanguageButton.
        foreach (var l in Languages) Wire(l, languageMgr, "LanguageButton", l, language);
        Wire("Language", language, "SetActive", true, panel);
        var nationMgr = sys.GetComponent<NationManager>();
        nationMgr.nationObjects = new[] { Add<Image>("Nation", panel) };
        var nations = Off(Obj("Nations", panel));
        // Each nation button passes its code to NationSelect and then hides the nation list.
        foreach (var code in new[] { "KR", "US", "JP", "CN", "TW", "ES", "RU", "FR", "DE", "GB" })
        {
            var b = Wire(code, nationMgr, "NationSelect", code, nations);
            b.onClick.AddPersistentListener(nations, "SetActive", false);
        }
        Wire("Nation", nations, "SetActive", true, panel);

        var fb = sys.GetComponent<FaceBookManager>();
        fb.optionFBLoginButton = Wire("FaceBook", fb, "FBInit", null, panel).image;
        // Sprite 0 is the connected look and sprite 1 is the login look.
        fb.FBLoginButtonSprite = new[] { new Sprite("FBConnected"), new Sprite("FBLogin") };
        fb.FBLoginLog = Label("FaceBookLog", panel);

        System.creditPanel = Obj("Credit");
        // The credit panel is not passed through Off. It starts at zero scale, and
        // PanelActiveAnimation's PanelActiveOn and PanelActiveOff drive it with an ease-out-back
        // of 0.3 seconds each way.
        System.creditPanel.transform.localScale = Vector3.zero;
        Add<Animator>(System.creditPanel);
        var credit = Add<PanelActiveAnimation>(System.creditPanel);
        credit.targetPanel = System.creditPanel;
        credit.easeType = LeanTweenType.easeOutBack;
        credit.startTime = credit.endTime = 0.3f;
        Wire("Credits", credit, "PanelActiveOn", null, panel);
        Label("Text", System.creditPanel, "Credits");
        Wire("Close", credit, "PanelActiveOff", null, System.creditPanel);

        Wire("Mail", options, "MailPostButton", null, panel);
        Wire("MoreGames", Add<MoreGameButton>("MoreGames", panel), "MoreGameClick", null, panel);

        // Cloud save and load: confirm, then the result (CloudSave / CloudLoad show it after loading).
        var result = Obj("CloudResult");
        System.cloud_result = options.cloudResultPanel = result;
        options.loadingPanel = Off(Obj("CloudLoading"));
        var google = sys.GetComponent<GooglePlayManager>();
        // Save and Load each build a confirm pop-up plus success and fail pop-ups under
        // CloudResult. The branch below connects them to CloudSave or CloudLoad and to the
        // OptionManager.
        foreach (var kind in new[] { "Save", "Load" })
        {
            var confirm = Off(Obj("Cloud" + kind));
            var success = Off(Obj(kind + "Success", result));
            var fail = Off(Obj(kind + "Fail", result));
            Label("Text", success, kind == "Save" ? "Saved" : "Loaded");
            Label("Text", fail, kind == "Save" ? "Not saved" : "No saved data");
            foreach (var popup in new[] { success, fail })
            {
                // Each result pop-up gets its own LoadComplete, which lists the pop-up itself in
                // CloseObj and holds the matching confirm pop-up.
                var complete = Add<LoadComplete>(popup);
                complete.CloseObj = new[] { popup };
                complete.CloudPanel = confirm;
                Wire("OK", complete, "Click", null, popup);
            }
            Wire("Cancel", confirm, "SetActive", false, confirm);
            if (kind == "Save")
            {
                System.cloudSavePanel = options.cloudSavePanel = confirm;
                // The CloudSave component goes on the confirm pop-up's parent, not on the pop-up
                // itself. GooglePlayManager reaches it through cloudSave.
                var save = Add<CloudSave>(confirm.transform.parent.gameObject);
                save.CloudPanel = confirm; save.LoadingPanel = options.loadingPanel; save.Success = success; save.Fail = fail;
                google.cloudSave = save;
                // The confirm's OK calls SaveStartButton. The options panel's CloudSave button
                // calls CloudSaveButton.
                Wire("OK", options, "SaveStartButton", null, confirm);
                Wire("CloudSave", options, "CloudSaveButton", null, panel);
            }
            else
            {
                System.cloudLoadPanel = options.cloudLoadPanel = confirm;
                var load = Add<CloudLoad>(confirm.transform.parent.gameObject);
                load.CloudPanel = confirm; load.LoadingPanel = options.loadingPanel; load.Success = success; load.Fail = fail;
                google.cloudLoad = load;
                Wire("OK", options, "LoadStartButton", null, confirm);
                Wire("CloudLoad", options, "CloudLoadButton", null, panel);
            }
        }

        var settingButton = Add<SettingButton>("SceneChange");
        settingButton.SettingPanel = panel;
        // "Option" is the button MenuButtons made on each screen. Both also keep the OptionStart
        // listener added there.
        System.mainTitlePanel.transform.Find("Option").GetComponent<Button>().onClick.AddPersistentListener(settingButton, "ClickSettingButton");
        System.mainChapterPanel.transform.Find("Option").GetComponent<Button>().onClick.AddPersistentListener(settingButton, "ClickSettingButton");
        var exit = Add<SettingExit>("SceneChange");
        exit.ExitPanel = panel;
        exit.SettingBut = settingButton;
        exit.Credit_Anim = System.creditPanel;
        exit.BatchControl = new GameObject[0];
        // Close runs three listeners in order: System.OptionEnd, then PauseController(false) on
        // the sound manager, then the exit animation's ClickExitButton.
        var close = Wire("Close", System, "OptionEnd", null, panel);
        close.onClick.AddPersistentListener(sound, "PauseController", false);
        close.onClick.AddPersistentListener(exit, "ClickExitButton");
    }

    /// <summary>The brain-point ranking: the top list, my rank, the Facebook friends, the level pop-ups.</summary>
    void Ranking()
    {
        var brain = System.GetComponent<BrainPointRankManager>();
        var title = System.mainTitlePanel;
        brain.brainPointSliders = new[] { Add<Slider>("BrainBar", title) };
        brain.brainPointEXPText = Label("BrainPercent", title);
        // Slot 0 is the title's level image. Slot 1 stays null until the ranking panel exists and
        // is filled two steps later.
        brain.brainPointImages = new[] { Add<Image>("BrainLevel", title), null };

        var panel = Off(Obj("BrainRank"));
        System.brainRankPanel = brain.BrainPointRankPanel = panel;
        brain.brainPointImages[1] = Add<Image>("BrainLevel", panel);
        brain.brainPointEXPText2 = Label("BrainPercent", panel);
        brain.myImages = new[] { Add<RawImage>("MyImage", panel) };
        brain.myRankText = Label("MyRank", panel);
        brain.lodingObject = Off(Obj("Loading", panel));
        brain.rankObjectList = Add<RectTransform>("List/Content", panel);
        brain.startPos = Add<RectTransform>("List/Start", panel);
        // Row templates: the first and every odd row, the others, and the player's own row.
        brain.rankObjects = new RectTransform[4];
        for (int i = 0; i < 4; i++)
        {
            // The row templates go under Prefabs, not under the panel. Each holds rank, point and
            // name labels, three images, and a user picture with five frames, Frame0 to Frame4.
            var row = Obj("RankRow" + i, Prefabs);
            Label("rank", row); Label("point", row); Label("Name", row);
            Add<Image>("class", row); Add<Image>("nation", row); Add<Image>("Image", row);
            var picture = Add<RawImage>("userImage", row).gameObject;
            for (int f = 0; f < 5; f++) Off(Obj("Frame" + f, picture));
            brain.rankObjects[i] = Add<RectTransform>(row);
        }
        // Tab order is Top, then MyRank, then Friends. MyRank passes 0 to GetRankInfo, and the
        // image and text arrays below use the same indices.
        var tabs = new[] { Wire("Tabs/Top", brain, "RedisTOP200Post", null, panel), Wire("Tabs/MyRank", brain, "GetRankInfo", 0, panel), Wire("Tabs/Friends", brain, "FBRank", null, panel) };
        brain.rankTypeButtonImages = new Image[3];
        brain.rankTypeButtonTexts = new RectTransform[3];
        for (int i = 0; i < 3; i++)
        {
            Add<ButtonEvent>(tabs[i].gameObject);
            brain.rankTypeButtonImages[i] = tabs[i].image;
            // Each tab's label text is the tab's own object name, and its RectTransform is kept
            // for the manager.
            brain.rankTypeButtonTexts[i] = Add<RectTransform>(Label("Text", tabs[i].gameObject, tabs[i].name).gameObject);
        }
        // Sprite 0 is an unselected tab and sprite 1 is the selected one.
        brain.rankTypeSprites = new[] { new Sprite("RankTab"), new Sprite("RankTabSelected") };
        var fb = System.GetComponent<FaceBookManager>();
        // Index 0 is the connected indicator and index 1 is the login button, which calls FBInit
        // like the one in Options.
        brain.faceBookLoginButton = new[] { Obj("FaceBookConnected", panel), Wire("FaceBookLogin", fb, "FBInit", null, panel).gameObject };

        // The level list, and one level's range and the player's points over it.
        var levels = Off(Obj("LevelInfo", panel));
        System.brainPointInfo1 = levels;
        // The Levels button fills the list through SetBrainPointRankInfoSetting and then shows it.
        Wire("Levels", brain, "SetBrainPointRankInfoSetting", null, panel).onClick.AddPersistentListener(levels, "SetActive", true);
        brain.brainRankInfoIcons = Obj("Icons", levels);
        var level = Off(Obj("Level", levels));
        System.brainPointInfo2 = level;
        for (int i = 0; i < brain.brainPointMaxLevel; i++)
            Wire((i + 1).ToString(), brain, "BrainPointInfo", i, brain.brainRankInfoIcons).onClick.AddPersistentListener(level, "SetActive", true);
        brain.brainPointInfoTexts = new[] { Label("Name", level), Label("Range", level), Label("Mine", level) };
        brain.brainPointInfoImage = Add<Image>("Icon", level);
        Wire("Close", level, "SetActive", false, level);
        Wire("Close", levels, "SetActive", false, levels);
        // Close calls BrainPointRankPaenlEnd and then BrainPointPanelSetActive(false), mirroring
        // the Rank button in MenuButtons.
        Wire("Close", System, "BrainPointRankPaenlEnd", null, panel).onClick.AddPersistentListener(brain, "BrainPointPanelSetActive", false);
    }
}
