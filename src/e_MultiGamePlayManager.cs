/*
 * Runs a tile color-flood puzzle on a grid of UI tiles. TileDataTypeInit loads the grid for a size
 * type, and the down and select events mark a source tile and a target tile. TileUpEvent then
 * repaints the target with the source's color. TileChange spreads that color through every tile
 * connected to the target that shares its old type, one ring of neighbors per 0.05 s; the
 * Left/Right/Up/Down coroutines find those neighbors by index offsets. Two counters track how many
 * TileChange runs have started and finished, and ClearCheck judges the board only once they match.
 * It resets the board on failure; when fewer than two of the five counted colors remain, it
 * advances to the second map or ends the match through MultiGamePlayManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class e_MultiGamePlayManager : MonoBehaviour
{
    /// <summary>
    /// Tiles of the active grid, in the child order of the chosen layout object. The neighbor
    /// coroutines treat this array as rows of 6, 7, 8, 10 or 12 tiles. TileDataTypeInit fills it,
    /// so it must run before any event or check.
    /// </summary>
    public Multi_TileTypes[] tiletypes;
    /// <summary>
    /// One layout object per size type: index 0 serves size type 1, up to index 4 for size type 5.
    /// Each needs at least as many children as TileDataTypeInit reads for its size.
    /// </summary>
    public GameObject[] tileSizeTypeObject;
    public MultiMapInfoManager mapInfoMgr;
    public MultiGamePlayManager mapPlayMgr;

    /// <summary>
    /// Selection state: the down fields hold the source tile, and the up fields hold the tile
    /// chosen by TileSelectEvent. upTileChangeType is that tile's neighbor-probe mode.
    /// </summary>
    public int downTileNum;
    public int downTileType;
    public int upTileNum;
    public int upTileType;
    public int upTileChangeType;

    /// <summary>
    /// tileChangeCount1 counts TileChange runs started and tileChangeCount2 counts those finished.
    /// ClearCheck acts only when the two are equal, which happens once the whole spread has ended;
    /// it then zeroes both.
    /// </summary>
    int tileChangeCount1 = 0;
    int tileChangeCount2 = 0;

    /// <summary>
    /// effColor is the alpha a recolored neighbor starts at, and effTime is how many seconds its
    /// alpha tween to 1 takes.
    /// </summary>
    public float effTime;
    public float effColor;


    /// <summary>
    /// Decremented on each TileUpEvent. ClearCheck treats zero or less as failure when the board is
    /// not yet cleared.
    /// </summary>
    public int _clearCount;
    public Text mapCountText;

    /// <summary>
    /// Scratch flags for GamePlayClearCheck, one per counted color in the order red, black, yellow,
    /// blue, green. They are cleared after each use.
    /// </summary>
    int[] isTileTypeClearCheck = new int[5];

    public GameObject mapCountObject;
    /// <summary>
    /// Map number within the current match, starting at 1. ClearCheck raises it to 2 after the
    /// first cleared map and ends the match when a map is cleared while it is 2.
    /// </summary>
    public int mapCount = 1;

    // Use this for initialization
    void Start()
    {

    }


    /// <summary>
    /// Zeroes the selection fields. upTileNum becomes 0, so the next TileSelectEvent only sets tile
    /// 0's scale to 1.
    /// </summary>
    public void ValueReset() {
        downTileNum = 0;
        downTileType = 0;
        upTileNum = 0;
        upTileType = 0;
        upTileChangeType = 0;
    }



    /// <summary>
    /// Rebuilds tiletypes from the children of the layout object for sizeType 1–5, taking 48, 63,
    /// 80, 120 or 168 tiles. These are 6×8, 7×9, 8×10, 10×12 and 12×14, matching the row widths the
    /// Up/Down coroutines use. Any other value leaves tiletypes unchanged. The argument must match
    /// mapInfoMgr.e_mapData.sizeType, because the vertical offsets are chosen from that field.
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
    /// Marks the pressed tile as the source of a later spread and presses it to 0.85 via
    /// tileSetScale. upTileType is set to the same type, so until a select event arrives the target
    /// type equals the source type.
    /// </summary>
    void TileDownEvent(int tileNum, int tileTypeNum)
    {


        downTileNum = tileNum;
        downTileType = tileTypeNum;
        upTileType = tileTypeNum;
        tileSetScale(downTileNum, false);

    }

    /// <summary>
    /// Applies a move: downNum is the source, upNum is the target, and upNumType chooses which of
    /// the target's neighbors are probed. The target's color changes at once; its tileType is
    /// changed later, inside TileChange.
    /// </summary>
    public void TileUpEvent(int downNum, int upNum, int upNumType)
    {

        tiletypes[upNum].GetComponent<Image>().color = tiletypes[downNum].GetComponent<Image>().color;


        // TileChange runs up to its first wait right away, so tileChangeCount1 is already 1 when
        // this call returns.
        StartCoroutine(TileChange(downNum, upNum, upNumType));

        // The count is spent before the spread ends, so the ClearCheck after the last TileChange
        // already sees the reduced value.
        _clearCount--;
        // Restores the target to scale 1, undoing a 1.2 highlight from TileSelectEvent.
        LeanTween.scale(tiletypes[upNum].GetComponent<RectTransform>(), new Vector3(1f, 1f, 1f), 0.1f);
    }


    /// <summary>
    /// Moves the highlight: the previously selected tile goes back to scale 1. The new tile is
    /// enlarged to 1.2 only if its type is nonzero and differs from the source's. Example: source
    /// type 2 and selected type 2 give no enlargement.
    /// </summary>
    void TileSelectEvent(int tileNum, int tileTypeNum, int colorChangeType)
    {

        LeanTween.scale(tiletypes[upTileNum].GetComponent<RectTransform>(), new Vector3(1f, 1f, 1f), 0.1f);

        upTileNum = tileNum;
        upTileType = tileTypeNum;
        upTileChangeType = colorChangeType;

        if (upTileType != downTileType && upTileType != 0)
        {
            LeanTween.scale(tiletypes[tileNum].GetComponent<RectTransform>(), new Vector3(1.2f, 1.2f, 1f), 0.1f);
        }


    }


    /// <summary>
    /// isUp true restores scale 1 and false presses the tile to 0.85, both over 0.1 s.
    /// </summary>
    void tileSetScale(int tileNum, bool isUp)
    {
        if (isUp == true)
        {
            LeanTween.scale(tiletypes[tileNum].GetComponent<RectTransform>(), new Vector3(1f, 1f, 1f), 0.1f);
        }
        else
        {
            LeanTween.scale(tiletypes[tileNum].GetComponent<RectTransform>(), new Vector3(0.85f, 0.85f, 1f), 0.1f);

        }
    }

    /// <summary>
    /// Converts one tile and spreads to its neighbors. startTile is the original source and passes
    /// unchanged through the whole spread, so every converted tile takes its color and type.
    /// colorChangeType picks the neighbors to probe: 0 all four, 1 all but up, 2 all but down, 3
    /// all but left, 4 all but right, 5 right and down, 6 left and down, 7 right and up, 8 left and
    /// up. Any other value probes none.
    /// </summary>
    IEnumerator TileChange(int startTile, int nextTile, int colorChangeType)
    {
        tileChangeCount1++;


        // This wait paces the spread: each ring of neighbors converts 0.05 s after the previous
        // one.
        yield return new WaitForSeconds(0.05f);
        if (colorChangeType == 0)
        {
            // Skips a tile that already has the source type, such as one reached through two
            // different neighbors. That run still counts as started and finished.
            if (tiletypes[nextTile].tileType != tiletypes[startTile].tileType)
            {
                StartCoroutine(TileLeftChange(startTile, nextTile));
                StartCoroutine(TileRightChange(startTile, nextTile));
                StartCoroutine(TileUpChange(startTile, nextTile));
                StartCoroutine(TileDownChange(startTile, nextTile));

                // This assignment comes after the neighbor coroutines start. Each one runs its
                // check immediately and compares the neighbor against this tile's old type;
                // assigning first would make them find no match and stop the spread.
                tiletypes[nextTile].tileType = tiletypes[startTile].tileType;
            }
        }
        else if (colorChangeType == 1)
        {
            if (tiletypes[nextTile].tileType != tiletypes[startTile].tileType)
            {
                StartCoroutine(TileLeftChange(startTile, nextTile));
                StartCoroutine(TileRightChange(startTile, nextTile));
                StartCoroutine(TileDownChange(startTile, nextTile));
                tiletypes[nextTile].tileType = tiletypes[startTile].tileType;
            }
        }
        else if (colorChangeType == 2)
        {
            if (tiletypes[nextTile].tileType != tiletypes[startTile].tileType)
            {
                StartCoroutine(TileLeftChange(startTile, nextTile));
                StartCoroutine(TileRightChange(startTile, nextTile));
                StartCoroutine(TileUpChange(startTile, nextTile));
                tiletypes[nextTile].tileType = tiletypes[startTile].tileType;
            }
        }
        else if (colorChangeType == 3)
        {
            if (tiletypes[nextTile].tileType != tiletypes[startTile].tileType)
            {
                StartCoroutine(TileRightChange(startTile, nextTile));
                StartCoroutine(TileUpChange(startTile, nextTile));
                StartCoroutine(TileDownChange(startTile, nextTile));
                tiletypes[nextTile].tileType = tiletypes[startTile].tileType;
            }
        }
        else if (colorChangeType == 4)
        {
            if (tiletypes[nextTile].tileType != tiletypes[startTile].tileType)
            {
                StartCoroutine(TileLeftChange(startTile, nextTile));
                StartCoroutine(TileUpChange(startTile, nextTile));
                StartCoroutine(TileDownChange(startTile, nextTile));
                tiletypes[nextTile].tileType = tiletypes[startTile].tileType;
            }
        }
        else if (colorChangeType == 5)
        {
            if (tiletypes[nextTile].tileType != tiletypes[startTile].tileType)
            {
                StartCoroutine(TileRightChange(startTile, nextTile));
                StartCoroutine(TileDownChange(startTile, nextTile));
                tiletypes[nextTile].tileType = tiletypes[startTile].tileType;
            }
        }
        else if (colorChangeType == 6)
        {
            if (tiletypes[nextTile].tileType != tiletypes[startTile].tileType)
            {
                StartCoroutine(TileLeftChange(startTile, nextTile));
                StartCoroutine(TileDownChange(startTile, nextTile));
                tiletypes[nextTile].tileType = tiletypes[startTile].tileType;
            }
        }
        else if (colorChangeType == 7)
        {
            if (tiletypes[nextTile].tileType != tiletypes[startTile].tileType)
            {
                StartCoroutine(TileRightChange(startTile, nextTile));
                StartCoroutine(TileUpChange(startTile, nextTile));
                tiletypes[nextTile].tileType = tiletypes[startTile].tileType;
            }
        }
        else if (colorChangeType == 8)
        {
            if (tiletypes[nextTile].tileType != tiletypes[startTile].tileType)
            {
                StartCoroutine(TileLeftChange(startTile, nextTile));
                StartCoroutine(TileUpChange(startTile, nextTile));
                tiletypes[nextTile].tileType = tiletypes[startTile].tileType;
            }
        }
        // Worked count: a move whose target has two matching neighbors gives count1 = 1, then 3
        // when the children start, and count2 = 1 here, so ClearCheck waits. The two children
        // bring count2 to 2 and then 3, and the last of those calls evaluates the board.
        tileChangeCount2++;
        ClearCheck();
        yield return 0;
    }


    /// <summary>
    /// Probes the tile at index nextTile - 1. It joins the spread only if it still has the current
    /// tile's old type and does not yet have the source type. If so, it is recolored at once, faded
    /// in, pulsed, and handed to a new TileChange that uses its own probe mode.
    /// </summary>
    IEnumerator TileLeftChange(int startTile, int nextTile)
    {
        if (tiletypes[nextTile - 1].tileType == tiletypes[nextTile].tileType && tiletypes[nextTile - 1].tileType != tiletypes[startTile].tileType)
        {
            tiletypes[nextTile - 1].GetComponent<Image>().color = tiletypes[startTile].GetComponent<Image>().color;
            // Copies the source's RGB but starts at alpha effColor; the tween below raises the
            // alpha to 1 over effTime.
            tiletypes[nextTile - 1].GetComponent<Image>().color = new Vector4(tiletypes[startTile].GetComponent<Image>().color.r, tiletypes[startTile].GetComponent<Image>().color.g, tiletypes[startTile].GetComponent<Image>().color.b, effColor);
            LeanTween.alpha(tiletypes[nextTile - 1].GetComponent<RectTransform>(), 1f, effTime);
            StartCoroutine(TileScaleAnimation(tiletypes[nextTile - 1].GetComponent<RectTransform>()));
            // The child TileChange increments tileChangeCount1 before this coroutine ends, which
            // keeps ClearCheck from running early.
            StartCoroutine(TileChange(startTile, (nextTile - 1), tiletypes[nextTile - 1].GetColorChangeType()));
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
            tiletypes[nextTile + 1].GetComponent<Image>().color = new Vector4(tiletypes[startTile].GetComponent<Image>().color.r, tiletypes[startTile].GetComponent<Image>().color.g, tiletypes[startTile].GetComponent<Image>().color.b, effColor);
            LeanTween.alpha(tiletypes[nextTile + 1].GetComponent<RectTransform>(), 1f, effTime);
            StartCoroutine(TileScaleAnimation(tiletypes[nextTile + 1].GetComponent<RectTransform>()));
            StartCoroutine(TileChange(startTile, (nextTile + 1), tiletypes[nextTile + 1].GetColorChangeType()));

        }
        yield return 0;
    }


    /// <summary>
    /// Probes the tile one row width earlier in index order. The width comes from
    /// e_mapData.sizeType: 1→6, 2→7, 3→8, 4→10, 5→12. Example: with size type 3, nextTile 20 probes
    /// tile 12. For any other size type nothing is probed.
    /// </summary>
    IEnumerator TileUpChange(int startTile, int nextTile)
    {

        
            
        if (mapInfoMgr.e_mapData.sizeType == 1)
        {
            if (tiletypes[nextTile - 6].tileType == tiletypes[nextTile].tileType && tiletypes[nextTile - 6].tileType != tiletypes[startTile].tileType)
            {
                tiletypes[nextTile - 6].GetComponent<Image>().color = tiletypes[startTile].GetComponent<Image>().color;
                tiletypes[nextTile - 6].GetComponent<Image>().color = new Vector4(tiletypes[startTile].GetComponent<Image>().color.r, tiletypes[startTile].GetComponent<Image>().color.g, tiletypes[startTile].GetComponent<Image>().color.b, effColor);
                LeanTween.alpha(tiletypes[nextTile - 6].GetComponent<RectTransform>(), 1f, effTime);
                StartCoroutine(TileChange(startTile, (nextTile - 6), tiletypes[nextTile - 6].GetColorChangeType()));
                StartCoroutine(TileScaleAnimation(tiletypes[nextTile - 6].GetComponent<RectTransform>()));
            }

        }

        else if (mapInfoMgr.e_mapData.sizeType == 2)
        {
            if (tiletypes[nextTile - 7].tileType == tiletypes[nextTile].tileType && tiletypes[nextTile - 7].tileType != tiletypes[startTile].tileType)
            {
                tiletypes[nextTile - 7].GetComponent<Image>().color = tiletypes[startTile].GetComponent<Image>().color;
                tiletypes[nextTile - 7].GetComponent<Image>().color = new Vector4(tiletypes[startTile].GetComponent<Image>().color.r, tiletypes[startTile].GetComponent<Image>().color.g, tiletypes[startTile].GetComponent<Image>().color.b, effColor);
                LeanTween.alpha(tiletypes[nextTile - 7].GetComponent<RectTransform>(), 1f, effTime);
                StartCoroutine(TileChange(startTile, (nextTile - 7), tiletypes[nextTile - 7].GetColorChangeType()));
                StartCoroutine(TileScaleAnimation(tiletypes[nextTile - 7].GetComponent<RectTransform>()));
            }

        }
        else if (mapInfoMgr.e_mapData.sizeType == 3)
        {
            if (tiletypes[nextTile - 8].tileType == tiletypes[nextTile].tileType && tiletypes[nextTile - 8].tileType != tiletypes[startTile].tileType)
            {
                tiletypes[nextTile - 8].GetComponent<Image>().color = tiletypes[startTile].GetComponent<Image>().color;
                tiletypes[nextTile - 8].GetComponent<Image>().color = new Vector4(tiletypes[startTile].GetComponent<Image>().color.r, tiletypes[startTile].GetComponent<Image>().color.g, tiletypes[startTile].GetComponent<Image>().color.b, effColor);
                LeanTween.alpha(tiletypes[nextTile - 8].GetComponent<RectTransform>(), 1f, effTime);
                StartCoroutine(TileChange(startTile, (nextTile - 8), tiletypes[nextTile - 8].GetColorChangeType()));
                StartCoroutine(TileScaleAnimation(tiletypes[nextTile - 8].GetComponent<RectTransform>()));
            }
        }
        else if (mapInfoMgr.e_mapData.sizeType == 4)
        {
            if (tiletypes[nextTile - 10].tileType == tiletypes[nextTile].tileType && tiletypes[nextTile - 10].tileType != tiletypes[startTile].tileType)
            {
                tiletypes[nextTile - 10].GetComponent<Image>().color = tiletypes[startTile].GetComponent<Image>().color;
                tiletypes[nextTile - 10].GetComponent<Image>().color = new Vector4(tiletypes[startTile].GetComponent<Image>().color.r, tiletypes[startTile].GetComponent<Image>().color.g, tiletypes[startTile].GetComponent<Image>().color.b, effColor);
                LeanTween.alpha(tiletypes[nextTile - 10].GetComponent<RectTransform>(), 1f, effTime);
                StartCoroutine(TileChange(startTile, (nextTile - 10), tiletypes[nextTile - 10].GetColorChangeType()));
                StartCoroutine(TileScaleAnimation(tiletypes[nextTile - 10].GetComponent<RectTransform>()));
            }

        }
        else if (mapInfoMgr.e_mapData.sizeType == 5)
        {
            if (tiletypes[nextTile - 12].tileType == tiletypes[nextTile].tileType && tiletypes[nextTile - 12].tileType != tiletypes[startTile].tileType)
            {
                tiletypes[nextTile - 12].GetComponent<Image>().color = tiletypes[startTile].GetComponent<Image>().color;
                tiletypes[nextTile - 12].GetComponent<Image>().color = new Vector4(tiletypes[startTile].GetComponent<Image>().color.r, tiletypes[startTile].GetComponent<Image>().color.g, tiletypes[startTile].GetComponent<Image>().color.b, effColor);
                LeanTween.alpha(tiletypes[nextTile - 12].GetComponent<RectTransform>(), 1f, effTime);
                StartCoroutine(TileChange(startTile, (nextTile - 12), tiletypes[nextTile - 12].GetColorChangeType()));
                StartCoroutine(TileScaleAnimation(tiletypes[nextTile - 12].GetComponent<RectTransform>()));
            }
        }

        yield return 0;
    }
    /// <summary>
    /// Mirror of TileUpChange one row width later in index order: with size type 3, nextTile 20
    /// probes tile 28.
    /// </summary>
    IEnumerator TileDownChange(int startTile, int nextTile)
    {

        if (mapInfoMgr.e_mapData.sizeType == 1)
        {
            if (tiletypes[nextTile + 6].tileType == tiletypes[nextTile].tileType && tiletypes[nextTile + 6].tileType != tiletypes[startTile].tileType)
            {
                tiletypes[nextTile + 6].GetComponent<Image>().color = tiletypes[startTile].GetComponent<Image>().color;
                tiletypes[nextTile + 6].GetComponent<Image>().color = new Vector4(tiletypes[startTile].GetComponent<Image>().color.r, tiletypes[startTile].GetComponent<Image>().color.g, tiletypes[startTile].GetComponent<Image>().color.b, effColor);
                LeanTween.alpha(tiletypes[nextTile + 6].GetComponent<RectTransform>(), 1f, effTime);
                StartCoroutine(TileScaleAnimation(tiletypes[nextTile + 6].GetComponent<RectTransform>()));
                StartCoroutine(TileChange(startTile, (nextTile + 6), tiletypes[nextTile + 6].GetColorChangeType()));
            }
        }


        else if (mapInfoMgr.e_mapData.sizeType == 2)
        {
            if (tiletypes[nextTile + 7].tileType == tiletypes[nextTile].tileType && tiletypes[nextTile + 7].tileType != tiletypes[startTile].tileType)
            {
                tiletypes[nextTile + 7].GetComponent<Image>().color = tiletypes[startTile].GetComponent<Image>().color;
                tiletypes[nextTile + 7].GetComponent<Image>().color = new Vector4(tiletypes[startTile].GetComponent<Image>().color.r, tiletypes[startTile].GetComponent<Image>().color.g, tiletypes[startTile].GetComponent<Image>().color.b, effColor);
                LeanTween.alpha(tiletypes[nextTile + 7].GetComponent<RectTransform>(), 1f, effTime);
                StartCoroutine(TileScaleAnimation(tiletypes[nextTile + 7].GetComponent<RectTransform>()));
                StartCoroutine(TileChange(startTile, (nextTile + 7), tiletypes[nextTile + 7].GetColorChangeType()));
            }

        }
        else if (mapInfoMgr.e_mapData.sizeType == 3)
        {
            if (tiletypes[nextTile + 8].tileType == tiletypes[nextTile].tileType && tiletypes[nextTile + 8].tileType != tiletypes[startTile].tileType)
            {
                tiletypes[nextTile + 8].GetComponent<Image>().color = tiletypes[startTile].GetComponent<Image>().color;
                tiletypes[nextTile + 8].GetComponent<Image>().color = new Vector4(tiletypes[startTile].GetComponent<Image>().color.r, tiletypes[startTile].GetComponent<Image>().color.g, tiletypes[startTile].GetComponent<Image>().color.b, effColor);
                LeanTween.alpha(tiletypes[nextTile + 8].GetComponent<RectTransform>(), 1f, effTime);
                StartCoroutine(TileScaleAnimation(tiletypes[nextTile + 8].GetComponent<RectTransform>()));
                StartCoroutine(TileChange(startTile, (nextTile + 8), tiletypes[nextTile + 8].GetColorChangeType()));
            }

        }
        else if (mapInfoMgr.e_mapData.sizeType == 4)
        {
            if (tiletypes[nextTile + 10].tileType == tiletypes[nextTile].tileType && tiletypes[nextTile + 10].tileType != tiletypes[startTile].tileType)
            {
                tiletypes[nextTile + 10].GetComponent<Image>().color = tiletypes[startTile].GetComponent<Image>().color;
                tiletypes[nextTile + 10].GetComponent<Image>().color = new Vector4(tiletypes[startTile].GetComponent<Image>().color.r, tiletypes[startTile].GetComponent<Image>().color.g, tiletypes[startTile].GetComponent<Image>().color.b, effColor);
                LeanTween.alpha(tiletypes[nextTile + 10].GetComponent<RectTransform>(), 1f, effTime);
                StartCoroutine(TileScaleAnimation(tiletypes[nextTile + 10].GetComponent<RectTransform>()));
                StartCoroutine(TileChange(startTile, (nextTile + 10), tiletypes[nextTile + 10].GetColorChangeType()));
            }

        }
        else if (mapInfoMgr.e_mapData.sizeType == 5)
        {
            if (tiletypes[nextTile + 12].tileType == tiletypes[nextTile].tileType && tiletypes[nextTile + 12].tileType != tiletypes[startTile].tileType)
            {
                tiletypes[nextTile + 12].GetComponent<Image>().color = tiletypes[startTile].GetComponent<Image>().color;
                tiletypes[nextTile + 12].GetComponent<Image>().color = new Vector4(tiletypes[startTile].GetComponent<Image>().color.r, tiletypes[startTile].GetComponent<Image>().color.g, tiletypes[startTile].GetComponent<Image>().color.b, effColor);
                LeanTween.alpha(tiletypes[nextTile + 12].GetComponent<RectTransform>(), 1f, effTime);
                StartCoroutine(TileScaleAnimation(tiletypes[nextTile + 12].GetComponent<RectTransform>()));
                StartCoroutine(TileChange(startTile, (nextTile + 12), tiletypes[nextTile + 12].GetColorChangeType()));
            }
        }

        yield return 0;
    }



    /// <summary>
    /// Pulse for a recolored tile: shrink to 0.8 over 0.1 s, wait that long, then grow back to 1
    /// over 0.1 s.
    /// </summary>
    IEnumerator TileScaleAnimation(RectTransform target)
    {

        LeanTween.scale(target, new Vector3(0.8f, 0.8f, 1f), 0.1f);

        yield return new WaitForSeconds(0.1f);
        LeanTween.scale(target, new Vector3(1f, 1f, 1f), 0.1f);
    }








    /// <summary>
    /// Judges the board only when every started TileChange has finished, then resets both counters
    /// so the next move counts from zero. The checks run in order: target color gone means failure;
    /// fewer than two counted colors left means clear; otherwise _clearCount at or below zero means
    /// failure; otherwise play continues.
    /// </summary>
    public void ClearCheck()
    {
        

        if (tileChangeCount1 == tileChangeCount2)
        {
            tileChangeCount2 = 0;
            tileChangeCount1 = 0;

            // FailCheck returns true when no tile has the target color. The tiles are then reset
            // through e_TileDataReset(true) and the shake effect starts.
            if (FailCheck() == true)
            {
                mapInfoMgr.e_TileDataReset(true);
                FailAnimationEffect();
            }
            
           
            else if(GamePlayClearCheck()< 2)
            {
                // Reached when the target color is present and at most one counted color remains.
                // Finding a target-colored tile clears the map. On map 1 it loads the next map and
                // marks one map done; on map 2 it marks two done and reports through
                // PvP_Result(false).
                for (int i = 0; i < tiletypes.Length; i++)
                {

                    if (tiletypes[i].tileType == mapInfoMgr.e_mapData.targetColorType)
                    {
                        // mapCount is raised only after SetMapCount, so the display shows the maps
                        // finished so far: 1 after the first, 2 after the second.
                        if(mapCount ==1)
                        {
                            mapInfoMgr.e_MapClearLoad();
                            SetMapCount(mapCount);
                            mapCount++;
                        }

                        else if(mapCount == 2)
                        {
                            SetMapCount(mapCount);
                            mapPlayMgr.PvP_Result(false);
                        }

                        // Returns at the first matching tile, so a cleared map is handled once per
                        // check.
                        return;
                    }

                }
                
                mapInfoMgr.e_TileDataReset(true);
                FailAnimationEffect();
            }


            else if (_clearCount <= 0)
            {
                // Reached when the target color is present, two or more counted colors remain, and
                // _clearCount has fallen to zero or below.
                Debug.Log("실패 : 클리어 카운트 0 인데 클리어 실패 시");
                mapInfoMgr.e_TileDataReset(true);
                FailAnimationEffect();
            }
        }
    }

    /// <summary>
    /// Counts how many of the five colors red, black, yellow, blue and green appear on the board,
    /// from 0 to 5; other tile types add nothing. Example: a board with only red and blue tiles
    /// returns 2.
    /// </summary>
    int GamePlayClearCheck()
    {
        int colorCount = 0;

        for (int i = 0; i < tiletypes.Length; i++)
        {
            if(tiletypes[i].tileType == (int)TILE_COLOR_TYPE.RED)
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


        // Sums the flags and clears them in the same pass, so the next call starts from zeros.
        for (int i = 0; i < 5; i++)
        {
            colorCount += isTileTypeClearCheck[i];
            isTileTypeClearCheck[i] = 0;
        }
        //클리어 1
        return colorCount;
    }



    /// <summary>
    /// Returns true when no tile has the target color, including when tiletypes is empty. It stops
    /// at the first match.
    /// </summary>
    bool FailCheck()
    {

        for (int i = 0; i < tiletypes.Length; i++)
        {

            if (tiletypes[i].tileType == mapInfoMgr.e_mapData.targetColorType)
            {
                return false;
            }

        }
        return true;
    }


    /// <summary>
    /// Requires a TileEffect on this same GameObject; sets its fail flag and a shake amount of 1.
    /// </summary>
    void FailAnimationEffect()
    {
        GetComponent<TileEffect>().IsFail = true;
        GetComponent<TileEffect>().shake = 1f;
    }



    /// <summary>
    /// Shows count map markers. The first child of every marker under mapCountObject is hidden,
    /// then shown again for the first count markers. count must not exceed the number of markers,
    /// because GetChild throws on an out-of-range index; a count of 0 hides them all.
    /// </summary>
    public void SetMapCount(int count)
    {
        for (int i = 0; i < mapCountObject.transform.childCount; i++)
        {
            mapCountObject.transform.GetChild(i).GetChild(0).gameObject.SetActive(false);
        }

        for (int i = 0; i < count; i++)
        {
            mapCountObject.transform.GetChild(i).GetChild(0).gameObject.SetActive(true);
        }
    }





}
