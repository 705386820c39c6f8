/*
 * Runs a tile-recolouring puzzle board. Dragging from one tile onto a tile of a different type
 * counts as a move, driven by the static down, select and up events that Main_TileType raises. The
 * move spreads the pressed tile's type outward from the target through same-typed neighbours,
 * using chained coroutines over one row-major tile array whose row width comes from the map's size
 * type. Two counters track spread steps started and finished, and ClearCheck acts only when they
 * match: it reopens input and decides clear, fail or continue for the current map mode. A hint
 * mode saves the board, turns off tile input and replays stored moves one at a time.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class GamePlay : MonoBehaviour
{
	/// <summary>
	/// Gate for new moves. TileUpEvent clears it when a move starts, and ClearCheck sets it again
	/// only after every spread step has finished, so a second drag during a cascade makes no move.
	/// </summary>
	private bool isTileChange = true;

	/// <summary>
	/// Scratch flags for GamePlayClearCheck, one per tracked colour in the order red, black,
	/// yellow, blue, green. They are set to 1 during a scan and zeroed while being summed, so they
	/// hold all zeros between calls.
	/// </summary>
	private int[] isTileTypeClearCheck = new int[5];

	/// <summary>
	/// Five RGB colours built by ColorTypeSetting from a colour package, plus a nearly transparent
	/// white in slot 0.
	/// </summary>
	private Vector4[] hintColorPackage = new Vector4[6];

	/// <summary>
	/// True while no hint step is spreading. NextHintStep clears it, and ClearCheck sets it again
	/// in hint mode once that step's spread ends. PreviousHintStep and the 'HintEnd' message both
	/// require it to be true.
	/// </summary>
	public bool isHintDelay = true;

	/// <summary>
	/// Read only in base mode: a first one-clear for the stage is recorded only while this is true.
	/// </summary>
	public bool isOneClear = true;

	/// <summary>
	/// Tutorial hooks raised only when the current chapter is 1 and the stage is below 5. They are
	/// invoked without a null check, so in those stages a handler must be subscribed.
	/// </summary>
	public static event GamePlay.Tu_TileTouchDownEvent tu_TileDownEvent;

	public static event GamePlay.Tu_TileTouchUpEvent tu_TileUpEvent;

	public static event GamePlay.Tu_TileChangeEvent tu_TileChangeEvent;

	public static event GamePlay.Tu_ClearEvent tu_ClearEvent;

	public static event GamePlay.Tu_FailEvent tu_FailEvent;

	/// <summary>
	/// Subscribes to the tile input events and caches the resting positions of the two shakeable
	/// images, so that Update can put them back after a shake.
	/// </summary>
	private void Start()
	{
		Main_TileType.TileDownEvent += this.TileDownEvent;
		Main_TileType.TileUpEvent += this.TileUpEvent;
		Main_TileType.TileSelectEvent += this.TileSelectEvent;
		this.originalPos = this.clearImage.localPosition;
		this.countOriginalPos = this.countImage.localPosition;
	}

	/// <summary>
	/// While shake is above zero, the chosen image is moved each frame to its resting position plus
	/// a random point inside a sphere of radius 6. Shake drops by deltaTime each frame, so a start
	/// value of 1 lasts about one second. When it runs out, the image returns to its cached
	/// position and the shake state is cleared.
	/// </summary>
	private void Update()
	{
		if (this.isShake)
		{
			if (this.shake > 0f)
			{
				if (this.shakeTarget == 1)
				{
					this.clearImage.localPosition = this.originalPos + UnityEngine.Random.insideUnitSphere * 6f;
				}
				else if (this.shakeTarget == 2)
				{
					this.countImage.localPosition = this.countOriginalPos + UnityEngine.Random.insideUnitSphere * 6f;
				}
				this.shake -= UnityEngine.Time.deltaTime * 1f;
				return;
			}
			// Clamps any overshoot from the last frame, e.g. 0.01 - 0.016 = -0.006 becomes 0.
			this.shake = 0f;
			if (this.shakeTarget == 1)
			{
				this.clearImage.localPosition = this.originalPos;
			}
			else if (this.shakeTarget == 2)
			{
				this.countImage.localPosition = this.countOriginalPos;
			}
			this.isShake = false;
			this.shakeTarget = 0;
		}
	}

	/// <summary>
	/// The Main_TileType events are static and hold delegates bound to this instance. The handlers
	/// must be removed here, or raising those events later would call into a destroyed component.
	/// </summary>
	public void OnDestroy()
	{
		Main_TileType.TileDownEvent -= this.TileDownEvent;
		Main_TileType.TileUpEvent -= this.TileUpEvent;
		Main_TileType.TileSelectEvent -= this.TileSelectEvent;
	}

	/// <summary>
	/// Clears the drag and move state between plays. upTileNum goes back to 0, which is the tile
	/// TileSelectEvent rescales first on the next drag. counting restarts the move tally used in
	/// ClearCheck.
	/// </summary>
	public void ValueReset()
	{
		this.downTileNum = 0;
		this.downTileType = 0;
		this.upTileNum = 0;
		this.upTileType = 0;
		this.upTileChangeType = 0;
		this.counting = 0;
	}

	/// <summary>
	/// Fills tiletypes from the children of the board object for the given size type, taking child
	/// 0 upward in order. Size types 1 to 5 give 48, 63, 80, 120 and 168 tiles; any other value
	/// leaves the array untouched. The child order defines the tile numbers that the neighbour
	/// strides in TileUpChange and TileDownChange depend on. The size type passed here must match
	/// mapData.sizeType.
	/// </summary>
	public void TileDataTypeInit(int tileSizeType)
	{
		if (tileSizeType == 1)
		{
			// Size type 1: 6 columns by 8 rows, so the up and down neighbours are 6 apart.
			this.tiletypes = new Main_TileType[48];
			for (int i = 0; i < this.tiletypes.Length; i++)
			{
				this.tiletypes[i] = this.tileSizeTypeObject[0].transform.GetChild(i).GetComponent<Main_TileType>();
			}
			return;
		}
		if (tileSizeType == 2)
		{
			// Size type 2: 7 columns by 9 rows, stride 7.
			this.tiletypes = new Main_TileType[63];
			for (int j = 0; j < this.tiletypes.Length; j++)
			{
				this.tiletypes[j] = this.tileSizeTypeObject[1].transform.GetChild(j).GetComponent<Main_TileType>();
			}
			return;
		}
		if (tileSizeType == 3)
		{
			// Size type 3: 8 columns by 10 rows, stride 8.
			this.tiletypes = new Main_TileType[80];
			for (int k = 0; k < this.tiletypes.Length; k++)
			{
				this.tiletypes[k] = this.tileSizeTypeObject[2].transform.GetChild(k).GetComponent<Main_TileType>();
			}
			return;
		}
		if (tileSizeType == 4)
		{
			// Size type 4: 10 columns by 12 rows, stride 10.
			this.tiletypes = new Main_TileType[120];
			for (int l = 0; l < this.tiletypes.Length; l++)
			{
				this.tiletypes[l] = this.tileSizeTypeObject[3].transform.GetChild(l).GetComponent<Main_TileType>();
			}
			return;
		}
		if (tileSizeType == 5)
		{
			// Size type 5: 12 columns by 14 rows, stride 12.
			this.tiletypes = new Main_TileType[168];
			for (int m = 0; m < this.tiletypes.Length; m++)
			{
				this.tiletypes[m] = this.tileSizeTypeObject[4].transform.GetChild(m).GetComponent<Main_TileType>();
			}
		}
	}

	/// <summary>
	/// Starts a drag: records the pressed tile and shrinks it to 0.85. upTileType is set to the
	/// same type, so releasing without selecting another tile reads as a same-type drop and
	/// TileUpEvent makes no move.
	/// </summary>
	private void TileDownEvent(int tileNum, int tileTypeNum)
	{
		this.downTileNum = tileNum;
		this.downTileType = tileTypeNum;
		this.upTileType = tileTypeNum;
		this.tileSetScale(this.downTileNum, false);
		if (UserData.Instance.nowChater == 1 && UserData.Instance.nowStage < 5)
		{
			GamePlay.tu_TileDownEvent();
		}
	}

	/// <summary>
	/// Ends a drag and scales the pressed tile back to 1. A move happens only when three things
	/// hold: the last selected tile differs in type from the pressed one, it is not NONE, and no
	/// earlier spread is running. Example: press a red tile, drag onto a blue one and release. The
	/// blue tile shows red at once, its type changes 0.05 s later inside TileChange, and the
	/// remaining move count drops by one.
	/// </summary>
	private void TileUpEvent()
	{
		if (UserData.Instance.nowChater == 1 && UserData.Instance.nowStage < 5)
		{
			GamePlay.tu_TileUpEvent();
		}
		this.tileSetScale(this.downTileNum, true);
		if (this.upTileType != this.downTileType && this.isTileChange)
		{
			if (this.upTileType != Main_TileType.Type.NONE)
			{
				// The colour is copied now for immediate feedback; the target's tileType only
				// changes inside TileChange.
				this.tiletypes[this.upTileNum].GetComponent<Image>().color = this.tiletypes[this.downTileNum].GetComponent<Image>().color;
				base.StartCoroutine(this.TileChange(this.downTileNum, this.upTileNum, this.upTileChangeType));
				// Blocks further moves here, and further touches through touchNonePanel, until
				// ClearCheck sees that the spread is done.
				this.isTileChange = false;
				this._clearCount--;
				this.clearCountText.text = this._clearCount.ToString();
				this.touchNonePanel.SetActive(true);
				// Undoes the 1.2 enlargement that TileSelectEvent gave the target.
				LeanTween.scale(this.tiletypes[this.upTileNum].GetComponent<RectTransform>(), new Vector3(1f, 1f, 1f), 0.1f);
				// The best-count display drops only for player moves, not during hint mode.
				if (this.isBestClearCount && !this.isHintMode)
				{
					this.bestClearCount--;
					this.bestClrarCountText.text = this.bestClearCount.ToString();
				}
				if (UserData.Instance.nowChater == 1 && UserData.Instance.nowStage < 5)
				{
					GamePlay.tu_TileChangeEvent();
				}
			}
		}
	}

	/// <summary>
	/// Called as the pointer moves onto a tile. The previously selected tile is scaled back to 1
	/// before the new one is recorded. The new tile grows to 1.2 only if it would be a valid
	/// target: a different type from the pressed tile and not NONE. colorChangeType is kept for
	/// TileChange to choose the spread directions.
	/// </summary>
	private void TileSelectEvent(int tileNum, int tileTypeNum, int colorChangeType)
	{
		LeanTween.scale(this.tiletypes[this.upTileNum].GetComponent<RectTransform>(), new Vector3(1f, 1f, 1f), 0.1f);
		this.upTileNum = tileNum;
		this.upTileType = tileTypeNum;
		this.upTileChangeType = colorChangeType;
		if (this.upTileType != this.downTileType && this.upTileType != Main_TileType.Type.NONE)
		{
			LeanTween.scale(this.tiletypes[tileNum].GetComponent<RectTransform>(), new Vector3(1.2f, 1.2f, 1f), 0.1f);
		}
	}

	/// <summary>
	/// Tweens a tile to full size when isUp is true and to 0.85 otherwise, over 0.1 s.
	/// </summary>
	private void tileSetScale(int tileNum, bool isUp)
	{
		if (isUp)
		{
			LeanTween.scale(this.tiletypes[tileNum].GetComponent<RectTransform>(), new Vector3(1f, 1f, 1f), 0.1f);
			return;
		}
		LeanTween.scale(this.tiletypes[tileNum].GetComponent<RectTransform>(), new Vector3(0.85f, 0.85f, 1f), 0.1f);
	}

	/// <summary>
	/// One step of the flood spread. tileChangeCount1 rises before the first yield, so a step
	/// counts as started the moment StartCoroutine is called; tileChangeCount2 rises at the end.
	/// colorChangeType selects which neighbours are checked, leaving out directions that would
	/// leave the grid. 0 checks all four, and 1 to 4 drop up, down, left and right respectively.
	/// The corner cases drop two sides: 5 checks right and down, 6 left and down, 7 right and up, 8
	/// left and up.
	/// </summary>
	private IEnumerator TileChange(int startTile, int nextTile, int colorChangeType)
	{
		this.tileChangeCount1++;
		yield return new WaitForSeconds(0.05f);
		// Every branch skips everything if the tile already has the start tile's type, so reaching
		// a converted tile again ends the spread there.
		if (colorChangeType == 0)
		{
			if (this.tiletypes[nextTile].tileType != this.tiletypes[startTile].tileType)
			{
				base.StartCoroutine(this.TileLeftChange(startTile, nextTile));
				base.StartCoroutine(this.TileRightChange(startTile, nextTile));
				base.StartCoroutine(this.TileUpChange(startTile, nextTile));
				base.StartCoroutine(this.TileDownChange(startTile, nextTile));
				SoundManager.Instance.GamePlay(this.tileSound);
				// This assignment must stay after the neighbour coroutines are started.
				// StartCoroutine runs each of them up to its first yield immediately, so they
				// compare their neighbour with this tile's old type. Setting the type first would
				// make every neighbour test fail and stop the spread at a single tile.
				this.tiletypes[nextTile].tileType = this.tiletypes[startTile].tileType;
			}
		}
		else if (colorChangeType == 1)
		{
			if (this.tiletypes[nextTile].tileType != this.tiletypes[startTile].tileType)
			{
				base.StartCoroutine(this.TileLeftChange(startTile, nextTile));
				base.StartCoroutine(this.TileRightChange(startTile, nextTile));
				base.StartCoroutine(this.TileDownChange(startTile, nextTile));
				SoundManager.Instance.GamePlay(this.tileSound);
				this.tiletypes[nextTile].tileType = this.tiletypes[startTile].tileType;
			}
		}
		else if (colorChangeType == 2)
		{
			if (this.tiletypes[nextTile].tileType != this.tiletypes[startTile].tileType)
			{
				base.StartCoroutine(this.TileLeftChange(startTile, nextTile));
				base.StartCoroutine(this.TileRightChange(startTile, nextTile));
				base.StartCoroutine(this.TileUpChange(startTile, nextTile));
				SoundManager.Instance.GamePlay(this.tileSound);
				this.tiletypes[nextTile].tileType = this.tiletypes[startTile].tileType;
			}
		}
		else if (colorChangeType == 3)
		{
			if (this.tiletypes[nextTile].tileType != this.tiletypes[startTile].tileType)
			{
				base.StartCoroutine(this.TileRightChange(startTile, nextTile));
				base.StartCoroutine(this.TileUpChange(startTile, nextTile));
				base.StartCoroutine(this.TileDownChange(startTile, nextTile));
				SoundManager.Instance.GamePlay(this.tileSound);
				this.tiletypes[nextTile].tileType = this.tiletypes[startTile].tileType;
			}
		}
		else if (colorChangeType == 4)
		{
			if (this.tiletypes[nextTile].tileType != this.tiletypes[startTile].tileType)
			{
				base.StartCoroutine(this.TileLeftChange(startTile, nextTile));
				base.StartCoroutine(this.TileUpChange(startTile, nextTile));
				base.StartCoroutine(this.TileDownChange(startTile, nextTile));
				SoundManager.Instance.GamePlay(this.tileSound);
				this.tiletypes[nextTile].tileType = this.tiletypes[startTile].tileType;
			}
		}
		else if (colorChangeType == 5)
		{
			if (this.tiletypes[nextTile].tileType != this.tiletypes[startTile].tileType)
			{
				base.StartCoroutine(this.TileRightChange(startTile, nextTile));
				base.StartCoroutine(this.TileDownChange(startTile, nextTile));
				SoundManager.Instance.GamePlay(this.tileSound);
				this.tiletypes[nextTile].tileType = this.tiletypes[startTile].tileType;
			}
		}
		else if (colorChangeType == 6)
		{
			if (this.tiletypes[nextTile].tileType != this.tiletypes[startTile].tileType)
			{
				base.StartCoroutine(this.TileLeftChange(startTile, nextTile));
				base.StartCoroutine(this.TileDownChange(startTile, nextTile));
				SoundManager.Instance.GamePlay(this.tileSound);
				this.tiletypes[nextTile].tileType = this.tiletypes[startTile].tileType;
			}
		}
		else if (colorChangeType == 7)
		{
			if (this.tiletypes[nextTile].tileType != this.tiletypes[startTile].tileType)
			{
				base.StartCoroutine(this.TileRightChange(startTile, nextTile));
				base.StartCoroutine(this.TileUpChange(startTile, nextTile));
				SoundManager.Instance.GamePlay(this.tileSound);
				this.tiletypes[nextTile].tileType = this.tiletypes[startTile].tileType;
			}
		}
		else if (colorChangeType == 8 && this.tiletypes[nextTile].tileType != this.tiletypes[startTile].tileType)
		{
			base.StartCoroutine(this.TileLeftChange(startTile, nextTile));
			base.StartCoroutine(this.TileUpChange(startTile, nextTile));
			SoundManager.Instance.GamePlay(this.tileSound);
			this.tiletypes[nextTile].tileType = this.tiletypes[startTile].tileType;
		}
		// Example: a move that reaches two neighbours starts three steps, so tileChangeCount1 is 3
		// before the first step gets here with tileChangeCount2 = 1. The neighbours later bring
		// tileChangeCount2 to 2 and then 3, and only that last ClearCheck call does any work.
		this.tileChangeCount2++;
		this.ClearCheck();
		yield return 0;
		yield break;
	}

	/// <summary>
	/// Checks the tile at nextTile - 1. It joins the spread only if it still has the same type as
	/// nextTile (the region being replaced) and does not yet have the start type. It then takes the
	/// start colour, fades in, pulses in scale and starts its own TileChange with its own
	/// colorChangeType. The index stays in range only if colorChangeType leaves Left out for
	/// first-column tiles.
	/// </summary>
	private IEnumerator TileLeftChange(int startTile, int nextTile)
	{
		if (this.tiletypes[nextTile - 1].tileType == this.tiletypes[nextTile].tileType && this.tiletypes[nextTile - 1].tileType != this.tiletypes[startTile].tileType)
		{
			this.tiletypes[nextTile - 1].GetComponent<Image>().color = this.tiletypes[startTile].GetComponent<Image>().color;
			// Keeps the start tile's RGB but begins at alpha effColor, which the next line tweens
			// to 1 over effTime.
			this.tiletypes[nextTile - 1].GetComponent<Image>().color = new Vector4(this.tiletypes[startTile].GetComponent<Image>().color.r, this.tiletypes[startTile].GetComponent<Image>().color.g, this.tiletypes[startTile].GetComponent<Image>().color.b, this.effColor);
			LeanTween.alpha(this.tiletypes[nextTile - 1].GetComponent<RectTransform>(), 1f, this.effTime);
			base.StartCoroutine(this.TileScaleAnimation(this.tiletypes[nextTile - 1].GetComponent<RectTransform>()));
			base.StartCoroutine(this.TileChange(startTile, nextTile - 1, this.tiletypes[nextTile - 1].GetColorChangeType()));
		}
		yield return 0;
		yield break;
	}

	/// <summary>
	/// Same rule as TileLeftChange, applied to nextTile + 1. colorChangeType must leave Right out
	/// for last-column tiles. Otherwise the index wraps to the first tile of the next row or, at
	/// the final tile, runs past the array.
	/// </summary>
	private IEnumerator TileRightChange(int startTile, int nextTile)
	{
		if (this.tiletypes[nextTile + 1].tileType == this.tiletypes[nextTile].tileType && this.tiletypes[nextTile + 1].tileType != this.tiletypes[startTile].tileType)
		{
			this.tiletypes[nextTile + 1].GetComponent<Image>().color = this.tiletypes[startTile].GetComponent<Image>().color;
			this.tiletypes[nextTile + 1].GetComponent<Image>().color = new Vector4(this.tiletypes[startTile].GetComponent<Image>().color.r, this.tiletypes[startTile].GetComponent<Image>().color.g, this.tiletypes[startTile].GetComponent<Image>().color.b, this.effColor);
			LeanTween.alpha(this.tiletypes[nextTile + 1].GetComponent<RectTransform>(), 1f, this.effTime);
			base.StartCoroutine(this.TileScaleAnimation(this.tiletypes[nextTile + 1].GetComponent<RectTransform>()));
			base.StartCoroutine(this.TileChange(startTile, nextTile + 1, this.tiletypes[nextTile + 1].GetColorChangeType()));
		}
		yield return 0;
		yield break;
	}

	/// <summary>
	/// Same rule, applied to the tile one row above, found by subtracting the row width for
	/// mapData.sizeType: 6, 7, 8, 10 or 12. Example on size type 3: tile 20 is row 2, column 4, and
	/// its upper neighbour is 20 - 8 = 12. Top-row tiles need a colorChangeType without Up, because
	/// their index minus the width is negative. A size type outside 1 to 5 checks nothing.
	/// </summary>
	private IEnumerator TileUpChange(int startTile, int nextTile)
	{
		if (MapDataManager.Instance.mapData.sizeType == 1)
		{
			if (this.tiletypes[nextTile - 6].tileType == this.tiletypes[nextTile].tileType && this.tiletypes[nextTile - 6].tileType != this.tiletypes[startTile].tileType)
			{
				this.tiletypes[nextTile - 6].GetComponent<Image>().color = this.tiletypes[startTile].GetComponent<Image>().color;
				this.tiletypes[nextTile - 6].GetComponent<Image>().color = new Vector4(this.tiletypes[startTile].GetComponent<Image>().color.r, this.tiletypes[startTile].GetComponent<Image>().color.g, this.tiletypes[startTile].GetComponent<Image>().color.b, this.effColor);
				LeanTween.alpha(this.tiletypes[nextTile - 6].GetComponent<RectTransform>(), 1f, this.effTime);
				base.StartCoroutine(this.TileChange(startTile, nextTile - 6, this.tiletypes[nextTile - 6].GetColorChangeType()));
				base.StartCoroutine(this.TileScaleAnimation(this.tiletypes[nextTile - 6].GetComponent<RectTransform>()));
			}
		}
		else if (MapDataManager.Instance.mapData.sizeType == 2)
		{
			if (this.tiletypes[nextTile - 7].tileType == this.tiletypes[nextTile].tileType && this.tiletypes[nextTile - 7].tileType != this.tiletypes[startTile].tileType)
			{
				this.tiletypes[nextTile - 7].GetComponent<Image>().color = this.tiletypes[startTile].GetComponent<Image>().color;
				this.tiletypes[nextTile - 7].GetComponent<Image>().color = new Vector4(this.tiletypes[startTile].GetComponent<Image>().color.r, this.tiletypes[startTile].GetComponent<Image>().color.g, this.tiletypes[startTile].GetComponent<Image>().color.b, this.effColor);
				LeanTween.alpha(this.tiletypes[nextTile - 7].GetComponent<RectTransform>(), 1f, this.effTime);
				base.StartCoroutine(this.TileChange(startTile, nextTile - 7, this.tiletypes[nextTile - 7].GetColorChangeType()));
				base.StartCoroutine(this.TileScaleAnimation(this.tiletypes[nextTile - 7].GetComponent<RectTransform>()));
			}
		}
		else if (MapDataManager.Instance.mapData.sizeType == 3)
		{
			if (this.tiletypes[nextTile - 8].tileType == this.tiletypes[nextTile].tileType && this.tiletypes[nextTile - 8].tileType != this.tiletypes[startTile].tileType)
			{
				this.tiletypes[nextTile - 8].GetComponent<Image>().color = this.tiletypes[startTile].GetComponent<Image>().color;
				this.tiletypes[nextTile - 8].GetComponent<Image>().color = new Vector4(this.tiletypes[startTile].GetComponent<Image>().color.r, this.tiletypes[startTile].GetComponent<Image>().color.g, this.tiletypes[startTile].GetComponent<Image>().color.b, this.effColor);
				LeanTween.alpha(this.tiletypes[nextTile - 8].GetComponent<RectTransform>(), 1f, this.effTime);
				base.StartCoroutine(this.TileChange(startTile, nextTile - 8, this.tiletypes[nextTile - 8].GetColorChangeType()));
				base.StartCoroutine(this.TileScaleAnimation(this.tiletypes[nextTile - 8].GetComponent<RectTransform>()));
			}
		}
		else if (MapDataManager.Instance.mapData.sizeType == 4)
		{
			if (this.tiletypes[nextTile - 10].tileType == this.tiletypes[nextTile].tileType && this.tiletypes[nextTile - 10].tileType != this.tiletypes[startTile].tileType)
			{
				this.tiletypes[nextTile - 10].GetComponent<Image>().color = this.tiletypes[startTile].GetComponent<Image>().color;
				this.tiletypes[nextTile - 10].GetComponent<Image>().color = new Vector4(this.tiletypes[startTile].GetComponent<Image>().color.r, this.tiletypes[startTile].GetComponent<Image>().color.g, this.tiletypes[startTile].GetComponent<Image>().color.b, this.effColor);
				LeanTween.alpha(this.tiletypes[nextTile - 10].GetComponent<RectTransform>(), 1f, this.effTime);
				base.StartCoroutine(this.TileChange(startTile, nextTile - 10, this.tiletypes[nextTile - 10].GetColorChangeType()));
				base.StartCoroutine(this.TileScaleAnimation(this.tiletypes[nextTile - 10].GetComponent<RectTransform>()));
			}
		}
		else if (MapDataManager.Instance.mapData.sizeType == 5 && this.tiletypes[nextTile - 12].tileType == this.tiletypes[nextTile].tileType && this.tiletypes[nextTile - 12].tileType != this.tiletypes[startTile].tileType)
		{
			this.tiletypes[nextTile - 12].GetComponent<Image>().color = this.tiletypes[startTile].GetComponent<Image>().color;
			this.tiletypes[nextTile - 12].GetComponent<Image>().color = new Vector4(this.tiletypes[startTile].GetComponent<Image>().color.r, this.tiletypes[startTile].GetComponent<Image>().color.g, this.tiletypes[startTile].GetComponent<Image>().color.b, this.effColor);
			LeanTween.alpha(this.tiletypes[nextTile - 12].GetComponent<RectTransform>(), 1f, this.effTime);
			base.StartCoroutine(this.TileChange(startTile, nextTile - 12, this.tiletypes[nextTile - 12].GetColorChangeType()));
			base.StartCoroutine(this.TileScaleAnimation(this.tiletypes[nextTile - 12].GetComponent<RectTransform>()));
		}
		yield return 0;
		yield break;
	}

	/// <summary>
	/// Mirror of TileUpChange that adds the row width. Example on size type 1, 6 wide with 48
	/// tiles: tile 41 looks at 47. Bottom-row tiles 42 to 47 must leave Down out, because 48 and
	/// above are past the array.
	/// </summary>
	private IEnumerator TileDownChange(int startTile, int nextTile)
	{
		if (MapDataManager.Instance.mapData.sizeType == 1)
		{
			if (this.tiletypes[nextTile + 6].tileType == this.tiletypes[nextTile].tileType && this.tiletypes[nextTile + 6].tileType != this.tiletypes[startTile].tileType)
			{
				this.tiletypes[nextTile + 6].GetComponent<Image>().color = this.tiletypes[startTile].GetComponent<Image>().color;
				this.tiletypes[nextTile + 6].GetComponent<Image>().color = new Vector4(this.tiletypes[startTile].GetComponent<Image>().color.r, this.tiletypes[startTile].GetComponent<Image>().color.g, this.tiletypes[startTile].GetComponent<Image>().color.b, this.effColor);
				LeanTween.alpha(this.tiletypes[nextTile + 6].GetComponent<RectTransform>(), 1f, this.effTime);
				base.StartCoroutine(this.TileScaleAnimation(this.tiletypes[nextTile + 6].GetComponent<RectTransform>()));
				base.StartCoroutine(this.TileChange(startTile, nextTile + 6, this.tiletypes[nextTile + 6].GetColorChangeType()));
			}
		}
		else if (MapDataManager.Instance.mapData.sizeType == 2)
		{
			if (this.tiletypes[nextTile + 7].tileType == this.tiletypes[nextTile].tileType && this.tiletypes[nextTile + 7].tileType != this.tiletypes[startTile].tileType)
			{
				this.tiletypes[nextTile + 7].GetComponent<Image>().color = this.tiletypes[startTile].GetComponent<Image>().color;
				this.tiletypes[nextTile + 7].GetComponent<Image>().color = new Vector4(this.tiletypes[startTile].GetComponent<Image>().color.r, this.tiletypes[startTile].GetComponent<Image>().color.g, this.tiletypes[startTile].GetComponent<Image>().color.b, this.effColor);
				LeanTween.alpha(this.tiletypes[nextTile + 7].GetComponent<RectTransform>(), 1f, this.effTime);
				base.StartCoroutine(this.TileScaleAnimation(this.tiletypes[nextTile + 7].GetComponent<RectTransform>()));
				base.StartCoroutine(this.TileChange(startTile, nextTile + 7, this.tiletypes[nextTile + 7].GetColorChangeType()));
			}
		}
		else if (MapDataManager.Instance.mapData.sizeType == 3)
		{
			if (this.tiletypes[nextTile + 8].tileType == this.tiletypes[nextTile].tileType && this.tiletypes[nextTile + 8].tileType != this.tiletypes[startTile].tileType)
			{
				this.tiletypes[nextTile + 8].GetComponent<Image>().color = this.tiletypes[startTile].GetComponent<Image>().color;
				this.tiletypes[nextTile + 8].GetComponent<Image>().color = new Vector4(this.tiletypes[startTile].GetComponent<Image>().color.r, this.tiletypes[startTile].GetComponent<Image>().color.g, this.tiletypes[startTile].GetComponent<Image>().color.b, this.effColor);
				LeanTween.alpha(this.tiletypes[nextTile + 8].GetComponent<RectTransform>(), 1f, this.effTime);
				base.StartCoroutine(this.TileScaleAnimation(this.tiletypes[nextTile + 8].GetComponent<RectTransform>()));
				base.StartCoroutine(this.TileChange(startTile, nextTile + 8, this.tiletypes[nextTile + 8].GetColorChangeType()));
			}
		}
		else if (MapDataManager.Instance.mapData.sizeType == 4)
		{
			if (this.tiletypes[nextTile + 10].tileType == this.tiletypes[nextTile].tileType && this.tiletypes[nextTile + 10].tileType != this.tiletypes[startTile].tileType)
			{
				this.tiletypes[nextTile + 10].GetComponent<Image>().color = this.tiletypes[startTile].GetComponent<Image>().color;
				this.tiletypes[nextTile + 10].GetComponent<Image>().color = new Vector4(this.tiletypes[startTile].GetComponent<Image>().color.r, this.tiletypes[startTile].GetComponent<Image>().color.g, this.tiletypes[startTile].GetComponent<Image>().color.b, this.effColor);
				LeanTween.alpha(this.tiletypes[nextTile + 10].GetComponent<RectTransform>(), 1f, this.effTime);
				base.StartCoroutine(this.TileScaleAnimation(this.tiletypes[nextTile + 10].GetComponent<RectTransform>()));
				base.StartCoroutine(this.TileChange(startTile, nextTile + 10, this.tiletypes[nextTile + 10].GetColorChangeType()));
			}
		}
		else if (MapDataManager.Instance.mapData.sizeType == 5 && this.tiletypes[nextTile + 12].tileType == this.tiletypes[nextTile].tileType && this.tiletypes[nextTile + 12].tileType != this.tiletypes[startTile].tileType)
		{
			this.tiletypes[nextTile + 12].GetComponent<Image>().color = this.tiletypes[startTile].GetComponent<Image>().color;
			this.tiletypes[nextTile + 12].GetComponent<Image>().color = new Vector4(this.tiletypes[startTile].GetComponent<Image>().color.r, this.tiletypes[startTile].GetComponent<Image>().color.g, this.tiletypes[startTile].GetComponent<Image>().color.b, this.effColor);
			LeanTween.alpha(this.tiletypes[nextTile + 12].GetComponent<RectTransform>(), 1f, this.effTime);
			base.StartCoroutine(this.TileScaleAnimation(this.tiletypes[nextTile + 12].GetComponent<RectTransform>()));
			base.StartCoroutine(this.TileChange(startTile, nextTile + 12, this.tiletypes[nextTile + 12].GetColorChangeType()));
		}
		yield return 0;
		yield break;
	}

	/// <summary>
	/// Shrinks the tile to 0.8 over 0.1 s, waits that long, then tweens it back to 1, giving one
	/// short pulse.
	/// </summary>
	private IEnumerator TileScaleAnimation(RectTransform target)
	{
		LeanTween.scale(target, new Vector3(0.8f, 0.8f, 1f), 0.1f);
		yield return new WaitForSeconds(0.1f);
		LeanTween.scale(target, new Vector3(1f, 1f, 1f), 0.1f);
		yield break;
	}

	/// <summary>
	/// Called at the end of every TileChange step, but does its work only once all started steps
	/// have finished. It then reopens input and, outside hint mode, counts the move and decides the
	/// outcome in this order. If no tile of the target colour is left, the move fails. If fewer
	/// than two of the five tracked colours remain and the target colour is present, the board is
	/// cleared. Otherwise the move fails only if no moves are left.
	/// </summary>
	public void ClearCheck()
	{
		// Passed to the base-mode clear panel to choose its variant.
		bool isNewOneClear = false;
		if (this.tileChangeCount1 == this.tileChangeCount2)
		{
			this.touchNonePanel.SetActive(false);
			// Both counters return to 0, so the next move starts a fresh count.
			this.tileChangeCount2 = 0;
			this.tileChangeCount1 = 0;
			this.isTileChange = true;
			// A settled hint step only marks the hint as ready for the next step; it is not
			// counted as a move and never leads to clear or fail.
			if (this.isHintMode)
			{
				this.isHintDelay = true;
				return;
			}
			// counting is the number of settled moves on this board, compared below with the map's
			// stored clear count.
			this.counting++;
			// The target colour has been wiped out: this is a failure, and the clear image shakes.
			if (this.FailCheck())
			{
				this.mapInfoMgr.TileDataReset(true);
				this.FailAnimationEffect();
				SoundManager.Instance.GamePlay(this.failSound);
				this.isShake = true;
				// shake runs down by 1 per second in Update, so a value of 1 gives roughly one
				// second of shaking. shakeTarget 1 shakes the clear image, 2 the move counter, and 0
				// shakes neither.
				this.shake = 1f;
				this.shakeTarget = 1;
				if (UserData.Instance.nowChater == 1 && UserData.Instance.nowStage < 5)
				{
					GamePlay.tu_FailEvent();
				}
			}
			else if (this.GamePlayClearCheck() < 2)
			{
				for (int i = 0; i < this.tiletypes.Length; i++)
				{
					// The first tile found with the target colour settles the clear. Each mode
					// branch below returns, so the scan ends here when the mode matches one of
					// them.
					if (this.tiletypes[i].tileType == MapDataManager.Instance.mapData.targetColorType)
					{
						SoundManager.Instance.UIPlay(this.clearSound);
						if (this.mapInfoMgr.mode == MapInfoManager.Mode.Base)
						{
							// The new one-clear flag is set only when this stage's one-clear is
							// first recorded in base mode, and only when isOneClear is true. It
							// picks which variant of the clear panel is shown.
							if (this.isOneClear && !UserData.GetOneClearStage(UserData.Instance.nowChater, UserData.Instance.nowStage))
							{
								UserData.SetOneClearStage(UserData.Instance.nowChater, UserData.Instance.nowStage);
								isNewOneClear = true;
							}
							if (UserData.Instance.nowChater == 1 && UserData.Instance.nowStage < 5)
							{
								GamePlay.tu_ClearEvent();
							}
							AnalyticsManager.Instance.StageResultEvent("Clear", UserData.Instance.nowChater, UserData.Instance.nowStage);
							base.GetComponent<GameManager>().StageClear();
							Debug.Log("원클리어 정보" + isNewOneClear);
							this.clearMgr.BaseModeClearPanelSetAcitve(true, isNewOneClear);
							this.hintButton.SetActive(false);
							this.hintObject[2].SetActive(false);
							this.stageText.SetActive(false);
							return;
						}
						if (this.mapInfoMgr.mode == MapInfoManager.Mode.Editor)
						{
							base.GetComponent<GameManager>().StageClear();
							this.clearMgr.EditorModeClearPanelSetAcitve(true);
							this.hintButton.SetActive(false);
							this.bestCountObject.SetActive(false);
							this.isBestClearCount = false;
							this.mapInfo.SetActive(false);
							this.editorInfo.SetActive(false);
							// When fewer moves were used than the map's stored aws_ClearCount, the
							// difference is passed on; e.g. a stored 7 with 5 moves used gives 2.
							if (this.counting < MapDataManager.Instance.aws_ClearCount)
							{
								this.clearMgr.MapClearCountDown(MapDataManager.Instance.aws_ClearCount - this.counting);
								Debug.Log("기존 카운트" + MapDataManager.Instance.aws_ClearCount + " - 빼줘야할카운트" + this.counting);
							}
							return;
						}
						else if (this.mapInfoMgr.mode == MapInfoManager.Mode.MyMap)
						{
							base.GetComponent<GameManager>().StageClear();
							this.clearMgr.EditorModeClearPanelSetAcitve(true);
							this.hintButton.SetActive(false);
							this.bestCountObject.SetActive(false);
							this.isBestClearCount = false;
							this.mapInfo.SetActive(false);
							this.editorInfo.SetActive(false);
							if (this.counting < MapDataManager.Instance.aws_ClearCount)
							{
								this.clearMgr.MapClearCountDown(MapDataManager.Instance.aws_ClearCount - this.counting);
								Debug.Log("기존 카운트" + MapDataManager.Instance.aws_ClearCount + " - 빼줘야할카운트" + this.counting);
							}
							return;
						}
						else if (this.mapInfoMgr.mode == MapInfoManager.Mode.Random)
						{
							base.GetComponent<GameManager>().StageClear();
							this.clearMgr.EditorModeClearPanelSetAcitve(true);
							// Random mode is the only branch that also shows the next-stage
							// button.
							this.randomNextStageButton.SetActive(true);
							this.hintButton.SetActive(false);
							this.bestCountObject.SetActive(false);
							this.isBestClearCount = false;
							this.mapInfo.SetActive(false);
							this.editorInfo.SetActive(false);
							if (this.counting < MapDataManager.Instance.aws_ClearCount)
							{
								this.clearMgr.MapClearCountDown(MapDataManager.Instance.aws_ClearCount - this.counting);
								Debug.Log("기존 카운트" + MapDataManager.Instance.aws_ClearCount + " - 빼줘야할카운트" + this.counting);
							}
							return;
						}
						else if (this.mapInfoMgr.mode == MapInfoManager.Mode.Best)
						{
							// Best and Ch_Best use their own clear panel and leave the best-count
							// display as it is; Ch_Best also leaves mapInfo and editorInfo
							// visible.
							this.hintButton.SetActive(false);
							base.GetComponent<GameManager>().StageClear();
							this.clearMgr.BestMapModeClearPanelSetAcitve(true);
							this.mapInfo.SetActive(false);
							this.editorInfo.SetActive(false);
							return;
						}
						else if (this.mapInfoMgr.mode == MapInfoManager.Mode.Ch_Best)
						{
							this.hintButton.SetActive(false);
							base.GetComponent<GameManager>().StageClear();
							this.clearMgr.BestMapModeClearPanelSetAcitve(true);
							return;
						}
					}
				}
				// Reached when the scan found no target-colour tile, or when the mode matched none
				// of the branches above. It is treated as a failure with shakeTarget 0, so no
				// image shakes.
				this.mapInfoMgr.TileDataReset(true);
				this.FailAnimationEffect();
				SoundManager.Instance.GamePlay(this.failSound);
				this.isShake = true;
				this.shake = 1f;
				this.shakeTarget = 0;
				if (UserData.Instance.nowChater == 1 && UserData.Instance.nowStage < 5)
				{
					GamePlay.tu_FailEvent();
				}
			}
			else if (this._clearCount <= 0)
			{
				Debug.Log("실패 : 클리어 카운트 0 인데 클리어 실패 시");
				this.mapInfoMgr.TileDataReset(true);
				this.FailAnimationEffect();
				SoundManager.Instance.GamePlay(this.failSound);
				this.isShake = true;
				this.shake = 1f;
				this.shakeTarget = 2;
				if (UserData.Instance.nowChater == 1 && UserData.Instance.nowStage < 5)
				{
					GamePlay.tu_FailEvent();
				}
			}
		}
	}

	/// <summary>
	/// Returns how many of the five tracked colours are still on the board, from 0 to 5. Each
	/// colour sets its flag to 1 at most, so repeated tiles don't add up; e.g. 40 red and 8 blue
	/// tiles give 2.
	/// </summary>
	private int GamePlayClearCheck()
	{
		int colorCount = 0;
		for (int i = 0; i < this.tiletypes.Length; i++)
		{
			if (this.tiletypes[i].tileType == (int)TILE_COLOR_TYPE.RED)
			{
				this.isTileTypeClearCheck[0] = 1;
			}
			if (this.tiletypes[i].tileType == (int)TILE_COLOR_TYPE.BLACK)
			{
				this.isTileTypeClearCheck[1] = 1;
			}
			if (this.tiletypes[i].tileType == (int)TILE_COLOR_TYPE.YELLOW)
			{
				this.isTileTypeClearCheck[2] = 1;
			}
			if (this.tiletypes[i].tileType == (int)TILE_COLOR_TYPE.BLUE)
			{
				this.isTileTypeClearCheck[3] = 1;
			}
			if (this.tiletypes[i].tileType == (int)TILE_COLOR_TYPE.GREEN)
			{
				this.isTileTypeClearCheck[4] = 1;
			}
		}
		for (int j = 0; j < 5; j++)
		{
			colorCount += this.isTileTypeClearCheck[j];
			this.isTileTypeClearCheck[j] = 0;
		}
		return colorCount;
	}

	/// <summary>
	/// True when no tile has the map's target colour type; it returns false at the first match. An
	/// empty tile array also gives true.
	/// </summary>
	private bool FailCheck()
	{
		for (int i = 0; i < this.tiletypes.Length; i++)
		{
			if (this.tiletypes[i].tileType == MapDataManager.Instance.mapData.targetColorType)
			{
				return false;
			}
		}
		return true;
	}

	private void FailAnimationEffect()
	{
	}

	/// <summary>
	/// Toggles hint mode. Leaving it restores the saved board, resets the hint counter, turns tile
	/// input back on and slides the hint panels away. Entering is free when UserData reports a free
	/// hint or isAds is true, and otherwise costs 100 stars. With fewer than 100 stars, only the
	/// star message shows and the star panel closes.
	/// </summary>
	public void HintButton(bool isAds = false)
	{
		if (this.isHintMode)
		{
			this.isHintMode = false;
			// Restores the board snapshot taken when hint mode began.
			this.PreviousHintStep();
			this.hintCount = 0;
			this.SetTileStop(true);
			this.HintObjectSetActive(false);
			this.hintButton.transform.GetChild(0).gameObject.SetActive(true);
			this.hintButton.transform.GetChild(1).gameObject.SetActive(false);
			// Non-base modes hid mapInfo on entry and show it again on exit.
			if (this.mapInfoMgr.mode == MapInfoManager.Mode.Editor || this.mapInfoMgr.mode == MapInfoManager.Mode.Random || this.mapInfoMgr.mode == MapInfoManager.Mode.MyMap || this.mapInfoMgr.mode == MapInfoManager.Mode.Best)
			{
				this.mapInfo.SetActive(true);
				return;
			}
		}
		else if (UserData.GetHintFree() || isAds)
		{
			Debug.Log("힌트 시작");
			this.mapInfoMgr.TileDataReset(false);
			// StartCoroutine runs HintStart up to its first yield immediately, so hintTileTypes is
			// already sized to the board before BeforeTileListSetting fills it. Swapping the two
			// calls would write into the previous array, or fail when none exists yet.
			base.StartCoroutine(this.HintStart());
			this.isHintMode = true;
			this.BeforeTileListSetting();
			this.HintObjectSetActive(true);
			// Child 0 and child 1 of the hint button swap visibility to show that hint mode is
			// active.
			this.hintButton.transform.GetChild(0).gameObject.SetActive(false);
			this.hintButton.transform.GetChild(1).gameObject.SetActive(true);
			this.hintCheckPanel.SetActive(false);
			if (this.mapInfoMgr.mode == MapInfoManager.Mode.Editor || this.mapInfoMgr.mode == MapInfoManager.Mode.Random || this.mapInfoMgr.mode == MapInfoManager.Mode.MyMap || this.mapInfoMgr.mode == MapInfoManager.Mode.Best)
			{
				this.mapInfo.SetActive(false);
			}
			this.hintObject[4].SetActive(false);
			AnalyticsManager.Instance.HintEvent();
			return;
		}
		else
		{
			if (UserData.GetUserStar() < 100)
			{
				Debug.Log("별이 모잘라");
				ExceptionHandlingManager.Instance.ExceptionType("Star");
				this.hintObject[4].SetActive(false);
				return;
			}
			// The 100 stars are taken here, after the balance check and before the hint starts.
			UserData.SetUserStar(-100, true);
			this.mapInfoMgr.TileDataReset(false);
			base.StartCoroutine(this.HintStart());
			this.isHintMode = true;
			this.BeforeTileListSetting();
			this.HintObjectSetActive(true);
			this.hintButton.transform.GetChild(0).gameObject.SetActive(false);
			this.hintButton.transform.GetChild(1).gameObject.SetActive(true);
			if (this.mapInfoMgr.mode == MapInfoManager.Mode.Editor || this.mapInfoMgr.mode == MapInfoManager.Mode.Random || this.mapInfoMgr.mode == MapInfoManager.Mode.MyMap || this.mapInfoMgr.mode == MapInfoManager.Mode.Best)
			{
				this.mapInfo.SetActive(false);
			}
			this.hintObject[4].SetActive(false);
			AnalyticsManager.Instance.HintEvent();
		}
	}

	/// <summary>
	/// Shows or hides the star panel, hintObject[4]. HintButton hides it on every path except
	/// leaving hint mode.
	/// </summary>
	public void GetStarPanelMove(bool isActive)
	{
		if (isActive)
		{
			this.hintObject[4].SetActive(true);
			return;
		}
		this.hintObject[4].SetActive(false);
	}

	/// <summary>
	/// Outside hint mode, a free hint starts at once; otherwise the star-cost confirmation panel
	/// and the star panel open. Inside hint mode, it shows the 'HintEnd' message when no step is
	/// running and only logs while one is.
	/// </summary>
	public void HintCheckPanelSetActive()
	{
		if (!this.isHintMode)
		{
			if (UserData.GetHintFree())
			{
				this.HintButton(false);
				return;
			}
			this.hintCheckPanel.SetActive(true);
			this.GetStarPanelMove(true);
			return;
		}
		else
		{
			if (this.isHintDelay)
			{
				ExceptionHandlingManager.Instance.ExceptionType("HintEnd");
				return;
			}
			Debug.Log("힌트 작동중");
			return;
		}
	}

	/// <summary>
	/// Slides hintObject[0] and [1] to y 215 and 209 when shown, and back to 6 and 0 when hidden,
	/// over 0.2 s. noneHintObject is visible only while they are hidden.
	/// </summary>
	public void HintObjectSetActive(bool isActive)
	{
		if (isActive)
		{
			LeanTween.moveY(this.hintObject[0].GetComponent<RectTransform>(), 215f, 0.2f);
			LeanTween.moveY(this.hintObject[1].GetComponent<RectTransform>(), 209f, 0.2f);
			this.noneHintObject.SetActive(false);
			return;
		}
		LeanTween.moveY(this.hintObject[0].GetComponent<RectTransform>(), 6f, 0.2f);
		LeanTween.moveY(this.hintObject[1].GetComponent<RectTransform>(), 0f, 0.2f);
		this.noneHintObject.SetActive(true);
	}

	/// <summary>
	/// Snapshots every tile's type into hintTileTypes for PreviousHintStep. The loop runs over
	/// hintTileTypes, so HintStart must already have sized it to the board. Types outside -128 to
	/// 127 would wrap in the sbyte cast.
	/// </summary>
	public void BeforeTileListSetting()
	{
		for (int i = 0; i < this.hintTileTypes.Length; i++)
		{
			this.hintTileTypes[i] = (sbyte)this.tiletypes[i].GetComponent<Main_TileType>().tileType;
		}
	}

	/// <summary>
	/// Everything here runs before the first yield, so it completes inside the StartCoroutine call.
	/// Tile input is switched off, the hint counter restarts, and a new snapshot array of the
	/// board's length is allocated.
	/// </summary>
	private IEnumerator HintStart()
	{
		this.SetTileStop(false);
		this.hintCount = 0;
		this.hintTileTypes = new sbyte[this.tiletypes.Length];
		yield return 0;
		yield break;
	}

	/// <summary>
	/// True lets the tile Images receive pointer raycasts again; false makes every tile ignore
	/// them, which is how hint mode blocks manual moves.
	/// </summary>
	private void SetTileStop(bool active)
	{
		for (int i = 0; i < this.tiletypes.Length; i++)
		{
			if (active)
			{
				this.tiletypes[i].GetComponent<Image>().raycastTarget = true;
			}
			else
			{
				this.tiletypes[i].GetComponent<Image>().raycastTarget = false;
			}
		}
	}

	/// <summary>
	/// Plays the next stored hint move. It waits until the previous step's spread has finished and
	/// stops once fewer than two colours remain. It then recolours endPointHint[hintCount] and
	/// starts TileChange from startPointHint[hintCount], the same way a player move does. Only the
	/// move-count text goes down, parsed from what is on screen; _clearCount is left alone so
	/// PreviousHintStep can restore it. The hint arrays need an entry for every step taken before
	/// the board reaches one colour.
	/// </summary>
	public void NextHintStep()
	{
		if (!this.isHintDelay)
		{
			return;
		}
		if (this.GamePlayClearCheck() < 2)
		{
			Debug.Log("끝");
			return;
		}
		this.isHintDelay = false;
		this.tiletypes[MapDataManager.Instance.mapData.endPointHint[this.hintCount]].GetComponent<Image>().color = this.tiletypes[MapDataManager.Instance.mapData.startPointHint[this.hintCount]].GetComponent<Image>().color;
		base.StartCoroutine(this.TileChange(MapDataManager.Instance.mapData.startPointHint[this.hintCount], MapDataManager.Instance.mapData.endPointHint[this.hintCount], this.tiletypes[MapDataManager.Instance.mapData.endPointHint[this.hintCount]].GetComponent<Main_TileType>().GetColorChangeType()));
		Debug.Log(MapDataManager.Instance.mapData.startPointHint[this.hintCount] + " : " + MapDataManager.Instance.mapData.endPointHint[this.hintCount] + " : " + this.tiletypes[MapDataManager.Instance.mapData.endPointHint[this.hintCount]].GetComponent<Main_TileType>().GetColorChangeType());
		this.hintCount++;
		this.clearCountText.text = (int.Parse(this.clearCountText.text) - 1).ToString();
		Debug.Log(this.hintCount);
	}

	/// <summary>
	/// Puts the board back to the snapshot taken on entering hint mode: tile types come from
	/// hintTileTypes, the move text from _clearCount, and hintCount returns to 0.
	/// mapInfoMgr.ColorPackageSeting(false) is called first, with isRetry set. Nothing happens
	/// while a hint step is still spreading.
	/// </summary>
	public void PreviousHintStep()
	{
		if (!this.isHintDelay)
		{
			return;
		}
		this.mapInfoMgr.isRetry = true;
		this.mapInfoMgr.ColorPackageSeting(false);
		for (int i = 0; i < this.tiletypes.Length; i++)
		{
			this.tiletypes[i].GetComponent<Main_TileType>().tileType = this.hintTileTypes[i];
		}
		this.clearCountText.text = this._clearCount.ToString();
		this.hintCount = 0;
	}

	/// <summary>
	/// Builds hintColorPackage from 16 string entries of a colour package. In base mode, a 'NULL'
	/// entry in the map's own package switches to the user's selected special package; otherwise
	/// the user's selected normal package is read. Other modes read the map's package and fall back
	/// to the special data under the same package id. Entries 1 to 15 are five R, G, B triples on a
	/// 0 to 255 scale; entry 0 is not converted.
	/// </summary>
	private void ColorTypeSetting()
	{
		string[] colorValues = new string[16];
		for (int i = 0; i < 16; i++)
		{
			if (this.mapInfoMgr.mode == MapInfoManager.Mode.Base)
			{
				if (UserData.GetColorData(MapDataManager.Instance.mapData.colorPackage, i) == "NULL")
				{
					colorValues[i] = UserData.GetSpecialData(UserData.GetSpecialSelected(), i);
					Debug.Log("스페셜");
				}
				else
				{
					colorValues[i] = UserData.GetColorData(UserData.GetColorSelected(), i);
					Debug.Log("일반");
				}
			}
			else if (UserData.GetColorData(MapDataManager.Instance.mapData.colorPackage, i) == "NULL")
			{
				colorValues[i] = UserData.GetSpecialData(MapDataManager.Instance.mapData.colorPackage, i);
			}
			else
			{
				colorValues[i] = UserData.GetColorData(MapDataManager.Instance.mapData.colorPackage, i);
			}
		}
		this.hintColorPackage[0] = new Vector4(1f, 1f, 1f, 0.0196f);
		// Example: entries '255', '128', '0' give (1, 0.502, 0, 1). Convert.ToSingle throws on a
		// string that is not a number, such as 'NULL'.
		this.hintColorPackage[1] = new Vector4(Convert.ToSingle(colorValues[1]) / 255f, Convert.ToSingle(colorValues[2]) / 255f, Convert.ToSingle(colorValues[3]) / 255f, 1f);
		this.hintColorPackage[2] = new Vector4(Convert.ToSingle(colorValues[4]) / 255f, Convert.ToSingle(colorValues[5]) / 255f, Convert.ToSingle(colorValues[6]) / 255f, 1f);
		this.hintColorPackage[3] = new Vector4(Convert.ToSingle(colorValues[7]) / 255f, Convert.ToSingle(colorValues[8]) / 255f, Convert.ToSingle(colorValues[9]) / 255f, 1f);
		this.hintColorPackage[4] = new Vector4(Convert.ToSingle(colorValues[10]) / 255f, Convert.ToSingle(colorValues[11]) / 255f, Convert.ToSingle(colorValues[12]) / 255f, 1f);
		this.hintColorPackage[5] = new Vector4(Convert.ToSingle(colorValues[13]) / 255f, Convert.ToSingle(colorValues[14]) / 255f, Convert.ToSingle(colorValues[15]) / 255f, 1f);
	}

	/// <summary>
	/// Every board tile in row-major order, filled by TileDataTypeInit. The array index is the tile
	/// number that the input events and the hint data use.
	/// </summary>
	public Main_TileType[] tiletypes;

	/// <summary>
	/// Board roots per size type: index 0 holds size type 1, up to index 4 for size type 5.
	/// </summary>
	public GameObject[] tileSizeTypeObject;

	public MapInfoManager mapInfoMgr;

	public ClearManager clearMgr;

	/// <summary>
	/// Shaken after a failure with no moves left on a multi-colour board is not this one; this
	/// image shakes when the target colour is gone.
	/// </summary>
	public RectTransform clearImage;

	/// <summary>
	/// Shaken when the moves run out while more than one colour remains.
	/// </summary>
	public RectTransform countImage;

	/// <summary>
	/// Tile pressed at the start of the current drag; the source of the move.
	/// </summary>
	public int downTileNum;

	public int downTileType;

	/// <summary>
	/// Last tile the pointer selected during the drag; together with its type and colorChangeType
	/// below, it is the move target on release.
	/// </summary>
	public int upTileNum;

	public int upTileType;

	public int upTileChangeType;

	public static bool isEnter;

	/// <summary>
	/// Number of TileChange steps started since the board last settled.
	/// </summary>
	private int tileChangeCount1;

	/// <summary>
	/// Number of those steps that have finished; ClearCheck acts when this equals tileChangeCount1.
	/// </summary>
	private int tileChangeCount2;

	public GameObject mapInfo;

	public GameObject stageText;

	/// <summary>
	/// Remaining moves shown in clearCountText, reduced by each player move. Reaching 0 with more
	/// than one colour left is a failure.
	/// </summary>
	public int _clearCount;

	/// <summary>
	/// Shown in bestClrarCountText and reduced per player move while isBestClearCount is true.
	/// Editor, my-map and random clears set that flag to false.
	/// </summary>
	public int bestClearCount;

	public bool isBestClearCount;

	public Text clearCountText;

	public Text bestClrarCountText;

	/// <summary>
	/// Settled player moves on this board, raised once per move in ClearCheck.
	/// </summary>
	public int counting;

	public GameObject bestCountObject;

	public GameObject hintCheckPanel;

	/// <summary>
	/// Index of the next entry in the map's startPointHint and endPointHint arrays.
	/// </summary>
	public int hintCount;

	/// <summary>
	/// Tile types saved on entering hint mode, restored by PreviousHintStep.
	/// </summary>
	public sbyte[] hintTileTypes;

	public bool isHintMode;

	public GameObject hintButton;

	public Sprite[] hintButtonSprite;

	public GameObject[] hintObject;

	/// <summary>
	/// Seconds a newly reached tile takes to fade from effColor alpha to 1.
	/// </summary>
	public float effTime;

	/// <summary>
	/// Starting alpha, 0 to 1, for a tile newly reached by the spread.
	/// </summary>
	public float effColor;

	/// <summary>
	/// Shown from the start of a move until ClearCheck sees the spread finished.
	/// </summary>
	public GameObject touchNonePanel;

	public AudioClip tileSound;

	public AudioClip clearSound;

	public AudioClip failSound;

	private Vector3 originalPos;

	private Vector3 countOriginalPos;

	private bool isShake;

	/// <summary>
	/// Seconds of shake left; Update counts it down.
	/// </summary>
	private float shake;

	private int shakeTarget;

	public GameObject randomNextStageButton;

	public GameObject noneHintObject;

	public GameObject editorInfo;

	private bool testsound;

	public delegate void Tu_ClearEvent();

	public delegate void Tu_FailEvent();

	public delegate void Tu_TileChangeEvent();

	public delegate void Tu_TileTouchDownEvent();

	public delegate void Tu_TileTouchUpEvent();
}
