/*
 * Runs one player's side of a tile colour-flood puzzle in a two-map multiplayer match. Tile
 * components raise static down, select and up events. A press on one tile, then a release over a
 * tile of a different, nonzero type, copies the pressed tile's colour into the released one and
 * starts a chain of TileChange coroutines. The four directional helpers spread that chain over the
 * connected same-type region. While the chain runs, input is blocked, and two counters track
 * TileChange runs started and finished; once they match, ClearCheck decides on failure, loading
 * the next map, or victory. TileDataTypeInit must fill tiletypes for the same size type that
 * mapInfoMgr.mapData.sizeType later reports, because the up and down offsets depend on it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class MultiGamePlayManager : MonoBehaviour
{

    /// <summary>
    /// Gate for new moves. It is set false when a move starts its flood and set back to true only
    /// in ClearCheck, once every TileChange has finished, so releases during a flood are ignored.
    /// </summary>
    private bool isTileChange = true;

    /// <summary>
    /// Tiles of the current board in child order, filled by TileDataTypeInit. Index plus or minus 1
    /// is a side neighbour, and plus or minus the row width (6, 7, 8, 10 or 12 by size type) is the
    /// tile below or above.
    /// </summary>
    public Multi_TileTypes[] tiletypes;
    /// <summary>
    /// One board parent per size type; size type n uses element n - 1.
    /// </summary>
    public GameObject[] tileSizeTypeObject;

    /// <summary>
    /// Scratch flags, one per counted colour, used only inside GamePlayClearCheck and zeroed again
    /// before it returns.
    /// </summary>
    private int[] isTileTypeClearCheck = new int[5];

    public MultiMapInfoManager mapInfoMgr;
    public GoogleMultiPlayerManager googleMultiMgr;

    // 터치 관련 
    public int downTileNum = 0;
    /// <summary>
    /// Pressed tile index and type, then the tile under the pointer with its type and colour-change
    /// type; TileUpEvent compares upTileType with downTileType to decide whether a move happens.
    /// </summary>
    public int downTileType = 0;
    public int upTileNum = 0;
    public int upTileType = 0;
    public int upTileChangeType = 0;

    public static bool isEnter = false;

    /// <summary>
    /// tileChangeCount1 counts TileChange runs started and tileChangeCount2 those finished;
    /// equality in ClearCheck means the flood has settled. Example: a move spreading to two
    /// neighbours brings count1 to 3 before the first run adds 1 to count2, so that ClearCheck
    /// waits until both children finish and count2 also reaches 3.
    /// </summary>
    private int tileChangeCount1 = 0;
    private int tileChangeCount2 = 0;

    /// <summary>
    /// Moves remaining. Each accepted move subtracts one, and ClearCheck treats zero or less, with
    /// more than one colour left, as a failure.
    /// </summary>
    public int _clearCount = 0;
    public Text clearCountText;

    /// <summary>
    /// Blocks further touches while a flood runs; shown in TileUpEvent and hidden again in
    /// ClearCheck.
    /// </summary>
    public GameObject touchNonePanel;

    /// <summary>
    /// effTime is the fade duration, and effColor is the starting alpha given to each newly flooded
    /// tile before it fades to full opacity.
    /// </summary>
    public float effTime;
    public float effColor;

    public AudioClip tileSound;
    public AudioClip failSound;
    public AudioClip clearSound;

    //게임클리어 오브젝트
    public GameObject clearObject;
    /// <summary>
    /// clearObject is the result panel shown by PvP_Result; clearText holds the win child at index
    /// 0 and the loss child at index 1.
    /// </summary>
    public GameObject clearText;

    //기다리는 중 입니다. 텍스트 오브젝트
    public Text mapCountText;

    /// <summary>
    /// Parent of one progress marker per map; SetMapCount toggles the first child of each marker.
    /// </summary>
    public GameObject mapCountObject;
    /// <summary>
    /// Map of the match in play: 1 for the first, 2 for the second. Clearing map 1 advances it, and
    /// clearing map 2 ends the match with a win.
    /// </summary>
    public int mapCount = 1;

    // Use this for initialization
    void Start()
    {
        // Handlers are attached to static events, so they receive input from every Multi_TileTypes
        // instance.
        Multi_TileTypes.TileDownEvent += TileDownEvent;
        Multi_TileTypes.TileUpEvent += TileUpEvent;
        Multi_TileTypes.TileSelectEvent += TileSelectEvent;

    }

    /// <summary>
    /// Clears the touch state; afterwards both types are 0, which TileUpEvent treats as no move.
    /// </summary>
    public void ValueReset()
    {
        downTileNum = 0;
        downTileType = 0;
        upTileNum = 0;
        upTileType = 0;
        upTileChangeType = 0;
    }

    /// <summary>
    /// Collects the first 48, 63, 80, 120 or 168 child tiles of the matching board parent for size
    /// types 1 to 5; any other value leaves tiletypes as it was. The parent must have at least that
    /// many children, each carrying a Multi_TileTypes component.
    /// </summary>
    public void TileDataTypeInit(int tileSizeType)
    {
        if(tileSizeType == 1)
        {
            tiletypes = new Multi_TileTypes[48];
            for (int i = 0; i < tiletypes.Length; i++)
            {
                tiletypes[i] = tileSizeTypeObject[0].transform.GetChild(i).GetComponent<Multi_TileTypes>();
            }
        }
        else if (tileSizeType == 2)
        {
            tiletypes = new Multi_TileTypes[63];
            for (int i = 0; i < tiletypes.Length; i++)
            {
                tiletypes[i] = tileSizeTypeObject[1].transform.GetChild(i).GetComponent<Multi_TileTypes>();
            }
        }
        else if (tileSizeType == 3)
        {
            tiletypes = new Multi_TileTypes[80];
            for (int i = 0; i < tiletypes.Length; i++)
            {
                tiletypes[i] = tileSizeTypeObject[2].transform.GetChild(i).GetComponent<Multi_TileTypes>();
            }
        }
        else if (tileSizeType == 4)
        {
            tiletypes = new Multi_TileTypes[120];
            for (int i = 0; i < tiletypes.Length; i++)
            {
                tiletypes[i] = tileSizeTypeObject[3].transform.GetChild(i).GetComponent<Multi_TileTypes>();
            }
        }
        else if (tileSizeType == 5)
        {
            tiletypes = new Multi_TileTypes[168];
            for (int i = 0; i < tiletypes.Length; i++)
            {
                tiletypes[i] = tileSizeTypeObject[4].transform.GetChild(i).GetComponent<Multi_TileTypes>();
            }
        }
    }

    /// <summary>
    /// Records the pressed tile and shrinks it to 0.85. upTileType is given the same type, so a
    /// release with no other tile selected finds equal types and does nothing.
    /// </summary>
    private void TileDownEvent(int tileNum, int tileTypeNum)
    {
        downTileNum = tileNum;
        downTileType = tileTypeNum;
        upTileType = tileTypeNum;

        tileSetScale(downTileNum, false);
    }

    /// <summary>
    /// Ends a press: restores the pressed tile's scale, then commits a move only if a different
    /// type was selected, no flood is running, and the selected tile's type is not 0.
    /// </summary>
    private void TileUpEvent()
    {
        tileSetScale(downTileNum, true);

        // Equal types mean the release is back on the pressed tile's type, including when no other
        // tile was selected since TileDownEvent, so nothing happens.
        if (upTileType != downTileType)
        {
            if (isTileChange)
            {
                if (upTileType == 0)
                {
                }
                else
                {
                    // The target takes the source colour at once; its same-type neighbours are
                    // handled by the flood after TileChange's short delay.
                    tiletypes[upTileNum].GetComponent<Image>().color = tiletypes[downTileNum].GetComponent<Image>().color;
                    StartCoroutine(TileChange(downTileNum, upTileNum, upTileChangeType));
                    isTileChange = false;

                    // Spends one move and shows the remainder, then blocks input until ClearCheck
                    // hides the panel.
                    _clearCount--;
                    clearCountText.text = _clearCount.ToString();

                    touchNonePanel.SetActive(true);
                    // Undoes the 1.2 enlargement that TileSelectEvent gave the target.
                    LeanTween.scale(tiletypes[upTileNum].GetComponent<RectTransform>(), new Vector3(1f, 1f, 1f), 0.1f);

                    // Passes the same source, target and colour-change type through googleMultiMgr
                    // for the multiplayer session.
                    googleMultiMgr.SendTileUpEvent(downTileNum, upTileNum, upTileChangeType);
                }

            }
        }
        else if (upTileType == downTileType)
        {
        }

    }

    /// <summary>
    /// Tracks the tile under the pointer during a press. The previous target is shrunk back to 1
    /// and the new one recorded; it is enlarged to 1.2 only if its type differs from the pressed
    /// tile's and is not 0, matching the conditions TileUpEvent uses to accept a move.
    /// </summary>
    private void TileSelectEvent(int tileNum, int tileTypeNum, int colorChangeType)
    {
        LeanTween.scale(tiletypes[upTileNum].GetComponent<RectTransform>(), new Vector3(1f, 1f, 1f), 0.1f);

        upTileNum = tileNum;
        upTileType = tileTypeNum;
        upTileChangeType = colorChangeType;

        if (upTileType != downTileType)
        {
            if(upTileType != 0)
            {
                LeanTween.scale(tiletypes[tileNum].GetComponent<RectTransform>(), new Vector3(1.2f, 1.2f, 1f), 0.1f);
            }
        }
    }

    /// <summary>
    /// Pressed look (0.85) when isUp is false and normal size when true, both over 0.1 seconds.
    /// </summary>
    private void tileSetScale(int tileNum, bool isUp)
    {
        if (isUp)
        {
            LeanTween.scale(tiletypes[tileNum].GetComponent<RectTransform>(), new Vector3(1f, 1f, 1f), 0.1f);
        }
        else
        {
            LeanTween.scale(tiletypes[tileNum].GetComponent<RectTransform>(), new Vector3(0.85f, 0.85f, 1f), 0.1f);
        }

    }

    /// <summary>
    /// Sets one tile's type to the source tile's type and spreads to same-type neighbours.
    /// colorChangeType picks which neighbours are tried: 0 tries all four, 1 to 4 skip up, down,
    /// left or right, and 5 to 8 skip the pairs left-down, right-down, left-up and right-up. Other
    /// values spread nowhere and change no type, but the counters still balance.
    /// </summary>
    IEnumerator TileChange(int startTile, int nextTile, int colorChangeType)
    {
        // Counted before the wait, so a parent's child runs are already included in count1 by the
        // time the parent counts itself finished.
        tileChangeCount1++;

        yield return new WaitForSeconds(0.05f);

        if (colorChangeType == 0)
        {
            // Duplicate guard: a tile reached from two neighbours gets two runs, and the later run
            // finds the type already changed and spreads nothing.
            if (tiletypes[nextTile].tileType != tiletypes[startTile].tileType)
            {
                // The neighbour helpers run synchronously up to their first yield, so they compare
                // against this tile's old type. The tileType assignment must stay after them, or
                // no neighbour would match.
                StartCoroutine(TileLeftChange(startTile, nextTile));
                StartCoroutine(TileRightChange(startTile, nextTile));
                StartCoroutine(TileUpChange(startTile, nextTile));
                StartCoroutine(TileDownChange(startTile, nextTile));
                SoundManager.Instance.GamePlay(tileSound);
                tiletypes[nextTile].tileType = tiletypes[startTile].tileType;
            }
        }
        else if (colorChangeType == 1)
        {
            //up none
            if (tiletypes[nextTile].tileType != tiletypes[startTile].tileType)
            {
                StartCoroutine(TileLeftChange(startTile, nextTile));
                StartCoroutine(TileRightChange(startTile, nextTile));
                StartCoroutine(TileDownChange(startTile, nextTile));
                SoundManager.Instance.GamePlay(tileSound);
                tiletypes[nextTile].tileType = tiletypes[startTile].tileType;
            }
        }
        else if (colorChangeType == 2)
        {
            //down none
            if (tiletypes[nextTile].tileType != tiletypes[startTile].tileType)
            {
                StartCoroutine(TileLeftChange(startTile, nextTile));
                StartCoroutine(TileRightChange(startTile, nextTile));
                StartCoroutine(TileUpChange(startTile, nextTile));
                SoundManager.Instance.GamePlay(tileSound);
                tiletypes[nextTile].tileType = tiletypes[startTile].tileType;
            }
        }
        else if (colorChangeType == 3)
        {
            //left none
            if (tiletypes[nextTile].tileType != tiletypes[startTile].tileType)
            {
                StartCoroutine(TileRightChange(startTile, nextTile));
                StartCoroutine(TileUpChange(startTile, nextTile));
                StartCoroutine(TileDownChange(startTile, nextTile));
                SoundManager.Instance.GamePlay(tileSound);
                tiletypes[nextTile].tileType = tiletypes[startTile].tileType;
            }
        }
        else if (colorChangeType == 4)
        {
            //right none
            if (tiletypes[nextTile].tileType != tiletypes[startTile].tileType)
            {
                StartCoroutine(TileLeftChange(startTile, nextTile));
                StartCoroutine(TileUpChange(startTile, nextTile));
                StartCoroutine(TileDownChange(startTile, nextTile));
                SoundManager.Instance.GamePlay(tileSound);
                tiletypes[nextTile].tileType = tiletypes[startTile].tileType;
            }
        }
        else if (colorChangeType == 5)
        {
            //left down none
            if (tiletypes[nextTile].tileType != tiletypes[startTile].tileType)
            {
                StartCoroutine(TileRightChange(startTile, nextTile));
                StartCoroutine(TileDownChange(startTile, nextTile));
                SoundManager.Instance.GamePlay(tileSound);
                tiletypes[nextTile].tileType = tiletypes[startTile].tileType;
            }
        }
        else if (colorChangeType == 6)
        {
            //right down none
            if (tiletypes[nextTile].tileType != tiletypes[startTile].tileType)
            {
                StartCoroutine(TileLeftChange(startTile, nextTile));
                StartCoroutine(TileDownChange(startTile, nextTile));
                SoundManager.Instance.GamePlay(tileSound);
                tiletypes[nextTile].tileType = tiletypes[startTile].tileType;
            }
        }
        else if (colorChangeType == 7)
        {
            // left up none
            if (tiletypes[nextTile].tileType != tiletypes[startTile].tileType)
            {
                StartCoroutine(TileRightChange(startTile, nextTile));
                StartCoroutine(TileUpChange(startTile, nextTile));
                SoundManager.Instance.GamePlay(tileSound);
                tiletypes[nextTile].tileType = tiletypes[startTile].tileType;
            }
        }
        else if (colorChangeType == 8)
        {
            // right up none
            if (tiletypes[nextTile].tileType != tiletypes[startTile].tileType)
            {
                StartCoroutine(TileLeftChange(startTile, nextTile));
                StartCoroutine(TileUpChange(startTile, nextTile));
                SoundManager.Instance.GamePlay(tileSound);
                tiletypes[nextTile].tileType = tiletypes[startTile].tileType;
            }
        }

        // Marks this run finished and lets ClearCheck test whether it was the last one
        // outstanding.
        tileChangeCount2++;

        ClearCheck();

        yield return 0;
    }

    /// <summary>
    /// Floods the tile at nextTile - 1 only if it still has nextTile's old type and is not already
    /// the source type. It gets the source colour at alpha effColor, fades to opaque over effTime,
    /// bounces, and starts its own TileChange using its own colour-change type.
    /// </summary>
    IEnumerator TileLeftChange(int startTile, int nextTile)
    {
        if (tiletypes[nextTile - 1].tileType == tiletypes[nextTile].tileType && tiletypes[nextTile - 1].tileType != tiletypes[startTile].tileType)
        {
            tiletypes[nextTile - 1].GetComponent<Image>().color = tiletypes[startTile].GetComponent<Image>().color;
            tiletypes[nextTile - 1].GetComponent<Image>().color = new Vector4(tiletypes[startTile].GetComponent<Image>().color.r,
                                                                            tiletypes[startTile].GetComponent<Image>().color.g,
                                                                            tiletypes[startTile].GetComponent<Image>().color.b,
                                                                            effColor);
            LeanTween.alpha(tiletypes[nextTile - 1].GetComponent<RectTransform>(), 1f, effTime);

            StartCoroutine(TileScaleAnimation(tiletypes[nextTile - 1].GetComponent<RectTransform>()));
            StartCoroutine(TileChange(startTile, nextTile - 1, tiletypes[nextTile - 1].GetColorChangeType()));
        }

        yield return 0;
    }

    /// <summary>
    /// Mirror of TileLeftChange for the tile at nextTile + 1.
    /// </summary>
    IEnumerator TileRightChange(int startTile, int nextTile)
    {
        if (tiletypes[nextTile + 1].tileType == tiletypes[nextTile].tileType && tiletypes[nextTile + 1].tileType != tiletypes[startTile].tileType)
        {
            tiletypes[nextTile + 1].GetComponent<Image>().color = tiletypes[startTile].GetComponent<Image>().color;
            tiletypes[nextTile + 1].GetComponent<Image>().color = new Vector4(tiletypes[startTile].GetComponent<Image>().color.r,
                                                                            tiletypes[startTile].GetComponent<Image>().color.g,
                                                                            tiletypes[startTile].GetComponent<Image>().color.b,
                                                                             effColor);
            LeanTween.alpha(tiletypes[nextTile + 1].GetComponent<RectTransform>(), 1f, effTime);
            StartCoroutine(TileScaleAnimation(tiletypes[nextTile + 1].GetComponent<RectTransform>()));

            StartCoroutine(TileChange(startTile, nextTile + 1, tiletypes[nextTile + 1].GetColorChangeType()));
        }

        yield return 0;
    }

    /// <summary>
    /// Same flood step for the tile one row above: nextTile minus the row width for the current
    /// size type, which is 6, 7, 8, 10 or 12 for size types 1 to 5. For size type 1 and nextTile 14
    /// it checks tile 8. Any other size type tries nothing.
    /// </summary>
    IEnumerator TileUpChange(int startTile, int nextTile)
    {
        if (mapInfoMgr.mapData.sizeType == 1)
        {
            if (tiletypes[nextTile - 6].tileType == tiletypes[nextTile].tileType && tiletypes[nextTile - 6].tileType != tiletypes[startTile].tileType)
            {
                tiletypes[nextTile - 6].GetComponent<Image>().color = tiletypes[startTile].GetComponent<Image>().color;
                tiletypes[nextTile - 6].GetComponent<Image>().color = new Vector4(tiletypes[startTile].GetComponent<Image>().color.r,
                                                                                tiletypes[startTile].GetComponent<Image>().color.g,
                                                                                tiletypes[startTile].GetComponent<Image>().color.b,
                                                                                effColor);
                LeanTween.alpha(tiletypes[nextTile - 6].GetComponent<RectTransform>(), 1f, effTime);
                StartCoroutine(TileChange(startTile, nextTile - 6, tiletypes[nextTile - 6].GetColorChangeType()));
                StartCoroutine(TileScaleAnimation(tiletypes[nextTile - 6].GetComponent<RectTransform>()));
            }
        }
        else if (mapInfoMgr.mapData.sizeType == 2)
        {
            if (tiletypes[nextTile - 7].tileType == tiletypes[nextTile].tileType && tiletypes[nextTile - 7].tileType != tiletypes[startTile].tileType)
            {
                tiletypes[nextTile - 7].GetComponent<Image>().color = tiletypes[startTile].GetComponent<Image>().color;
                tiletypes[nextTile - 7].GetComponent<Image>().color = new Vector4(tiletypes[startTile].GetComponent<Image>().color.r,
                                                                                tiletypes[startTile].GetComponent<Image>().color.g,
                                                                                tiletypes[startTile].GetComponent<Image>().color.b,
                                                                                effColor);
                LeanTween.alpha(tiletypes[nextTile - 7].GetComponent<RectTransform>(), 1f, effTime);
                StartCoroutine(TileChange(startTile, nextTile - 7, tiletypes[nextTile - 7].GetColorChangeType()));
                StartCoroutine(TileScaleAnimation(tiletypes[nextTile - 7].GetComponent<RectTransform>()));
            }
        }
        else if (mapInfoMgr.mapData.sizeType == 3)
        {
            if (tiletypes[nextTile - 8].tileType == tiletypes[nextTile].tileType && tiletypes[nextTile - 8].tileType != tiletypes[startTile].tileType)
            {
                tiletypes[nextTile - 8].GetComponent<Image>().color = tiletypes[startTile].GetComponent<Image>().color;
                tiletypes[nextTile - 8].GetComponent<Image>().color = new Vector4(tiletypes[startTile].GetComponent<Image>().color.r,
                                                                                tiletypes[startTile].GetComponent<Image>().color.g,
                                                                                tiletypes[startTile].GetComponent<Image>().color.b,
                                                                                effColor);
                LeanTween.alpha(tiletypes[nextTile - 8].GetComponent<RectTransform>(), 1f, effTime);
                StartCoroutine(TileChange(startTile, nextTile - 8, tiletypes[nextTile - 8].GetColorChangeType()));
                StartCoroutine(TileScaleAnimation(tiletypes[nextTile - 8].GetComponent<RectTransform>()));
            }
        }
        else if (mapInfoMgr.mapData.sizeType == 4)
        {
            if (tiletypes[nextTile - 10].tileType == tiletypes[nextTile].tileType && tiletypes[nextTile - 10].tileType != tiletypes[startTile].tileType)
            {
                tiletypes[nextTile - 10].GetComponent<Image>().color = tiletypes[startTile].GetComponent<Image>().color;
                tiletypes[nextTile - 10].GetComponent<Image>().color = new Vector4(tiletypes[startTile].GetComponent<Image>().color.r,
                                                                                tiletypes[startTile].GetComponent<Image>().color.g,
                                                                                tiletypes[startTile].GetComponent<Image>().color.b,
                                                                                effColor);
                LeanTween.alpha(tiletypes[nextTile - 10].GetComponent<RectTransform>(), 1f, effTime);
                StartCoroutine(TileChange(startTile, nextTile - 10, tiletypes[nextTile - 10].GetColorChangeType()));
                StartCoroutine(TileScaleAnimation(tiletypes[nextTile - 10].GetComponent<RectTransform>()));
            }
        }
        else if (mapInfoMgr.mapData.sizeType == 5)
        {
            if (tiletypes[nextTile - 12].tileType == tiletypes[nextTile].tileType && tiletypes[nextTile - 12].tileType != tiletypes[startTile].tileType)
            {
                tiletypes[nextTile - 12].GetComponent<Image>().color = tiletypes[startTile].GetComponent<Image>().color;
                tiletypes[nextTile - 12].GetComponent<Image>().color = new Vector4(tiletypes[startTile].GetComponent<Image>().color.r,
                                                                                tiletypes[startTile].GetComponent<Image>().color.g,
                                                                                tiletypes[startTile].GetComponent<Image>().color.b,
                                                                                effColor);
                LeanTween.alpha(tiletypes[nextTile - 12].GetComponent<RectTransform>(), 1f, effTime);
                StartCoroutine(TileChange(startTile, nextTile - 12, tiletypes[nextTile - 12].GetColorChangeType()));
                StartCoroutine(TileScaleAnimation(tiletypes[nextTile - 12].GetComponent<RectTransform>()));
            }
        }

        yield return 0;
    }

    /// <summary>
    /// Mirror of TileUpChange for the row below, adding the same row width; for size type 3 and
    /// nextTile 20 it checks tile 28.
    /// </summary>
    IEnumerator TileDownChange(int startTile, int nextTile)
    {
        if (mapInfoMgr.mapData.sizeType == 1)
        {
            if (tiletypes[nextTile + 6].tileType == tiletypes[nextTile].tileType && tiletypes[nextTile + 6].tileType != tiletypes[startTile].tileType)
            {
                tiletypes[nextTile + 6].GetComponent<Image>().color = tiletypes[startTile].GetComponent<Image>().color;
                tiletypes[nextTile + 6].GetComponent<Image>().color = new Vector4(tiletypes[startTile].GetComponent<Image>().color.r,
                                                                                tiletypes[startTile].GetComponent<Image>().color.g,
                                                                                tiletypes[startTile].GetComponent<Image>().color.b,
                                                                                effColor);
                LeanTween.alpha(tiletypes[nextTile + 6].GetComponent<RectTransform>(), 1f, effTime);

                StartCoroutine(TileScaleAnimation(tiletypes[nextTile + 6].GetComponent<RectTransform>()));
                StartCoroutine(TileChange(startTile, nextTile + 6, tiletypes[nextTile + 6].GetColorChangeType()));
            }
        }
        else if (mapInfoMgr.mapData.sizeType == 2)
        {
            if (tiletypes[nextTile + 7].tileType == tiletypes[nextTile].tileType && tiletypes[nextTile + 7].tileType != tiletypes[startTile].tileType)
            {
                tiletypes[nextTile + 7].GetComponent<Image>().color = tiletypes[startTile].GetComponent<Image>().color;
                tiletypes[nextTile + 7].GetComponent<Image>().color = new Vector4(tiletypes[startTile].GetComponent<Image>().color.r,
                                                                                tiletypes[startTile].GetComponent<Image>().color.g,
                                                                                tiletypes[startTile].GetComponent<Image>().color.b,
                                                                                effColor);
                LeanTween.alpha(tiletypes[nextTile + 7].GetComponent<RectTransform>(), 1f, effTime);

                StartCoroutine(TileScaleAnimation(tiletypes[nextTile + 7].GetComponent<RectTransform>()));
                StartCoroutine(TileChange(startTile, nextTile + 7, tiletypes[nextTile + 7].GetColorChangeType()));
            }
        }
        else if (mapInfoMgr.mapData.sizeType == 3)
        {
            if (tiletypes[nextTile + 8].tileType == tiletypes[nextTile].tileType && tiletypes[nextTile + 8].tileType != tiletypes[startTile].tileType)
            {
                tiletypes[nextTile + 8].GetComponent<Image>().color = tiletypes[startTile].GetComponent<Image>().color;
                tiletypes[nextTile + 8].GetComponent<Image>().color = new Vector4(tiletypes[startTile].GetComponent<Image>().color.r,
                                                                                tiletypes[startTile].GetComponent<Image>().color.g,
                                                                                tiletypes[startTile].GetComponent<Image>().color.b,
                                                                                effColor);
                LeanTween.alpha(tiletypes[nextTile + 8].GetComponent<RectTransform>(), 1f, effTime);

                StartCoroutine(TileScaleAnimation(tiletypes[nextTile + 8].GetComponent<RectTransform>()));
                StartCoroutine(TileChange(startTile, nextTile + 8, tiletypes[nextTile + 8].GetColorChangeType()));
            }
        }
        else if (mapInfoMgr.mapData.sizeType == 4)
        {
            if (tiletypes[nextTile + 10].tileType == tiletypes[nextTile].tileType && tiletypes[nextTile + 10].tileType != tiletypes[startTile].tileType)
            {
                tiletypes[nextTile + 10].GetComponent<Image>().color = tiletypes[startTile].GetComponent<Image>().color;
                tiletypes[nextTile + 10].GetComponent<Image>().color = new Vector4(tiletypes[startTile].GetComponent<Image>().color.r,
                                                                                tiletypes[startTile].GetComponent<Image>().color.g,
                                                                                tiletypes[startTile].GetComponent<Image>().color.b,
                                                                                effColor);
                LeanTween.alpha(tiletypes[nextTile + 10].GetComponent<RectTransform>(), 1f, effTime);

                StartCoroutine(TileScaleAnimation(tiletypes[nextTile + 10].GetComponent<RectTransform>()));
                StartCoroutine(TileChange(startTile, nextTile + 10, tiletypes[nextTile + 10].GetColorChangeType()));
            }
        }
        else if (mapInfoMgr.mapData.sizeType == 5)
        {
            if (tiletypes[nextTile + 12].tileType == tiletypes[nextTile].tileType && tiletypes[nextTile + 12].tileType != tiletypes[startTile].tileType)
            {
                tiletypes[nextTile + 12].GetComponent<Image>().color = tiletypes[startTile].GetComponent<Image>().color;
                tiletypes[nextTile + 12].GetComponent<Image>().color = new Vector4(tiletypes[startTile].GetComponent<Image>().color.r,
                                                                                tiletypes[startTile].GetComponent<Image>().color.g,
                                                                                tiletypes[startTile].GetComponent<Image>().color.b,
                                                                                effColor);
                LeanTween.alpha(tiletypes[nextTile + 12].GetComponent<RectTransform>(), 1f, effTime);

                StartCoroutine(TileScaleAnimation(tiletypes[nextTile + 12].GetComponent<RectTransform>()));
                StartCoroutine(TileChange(startTile, nextTile + 12, tiletypes[nextTile + 12].GetColorChangeType()));
            }
        }

        yield return 0;
    }

    /// <summary>
    /// Dips the tile to 0.8 scale and returns it to full size after 0.1 seconds, giving each
    /// flooded tile a bounce.
    /// </summary>
    IEnumerator TileScaleAnimation(RectTransform target)
    {
        LeanTween.scale(target, new Vector3(0.8f, 0.8f, 1f), 0.1f);
        yield return new WaitForSeconds(0.1f);
        LeanTween.scale(target, new Vector3(1f, 1f, 1f), 0.1f);
    }

    /// <summary>
    /// Acts only when every started TileChange has finished: it hides the touch blocker, zeroes
    /// both counters, re-enables moves and judges the board. Outcomes in order: target colour gone
    /// means fail; fewer than two colours means the map is won if the target colour is present;
    /// moves used up with two or more colours means fail; otherwise play continues.
    /// </summary>
    public void ClearCheck()
    {
        if (tileChangeCount1 == tileChangeCount2)
        {
            touchNonePanel.SetActive(false);

            tileChangeCount2 = 0;
            tileChangeCount1 = 0;

            isTileChange = true;

            // Each failure resets the board through TileDataReset(true), shakes it via TileEffect
            // and plays the fail sound; the other failure branches repeat these three steps.
            if (FailCheck())
            {
                mapInfoMgr.TileDataReset(true);
                FailAnimationEffect();
                SoundManager.Instance.GamePlay(failSound);
            }
            else if (GamePlayClearCheck() < 2)
            {
                // With fewer than two colours left, the map counts as cleared only if a tile of
                // the target type exists; the loop returns at the first match.
                for (int i = 0; i < tiletypes.Length; i++)
                {
                    if (tiletypes[i].tileType == mapInfoMgr.mapData.targetColorType)
                    {
                        SoundManager.Instance.UIPlay(clearSound);

                        // First map cleared: mark one map on the progress display, load the next
                        // map and advance mapCount to 2. Second map cleared: mark both, report the
                        // clear through googleMultiMgr and show the victory screen; mapCount stays
                        // 2.
                        if(mapCount == 1)
                        {
                            SetMapCount(mapCount);

                            mapInfoMgr.MapClearLoad();
                            mapCount++;
                        }
                        else if(mapCount == 2)
                        {
                            SetMapCount(mapCount);

                            googleMultiMgr.SendMapClearEvent();
                            PvP_Result(true);
                        }
                        return;
                    }
                }

                // 탈출 실패 했을 때
                mapInfoMgr.TileDataReset(true);
                // Reached only when the loop found no tile of the target type.
                FailAnimationEffect();
                SoundManager.Instance.GamePlay(failSound);

            }
            else if (_clearCount <= 0)
            {
                // Two or more colours remain and no moves are left.
                Debug.Log("실패 : 클리어 카운트 0 인데 클리어 실패 시");
                mapInfoMgr.TileDataReset(true);
                FailAnimationEffect();
                SoundManager.Instance.GamePlay(failSound);
            }

        }
    }

    /// <summary>
    /// Counts how many of RED, BLACK, YELLOW, BLUE and GREEN appear on the board, from 0 to 5; tile
    /// types outside these five are not counted. The flags are zeroed while summing, so each call
    /// starts clean. Example: a board of only red and blue tiles returns 2.
    /// </summary>
    private int GamePlayClearCheck()
    {
        int colorCount = 0;

        for (int i = 0; i < tiletypes.Length; i++)
        {
            if (tiletypes[i].tileType == (int)TILE_COLOR_TYPE.RED)
            {
                isTileTypeClearCheck[0] = 1;
            }
            if (tiletypes[i].tileType == (int)TILE_COLOR_TYPE.BLACK)
            {
                isTileTypeClearCheck[1] = 1;
            }
            if (tiletypes[i].tileType == (int)TILE_COLOR_TYPE.YELLOW)
            {
                isTileTypeClearCheck[2] = 1;
            }
            if (tiletypes[i].tileType == (int)TILE_COLOR_TYPE.BLUE)
            {
                isTileTypeClearCheck[3] = 1;
            }
            if (tiletypes[i].tileType == (int)TILE_COLOR_TYPE.GREEN)
            {
                isTileTypeClearCheck[4] = 1;
            }

        }

        for (int i = 0; i < 5; i++)
        {
            colorCount += isTileTypeClearCheck[i];
            isTileTypeClearCheck[i] = 0;
        }

        return colorCount;
    }

    /// <summary>
    /// Returns true when no tile has mapInfoMgr.mapData.targetColorType, and false at the first
    /// tile that does.
    /// </summary>
    private bool FailCheck()
    {
        for (int i = 0; i < tiletypes.Length; i++)
        {
            if (tiletypes[i].tileType == mapInfoMgr.mapData.targetColorType)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Flags failure on the TileEffect component on this object and sets its shake amount to 1.
    /// </summary>
    private void FailAnimationEffect()
    {
        GetComponent<TileEffect>().IsFail = true;
        GetComponent<TileEffect>().shake = 1f;
    }

    /// <summary>
    /// Ends the match locally by clearing googleMultiMgr.isGame and showing the result panel: child
    /// 0 of clearText for a win, child 1 for a loss, with the other hidden.
    /// </summary>
    public void PvP_Result(bool isVictory)
    {
        googleMultiMgr.isGame = false;
        clearObject.SetActive(true);

        if (isVictory)
        {
            clearText.transform.GetChild(1).gameObject.SetActive(false);
            clearText.transform.GetChild(0).gameObject.SetActive(true);
        }
        else
        {
            clearText.transform.GetChild(0).gameObject.SetActive(false);
            clearText.transform.GetChild(1).gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Lights the first count progress markers: every marker's first child is turned off, then
    /// those of the first count markers are turned on. Example: count 1 with two markers lights
    /// only the first. count must not exceed the number of markers.
    /// </summary>
    public void SetMapCount(int count)
    {
        for(int i = 0; i < mapCountObject.transform.childCount; i++)
        {
            mapCountObject.transform.GetChild(i).GetChild(0).gameObject.SetActive(false);
        }

        for(int i = 0; i < count; i++)
        {
            mapCountObject.transform.GetChild(i).GetChild(0).gameObject.SetActive(true);
        }
    }
}
