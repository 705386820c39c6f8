// The scene's map editors and shared maps: the user map screen, the map tool with its boards,
// palette and upload panels, the shared and own map lists, the random map, the best maps, and the
// developer's map tool.
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public sealed partial class Scene
{
    /// <summary>The palette of a map tool: Color6 (the empty tile) and Color1 to Color5, then the pack name.</summary>
    GameObject[] Palette(GameObject parent, ColorSelect brush)
    {
        // Builds the user map editor and the screens reached from it. UserMaps creates the editor
        // panel, wires its buttons, and then calls MapTool, MapLists, BestMaps and DevMapTool in
        // turn. Each step creates objects, stores them in fields of the game's components (System,
        // Aws, MapInfo and the managers), and connects buttons to methods by name, some of them
        // with an argument. The two map tools share Palette and PlayBoards, while the shared and
        // own map lists share PreviewBoards, MapRow and ScrollEnd. Components often point at each
        // other both ways, so both links are set here.
        var palette = Obj("Palette", parent);
        // Seven slots: 0 is Color6, 1 to 5 are Color1 to Color5, and 6 is the PackName label.
        var colors = new GameObject[7];
        colors[0] = Wire("Color6", brush, "Click_6", null, palette).gameObject;
        // Only Color6 gets this colour; the other buttons keep their default.
        colors[0].GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.0196f);
        for (int i = 1; i <= 5; i++) colors[i] = Wire("Color" + i, brush, "Click_" + i, null, palette).gameObject;
        colors[6] = Label("PackName", palette).gameObject;
        // selectTile has its own order: Color1 to Color5 at 0 to 4 and Color6 last at 5. So
        // colors[i] for i from 1 to 5 is selectTile[i-1].
        brush.selectTile = new[] { colors[1], colors[2], colors[3], colors[4], colors[5], colors[0] };
        return colors;
    }

    void UserMaps()
    {
        var editor = Off(Obj("UserMapEditor"));
        System.userMapEditor = editor;
        // The title and the chapter screen both open the editor, passing 0 and 1 respectively.
        Wire("Title/Editor", System, "UserEditerButton", 0);
        Wire("Chapter/Editor", System, "UserEditerButton", 1);
        Aws.mapCountText = Label("MapCount", editor);
        var ui = System.GetComponent<UI_DataManager>();
        ui.userMapRankCount = new[] { Label("Trophy", editor) };
        ui.getTrophyButton = Off(Wire("GetTrophy", ui, "SetUserMapRank", null, editor).gameObject);
        // One label serves both the data manager and the system manager.
        ui.myMapCountText = System.myMapCount = Label("MyMapCount", editor);
        Wire("Create", System, "MapCreatStart", null, editor);
        Wire("Back", System, "UserMapEditorEnd", null, editor);
        Wire("Shop", System, "ColorShopStart", null, editor);

        // The remaining screens are built next; those with an opening button put it under this
        // editor panel.
        MapTool();
        MapLists(editor);
        BestMaps(editor);
        DevMapTool();
    }

    void MapTool()
    {
        var panel = Off(Obj("MapCreate"));
        System.mapCreatePanel = panel;
        var toolObject = Obj("Tool", panel);
        var board = Obj("Board", toolObject);
        var tool = Add<User_MapToolManager>(toolObject);
        var brush = Add<ColorSelect>(toolObject);
        // The developer's load and upload of a map file (the dev tool saves it as DevMap).
        var load = Add<Dev_MapDataChange>(toolObject);
        // The file is read from the same Maps folder that DevMapTool sets as its map directory.
        load.mapdata = TextAsset.FromFile(Path.Combine(Application.persistentDataPath, "Maps", "DevMap.txt"));
        var play = Add<User_MapToolGamePlay>(board);
        System.userMapMgr = tool;
        System.userMapGameMgr = play;
        // The tool and its play board hold references to each other.
        tool.userMapToolGamePlay = play;
        play.mapToolMgr = tool;
        play.SystemMgr = System;
        // The same timing values are used by the main board and both PvP boards.
        play.effTime = 0.2f;
        play.effColor = 0.3f;
        tool.colorData = Palette(panel, brush);
        // The palette object is recovered as the parent of a colour button and handed to each
        // tile.
        var palette = tool.colorData[1].transform.parent.gameObject;
        // PlayBoards calls back once per tile with its object, index and a type, and the type
        // becomes the tile's colour change type.
        var boards = PlayBoards(board, (go, i, type) =>
        {
            var tile = Add<User_TileType>(go);
            tile._ColorChageType = (User_TileType.colorChangeType)type;
            tile.mapToolMgr = tool;
            tile.colorTypes = palette;
            tile.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.0196f);
            Add<TileAnimation>(go).soundSource = Add<AudioSource>(go);
        });
        // One array of boards serves both the play component and the tool.
        play.tiles = tool.SizeTypeObjects = boards;

        var size = Off(Obj("Size_Panel", panel));
        tool.sizeSelectPanel = size;
        string[] sizes = { "6x8", "7x9", "8x10", "10x12", "12x14" };
        // The user tool passes 0 to 4 for the five sizes; the developer tool below passes 1 to 5.
        for (int i = 0; i < 5; i++) Wire(sizes[i], tool, "TileSizeSetting", i, size);
        var edit = Obj("Edit", panel);
        Wire("Size", tool, "TileSizeSelectPanelSetActive", true, edit);
        tool.clearColor = Wire("Target", tool, "ClearColorSelect", null, edit).image;
        // A second target image sits on the play bar, apart from the one on the edit panel's
        // Target button.
        tool.clearColor2 = Add<Image>("Target", Obj("PlayBar", panel));
        var playButton = Wire("Play", tool, "MapPlayStart", null, panel);
        // uiButton order: the edit panel, PlayBar, Reset, Shapes, then Play.
        tool.uiButton = new[] { edit, Obj("PlayBar", panel), Wire("Reset", tool, "TileResetPopUp", null, edit).gameObject, Obj("Shapes", edit), playButton.gameObject };
        Wire("Shop", System, "ColorShopStart", null, edit);
        play.nowCountText = Label("Moves", Obj("PlayBar", panel), "0");
        Wire("Back", System, "MapCreatEnd", null, panel);
        var dev = Obj("Dev", panel);
        Wire("Load", load, "MapLoadButton", null, dev);
        var devName = Obj("InputField", dev);
        // The input field's Text child also serves as the loader's mapName.
        Add<InputField>(devName).textComponent = load.mapName = Label("Text", devName);
        Wire("Upload", load, "MapUpLoadButton", null, dev);

        var upload = Off(Obj("Upload_Panel", panel));
        play.mapUpLoadPanel = upload;
        play.clearCount = Label("Count", upload);
        var input = Obj("InputField", upload);
        Add<InputField>(input).textComponent = play.mapName = Label("Text", input);
        Wire("Upload", play, "MapUpLoad", null, upload);
        Wire("Close", play, "MapUpLoadPanelSetActive", false, upload);
        play.mapUpLoadLoadingPanel = Off(Obj("UploadLoading", panel));
        var success = Off(Obj("UploadCheck_Panel", panel));
        play.mapUpLoadSuccessPanel = success;
        // These labels are created but stored in no field.
        Label("Count", success); Label("UserID", success); Label("MapName", success);
        Wire("OK", play, "MapUpLoadSuccessCheck", null, success);
    }

    /// <summary>The preview boards of a map list: MapPanel with one board of each size.</summary>
    GameObject PreviewBoards(GameObject parent)
    {
        var previews = Obj("MapPanel", parent);
        // One board for each size from 1 to 5, all hidden at first.
        for (int s = 1; s <= 5; s++) Off(Board(previews, "Size" + s, s, null));
        return previews;
    }

    /// <summary>A list row template: its number or name as child 0, MapDataInfo, and a tap that shows the map.</summary>
    GameObject MapRow(string name, string show)
    {
        // Rows are built under Prefabs as a template for the list manager to copy.
        var row = Obj(name, Prefabs);
        Label("Name", row);
        var info = Add<MapDataInfo>(row);
        var tap = Wire(row, info, show);
        // A tap first runs the show method, then MapListButtonClick with the row's own Image.
        tap.onClick.AddPersistentListener(info, "MapListButtonClick", row.GetComponent<Image>());
        return row;
    }

    /// <summary>A map list's end: the 20th row of a page dragged onto it loads the next page.</summary>
    void ScrollEnd(GameObject panel)
    {
        var trigger = Obj("List/ScrollEnd", panel);
        trigger.tag = "ScrollEnvnt";
        Add<BoxCollider2D>(trigger).isTrigger = true;
        // Placed one row height below per row: -95 × 20 gives y = -1900, where the 20th row would
        // sit.
        trigger.transform.localPosition = new Vector3(0, -95 * 20, 0);
    }

    void MapLists(GameObject editor)
    {
        // The EditorMapManager is found already in the scene, not created, so it must be there
        // before this runs.
        var mapMgr = Object.FindObjectOfType<EditorMapManager>();
        System.editorMapMgr = mapMgr;
        mapMgr.loadingPanel = System.loadingPanel;

        var list = Off(Obj("EditorMapPanel"));
        System.userMapListPanel = list;
        Label("EditorName", list); Label("PlayCount", list); Label("TrophyCount", list);
        mapMgr.tileMapPanel = PreviewBoards(list);
        mapMgr.mapList = Obj("List/Content", list);
        // A ScrollRect over List/Content lets a press released elsewhere drag the list.
        Add<ScrollRect>(Obj("List", list)).content = mapMgr.mapList.GetComponent<RectTransform>();
        mapMgr.firstMapObject = Obj("First", mapMgr.mapList).GetComponent<RectTransform>();
        Aws.mapList = mapMgr.mapList;
        mapMgr.mapObject = MapRow("MapRow", "GetMapInfo");
        ScrollEnd(list);
        // MapLoadStart takes 1 for the shared list, 3 for one's own list and 5 for the best maps.
        Wire("Play", MapInfo, "MapLoadStart", 1, list);
        Wire("Back", System, "UserMapListEnd", null, list);
        var sorting = Obj("Sorting_Button", list);
        var sort = Add<Sort_Button_PopAnim>(sorting);
        Wire(sorting, sort, "Click");
        // SetQueryType takes 0 for time, 1 for likes and 2 for plays here; 3 comes from the search
        // by user and 5 from one's own list.
        sort.sortButtons = new[] { Wire("Time", mapMgr, "SetQueryType", 0, sorting).GetComponent<RectTransform>(), Wire("Likes", mapMgr, "SetQueryType", 1, sorting).GetComponent<RectTransform>(), Wire("Plays", mapMgr, "SetQueryType", 2, sorting).GetComponent<RectTransform>() };
        sort.CloseNoneAnimation();
        var search = Off(Obj("Search_Panel", list));
        mapMgr.Search_Panel = search;
        var input = Obj("InputField", search);
        Add<InputField>(input).textComponent = mapMgr.searchText = Label("Text", input);
        Wire("ByName", mapMgr, "SearchStart", null, search);
        Wire("ByUser", mapMgr, "SetQueryType", 3, search);
        Wire("Search", mapMgr, "SearchSetActive", true, list);
        var report = Off(Obj("Report_Panel", list));
        Wire("Report", report, "SetActive", true, list);
        // Yes reports the map and then hides the report panel.
        Wire("Yes", MapInfo, "ReportCountUp", null, report).onClick.AddPersistentListener(report, "SetActive", false);
        Wire("No", report, "SetActive", false, report);
        var open = Wire("List", System, "UserMapListStart", null, editor);
        // Opening the list also sets query type 0, after UserMapListStart has run.
        open.onClick.AddPersistentListener(mapMgr, "SetQueryType", 0);

        var mine = Off(Obj("MyListMapPanel"));
        System.myMapListPanel = mine;
        Label("EditorName", mine); Label("PlayCount", mine); Label("TrophyCount", mine);
        mapMgr.myMapTilePanel = PreviewBoards(mine);
        mapMgr.myMapList = Obj("List/Content", mine);
        Add<ScrollRect>(Obj("List", mine)).content = mapMgr.myMapList.GetComponent<RectTransform>();
        mapMgr.myFirstMapObject = Obj("First", mapMgr.myMapList).GetComponent<RectTransform>();
        Aws.myMapList = mapMgr.myMapList;
        mapMgr.myMapObject = MapRow("MyMapRow", "GetMyMapInfo");
        ScrollEnd(mine);
        Wire("Play", MapInfo, "MapLoadStart", 3, mine);
        Wire("Back", System, "MyMapListEnd", null, mine);
        var openMine = Wire("MyMaps", System, "MyMapListStart", null, editor);
        // Opening one's own maps sets query type 5.
        openMine.onClick.AddPersistentListener(mapMgr, "SetQueryType", 5);

        // RandomMapInfo is also found in the scene, and it and MapInfo are linked both ways.
        var random = Object.FindObjectOfType<RandomMapInfo>();
        random.mapInfoMgr = MapInfo;
        MapInfo.randomMapInfo = random;
        random.loadingobject = System.loadingPanel;
        Wire("Random", random, "MapRandomStart", null, editor);
    }

    void BestMaps(GameObject editor)
    {
        var panel = Off(Obj("BestEditor"));
        System.bestEditorPanel = panel;
        // The manager stays on an active object, so its map-load handler is in place before the panel opens.
        var best = Add<BestEditorManager>("BestEditorManager");
        System.bestEditorMgr = best;
        best.anySwipe = Add<AnySwipe>(best.gameObject);
        best.isDelay = true;
        best.onlyUpSwipe = true;
        var boards = Obj("Boards", panel);
        best.tileTypes = new GameObject[5];
        // tileTypes[s-1] holds the board of size s.
        for (int s = 1; s <= 5; s++) best.tileTypes[s - 1] = Off(Board(boards, "Size" + s, s, null));
        best.bestMap = new BestEditorManager.BestMap[StageMaps.Length];
        for (int i = 0; i < StageMaps.Length; i++)
            best.bestMap[i] = new BestEditorManager.BestMap { mapName = "BEST " + (i + 1), userId = "Designer", mapData = Map(StageMaps[i]) };
        best.pageCount = Label("Page", panel);
        best.userId = Label("UserID", panel);
        best.mapName = Label("MapName", panel);
        best.playButton = Wire("Play", MapInfo, "MapLoadStart", 5, panel).GetComponent<RectTransform>();
        // The best map screen writes into the same Text objects that MapInfo shows in play.
        best.inGameUserId = MapInfo.userID;
        best.inGameMapName = MapInfo.mapName;
        // Apart on the screen, so that a press on one released on the other is a swipe.
        Wire("Next", best, "NextPage", null, panel).transform.localPosition = new Vector3(300, 0, 0);
        Wire("Previous", best, "PreviousPage", null, panel).transform.localPosition = new Vector3(-300, 0, 0);
        best.emailPostPanel = Off(Obj("EmailPost", panel));
        Wire("Mail", best, "EmailPostPanelSetActive", true, panel);
        // Send posts through the mobile manager and then closes the mail panel.
        Wire("Send", System.GetComponent<UltimateMobileManager>(), "BestMapEmailPostButton", null, best.emailPostPanel).onClick.AddPersistentListener(best, "EmailPostPanelSetActive", false);
        Off(Obj("Report_Panel", panel));
        Wire("Back", System, "BestEditorEnd", null, panel);
        // From the title the argument is 1 and from the editor it is 2; both then call
        // BestEditButton.
        var fromTitle = Wire("Title/BestMaps", System, "BestEditorStart", 1);
        fromTitle.onClick.AddPersistentListener(best, "BestEditButton");
        var fromEditor = Wire("Best", System, "BestEditorStart", 2, editor);
        fromEditor.onClick.AddPersistentListener(best, "BestEditButton");
    }

    /// <summary>The developer's map tool: the same palette and boards, saving map files.</summary>
    void DevMapTool()
    {
        var panel = Off(Obj("DevMapTool"));
        var tool = Add<Dev_MapToolManager>(panel);
        var brush = Add<ColorSelect>(panel);
        tool.dev_maptoolPanel = panel;
        tool.titlePanel = System.mainTitlePanel;
        var maps = Path.Combine(Application.persistentDataPath, "Maps");
        // The folder is created if it is missing, then set on both the tool and the
        // MapDataManager.
        Directory.CreateDirectory(maps);
        tool.mapDirectory = System.GetComponent<MapDataManager>().mapDirectory = maps;
        tool.colorData = Palette(panel, brush);
        var palette = tool.colorData[1].transform.parent.gameObject;
        var board = Obj("Board", panel);
        var play = Add<GamePlayManager>(board);
        tool.gamePlayMgr = play;
        play.mapToolMgr = tool;
        var boards = PlayBoards(board, (go, i, type) =>
        {
            var tile = Add<Dev_TileType>(go);
            tile._ColorChageType = (Dev_TileType.colorChangeType)type;
            tile.mapToolMgr = tool;
            tile.colorTypes = palette;
        });
        play.tiles = tool.SizeTypeObjects = boards;

        tool.tileSizePanel = Off(Obj("Sizes", panel));
        // Size buttons are labelled from BoardWidth and BoardHeight at index i, and pass that i
        // from 1 to 5.
        for (int i = 1; i <= 5; i++) Wire(BoardWidth[i] + "x" + BoardHeight[i], tool, "TileSizeSetting", i, tool.tileSizePanel);
        tool.sizeText = Label("SizeText", panel);
        // uiButton order: Size, Target, Close, Play. The Target button's image becomes clearColor,
        // and Play gets the "PLAY" label.
        tool.uiButton = new[] { Wire("Size", tool, "TileSizeSettingPanelSetActive", true, panel).gameObject, Wire("Target", tool, "ClearColorSelect", null, panel).gameObject, Wire("Close", tool, "Dev_MaptoolPanelSetActive", false, panel).gameObject, Wire("Play", tool, "MapPlayStart", null, panel).gameObject };
        tool.clearColor = tool.uiButton[1].GetComponent<Image>();
        tool.playText = Label("Text", tool.uiButton[3], "PLAY");
        play.clearCount = Label("Moves", panel, "0");
        var save = Off(Obj("SavePanel", panel));
        play.savePanel = save;
        var input = Obj("InputField", save);
        // The file name typed into SavePanel's field is read from this Text.
        Add<InputField>(input).textComponent = tool._fileName = Label("Text", input);
        Wire("Save", tool, "SaveButton", null, save);
        Wire("Cancel", tool, "CancelButton", null, save);
        // The title's DevTool button opens this panel.
        Wire("Title/DevTool", tool, "Dev_MaptoolPanelSetActive", true);
    }
}
