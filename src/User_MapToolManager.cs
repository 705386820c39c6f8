/*
 * Runs a user map editor. It shows one of several tile boards, loads a 16-entry color package into
 * the colorData swatches and picks a clear-target color. It also switches the board between
 * painting and test play. State is shared through MapDataManager.Instance.mapData: sizeType
 * (1-based board number), targetColorType, colorPackage, tileData and clearCount. Starting play
 * copies tile types into mapData.tileData, and stopping play restores the board from that copy, so
 * the save always comes first. Exiting clears the current board, returns to board 0 and color 0,
 * and zeroes the clear counter.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
public class User_MapToolManager : MonoBehaviour {
    #region parm
    public User_MapToolGamePlay userMapToolGamePlay;
    public GameObject[] colorData;
    public GameObject sizeSelectPanel;
    public GameObject[] SizeTypeObjects;
    public Image clearColor;
    public Image clearColor2;
    /// <summary>
    /// Index of the color used to paint tiles, set by ColorSelect (0 to 5) and read by each
    /// User_TileType when it is painted.
    /// </summary>
    public int colorType;
    /// <summary>
    /// Swatch index shown as the clear target; ClearColorSelect keeps it in 1..5, and it is 0 only
    /// before the first call or after exit.
    /// </summary>
    private int clearColorCount;
    public GameObject[] uiButton;
    /// <summary>
    /// True during test play; tiles paint themselves only when this is false and raise touch events
    /// only when it is true.
    /// </summary>
    public bool isMapPlay;
    /// <summary>
    /// Set by a tile on pointer down and cleared on pointer up, so other tiles know a drag is in
    /// progress.
    /// </summary>
    public bool isDrag;
    /// <summary>
    /// True means the next MapPlayStart call starts play; false means it stops play.
    /// </summary>
    private bool isMapPlayButton = true;
    #endregion
    #region Ohter
    private void Start()
    {

    }
    private void Update()
    {

    }
    #endregion
    #region UserMapTool
    public void UserMapToolStart()
    {
        userMapToolGamePlay.TileSizeTypeList(1);
        MapToolSetting();
    }
    public void UserMapToolExit()
    {
        isMapPlay = false;
        isMapPlayButton = true;
        // TileReset must run before MapToolReset, because it clears the board that sizeType still
        // points to; MapToolReset then switches to board 0.
        TileReset();
        MapToolReset();
        MapPlayUiOff(true);
        // With the count at 0, the next ClearColorSelect lands on swatch 1.
        clearColorCount = 0;
        MapDataManager.Instance.mapData.clearCount = 0;
        userMapToolGamePlay.nowCountText.text = 0.ToString();
    }
    private void MapToolSetting()
    {
        // Swatches are loaded before ClearColorSelect, which copies a swatch color into
        // clearColor; in the other order the target would show the old package's color.
        TileSizeSetting(0);
        GetColorData();
        ClearColorSelect();

        // Records the selected package id for later reloads; any other package type leaves
        // colorPackage unchanged.
        if (UserData.GetPackageType() == "N")
        {
            MapDataManager.Instance.mapData.colorPackage = UserData.GetColorSelected();
        }
        else if (UserData.GetPackageType() == "S")
        {
            MapDataManager.Instance.mapData.colorPackage = UserData.GetSpecialSelected();
        }       
    }
    public void MapToolReset()
    {
        TileSizeSetting(0);
        ColorSelect(0);
        
    }
    public void TileResetPopUp()
    {
        ExceptionHandlingManager.Instance.ExceptionType("TileReset");
    }
    public void TileReset()
    {
        // sizeType is 1-based, so one is subtracted to index SizeTypeObjects; each child tile
        // becomes NONE (0) and takes swatch 0's color.
        for (int i = 0; i < SizeTypeObjects[MapDataManager.Instance.mapData.sizeType - 1].transform.childCount; i++)
        {
            SizeTypeObjects[MapDataManager.Instance.mapData.sizeType - 1].transform.GetChild(i).GetComponent<User_TileType>().tileType = User_TileType.Type.NONE;
            SizeTypeObjects[MapDataManager.Instance.mapData.sizeType - 1].transform.GetChild(i).GetComponent<Image>().color = colorData[0].GetComponent<Image>().color;
        }
    }
    public void GetColorData(bool isDev = false)
    {
        // Entry 0 is a text label shown in colorData[6], and entries 1 to 15 are five RGB triples
        // for swatches 1 to 5. For example, entries 4, 5 and 6 of "255", "128", "0" give swatch 2
        // the color (1, 0.502, 0).
        string[] _colorString = new string[16];
        for (int i = 0; i < 16; i++)
        {
            if (!isDev)
            {
                if (UserData.GetPackageType() == "N")
                {
                    _colorString[i] = UserData.GetColorData(UserData.GetColorSelected(), i);
                }
                else if (UserData.GetPackageType() == "S")
                {
                    _colorString[i] = UserData.GetSpecialData(UserData.GetSpecialSelected(), i);
                }
            }
            else
            {
                // Checked per entry: if the normal color table returns "NULL" for entry i, that
                // entry is read from the special table for the same package id.
                if (UserData.GetColorData(MapDataManager.Instance.mapData.colorPackage, i) == "NULL")
                {
                    _colorString[i] = UserData.GetSpecialData(MapDataManager.Instance.mapData.colorPackage, i);
                }
                else
                {                   
                    _colorString[i] = UserData.GetColorData(MapDataManager.Instance.mapData.colorPackage, i); 
                }
            }
            
        }
        // Swatch 0 is not touched here and keeps its existing color, which is the color used for
        // empty tiles; alpha is fixed at 1.
        colorData[1].GetComponent<Image>().color = new Vector4(Convert.ToSingle(_colorString[1]) / 255, Convert.ToSingle(_colorString[2]) / 255, Convert.ToSingle(_colorString[3]) / 255, 1);
        colorData[2].GetComponent<Image>().color = new Vector4(Convert.ToSingle(_colorString[4]) / 255, Convert.ToSingle(_colorString[5]) / 255, Convert.ToSingle(_colorString[6]) / 255, 1);
        colorData[3].GetComponent<Image>().color = new Vector4(Convert.ToSingle(_colorString[7]) / 255, Convert.ToSingle(_colorString[8]) / 255, Convert.ToSingle(_colorString[9]) / 255, 1);
        colorData[4].GetComponent<Image>().color = new Vector4(Convert.ToSingle(_colorString[10]) / 255, Convert.ToSingle(_colorString[11]) / 255, Convert.ToSingle(_colorString[12]) / 255, 1);
        colorData[5].GetComponent<Image>().color = new Vector4(Convert.ToSingle(_colorString[13]) / 255, Convert.ToSingle(_colorString[14]) / 255, Convert.ToSingle(_colorString[15]) / 255, 1);
        colorData[6].GetComponent<Text>().text = _colorString[0];
    }
    /// <summary>
    /// Cycles the target through swatches 1, 2, 3, 4, 5 and back to 1; with the count at 5 the else
    /// branch resets it to 1.
    /// </summary>
    public void ClearColorSelect()
    {
        if (clearColorCount < 5)
        {
            clearColorCount++;
            // The swatch index is also the tile type number, which ClearTargetColorCheck compares
            // against each tile.
            MapDataManager.Instance.mapData.targetColorType = (sbyte)clearColorCount;
            clearColor.color = colorData[clearColorCount].GetComponent<Image>().color;
            clearColor2.color = colorData[clearColorCount].GetComponent<Image>().color;
        }
        else
        {
            clearColorCount = 1;
            MapDataManager.Instance.mapData.targetColorType = (sbyte)clearColorCount;
            clearColor.color = colorData[clearColorCount].GetComponent<Image>().color;
            clearColor2.color = colorData[clearColorCount].GetComponent<Image>().color;
        }
    }
    /// <summary>
    /// Changes only the displayed target colors; clearColorCount and targetColorType stay as they
    /// were.
    /// </summary>
    public void Dev_ClearColorSetting(int type)
    {
        clearColor.color = colorData[type].GetComponent<Image>().color;
        clearColor2.color = colorData[type].GetComponent<Image>().color;
    }
    public void TileSizeSetting(int sizeType)
    {
        // Cases 0 to 4 all do the same thing. Any other value, negative included, hides every
        // board and leaves sizeType unchanged.
        switch (sizeType)
        {
            case 0:
                TileSizeObjectOnOff(sizeType);
                break;
            case 1:
                TileSizeObjectOnOff(sizeType);
                break;
            case 2:
                TileSizeObjectOnOff(sizeType);
                break;
            case 3:
                TileSizeObjectOnOff(sizeType);
                break;
            case 4:
                TileSizeObjectOnOff(sizeType);
                break;
            default:
                for (int i = 0; i < SizeTypeObjects.Length; i++)
                {
                    SizeTypeObjects[i].SetActive(false);
                }
                break;
        }
    }
    void TileSizeObjectOnOff(int sizeType)
    {
        // Stored 1-based: choosing board 0 writes sizeType 1, and other methods subtract one again
        // to index SizeTypeObjects.
        MapDataManager.Instance.mapData.sizeType = sizeType + 1;
        userMapToolGamePlay.GetComponent<TileEffect>().panel_Size = sizeType + 1;
        // Test play reads the tiles of the board just chosen.
        userMapToolGamePlay.TileSizeTypeList(sizeType + 1);
        // Exactly one board stays active, the one at index sizeType.
        for (int i = 0; i < SizeTypeObjects.Length; i++)
        {
            if (i == sizeType)
            {
                SizeTypeObjects[i].SetActive(true);
            }
            else
            {
                SizeTypeObjects[i].SetActive(false);
            }
        }
        TileSizeSelectPanelSetActive(false);
    }
    public void TileSizeSelectPanelSetActive(bool isActive)
    {
        if (isActive)
        {
            sizeSelectPanel.SetActive(true);
        }
        else
        {
            sizeSelectPanel.SetActive(false);
        }
    }
    public void ColorSelect(int _colorType)
    {
        // Color 0 maps to Click_6 and colors 1 to 5 map to Click_1 to Click_5, matching
        // User_TileType, whose index 0 reads the "Color6" child. Other values change nothing.
        switch (_colorType)
        {
            case 0:
                colorType = _colorType;
                GetComponent<ColorSelect>().Click_6();
                break;
            case 1:
                colorType = _colorType;
                GetComponent<ColorSelect>().Click_1();
                break;
            case 2:
                colorType =_colorType;
                GetComponent<ColorSelect>().Click_2();
                break;
            case 3:
                colorType = _colorType;
                GetComponent<ColorSelect>().Click_3();
                break;
            case 4:
                colorType = _colorType;
                GetComponent<ColorSelect>().Click_4();
                break;
            case 5:
                colorType = _colorType;
                GetComponent<ColorSelect>().Click_5();
                break;
        }
    }
    public void MapPlayStart()
    {       
        // Both checks only guard starting play; when isMapPlayButton is false they are skipped, so
        // stopping play always goes through.
        if (!ClearTargetColorCheck() && isMapPlayButton)  //클리어시 타겟색상 없을시 오류표시
        {
            ExceptionHandlingManager.Instance.ExceptionType("NoneTargetColor");
            return;
        }
        if (!TileTypePluralityCheck() && isMapPlayButton) //색상체인지 하기위한 검사
        {
            ExceptionHandlingManager.Instance.ExceptionType("NoneColorTwo");
            return;
        }
        if (isMapPlayButton)
        {
            isMapPlay = true;
            isMapPlayButton = false;
            // The layout is saved before play so that TileDataReset can put the edited board back
            // when play stops.
            TileDataSave();
            MapDataManager.Instance.HintListReset();
            MapPlayUiOff(false);
        }
        else
        {
            isMapPlay = false;
            isMapPlayButton = true;
            // Passes false so no tile animation plays when returning to the editor.
            TileDataReset(false);
            MapPlayUiOff(true);
        }
 
    }
    public void TileDataSave()
    {
        // For each slot of tileData, takes the type of the tile at the same index in tiletypes;
        // the current tile shape choice is stored with it.
        for (int i = 0; i < MapDataManager.Instance.mapData.tileData.Length; i++)
        {
            MapDataManager.Instance.mapData.tileData[i] = (sbyte)userMapToolGamePlay.tiletypes[i].tileType;
        }
        MapDataManager.Instance.mapData.tileShape = (sbyte)UserData.Instance.saveData.userTileShapeSelect;
    }
    public void TileDataReset(bool isTileAnimation = true)
    {
        // Restores each tile of the current board from tileData by index and recolors it with the
        // swatch of the same number.
        for (int i = 0; i < SizeTypeObjects[MapDataManager.Instance.mapData.sizeType - 1].transform.childCount; i++)
        {
            userMapToolGamePlay.tiletypes[i].tileType = MapDataManager.Instance.mapData.tileData[i];
            userMapToolGamePlay.tiletypes[i].GetComponent<Image>().color = colorData[MapDataManager.Instance.mapData.tileData[i]].GetComponent<Image>().color;           
        }
        // Resets the clear counter, its display and the hint list, so each replay starts from
        // zero.
        MapDataManager.Instance.mapData.clearCount = 0;
        userMapToolGamePlay.nowCountText.text = 0.ToString();
        MapDataManager.Instance.HintListReset();
        if (isTileAnimation)
            userMapToolGamePlay.GetComponent<TileEffect>().TileAnimation();
    }
    public bool ClearTargetColorCheck()
    {
        for (int i = 0; i < userMapToolGamePlay.tiletypes.Length; i++)
        {
            // Returns true on the first tile whose type equals the target; if no tile matches, the
            // result is false.
            if (userMapToolGamePlay.tiletypes[i].tileType == MapDataManager.Instance.mapData.targetColorType)
            {
                return true;
            }
        }

        return false;
    }
    public bool TileTypePluralityCheck()
    {
        // One flag per color, set to 1 rather than counted, so the sum is the number of distinct
        // colors present; NONE and other types are ignored. For example, tiles RED, RED, BLUE give
        // flags 1,0,0,1,0, a sum of 2, and true.
        int[] _tileTypes = new int[5];
        for (int i = 0; i < userMapToolGamePlay.tiletypes.Length; i++)
        {
            if (userMapToolGamePlay.tiletypes[i].tileType == (int)TILE_COLOR_TYPE.RED)
            {
                _tileTypes[0] = 1;
            }
            else if (userMapToolGamePlay.tiletypes[i].tileType == (int)TILE_COLOR_TYPE.BLACK)
            {
                _tileTypes[1] = 1;
            }
            else if (userMapToolGamePlay.tiletypes[i].tileType == (int)TILE_COLOR_TYPE.YELLOW)
            {
                _tileTypes[2] = 1;
            }
            else if (userMapToolGamePlay.tiletypes[i].tileType == (int)TILE_COLOR_TYPE.BLUE)
            {
                _tileTypes[3] = 1;
            }
            else if (userMapToolGamePlay.tiletypes[i].tileType == (int)TILE_COLOR_TYPE.GREEN)
            {
                _tileTypes[4] = 1;
            }
        }
        if (_tileTypes[0] + _tileTypes[1] + _tileTypes[2] + _tileTypes[3] + _tileTypes[4] > 1)
            return true;

        return false;
    }
    /// <summary>
    /// true restores the editing layout and false sets the play layout. The first two buttons swap
    /// Y positions between -572 and -725 over 0.5 seconds, and the third is shown only while
    /// editing.
    /// </summary>
    public void MapPlayUiOff(bool isOn)
    {
        if (isOn)
        {
            LeanTween.moveY(uiButton[0].GetComponent<RectTransform>(), -572, 0.5f);
            LeanTween.moveY(uiButton[1].GetComponent<RectTransform>(), -725, 0.5f);
            uiButton[2].SetActive(true);
        }
        else
        {
            LeanTween.moveY(uiButton[0].GetComponent<RectTransform>(), -725, 0.5f);
            LeanTween.moveY(uiButton[1].GetComponent<RectTransform>(), -572, 0.5f);
            uiButton[2].SetActive(false);
        }
    }
    /// <summary>
    /// Refreshes the editor after the color shop. It re-reads the selected package, reloads the
    /// swatches and reapplies the target color at the unchanged clearColorCount. It then recolors
    /// every tile of the current board from its own tileType and gives it the selected tile shape
    /// sprite.
    /// </summary>
    public void ColorShopExitSetting()
    {
        if (UserData.GetPackageType() == "N")
        {
            MapDataManager.Instance.mapData.colorPackage = UserData.GetColorSelected();
        }
        else if (UserData.GetPackageType() == "S")
        {
            MapDataManager.Instance.mapData.colorPackage = UserData.GetSpecialSelected();
        }     
        GetColorData();

        clearColor.color = colorData[clearColorCount].GetComponent<Image>().color;
        clearColor2.color = colorData[clearColorCount].GetComponent<Image>().color;
        for (int j = 0; j < SizeTypeObjects[MapDataManager.Instance.mapData.sizeType - 1].transform.childCount; j++)
        {
            SizeTypeObjects[MapDataManager.Instance.mapData.sizeType - 1].transform.GetChild(j).GetComponent<Image>().color
            = colorData[SizeTypeObjects[MapDataManager.Instance.mapData.sizeType - 1].transform.GetChild(j).GetComponent<User_TileType>().tileType].GetComponent<Image>().color;
            SizeTypeObjects[MapDataManager.Instance.mapData.sizeType - 1].transform.GetChild(j).GetComponent<Image>().sprite
                = MapDataManager.Instance.tileShapes[UserData.Instance.saveData.userTileShapeSelect];
            
        }        
    }
    #endregion
}
