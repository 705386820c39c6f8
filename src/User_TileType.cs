/*
 * Handles pointer input for one tile of the editor board. While editing, the tile paints itself
 * with the manager's colorType; during test play it raises static events carrying its index and
 * type. The events are static, so all tiles share one list of subscribers. GamePlayManager.isEnter
 * is set on touch down and cleared on touch up, and a pointer entering another tile while it is
 * set raises the select event, which passes a drag across tiles to listeners.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class User_TileType : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler
{
    #region parm
    public enum colorChangeType { All, Up, Down, Left, Right, UpLeft, UpRight, DownLeft, DownRigh };
    /// <summary>
    /// 0 marks an empty tile; touch events are not raised for it.
    /// </summary>
    public static class Type { public const int NONE = 0; }
    public colorChangeType _ColorChageType;
    public User_MapToolManager mapToolMgr;
    public GameObject colorTypes; //컬러타입 데이터
    /// <summary>
    /// tileCount is the tile's index, and tileType is its color number, 0 to 5.
    /// </summary>
    public int tileCount, tileType;
    private int tempTileCount, tempTileType;
    private Image[] _color = new Image[6];
    #region Delegate
    public delegate void TileTouchDownEvent(int tileNum, int tileTtpeNum); //타일 클릭 중 이벤트
    public delegate void TileTouchUpEvent(); //타일 클릭 종료 이벤트
    public delegate void TileChangeSelectEvent(int tileNum, int tileTtpeNum, int colorChangeTypes); //타일 클릭 중 다른버튼 조작시 이벤트
    #endregion
    #region Event
    #region - TileTouchDownEvent -
    private static TileTouchDownEvent _TileDownEvent;
    public static event TileTouchDownEvent TileDownEvent
    {
        add
        {
            _TileDownEvent += value;
        }
        remove
        {
            _TileDownEvent -= value;
        }
    }
    #endregion
    #region - TileTouchUpEvent -
    private static TileTouchUpEvent _TileUpEvent;
    public static event TileTouchUpEvent TileUpEvent
    {
        add
        {
            _TileUpEvent += value;
        }
        remove
        {
            _TileUpEvent -= value;
        }
    }
    #endregion
    #region - TileChangeSelectEvent -
    private static TileChangeSelectEvent _TileSelectEvent;
    public static event TileChangeSelectEvent TileSelectEvent
    {
        add
        {
            _TileSelectEvent += value;
        }
        remove
        {
            _TileSelectEvent -= value;
        }
    }
    #endregion
    #endregion
    #endregion
    #region Start
    void Start()
    {
        // The object name must be a whole number; a tile named "12" gets index 11.
        tileCount = int.Parse(gameObject.name) - 1;
        // _color is indexed by tile type: index 0 reads the "Color6" child and 1 to 5 read
        // "Color1" to "Color5".
        _color[0] = colorTypes.transform.FindChild("Color6").GetComponent<Image>();
        _color[1] = colorTypes.transform.FindChild("Color1").GetComponent<Image>();
        _color[2] = colorTypes.transform.FindChild("Color2").GetComponent<Image>();
        _color[3] = colorTypes.transform.FindChild("Color3").GetComponent<Image>();
        _color[4] = colorTypes.transform.FindChild("Color4").GetComponent<Image>();
        _color[5] = colorTypes.transform.FindChild("Color5").GetComponent<Image>();
    }
    #endregion
    #region Update
    private void Update()
    {
    }
    #endregion
    #region IPointer
    public void OnPointerDown(PointerEventData data)
    {
        // In the Windows editor, a tile is painted on press and afterwards only on enter while
        // dragging; on other platforms, press does not paint and every pointer enter does.
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            ColorTileSelect();
        }

        TileTouchDown();
        mapToolMgr.isDrag = true;
    }
    public void OnPointerUp(PointerEventData data)
    {
        TileTouchUp();
        mapToolMgr.isDrag = false;
    }
    public void OnPointerEnter(PointerEventData data)
    {
        // The select event only acts during play, while painting only acts outside play, so at
        // most one of these two calls has an effect.
        TileColorChangeSelect();
        if (Application.platform != RuntimePlatform.WindowsEditor || mapToolMgr.isDrag)
        {
            ColorTileSelect();
        }
    }
    #endregion
    #region Mybe
    public void ColorTileSelect()//기본 타일 색상 변경
    {
        if (mapToolMgr.isMapPlay)  //오동작 방지
        {
            return;
        }

        tileType = mapToolMgr.colorType;
        // The tile takes the color of the swatch matching the manager's colorType.
        GetComponent<Image>().color = _color[tileType].GetComponent<Image>().color;
    }
    public void TileTouchDown()//타일 클릭 이벤트
    {
        if (!mapToolMgr.isMapPlay) //오동작 방지
        {
            return;
        }

        if (tileType == Type.NONE) //비어있는 색상 일때 동작안되게
        {
            return;
        }

        // Passes the tile index and color type to every subscriber; isEnter then lets later
        // pointer enters on other tiles raise the select event.
        _TileDownEvent(tileCount, tileType);
        GamePlayManager.isEnter = true;
    }
    public void TileTouchUp()//타일 클릭 종료 이벤트 (터치해제)
    {
        if (!mapToolMgr.isMapPlay) //오동작 방지
        {
            return;
        }

        if (tileType == Type.NONE)//비어있는 색상 일때 동작안되게
        {
            return;
        }
        // Clearing isEnter afterwards stops further select events until the next touch down.
        _TileUpEvent();
        GamePlayManager.isEnter = false;
    }
    public void TileColorChangeSelect()//클릭중 타일 이동 이벤트 (터치이동)
    {
        if (!mapToolMgr.isMapPlay) //오동작 방지
        {
            return;
        }

        if (GamePlayManager.isEnter)
        {
            // Saves the index and type, then sends them with this tile's change direction to every
            // subscriber.
            tempTileCount = tileCount;
            tempTileType = tileType;
            _TileSelectEvent(tempTileCount, tileType, (int)_ColorChageType);
        }
    }

    public int GetColorChangeType()
    {
        return (int)_ColorChageType;
    }
    #endregion
}
