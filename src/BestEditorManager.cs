/*
 * Shows a list of bundled maps one page at a time. Swipes or buttons pick a page, and
 * MapDataSetting hands that page's text to MapDataManager. When MapDataManager raises
 * bestMapLoadEnd, MapLoadEnd turns on the matching tile grid, builds the colour table, paints the
 * tiles and fades in the map info. isDelay is false from the start of a load until 0.25 seconds
 * after the info begins fading in, and page changes are ignored during that time.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class BestEditorManager : MonoBehaviour {

    public AnySwipe anySwipe;
    public GameObject emailPostPanel;

    public bool onlyUpSwipe;
    /// <summary>
    /// Paging gate: MapDataSetting clears it and Delay sets it again. If it is false when the scene
    /// starts, no swipe or button loads a page.
    /// </summary>
    public bool isDelay;

    /// <summary>
    /// One tile grid per sizeType, in order: element 0 is for sizeType 1, and so on.
    /// </summary>
    public GameObject[] tileTypes;

    public RectTransform playButton;

    public Text pageCount;
    public Text userId;
    public Text mapName;

    public int currentPage;
    
    /// <summary>
    /// currentPage indexes this array, and NextPage and PreviousPage keep it between 0 and Length -
    /// 1.
    /// </summary>
    public BestMap[] bestMap;

    [Serializable]
    public class BestMap {
        public string mapName;
        public string userId;
        public TextAsset mapData;
    }

    private Vector2 swipeRight, swipeLeft;

    public Text inGameUserId, inGameMapName;

    public LeanTweenType leanTweenEaseType = LeanTweenType.easeInCirc;
    /// <summary>
    /// Indexed by tileData values, so each tile value must be from 0 to 5.
    /// </summary>
    private Vector4[] colorPackage = new Vector4[6];

    void Start () {
        // MapLoadEnd에 함수 추가
        MapDataManager.bestMapLoadEnd += MapLoadEnd;

        swipeRight = Vector2.right;
        swipeLeft = -Vector2.right;
    }

    void Update () {
        // Swiping right goes back a page and swiping left goes forward. onlyUpSwipe turns off only
        // swipe paging; the button methods still work.
        if (!onlyUpSwipe && anySwipe.IsSwiped()) {
            if (anySwipe.CheckForSwipe(swipeRight)) {
                PreviousPage();
            } else if (anySwipe.CheckForSwipe(swipeLeft)) {
                NextPage();
            }
        }
    }

    public void NextPage() {
        if (isDelay) {
            if (currentPage < bestMap.Length - 1) {
                currentPage++;
                MapDataSetting(currentPage);
            }
        }
    }

    public void PreviousPage() {
        if (isDelay) {
            if (currentPage > 0) {
                currentPage--;
                MapDataSetting(currentPage);
            }
        }
    }

    public void OnDestroy() {
        MapDataManager.bestMapLoadEnd -= MapLoadEnd;
    }

    public void BestEditButton() {
        if (isDelay) {
            MapDataSetting(currentPage);
        }
    }

    public void MapDataSetting(int page) {
        isDelay = false;
        MapInfoReset();
        // Loading finishes in MapLoadEnd, which reads currentPage and not this page argument. Both
        // match because every caller passes currentPage.
        MapDataManager.Instance.MapDataLoad(bestMap[page].mapData.text);
        PageCountText(page);
    }

    public void MapLoadEnd() {
        TileSetting();
        ColorPackageSeting();
        MapInfoSetting(bestMap[currentPage].userId, bestMap[currentPage].mapName);
    }

    public void TileSetting() {
        switch (MapDataManager.Instance.mapData.sizeType) {
            case 1:
                TileSizeObjectOnOff(0);
                break;
            case 2:
                TileSizeObjectOnOff(1);
                break;
            case 3:
                TileSizeObjectOnOff(2);
                break;
            case 4:
                TileSizeObjectOnOff(3);
                break;
            case 5:
                TileSizeObjectOnOff(4);
                break;
            default:
                for (int i = 0; i < tileTypes.Length; i++) {
                    tileTypes[i].SetActive(false);
                }
                break;
        }
    }

    private void TileSizeObjectOnOff(int sizeType) {
        for (int i = 0; i < tileTypes.Length; i++) {
            if (i == sizeType) {
                tileTypes[i].SetActive(true);
            } else {
                tileTypes[i].SetActive(false);
            }
        }
    }

    private void ColorPackageSeting() {
        string[] colorArray = new string[16];

        for (int i = 0; i < 16; i++) {
            // Each of the 16 entries comes from the colour data unless that returns the text
            // "NULL", in which case the special data is used. Entries 1 to 15 are later read as
            // numbers.
            if (UserData.GetColorData(MapDataManager.Instance.mapData.colorPackage, i) == "NULL") {
                colorArray[i] = UserData.GetSpecialData(MapDataManager.Instance.mapData.colorPackage, i);
            } else {
                colorArray[i] = UserData.GetColorData(MapDataManager.Instance.mapData.colorPackage, i);
            }
        }

        // Entry 0 is white with alpha 5/255, and colorArray[0] is never read. Entries 1 to 15 make
        // five RGB triples from 0 to 255, scaled to 0 to 1. For example, "255","128","0" becomes
        // (1, 0.502, 0, 1).
        colorPackage[0] = new Vector4(255 / 255f, 255 / 255f, 255 / 255f, 5 / 255f);
        colorPackage[1] = new Vector4(Convert.ToSingle(colorArray[1]) / 255f, Convert.ToSingle(colorArray[2]) / 255f, Convert.ToSingle(colorArray[3]) / 255f, 255 / 255f);
        colorPackage[2] = new Vector4(Convert.ToSingle(colorArray[4]) / 255f, Convert.ToSingle(colorArray[5]) / 255f, Convert.ToSingle(colorArray[6]) / 255f, 255 / 255f);
        colorPackage[3] = new Vector4(Convert.ToSingle(colorArray[7]) / 255f, Convert.ToSingle(colorArray[8]) / 255f, Convert.ToSingle(colorArray[9]) / 255f, 255 / 255f);
        colorPackage[4] = new Vector4(Convert.ToSingle(colorArray[10]) / 255f, Convert.ToSingle(colorArray[11]) / 255f, Convert.ToSingle(colorArray[12]) / 255f, 255 / 255f);
        colorPackage[5] = new Vector4(Convert.ToSingle(colorArray[13]) / 255f, Convert.ToSingle(colorArray[14]) / 255f, Convert.ToSingle(colorArray[15]) / 255f, 255 / 255f);

        TileDataApply();
    }

    private void TileDataApply() {
        // sizeType runs 1 to 5 while tileTypes is indexed from 0, so size 3 uses tileTypes[2]. Any
        // other sizeType hides every grid in TileSetting and paints none here.
        int tileSize = MapDataManager.Instance.mapData.sizeType - 1;
        if (tileSize < 0 || tileSize >= tileTypes.Length) return;

        // The loop runs over the grid's child count, so tileData needs at least that many values.
        for (int i = 0; i < tileTypes[tileSize].transform.childCount; i++) {
            // Value-0 tiles get the faint entry 0 colour straight away. Other tiles start with
            // their colour at alpha 0 and fade to full alpha over 0.25 seconds.
            if(MapDataManager.Instance.mapData.tileData[i] == 0) {
                tileTypes[tileSize].transform.GetChild(i).GetComponent<Image>().color = colorPackage[MapDataManager.Instance.mapData.tileData[i]];
            } else {
                tileTypes[tileSize].transform.GetChild(i).GetComponent<Image>().color = new Vector4(colorPackage[MapDataManager.Instance.mapData.tileData[i]].x, colorPackage[MapDataManager.Instance.mapData.tileData[i]].y, colorPackage[MapDataManager.Instance.mapData.tileData[i]].z, 0);
                LeanTween.alpha(tileTypes[tileSize].transform.GetChild(i).GetComponent<RectTransform>(), 1, 0.25f).setEase(leanTweenEaseType);
            }
            // Every tile in the grid gets the same sprite, chosen by the map's tileShape.
            tileTypes[tileSize].transform.GetChild(i).GetComponent<Image>().sprite = MapDataManager.Instance.tileShapes[MapDataManager.Instance.mapData.tileShape];
        }
    }

    public void MapInfoSetting(string id, string name) {
        userId.text = id;
        mapName.text = name;
        inGameUserId.text = id;
        inGameMapName.text = name;
        LeanTween.alphaText(userId.GetComponent<RectTransform>(), 1, 0.25f);
        LeanTween.alphaText(mapName.GetComponent<RectTransform>(), 1, 0.25f);
        LeanTween.alpha(playButton, 1, 0.25f).setEase(leanTweenEaseType);
        // The delay matches the 0.25 second fades, so paging comes back once the info is fully
        // shown.
        Invoke("Delay", 0.25f);
    }

    public void MapInfoReset() {
        // Alpha is set to 0 so that the fades in MapInfoSetting start from invisible.
        userId.text = null;
        mapName.text = null;
        inGameUserId.text = null;
        inGameMapName.text = null;

        userId.color = new Vector4(1, 1, 1, 0);
        mapName.color = new Vector4(1, 1, 1, 0);
        playButton.GetComponent<Image>().color = new Vector4(1, 1, 1, 0);
    }

    public void PageCountText(int page) {
        // The page number shown starts at 1: page 0 of 7 maps shows "1 / 7".
        pageCount.text = (page + 1).ToString() + " / " + bestMap.Length.ToString();
    }

    public void Delay() {
        // Called by name through Invoke in MapInfoSetting, so renaming it stops paging from being
        // turned back on.
        isDelay = true;
    }

    public void EmailPostPanelSetActive(bool isActive) {
        if (isActive) {
            emailPostPanel.SetActive(true);
        } else {
            emailPostPanel.SetActive(false);
        }
    }
}
