/*
 * Turns a UI tile into a touch input for the tutorial. Pointer down, up and enter are forwarded as
 * static events that carry the tile's index and type, and TutorialManager.isEnter records whether
 * a press is in progress. Dragging from a pressed tile across others raises TileSelectEvent for
 * each tile entered, together with that tile's colour-change direction. The index comes from the
 * GameObject name, and the animation callbacks block input while an animation plays.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Tutotial_TileType : MonoBehaviour,
                                 IPointerDownHandler,
                                 IPointerUpHandler,
                                 IPointerEnterHandler
{
    public delegate void Tu_TileTouchDownEvent(int tileNum, int tileTtpeNum);
    public static event Tu_TileTouchDownEvent TileDownEvent;
    public delegate void Tu_TileTouchUpEvent();
    public static event Tu_TileTouchUpEvent TileUpEvent;
    public delegate void Tu_TileChangeSelectEvent(int tileNum, int tileTtpeNum, int colorChangeTypes);
    public static event Tu_TileChangeSelectEvent TileSelectEvent;

    public enum colorChangeType
    {
        All,
        Up,
        Down,
        Left,
        Right,
        UpLeft,
        UpRight,
        DownLeft,
        DownRigh
    }

    public colorChangeType _ColorChageType;

    //button Count
    public int tileCount;
    //button Type(Color, Brain, BrainBlock)
    public int tileType;

    private int tempTileCount; 
    private int tempTileType;

    //button status
    private bool isButton = true;


	// Use this for initialization
	void Start ()
    {
        //동적으로 생성된 타일의 Count
        tileCount = int.Parse(gameObject.name)-1;
	}
	
	// Update is called once per frame
	void Update ()
    {
	}

    public void OnDestroy()
    {
    }

    //mapColor Manager에서 호출  
    public void ColorDataSeting(Vector4 colorData)
    {
        GetComponent<Image>().color = colorData;
    }

    //animation callback func
    void TileAnimationStart()
    {
        // While isButton is false, that is between TileAnimationStart and TileAnimationEnd, every
        // pointer handler returns at once.
        isButton = false;
    }
    void TileAnimationEnd()
    {
        //stage success, fail
        isButton = true;
    }

    //IPointer Interface Handler Func
    public void OnPointerDown(PointerEventData data)
    {
        if (!isButton)
        {
            return;
        }
        // A type 0 tile can neither start nor end a press, but OnPointerEnter does not check the
        // type, so it still reports when dragged onto.
        if (tileType == 0)
        {
            return;
        }

        // The events are invoked without a null check, so at least one listener must be subscribed
        // before a tile is touched.
        TileDownEvent(tileCount, tileType);
        TutorialManager.isEnter = true;
    }
    public void OnPointerUp(PointerEventData data)
    {
        if (!isButton)
        {
            return;
        }
        if (tileType == 0)
        {
            return;
        }

        TileUpEvent();
        TutorialManager.isEnter = false;
    }
    public void OnPointerEnter(PointerEventData data)
    {
        if (!isButton)
        {
            return;
        }

        // Entering counts only while a press that began on a non-zero tile is still held.
        if (TutorialManager.isEnter)
        {
            tempTileCount = this.tileCount;
            tempTileType = this.tileType;
            
            TileSelectEvent(tempTileCount, tileType, (int)_ColorChageType);
        }

    }

    //mapdata에서 타일이 바뀌었을때에 colorchangetype값 받아오기
    public int GetColorChangeType()
    {
        return (int)_ColorChageType;
    }
}
