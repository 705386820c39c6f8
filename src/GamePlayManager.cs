/*
 * Runs the puzzle's play loop: the player presses one tile and releases over another, and the
 * pressed tile's colour then spreads through the region of the released tile's colour that is
 * connected to it, after which the board is judged as won, failed or still going. Tile input
 * arrives through static events on Dev_TileType, and the handlers record the pressed and selected
 * tiles. Releasing starts a chain of TileChange coroutines that walk neighbours in a row-major
 * grid chosen by TileSizeTypeList. Two counters track steps started and finished, so ClearCheck
 * acts only once the whole chain is done, and isTileChange blocks new moves until then.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class GamePlayManager : MonoBehaviour
{
	public Dev_MapToolManager mapToolMgr;
	/// <summary>
	/// Grid parents, one per size type, where the index is the size type minus one; child i of a
	/// parent is tile i of that board.
	/// </summary>
	public GameObject[] tiles;
	/// <summary>
	/// Tile components of the active board in row-major order, filled by TileSizeTypeList, which
	/// must run before any tile event because every handler indexes this array.
	/// </summary>
	public Dev_TileType[] tiletypes;
	public GameObject savePanel;

    /// <summary>
    /// Index and type of the tile where the press began; its colour is the source that a move
    /// spreads.
    /// </summary>
    public int downTileNum;
	public int downTileType;

	/// <summary>
	/// Tile last reported by TileSelectEvent, which is the target of the move, with its type and
	/// the change type that limits which neighbours the spread may visit.
	/// </summary>
	public int upTileNum;
	public int upTileType;
	public int upTileChangeType;

	public static bool isEnter;

	public Text clearCount;

	/// <summary>
	/// tileChangeCount1 counts TileChange steps started and tileChangeCount2 counts those that
	/// reached their end; the two are equal only when no step is still pending.
	/// </summary>
	private int tileChangeCount1 = 0;
	private int tileChangeCount2 = 0;

	/// <summary>
	/// One flag per colour, in the order RED, BLACK, YELLOW, BLUE, GREEN, set and then cleared by
	/// GamePlayClearCheck.
	/// </summary>
	private int[] isTileTypeClearCheck = new int[5];

	/// <summary>
	/// False while a spread is running, so TileUpEvent ignores new moves until ClearCheck sets it
	/// back.
	/// </summary>
	private bool isTileChange = true;

	void Start ()
	{
		// The events are static, so these handlers stay attached until OnDestroy removes them;
		// without that removal a destroyed manager would keep receiving tile input.
		Dev_TileType.TileDownEvent += TileDownEvent;
		Dev_TileType.TileUpEvent += TileUpEvent;
		Dev_TileType.TileSelectEvent += TileSelectEvent;
	}
	
	void Update ()
	{
		
	}

	public void OnDestroy ()
	{
		Dev_TileType.TileDownEvent -= TileDownEvent;
		Dev_TileType.TileUpEvent -= TileUpEvent;
		Dev_TileType.TileSelectEvent -= TileSelectEvent;
	}

	/// <summary>
	/// Size types 1 to 5 pick boards of 48, 63, 80, 120 and 168 tiles and allocate a tileData array
	/// of the same length, and any other value leaves both unchanged. With the row widths 6, 7, 8,
	/// 10 and 12 used by TileUpChange and TileDownChange, these boards have 8, 9, 10, 12 and 14
	/// rows. Each grid parent needs at least that many children.
	/// </summary>
	public void TileSizeTypeList (int tileSizeType)
	{
		if (tileSizeType == 1) {
			tiletypes = new Dev_TileType[48];
			mapToolMgr.mapData.tileData = new sbyte[48];

			for (int i = 0; i < tiletypes.Length; i++) {
				tiletypes[i] = tiles[0].transform.GetChild (i).GetComponent<Dev_TileType> ();
			}

		} else if (tileSizeType == 2) {
			tiletypes = new Dev_TileType[63];
			mapToolMgr.mapData.tileData = new sbyte[63];

			for (int i = 0; i < tiletypes.Length; i++) {
				tiletypes[i] = tiles[1].transform.GetChild (i).GetComponent<Dev_TileType> ();
			}

		} else if (tileSizeType == 3) {
			tiletypes = new Dev_TileType[80];
			mapToolMgr.mapData.tileData = new sbyte[80];

			for (int i = 0; i < tiletypes.Length; i++) {
				tiletypes[i] = tiles[2].transform.GetChild (i).GetComponent<Dev_TileType> ();
			}

		} else if (tileSizeType == 4) {
			tiletypes = new Dev_TileType[120];
			mapToolMgr.mapData.tileData = new sbyte[120];

			for (int i = 0; i < tiletypes.Length; i++) {
				tiletypes[i] = tiles[3].transform.GetChild (i).GetComponent<Dev_TileType> ();
			}
		} else if (tileSizeType == 5) {
			tiletypes = new Dev_TileType[168];
			mapToolMgr.mapData.tileData = new sbyte[168];

			for (int i = 0; i < tiletypes.Length; i++) {
				tiletypes[i] = tiles[4].transform.GetChild (i).GetComponent<Dev_TileType> ();
			}
		}
	}

	/// <summary>
	/// Setting upTileType to the pressed type means that a release with no select event in between
	/// sees equal types and makes no move.
	/// </summary>
	void TileDownEvent (int tileNum, int tileTypeNum)
	{
		downTileNum = tileNum;
		downTileType = tileTypeNum;

		upTileType = tileTypeNum;

		tileSetScale(downTileNum, false);
	}

	/// <summary>
	/// Tweens the tile's scale over 0.1 seconds, down to 0.85 on press and back to 1 on release.
	/// </summary>
	void tileSetScale (int tileNum, bool isUp)
	{
		if (isUp) {
			LeanTween.scale (tiletypes [tileNum].GetComponent<RectTransform> (), new Vector3 (1, 1, 1), 0.1f);
		} else {
			LeanTween.scale (tiletypes [tileNum].GetComponent<RectTransform> (), new Vector3 (0.85f, 0.85f, 1), 0.1f);
		}
	}

	void TileUpEvent ()
	{
		tileSetScale (downTileNum, true);

		// A move needs the two types to differ, no spread in progress and a non-zero target type.
		// The target tile takes the source colour at once, but its tileType changes only inside
		// TileChange after a 0.1 second delay.
		if (upTileType != downTileType && isTileChange) {
			if (upTileType != 0) {
				tiletypes [upTileNum].GetComponent<Image> ().color = tiletypes [downTileNum].GetComponent<Image> ().color;
				StartCoroutine (TileChange (downTileNum, upTileNum, upTileChangeType));
				isTileChange = false;
				// Records the move for hints and disables button 3 until ClearCheck enables it
				// again.
				MapDataManager.Instance.HintListAdd (downTileNum, upTileNum);

				mapToolMgr.uiButton [3].GetComponent<Button> ().interactable = false;
			}
		} else if (upTileType == downTileType) {
		}
	}

	void TileSelectEvent (int tileNum, int tileTypeNum, int colorChangeType)
	{
		upTileNum = tileNum;
		upTileType = tileTypeNum;
		upTileChangeType = colorChangeType;
	}

	/// <summary>
	/// Carries out one spread step. It counts itself as started at once, waits 0.1 seconds, starts
	/// the neighbour checks that colorChangeType allows, and then gives nextTile the source type.
	/// The checks run before that assignment, so they compare neighbours against nextTile's old
	/// type. Cases: 0 checks all four directions, 1 skips up, 2 skips down, 3 skips left, 4 skips
	/// right, 5 checks right and down, 6 checks left and down, 7 checks right and up, and 8 checks
	/// left and up. Any other value checks nothing and leaves the type unchanged.
	/// </summary>
	IEnumerator TileChange (int startTile, int nextTile, int colorChangeType)
	{
		tileChangeCount1++;

		yield return new WaitForSeconds (0.1f);

		if (colorChangeType == 0) {
			StartCoroutine (TileLeftChange (startTile, nextTile));
			StartCoroutine (TileRightChange (startTile, nextTile));
			StartCoroutine (TileUpChange (startTile, nextTile));
			StartCoroutine (TileDownChange (startTile, nextTile));
			tiletypes [nextTile].tileType = tiletypes [startTile].tileType;
		} else if (colorChangeType == 1) {
			StartCoroutine (TileLeftChange (startTile, nextTile));
			StartCoroutine (TileRightChange (startTile, nextTile));
			StartCoroutine (TileDownChange (startTile, nextTile));
			tiletypes [nextTile].tileType = tiletypes [startTile].tileType;
		} else if (colorChangeType == 2) {
			StartCoroutine (TileLeftChange (startTile, nextTile));
			StartCoroutine (TileRightChange (startTile, nextTile));
			StartCoroutine (TileUpChange (startTile, nextTile));
			tiletypes [nextTile].tileType = tiletypes [startTile].tileType;
		} else if (colorChangeType == 3) {
			StartCoroutine (TileRightChange (startTile, nextTile));
			StartCoroutine (TileUpChange (startTile, nextTile));
			StartCoroutine (TileDownChange (startTile, nextTile));
			tiletypes [nextTile].tileType = tiletypes [startTile].tileType;
		} else if (colorChangeType == 4) {
			StartCoroutine (TileLeftChange (startTile, nextTile));
			StartCoroutine (TileUpChange (startTile, nextTile));
			StartCoroutine (TileDownChange (startTile, nextTile));
			tiletypes [nextTile].tileType = tiletypes [startTile].tileType;
		} else if (colorChangeType == 5) {
			StartCoroutine (TileRightChange (startTile, nextTile));
			StartCoroutine (TileDownChange (startTile, nextTile));
			tiletypes [nextTile].tileType = tiletypes [startTile].tileType;
		} else if (colorChangeType == 6) {
			StartCoroutine (TileLeftChange (startTile, nextTile));
			StartCoroutine (TileDownChange (startTile, nextTile));
			tiletypes [nextTile].tileType = tiletypes [startTile].tileType;
		} else if (colorChangeType == 7) {
			StartCoroutine (TileRightChange (startTile, nextTile));
			StartCoroutine (TileUpChange (startTile, nextTile));
			tiletypes [nextTile].tileType = tiletypes [startTile].tileType;
		} else if (colorChangeType == 8) {
			StartCoroutine (TileLeftChange (startTile, nextTile));
			StartCoroutine (TileUpChange (startTile, nextTile));
			tiletypes [nextTile].tileType = tiletypes [startTile].tileType;
		} 

		// A started coroutine runs to its first yield at once, so nested steps started above have
		// already raised tileChangeCount1. Example: the first step starts two neighbour steps, so
		// count1 goes from 1 to 3 while count2 becomes 1, and ClearCheck waits until both nested
		// steps finish at 3 and 3.
		tileChangeCount2++;

		ClearCheck ();

		yield return 0;
	}

	/// <summary>
	/// The left neighbour is one index lower. It joins when it has nextTile's type and does not
	/// already have the source type, and that second test stops the spread at tiles that already
	/// match. A joining tile is recoloured at once, pulsed, and passed to a new TileChange step
	/// with its own change type.
	/// </summary>
	IEnumerator TileLeftChange (int startTile, int nextTile)
	{
		if (tiletypes [nextTile - 1].tileType == tiletypes [nextTile].tileType && tiletypes [nextTile - 1].tileType != tiletypes [startTile].tileType) {
			tiletypes [nextTile - 1].GetComponent<Image> ().color = tiletypes [startTile].GetComponent<Image> ().color;
			StartCoroutine (TileScaleAnimation(tiletypes[nextTile - 1].GetComponent<RectTransform>()));

			StartCoroutine (TileChange (startTile, nextTile - 1, tiletypes [nextTile - 1].GetColorChangeType ()));
		}

		yield return 0;
	}

	IEnumerator TileRightChange (int startTile, int nextTile)
	{
		if (tiletypes [nextTile + 1].tileType == tiletypes [nextTile].tileType && tiletypes [nextTile + 1].tileType != tiletypes [startTile].tileType) {
			tiletypes [nextTile + 1].GetComponent<Image> ().color = tiletypes [startTile].GetComponent<Image> ().color;
			StartCoroutine (TileScaleAnimation(tiletypes[nextTile + 1].GetComponent<RectTransform>()));

			StartCoroutine (TileChange (startTile, nextTile + 1, tiletypes [nextTile + 1].GetColorChangeType ()));
		}

		yield return 0;
	}

	/// <summary>
	/// Up is the index minus the row width for the current size type, which is 6, 7, 8, 10 or 12.
	/// Example: on size type 3, tile 19 has up 11, down 27, left 18 and right 20. An unknown size
	/// type checks nothing.
	/// </summary>
	IEnumerator TileUpChange (int startTile, int nextTile)
	{
		if (mapToolMgr.mapData.sizeType == 1) {
			if (tiletypes [nextTile - 6].tileType == tiletypes [nextTile].tileType && tiletypes [nextTile - 6].tileType != tiletypes [startTile].tileType) {
				tiletypes [nextTile - 6].GetComponent<Image> ().color = tiletypes [startTile].GetComponent<Image> ().color;
				StartCoroutine (TileChange (startTile, nextTile - 6, tiletypes [nextTile - 6].GetColorChangeType ()));

				StartCoroutine (TileScaleAnimation(tiletypes[nextTile - 6].GetComponent<RectTransform>()));
			}
		} else if (mapToolMgr.mapData.sizeType == 2) {
			if (tiletypes [nextTile - 7].tileType == tiletypes [nextTile].tileType && tiletypes [nextTile - 7].tileType != tiletypes [startTile].tileType) {
				tiletypes [nextTile - 7].GetComponent<Image> ().color = tiletypes [startTile].GetComponent<Image> ().color;
				StartCoroutine (TileChange (startTile, nextTile - 7, tiletypes [nextTile - 7].GetColorChangeType ()));

				StartCoroutine (TileScaleAnimation(tiletypes[nextTile - 7].GetComponent<RectTransform>()));
			}
		} else if (mapToolMgr.mapData.sizeType == 3) {
			if (tiletypes [nextTile - 8].tileType == tiletypes [nextTile].tileType && tiletypes [nextTile - 8].tileType != tiletypes [startTile].tileType) {
				tiletypes [nextTile - 8].GetComponent<Image> ().color = tiletypes [startTile].GetComponent<Image> ().color;
				StartCoroutine (TileChange (startTile, nextTile - 8, tiletypes [nextTile - 8].GetColorChangeType ()));

				StartCoroutine (TileScaleAnimation(tiletypes[nextTile - 8].GetComponent<RectTransform>()));
			}
		} else if (mapToolMgr.mapData.sizeType == 4) {
			if (tiletypes [nextTile - 10].tileType == tiletypes [nextTile].tileType && tiletypes [nextTile - 10].tileType != tiletypes [startTile].tileType) {
				tiletypes [nextTile - 10].GetComponent<Image> ().color = tiletypes [startTile].GetComponent<Image> ().color;
				StartCoroutine (TileChange (startTile, nextTile - 10, tiletypes [nextTile - 10].GetColorChangeType ()));

				StartCoroutine (TileScaleAnimation(tiletypes[nextTile - 10].GetComponent<RectTransform>()));
			}
		} else if (mapToolMgr.mapData.sizeType == 5) {
			if (tiletypes [nextTile - 12].tileType == tiletypes [nextTile].tileType && tiletypes [nextTile - 12].tileType != tiletypes [startTile].tileType) {
				tiletypes [nextTile - 12].GetComponent<Image> ().color = tiletypes [startTile].GetComponent<Image> ().color;
				StartCoroutine (TileChange (startTile, nextTile - 12, tiletypes [nextTile - 12].GetColorChangeType ()));

				StartCoroutine (TileScaleAnimation(tiletypes[nextTile - 12].GetComponent<RectTransform>()));
			}
		}

		yield return 0;
	}

	/// <summary>
	/// Mirrors TileUpChange but adds the row width, using the same joining test and recolouring.
	/// </summary>
	IEnumerator TileDownChange (int startTile, int nextTile)
	{
		if (mapToolMgr.mapData.sizeType == 1) {
			if (tiletypes [nextTile + 6].tileType == tiletypes [nextTile].tileType && tiletypes [nextTile + 6].tileType != tiletypes [startTile].tileType) {
				tiletypes [nextTile + 6].GetComponent<Image> ().color = tiletypes [startTile].GetComponent<Image> ().color;

				StartCoroutine (TileScaleAnimation(tiletypes[nextTile + 6].GetComponent<RectTransform>()));
				StartCoroutine (TileChange (startTile, nextTile + 6, tiletypes [nextTile + 6].GetColorChangeType ()));
			}

		} else if (mapToolMgr.mapData.sizeType == 2) {
			if (tiletypes [nextTile + 7].tileType == tiletypes [nextTile].tileType && tiletypes [nextTile + 7].tileType != tiletypes [startTile].tileType) {
				tiletypes [nextTile + 7].GetComponent<Image> ().color = tiletypes [startTile].GetComponent<Image> ().color;

				StartCoroutine (TileScaleAnimation(tiletypes[nextTile + 7].GetComponent<RectTransform>()));
				StartCoroutine (TileChange (startTile, nextTile + 7, tiletypes [nextTile + 7].GetColorChangeType ()));
			}
		} else if (mapToolMgr.mapData.sizeType == 3) {
			if (tiletypes [nextTile + 8].tileType == tiletypes [nextTile].tileType && tiletypes [nextTile + 8].tileType != tiletypes [startTile].tileType) {
				tiletypes [nextTile + 8].GetComponent<Image> ().color = tiletypes [startTile].GetComponent<Image> ().color;

				StartCoroutine (TileScaleAnimation(tiletypes[nextTile + 8].GetComponent<RectTransform>()));
				StartCoroutine (TileChange (startTile, nextTile + 8, tiletypes [nextTile + 8].GetColorChangeType ()));
			}
		} else if (mapToolMgr.mapData.sizeType == 4) {
			if (tiletypes [nextTile + 10].tileType == tiletypes [nextTile].tileType && tiletypes [nextTile + 10].tileType != tiletypes [startTile].tileType) {
				tiletypes [nextTile + 10].GetComponent<Image> ().color = tiletypes [startTile].GetComponent<Image> ().color;

				StartCoroutine (TileScaleAnimation(tiletypes[nextTile + 10].GetComponent<RectTransform>()));
				StartCoroutine (TileChange (startTile, nextTile + 10, tiletypes [nextTile + 10].GetColorChangeType ()));
			}
		} else if (mapToolMgr.mapData.sizeType == 5) {
			if (tiletypes [nextTile + 12].tileType == tiletypes [nextTile].tileType && tiletypes [nextTile + 12].tileType != tiletypes [startTile].tileType) {
				tiletypes [nextTile + 12].GetComponent<Image> ().color = tiletypes [startTile].GetComponent<Image> ().color;

				StartCoroutine (TileScaleAnimation(tiletypes[nextTile + 12].GetComponent<RectTransform>()));
				StartCoroutine (TileChange (startTile, nextTile + 12, tiletypes [nextTile + 12].GetColorChangeType ()));
			}
		}

		yield return 0;
	}

	/// <summary>
	/// Pulses the tile down to 0.8 and back to 1, which takes about 0.2 seconds in total.
	/// </summary>
	IEnumerator TileScaleAnimation(RectTransform target)
	{
		LeanTween.scale (target, new Vector3 (0.8f, 0.8f, 1), 0.1f);

		yield return new WaitForSeconds(0.1f);

		LeanTween.scale (target, new Vector3 (1, 1, 1), 0.1f);
	}

	/// <summary>
	/// Returns how many of the five named colours appear on the board, from 0 to 5. Tile types
	/// outside those five are not counted. The summing loop clears the flags so the next call
	/// starts fresh.
	/// </summary>
	private int GamePlayClearCheck ()
	{
		int result = 0;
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

		for (int i = 0; i < 5; i++) {
			result += isTileTypeClearCheck [i];
			isTileTypeClearCheck [i] = 0;
		}

		return result;
	}

	/// <summary>
	/// Runs only when every started step has finished. It then resets the counters, unlocks moves
	/// and button 3, and judges the board.
	/// </summary>
	public void ClearCheck ()
	{
		if (tileChangeCount1 == tileChangeCount2) {
			tileChangeCount2 = 0;
			tileChangeCount1 = 0;

			isTileChange = true;
			mapToolMgr.uiButton [3].GetComponent<Button> ().interactable = true;


			// If the target colour no longer appears on any tile, the move fails, which resets the
			// tile data and triggers the shake effect.
			if (FailCheck ()) {
				mapToolMgr.TileDataReset (true);
				GetComponent<TileEffect> ().IsFail = true;
				GetComponent<TileEffect> ().shake = 1;

			} else {
				// Otherwise the move is counted in mapData.clearCount and shown on screen.
				mapToolMgr.mapData.clearCount += 1;
				clearCount.text = mapToolMgr.mapData.clearCount.ToString ();

				// With fewer than two named colours left and the target colour present, the board
				// is solved: the effect animation plays, the save panel opens after one second,
				// and the return skips the rest.
				if (GamePlayClearCheck () < 2) {
					for (int i = 0; i < tiletypes.Length; i++) {
						if (tiletypes [i].tileType == mapToolMgr.mapData.targetColorType) {
							GetComponent<TileEffect> ().TileAnimation ();
							StartCoroutine (SavePanelSetActive (true));
							return;
						}
					}


					mapToolMgr.TileDataReset (true);
					GetComponent<TileEffect> ().IsFail = true;
					GetComponent<TileEffect> ().shake = 1;
				}
			}
		}
	}

	/// <summary>
	/// Passing true waits one second and then shows the panel, while false hides it at once.
	/// </summary>
	public IEnumerator SavePanelSetActive (bool isActive)
	{
		if(isActive)
		{
			yield return new WaitForSeconds (1);
			savePanel.SetActive(true);
		}else {
			savePanel.SetActive(false);
		}
		yield return 0;
	}

	/// <summary>
	/// Returns true when no tile has the target colour type, which is also the result when
	/// tiletypes is empty.
	/// </summary>
	private bool FailCheck ()
	{
		for (int i = 0; i < tiletypes.Length; i++) {
			if (tiletypes [i].tileType == mapToolMgr.mapData.targetColorType) {
				return false;
			}
		}
		return true;
	}
}
