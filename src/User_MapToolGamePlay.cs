/*
 * Runs the play-test of a map built in the map tool, where the user recolors connected
 * same-colored tiles until one color is left, then uploads the map. TileSizeTypeList must run
 * first: it binds the tile components for the chosen board size, and every later index and row
 * stride depends on it. Static tile events feed the pressed and hovered tile into TileUpEvent,
 * which starts a recursive coroutine flood through TileChange and its four direction helpers. Two
 * counters track started and finished TileChange calls, so ClearCheck only judges the board once
 * the flood has settled. Passing the check opens the upload panel, and a MapDataManager event
 * finishes the upload flow.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using System.Text.RegularExpressions;
public class User_MapToolGamePlay : MonoBehaviour {
	public SystemInit systemInit;
	public SystemManager SystemMgr;
	public User_MapToolManager mapToolMgr;
	/// <summary>
	/// Board roots, one per size type; TileSizeTypeList reads tiles[sizeType - 1] and takes its
	/// children in order as tile indices.
	/// </summary>
	public GameObject [] tiles;
	/// <summary>
	/// Tile components indexed as the board is laid out row by row; the direction helpers reach
	/// neighbours through this array with offsets of ±1 and ±row width.
	/// </summary>
	public User_TileType[] tiletypes;
	public Text nowCountText;
	/// <summary>
	/// The pressed tile and its type are set in TileDownEvent; the up fields are set by
	/// TileSelectEvent as the pointer moves over tiles.
	/// </summary>
	public int downTileNum;
	public int downTileType;
	public int upTileNum;
	public int upTileType;
	/// <summary>
	/// Chosen by the hovered tile, this selects which neighbour directions TileChange may spread
	/// into.
	/// </summary>
	public int upTileChangeType;
	/// <summary>
	/// Incremented when a TileChange starts, before its first wait, so nested changes are counted
	/// as soon as they are spawned.
	/// </summary>
	int tileChangeCount1 = 0;
	/// <summary>
	/// Incremented when a TileChange finishes its work; the flood has settled when this equals
	/// tileChangeCount1.
	/// </summary>
	int tileChangeCount2 = 0;
	/// <summary>
	/// Blocks new moves while a flood is running; cleared in TileUpEvent and set again in
	/// ClearCheck.
	/// </summary>
	bool isTileChange = true;
	public Text clearCount;
	public Text mapName;
	public GameObject mapUpLoadPanel;
	public GameObject mapUpLoadLoadingPanel;
	public GameObject mapUpLoadSuccessPanel;

	/// <summary>
	/// Tracks how many uploads AutoMapUpLoadStart has made and is reset when it reaches the
	/// requested count.
	/// </summary>
	int testCount;

	/// <summary>
	/// Scratch flags, one per color checked in GamePlayClearCheck, which sets them and then zeroes
	/// them again before returning.
	/// </summary>
	int[] isTileTypeClearCheck = new int[5];

	/// <summary>
	/// Starting alpha given to a newly recolored tile before it fades up to full opacity over
	/// effTime seconds.
	/// </summary>
	public float effColor;
	public float effTime;

	public AudioClip tileSound;
	public AudioClip failSound;
	public AudioClip clearSound;

	// Use this for initialization
	void Start () {
		// The events are static, so handlers stay attached until OnDestroy removes them; without
		// that, a destroyed instance would still receive them.
		User_TileType.TileDownEvent += TileDownEvent;
		User_TileType.TileUpEvent += TileUpEvent;
		User_TileType.TileSelectEvent += TileSelectEvent;
		MapDataManager.mapUpLoadSuccessEvent += MapUpLoadEventSuccess;
	}
	// Update is called once per frame
	void Update () {
	}
	public void OnDestroy(){
		User_TileType.TileDownEvent -= TileDownEvent;
		User_TileType.TileUpEvent -= TileUpEvent;
		User_TileType.TileSelectEvent -= TileSelectEvent;
		MapDataManager.mapUpLoadSuccessEvent -= MapUpLoadEventSuccess;
	}
	/// <summary>
	/// Board sizes 1 to 5 have 48, 63, 80, 120 and 168 tiles, which the row strides 6, 7, 8, 10 and
	/// 12 used in TileUpChange and TileDownChange split into 8, 9, 10, 12 and 14 rows. Any other
	/// value leaves tiletypes as it was.
	/// </summary>
	public void TileSizeTypeList(int tileSizeType){
		if (tileSizeType == 1) {
			tiletypes = new User_TileType[48];
			// A map loaded through the dev flag keeps its existing tileData; otherwise a fresh
			// array the length of the board is allocated.
			if (!systemInit.isDev_MapLoad) {
				MapDataManager.Instance.mapData.tileData = new sbyte[48];
			}
			for (int i = 0; i < tiletypes.Length; i++) { 
				tiletypes [i] = tiles [0].transform.GetChild (i).GetComponent<User_TileType> ();
				// Each tile gets the sprite at the user's saved shape index.
				tiles [0].transform.GetChild (i).GetComponent<Image>().sprite = MapDataManager.Instance.tileShapes[UserData.Instance.saveData.userTileShapeSelect];
			}
		} else if (tileSizeType == 2) {
			tiletypes = new User_TileType[63];
			if (!systemInit.isDev_MapLoad) {
				MapDataManager.Instance.mapData.tileData = new sbyte[63];
			}
			for (int i = 0; i < tiletypes.Length; i++) { 
				tiletypes [i] = tiles [1].transform.GetChild (i).GetComponent<User_TileType> ();
				tiles [1].transform.GetChild (i).GetComponent<Image>().sprite = MapDataManager.Instance.tileShapes[UserData.Instance.saveData.userTileShapeSelect];
			}
		} else if (tileSizeType == 3) {
			tiletypes = new User_TileType[80];
			if (!systemInit.isDev_MapLoad) {
				MapDataManager.Instance.mapData.tileData = new sbyte[80];
			}
			for (int i = 0; i < tiletypes.Length; i++) { 
				tiletypes [i] = tiles [2].transform.GetChild (i).GetComponent<User_TileType> ();
				tiles [2].transform.GetChild (i).GetComponent<Image>().sprite = MapDataManager.Instance.tileShapes[UserData.Instance.saveData.userTileShapeSelect];
			}
		} else if (tileSizeType == 4) {
			tiletypes = new User_TileType[120];
			if (!systemInit.isDev_MapLoad) {
				MapDataManager.Instance.mapData.tileData = new sbyte[120];
			}
			for (int i = 0; i < tiletypes.Length; i++) { 
				tiletypes [i] = tiles [3].transform.GetChild (i).GetComponent<User_TileType> ();
				tiles [3].transform.GetChild (i).GetComponent<Image>().sprite = MapDataManager.Instance.tileShapes[UserData.Instance.saveData.userTileShapeSelect];
			}
		} else if (tileSizeType == 5) {
			tiletypes = new User_TileType[168];
			if (!systemInit.isDev_MapLoad) {
				MapDataManager.Instance.mapData.tileData = new sbyte[168];
			}
			for (int i = 0; i < tiletypes.Length; i++) { 
				tiletypes [i] = tiles [4].transform.GetChild (i).GetComponent<User_TileType> ();
				tiles [4].transform.GetChild (i).GetComponent<Image>().sprite = MapDataManager.Instance.tileShapes[UserData.Instance.saveData.userTileShapeSelect];
			}
		}
	}
	/// <summary>
	/// upTileType is set equal to the pressed tile's type so that a release with no new selection
	/// fails the type test in TileUpEvent and does nothing.
	/// </summary>
	void TileDownEvent(int tileNum ,int tileTypeNum){
		downTileNum = tileNum;
		downTileType = tileTypeNum;
		upTileType = tileTypeNum;
		// Shrinks the pressed tile to 0.85 scale; TileUpEvent restores it to 1 on release.
		tileSetScale (downTileNum, false);
	}
	void tileSetScale(int tileNum ,bool isUp){
		if (isUp) {
			LeanTween.scale (tiletypes [tileNum].GetComponent<RectTransform> (), new Vector3 (1.0f, 1.0f, 1f), 0.1f);
		} else {
			LeanTween.scale (tiletypes [tileNum].GetComponent<RectTransform> (), new Vector3 (0.85f, 0.85f, 1f), 0.1f);
		}
	}

	/// <summary>
	/// A move starts only when the hovered tile's type differs from the pressed one, no flood is
	/// running, and the hovered type is not NONE.
	/// </summary>
	void TileUpEvent(){
		tileSetScale (downTileNum, true);
		if (upTileType != downTileType&&isTileChange) {
			if (upTileType != User_TileType.Type.NONE) {
				// The hovered tile takes the pressed tile's color at once; TileChange later gives
				// it the pressed tile's type after its short wait.
				tiletypes [upTileNum].GetComponent<Image> ().color = tiletypes [downTileNum].GetComponent<Image> ().color;
				StartCoroutine (TileChange (downTileNum, upTileNum, upTileChangeType));
				isTileChange = false;
				// The button at index 4 stays disabled until ClearCheck sees the flood finish.
				mapToolMgr.uiButton [4].GetComponent<Button>().interactable = false;
				// Records the pair of tiles for this move in the hint list.
				MapDataManager.Instance.HintListAdd (downTileNum, upTileNum);
			}
		} else if (upTileType == downTileType) {
		}
	}
	/* 꼭짓점과 중간 타일의 변환 */
	void TileSelectEvent(int tileNum ,int tileTypeNum,int colorChangeType){
		upTileNum = tileNum;
		upTileType = tileTypeNum;
		upTileChangeType = colorChangeType;
	}
	/* 중간 타일의 변환  */
	IEnumerator TileChange(int startTile, int nextTile, int colorChangeType){
		// Counted before the wait so ClearCheck in any other finishing change cannot see equal
		// counters while this one is still pending.
		tileChangeCount1++;
		yield return new WaitForSeconds (0.05f);
		if (colorChangeType == 0) {
			// The direction coroutines run at once up to their first yield and compare neighbours
			// with nextTile's current type, so nextTile's type must be overwritten only after they
			// are started.
			if (tiletypes [nextTile].tileType != tiletypes [startTile].tileType) {
				SoundManager.Instance.GamePlay (tileSound);
				StartCoroutine (TileLeftChange (startTile, nextTile));
				StartCoroutine (TileRightChange (startTile, nextTile));
				StartCoroutine (TileUpChange (startTile, nextTile));
				StartCoroutine (TileDownChange (startTile, nextTile));
				tiletypes [nextTile].tileType = tiletypes [startTile].tileType;
			}
		}else if(colorChangeType == 1){
			if(tiletypes[nextTile].tileType != tiletypes[startTile].tileType){
				SoundManager.Instance.GamePlay (tileSound);
				StartCoroutine (TileLeftChange (startTile, nextTile));
				StartCoroutine (TileRightChange (startTile, nextTile));
				StartCoroutine (TileDownChange (startTile, nextTile));
				tiletypes[nextTile].tileType = tiletypes[startTile].tileType;
			}
		}else if(colorChangeType == 2){
			if(tiletypes[nextTile].tileType != tiletypes[startTile].tileType){
				SoundManager.Instance.GamePlay (tileSound);
				StartCoroutine (TileLeftChange (startTile, nextTile));
				StartCoroutine (TileRightChange (startTile, nextTile));
				StartCoroutine (TileUpChange (startTile, nextTile));
				tiletypes[nextTile].tileType = tiletypes[startTile].tileType;
			}
		}else if(colorChangeType == 3){
			if(tiletypes[nextTile].tileType != tiletypes[startTile].tileType){
				SoundManager.Instance.GamePlay (tileSound);
				StartCoroutine (TileRightChange (startTile, nextTile));
				StartCoroutine (TileUpChange (startTile, nextTile));
				StartCoroutine (TileDownChange (startTile, nextTile));
				tiletypes[nextTile].tileType = tiletypes[startTile].tileType;
			}
		}else if(colorChangeType == 4){
			if(tiletypes[nextTile].tileType != tiletypes[startTile].tileType){
				SoundManager.Instance.GamePlay (tileSound);
				StartCoroutine (TileLeftChange (startTile, nextTile));
				StartCoroutine (TileUpChange (startTile, nextTile));
				StartCoroutine (TileDownChange (startTile, nextTile));
				tiletypes[nextTile].tileType = tiletypes[startTile].tileType;
			}
		}else if(colorChangeType == 5){
			if(tiletypes[nextTile].tileType != tiletypes[startTile].tileType){
				SoundManager.Instance.GamePlay (tileSound);
				StartCoroutine (TileRightChange (startTile, nextTile));
				StartCoroutine (TileDownChange (startTile, nextTile));
				tiletypes[nextTile].tileType = tiletypes[startTile].tileType;
			}
		}else if(colorChangeType == 6){
			if(tiletypes[nextTile].tileType != tiletypes[startTile].tileType){
				SoundManager.Instance.GamePlay (tileSound);
				StartCoroutine (TileLeftChange (startTile, nextTile));
				StartCoroutine (TileDownChange (startTile, nextTile));
				tiletypes[nextTile].tileType = tiletypes[startTile].tileType;
			}
		}else if(colorChangeType == 7){
			if(tiletypes[nextTile].tileType != tiletypes[startTile].tileType){
				SoundManager.Instance.GamePlay (tileSound);
				StartCoroutine (TileRightChange (startTile, nextTile));
				StartCoroutine (TileUpChange (startTile, nextTile));
				tiletypes[nextTile].tileType = tiletypes[startTile].tileType;

			}
		}else if(colorChangeType == 8){
			if(tiletypes[nextTile].tileType != tiletypes[startTile].tileType){
				SoundManager.Instance.GamePlay (tileSound);
				StartCoroutine (TileLeftChange (startTile, nextTile));
				StartCoroutine (TileUpChange (startTile, nextTile));
				tiletypes[nextTile].tileType = tiletypes[startTile].tileType;
			}
		}

		// Example: a move with one matching neighbour makes count1 = 1, then the neighbour's
		// TileChange makes it 2 before this line sets count2 = 1. ClearCheck does nothing until
		// the neighbour finishes and count2 reaches 2.
		tileChangeCount2++;
		ClearCheck ();
		yield return 0;
	}
	/// <summary>
	/// Continues the flood one tile to the left when that tile has the same type as nextTile and
	/// does not already have startTile's type. The same test is used in the other three directions.
	/// </summary>
	IEnumerator TileLeftChange(int startTile,int nextTile){
		if(tiletypes[nextTile-1].tileType == tiletypes[nextTile].tileType
			&& tiletypes[nextTile-1].tileType != tiletypes[startTile].tileType){
				tiletypes [nextTile - 1].GetComponent<Image> ().color = tiletypes [startTile].GetComponent<Image> ().color;	
				// The color is applied with effColor as its alpha and then faded up to 1 over
				// effTime, so the recolor appears as a fade-in.
				tiletypes [nextTile - 1].GetComponent<Image> ().color = new Vector4 (tiletypes [startTile].GetComponent<Image> ().color.r, tiletypes [startTile].GetComponent<Image> ().color.g, tiletypes [startTile].GetComponent<Image> ().color.b, effColor);
				LeanTween.alpha (tiletypes [nextTile - 1].GetComponent<RectTransform> (), 1f, effTime);
				StartCoroutine (TileScaleAnimation (tiletypes [nextTile - 1].GetComponent<RectTransform> ()));
				// The neighbour's own change type limits where the flood goes next from that tile.
				StartCoroutine (TileChange (startTile, nextTile - 1, tiletypes [nextTile-1].GetColorChangeType()));
		}
		yield return 0;
	}
	IEnumerator TileRightChange(int startTile,int nextTile){
		if(tiletypes[nextTile+1].tileType == tiletypes[nextTile].tileType 
			&& tiletypes[nextTile+1].tileType != tiletypes[startTile].tileType){
				tiletypes [nextTile + 1].GetComponent<Image> ().color = tiletypes [startTile].GetComponent<Image> ().color;
				tiletypes [nextTile + 1].GetComponent<Image> ().color = new Vector4 (tiletypes [startTile].GetComponent<Image> ().color.r, tiletypes [startTile].GetComponent<Image> ().color.g, tiletypes [startTile].GetComponent<Image> ().color.b, effColor);
				LeanTween.alpha (tiletypes [nextTile + 1].GetComponent<RectTransform> (), 1f, effTime);
				StartCoroutine (TileScaleAnimation (tiletypes [nextTile + 1].GetComponent<RectTransform> ()));
				StartCoroutine (TileChange (startTile, nextTile + 1, tiletypes [nextTile+1].GetColorChangeType()));
		}
		yield return 0;
	}
	/// <summary>
	/// The tile above sits one row width earlier in the array. The width comes from the board's
	/// sizeType, for example 7 for the 63-tile board, so tile 20 checks tile 13.
	/// </summary>
	IEnumerator TileUpChange(int startTile,int nextTile){
		if (MapDataManager.Instance.mapData.sizeType == 1) {
			if (tiletypes [nextTile - 6].tileType == tiletypes [nextTile].tileType 
			&& tiletypes [nextTile - 6].tileType != tiletypes [startTile].tileType) {
				tiletypes [nextTile - 6].GetComponent<Image> ().color = tiletypes [startTile].GetComponent<Image> ().color;
				tiletypes [nextTile - 6].GetComponent<Image> ().color = new Vector4 (tiletypes [startTile].GetComponent<Image> ().color.r, tiletypes [startTile].GetComponent<Image> ().color.g, tiletypes [startTile].GetComponent<Image> ().color.b, effColor);
				LeanTween.alpha (tiletypes [nextTile - 6].GetComponent<RectTransform> (), 1f, effTime);
				StartCoroutine (TileChange (startTile, nextTile - 6, tiletypes [nextTile-6].GetColorChangeType()));
				StartCoroutine (TileScaleAnimation (tiletypes [nextTile - 6].GetComponent<RectTransform> ()));
			}
		} else if (MapDataManager.Instance.mapData.sizeType == 2) {
			if (tiletypes [nextTile - 7].tileType == tiletypes [nextTile].tileType 
			&& tiletypes [nextTile - 7].tileType != tiletypes [startTile].tileType) {
				tiletypes [nextTile - 7].GetComponent<Image> ().color = tiletypes [startTile].GetComponent<Image> ().color;
				tiletypes [nextTile - 7].GetComponent<Image> ().color = new Vector4 (tiletypes [startTile].GetComponent<Image> ().color.r, tiletypes [startTile].GetComponent<Image> ().color.g, tiletypes [startTile].GetComponent<Image> ().color.b, effColor);
				LeanTween.alpha (tiletypes [nextTile - 7].GetComponent<RectTransform> (), 1f, effTime);
				StartCoroutine (TileChange (startTile, nextTile - 7, tiletypes [nextTile-7].GetColorChangeType()));
				StartCoroutine (TileScaleAnimation (tiletypes [nextTile - 7].GetComponent<RectTransform> ()));
			}
		} else if (MapDataManager.Instance.mapData.sizeType == 3) {
			if (tiletypes [nextTile - 8].tileType == tiletypes [nextTile].tileType 
			&& tiletypes [nextTile - 8].tileType != tiletypes [startTile].tileType) {
				tiletypes [nextTile - 8].GetComponent<Image> ().color = tiletypes [startTile].GetComponent<Image> ().color;
				tiletypes [nextTile - 8].GetComponent<Image> ().color = new Vector4 (tiletypes [startTile].GetComponent<Image> ().color.r, tiletypes [startTile].GetComponent<Image> ().color.g, tiletypes [startTile].GetComponent<Image> ().color.b, effColor);
				LeanTween.alpha (tiletypes [nextTile - 8].GetComponent<RectTransform> (), 1f, effTime);
				StartCoroutine (TileChange (startTile, nextTile - 8, tiletypes [nextTile-8].GetColorChangeType()));
				StartCoroutine (TileScaleAnimation (tiletypes [nextTile - 8].GetComponent<RectTransform> ()));
			}
		} else if (MapDataManager.Instance.mapData.sizeType == 4) {
			if (tiletypes [nextTile - 10].tileType == tiletypes [nextTile].tileType 
			&& tiletypes [nextTile - 10].tileType != tiletypes [startTile].tileType) {
				tiletypes [nextTile - 10].GetComponent<Image> ().color = tiletypes [startTile].GetComponent<Image> ().color;
				tiletypes [nextTile - 10].GetComponent<Image> ().color = new Vector4 (tiletypes [startTile].GetComponent<Image> ().color.r, tiletypes [startTile].GetComponent<Image> ().color.g, tiletypes [startTile].GetComponent<Image> ().color.b, effColor);
				LeanTween.alpha (tiletypes [nextTile - 10].GetComponent<RectTransform> (), 1f, effTime);
				StartCoroutine (TileChange (startTile, nextTile - 10, tiletypes [nextTile-10].GetColorChangeType()));
				StartCoroutine (TileScaleAnimation (tiletypes [nextTile - 10].GetComponent<RectTransform> ()));
			}
		} else if (MapDataManager.Instance.mapData.sizeType == 5) {
			if (tiletypes [nextTile - 12].tileType == tiletypes [nextTile].tileType 
			&& tiletypes [nextTile - 12].tileType != tiletypes [startTile].tileType) {
				tiletypes [nextTile - 12].GetComponent<Image> ().color = tiletypes [startTile].GetComponent<Image> ().color;
				tiletypes [nextTile - 12].GetComponent<Image> ().color = new Vector4 (tiletypes [startTile].GetComponent<Image> ().color.r, tiletypes [startTile].GetComponent<Image> ().color.g, tiletypes [startTile].GetComponent<Image> ().color.b, effColor);
				LeanTween.alpha (tiletypes [nextTile - 12].GetComponent<RectTransform> (), 1f, effTime);
				StartCoroutine (TileChange (startTile, nextTile - 12, tiletypes [nextTile-12].GetColorChangeType()));
				StartCoroutine (TileScaleAnimation (tiletypes [nextTile - 12].GetComponent<RectTransform> ()));
			}
		}
		yield return 0;
	}
	/// <summary>
	/// The tile below sits one row width later in the array, for example tile 20 + 8 = 28 on the
	/// 80-tile board.
	/// </summary>
	IEnumerator TileDownChange(int startTile,int nextTile){
		if(MapDataManager.Instance.mapData.sizeType == 1){
			if(tiletypes[nextTile + 6].tileType == tiletypes[nextTile].tileType 
			&&tiletypes [nextTile + 6].tileType != tiletypes [startTile].tileType){
				tiletypes [nextTile + 6].GetComponent<Image> ().color = tiletypes [startTile].GetComponent<Image> ().color;
				tiletypes [nextTile + 6].GetComponent<Image> ().color = new Vector4 (tiletypes [startTile].GetComponent<Image> ().color.r, tiletypes [startTile].GetComponent<Image> ().color.g, tiletypes [startTile].GetComponent<Image> ().color.b, effColor);
				LeanTween.alpha (tiletypes [nextTile +  6].GetComponent<RectTransform> (), 1f, effTime);
				StartCoroutine (TileScaleAnimation (tiletypes [nextTile + 6].GetComponent<RectTransform> ()));
				StartCoroutine (TileChange (startTile, nextTile + 6, tiletypes [nextTile+6].GetColorChangeType()));
			}
		}else if(MapDataManager.Instance.mapData.sizeType == 2){
			if(tiletypes[nextTile + 7].tileType == tiletypes[nextTile].tileType 
			&&tiletypes [nextTile + 7].tileType != tiletypes [startTile].tileType){
				tiletypes [nextTile + 7].GetComponent<Image> ().color = tiletypes [startTile].GetComponent<Image> ().color;
				tiletypes [nextTile + 7].GetComponent<Image> ().color = new Vector4 (tiletypes [startTile].GetComponent<Image> ().color.r, tiletypes [startTile].GetComponent<Image> ().color.g, tiletypes [startTile].GetComponent<Image> ().color.b, effColor);
				LeanTween.alpha (tiletypes [nextTile +  7].GetComponent<RectTransform> (), 1f, effTime);
				StartCoroutine (TileScaleAnimation (tiletypes [nextTile + 7].GetComponent<RectTransform> ()));
				StartCoroutine (TileChange (startTile, nextTile + 7, tiletypes [nextTile+7].GetColorChangeType()));
			}
		}else if(MapDataManager.Instance.mapData.sizeType == 3){
			if(tiletypes[nextTile + 8].tileType == tiletypes[nextTile].tileType 
			&&tiletypes [nextTile + 8].tileType != tiletypes [startTile].tileType){
				tiletypes [nextTile + 8].GetComponent<Image> ().color = tiletypes [startTile].GetComponent<Image> ().color;
				tiletypes [nextTile + 8].GetComponent<Image> ().color = new Vector4 (tiletypes [startTile].GetComponent<Image> ().color.r, tiletypes [startTile].GetComponent<Image> ().color.g, tiletypes [startTile].GetComponent<Image> ().color.b, effColor);
				LeanTween.alpha (tiletypes [nextTile +  8].GetComponent<RectTransform> (), 1f, effTime);
				StartCoroutine (TileScaleAnimation (tiletypes [nextTile + 8].GetComponent<RectTransform> ()));
				StartCoroutine (TileChange (startTile, nextTile + 8, tiletypes [nextTile+8].GetColorChangeType()));
			}
		}else if(MapDataManager.Instance.mapData.sizeType == 4){
			if(tiletypes[nextTile + 10].tileType == tiletypes[nextTile].tileType 
			&&tiletypes [nextTile + 10].tileType != tiletypes [startTile].tileType){
				tiletypes [nextTile + 10].GetComponent<Image> ().color = tiletypes [startTile].GetComponent<Image> ().color;
				tiletypes [nextTile + 10].GetComponent<Image> ().color = new Vector4 (tiletypes [startTile].GetComponent<Image> ().color.r, tiletypes [startTile].GetComponent<Image> ().color.g, tiletypes [startTile].GetComponent<Image> ().color.b, effColor);
				LeanTween.alpha (tiletypes [nextTile +  10].GetComponent<RectTransform> (), 1f, effTime);
				StartCoroutine (TileScaleAnimation (tiletypes [nextTile + 10].GetComponent<RectTransform> ()));
				StartCoroutine (TileChange (startTile, nextTile + 10, tiletypes [nextTile+10].GetColorChangeType()));
			}
		}else if(MapDataManager.Instance.mapData.sizeType == 5){
			if(tiletypes[nextTile + 12].tileType == tiletypes[nextTile].tileType 
				&&tiletypes [nextTile + 12].tileType != tiletypes [startTile].tileType){
					tiletypes [nextTile + 12].GetComponent<Image> ().color = tiletypes [startTile].GetComponent<Image> ().color;
					tiletypes [nextTile + 12].GetComponent<Image> ().color = new Vector4 (tiletypes [startTile].GetComponent<Image> ().color.r, tiletypes [startTile].GetComponent<Image> ().color.g, tiletypes [startTile].GetComponent<Image> ().color.b, effColor);
					LeanTween.alpha (tiletypes [nextTile +  12].GetComponent<RectTransform> (), 1f, effTime);
					StartCoroutine (TileScaleAnimation (tiletypes [nextTile + 12].GetComponent<RectTransform> ()));
				StartCoroutine (TileChange (startTile, nextTile + 12, tiletypes [nextTile+12].GetColorChangeType()));
			}
		}
		yield return 0;
	}
	/// <summary>
	/// Dips a recolored tile to 0.8 scale and returns it to 1 after 0.1 seconds, which matches the
	/// tween length.
	/// </summary>
	IEnumerator TileScaleAnimation(RectTransform target){
		LeanTween.scale (target, new Vector3(0.8f, 0.8f, 1), 0.1f);
		yield return new WaitForSeconds (0.1f);
		LeanTween.scale (target, new Vector3(1.0f, 1.0f, 1), 0.1f);
	}
	/// <summary>
	/// Called as each TileChange ends, but acts only when every started change has finished. The
	/// settled board is then judged as fail, success or one more counted move.
	/// </summary>
	public void ClearCheck(){
		if (tileChangeCount1 == tileChangeCount2) {
			tileChangeCount2 = 0;
			tileChangeCount1 = 0;
			// Counters are reset before any outcome so the next move starts from zero.
			isTileChange = true;
			mapToolMgr.uiButton [4].GetComponent<Button> ().interactable = true;
			// The check runs before the increment, so a board whose clearCount is already 99 fails
			// on its next settled move instead of reaching 100.
			if (MapDataManager.Instance.mapData.clearCount > 98) {
				SoundManager.Instance.GamePlay (failSound);
				mapToolMgr.TileDataReset (true);
				GetComponent<TileEffect> ().IsFail = true;
				GetComponent<TileEffect> ().shake = 1;
				nowCountText.text = 0.ToString ();
				return;
			}
				// The move fails if no tile on the board has the target color left.
				if (FailCheck ()) {			
				SoundManager.Instance.GamePlay (failSound);
					mapToolMgr.TileDataReset (true);
					GetComponent<TileEffect> ().IsFail = true;
					GetComponent<TileEffect> ().shake = 1;

					nowCountText.text = 0.ToString ();
				return;
				}
			// Only moves that neither hit the limit nor fail are counted and shown.
			MapDataManager.Instance.mapData.clearCount++;
			nowCountText.text = MapDataManager.Instance.mapData.clearCount.ToString ();

			// Fewer than two of the five checked colors on the board means the board has become
			// one color, or none of them. It is a clear only if a tile has the target color.
			if (GamePlayClearCheck () < 2) {
				for (int i = 0; i < tiletypes.Length; i++) {
					if (tiletypes [i].tileType == MapDataManager.Instance.mapData.targetColorType) {
						SoundManager.Instance.GamePlay (clearSound);
						GetComponent<TileEffect> ().TileAnimation ();
						MapUpLoadPanelSetActive (true);
						return;
					}
				}
				mapToolMgr.TileDataReset (true);
				SoundManager.Instance.GamePlay (failSound);
				GetComponent<TileEffect> ().IsFail = true;
				GetComponent<TileEffect> ().shake = 1;
				nowCountText.text = 0.ToString ();
			}
		}
	}
	/// <summary>
	/// Returns how many of the five colors appear at least once. Example: a board of only RED and
	/// BLUE tiles gives 2, and an all-GREEN board gives 1.
	/// </summary>
	int GamePlayClearCheck(){
		int tileTypeCount = 0;
		for (int i = 0; i < tiletypes.Length; i++) { 
			if (tiletypes [i].tileType == (int)TILE_COLOR_TYPE.RED) {
				isTileTypeClearCheck [0] = 1;
			}
			if (tiletypes [i].tileType == (int)TILE_COLOR_TYPE.BLACK) {
				isTileTypeClearCheck [1] = 1;
			}
			if (tiletypes [i].tileType == (int)TILE_COLOR_TYPE.YELLOW) {
				isTileTypeClearCheck [2] = 1;
			}
			if (tiletypes [i].tileType == (int)TILE_COLOR_TYPE.BLUE) {
				isTileTypeClearCheck [3] = 1;
			}
			if (tiletypes [i].tileType == (int)TILE_COLOR_TYPE.GREEN) {
				isTileTypeClearCheck [4] = 1;
			}
		}
		// Summing and zeroing in the same loop leaves the flags clear for the next call.
		for (int i = 0; i < 5; i++) {
			tileTypeCount += isTileTypeClearCheck [i];
			isTileTypeClearCheck [i] = 0;
		}
		return tileTypeCount;
	}
	/// <summary>
	/// Returns true only when no tile carries the target color. An empty tiletypes array also gives
	/// true.
	/// </summary>
	bool FailCheck (){
		for (int i = 0; i < tiletypes.Length; i++) {
			if (tiletypes [i].tileType == MapDataManager.Instance.mapData.targetColorType) {
				return false;
			}
		}
		return true;
	}
	public void MapUpLoadPanelSetActive(bool isActive){
		if (isActive) {
			mapUpLoadPanel.SetActive (true);
			clearCount.text = MapDataManager.Instance.mapData.clearCount.ToString();
		} else {
			mapUpLoadPanel.SetActive (false);
			// Hiding the panel also empties the name input field, the parent of the mapName text.
			mapName.transform.parent.GetComponent<InputField> ().text = null;
		}
	}
	/// <summary>
	/// Stops with an error type before anything is shown when there is no connection, when the name
	/// is empty or only whitespace, or when it contains a listed special character. Otherwise it
	/// shows the loading panel and stores the name in upper case. The result arrives through
	/// MapUpLoadEventSuccess.
	/// </summary>
	public void MapUpLoad(){
		if (!MainState.Instance.NowInternetConnectCheck()) {
			ExceptionHandlingManager.Instance.ExceptionType ("InternetFail");
			return; 
		}
		if (string.IsNullOrEmpty(mapName.text.Trim())) {
			ExceptionHandlingManager.Instance.ExceptionType ("MapNameError");
			return;
		}
		if (isSpecialTextCheck (mapName.text)) {
			ExceptionHandlingManager.Instance.ExceptionType ("MapNameError");
			return;
		}
		mapUpLoadLoadingPanel.SetActive (true);
		MapDataManager.Instance.mapData.mapName = mapName.text.ToUpper();
		MapDataManager.Instance.AWS_MapUpLoad ();
	}
	/// <summary>
	/// Returns true for characters in the two numeric ranges and for anything not an ASCII letter,
	/// digit or space. It returns false only for ASCII letters, digits and the space.
	/// </summary>
	bool IsKorean(char ch) {
		if (44032 <= ch && ch <= 55203 || 12593 <= ch && ch <= 12686)
			return true;
		
		if ('a' <= ch && ch <= 'z' || 'A' <= ch && ch <= 'Z' ||
			'0' <= ch && ch <= '9' || ch == ' ')
			return false;

		return true;
	}
	bool isSpecialTextCheck(string text){
		// A character class, so any single listed character anywhere in the name is a match;
		// letters, digits, spaces and characters outside the set pass.
		string pattern = @"[~!@\#$%^&*\()\=+|\\/:;?""<>']";
		Regex rgxSpecilaText = new Regex (pattern);

		return rgxSpecilaText.IsMatch(text);
	}
	public void InputTextController(){
	}
	
	/// <summary>
	/// Handler for MapDataManager's upload success event, subscribed in Start.
	/// </summary>
	public void MapUpLoadEventSuccess(){
		mapUpLoadLoadingPanel.SetActive (false);
		mapUpLoadSuccessPanel.SetActive (true);
		mapUpLoadSuccessPanel.transform.FindChild ("Count").GetComponent<Text> ().text = MapDataManager.Instance.mapData.clearCount.ToString();
		mapUpLoadSuccessPanel.transform.FindChild ("UserID").GetComponent<Text> ().text = UserData.GetUserName();
		// Reads the name before MapUpLoadPanelSetActive(false) clears the input field below, so
		// this order must be kept.
		mapUpLoadSuccessPanel.transform.FindChild ("MapName").GetComponent<Text> ().text = mapName.text;
		MapUpLoadPanelSetActive (false);

		GooglePlayManager.Instance.AchievementUnLock (GooglePlayManager.Instance.ach_07);
		AnalyticsManager.Instance.MapCreateEvent ();
		// Adds one to the user's stored map count.
		UserData.SetMyMapCount (1);
	}
	/// <summary>
	/// Closes the success panel, shows an interstitial ad and then hands control back to SystemMgr
	/// to end map creation.
	/// </summary>
	public void MapUpLoadSuccessCheck(){
		mapUpLoadSuccessPanel.SetActive (false);
		AdsManager.Instance.ShowInterstitialAd (false);
		SystemMgr.MapCreatEnd ();
	}
	public void AutoMapUpLoad(int count){
		StartCoroutine (AutoMapUpLoadStart (count));
	}
	/// <summary>
	/// Uploads the current map once per second under a random name from 1 to 999, since the int
	/// form of Random.Range excludes its upper bound. It stops when testCount reaches count and
	/// then resets testCount.
	/// </summary>
	IEnumerator AutoMapUpLoadStart(int count){
		while (true) {
			int i = UnityEngine.Random.Range (1, 1000);
			mapUpLoadLoadingPanel.SetActive (true);
			MapDataManager.Instance.mapData.mapName = i.ToString ();
			MapDataManager.Instance.AWS_MapUpLoad ();
			testCount++;
			if (testCount == count) {
				testCount = 0;
				break;
			}
			yield return new WaitForSeconds (1f);
		}
	}
}
