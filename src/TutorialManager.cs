/*
 * Runs a two-step color-flood tutorial on a board of 25 tiles laid out in rows of five. Each step
 * loads a tile layout, a target color and a move count, and the player presses one tile and
 * releases over another to repaint it. Press, select and release arrive as static events, which
 * Start subscribes to and OnDestroy removes. Release launches TileChange, which spreads the start
 * tile's color through matching neighbors by recursion while counting started and finished
 * changes. ClearCheck judges the board once those counts match. A win in step one loads step two,
 * a win in step two plays the reward effects, and a loss reloads the current step.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TutorialManager : MonoBehaviour {

	public SystemManager systemMgr;
	public GameObject tutorial;
	public Tutotial_TileType[] tiletypes;
	public GameObject tutorialText_01;
	public GameObject tutorialText_02;
	public RectTransform finger;
	public RectTransform finger2;

	public Color[] colors;

	/// <summary>
	/// Layouts for each step, one color index per tile in child order. Each value indexes colors,
	/// so each array needs at least 25 entries within the range of colors.
	/// </summary>
	public sbyte[] tu01_TileData;
	public sbyte[] tu02_TileData;

	/// <summary>
	/// Index and color of the pressed tile, plus the index, color and spread pattern of the
	/// selected tile. ValueReset zeroes all of them.
	/// </summary>
	public int downTileNum;
	public int downTileType;
	public int upTileNum;
	public int upTileType;
	public int upTileChangeType;
	/// <summary>
	/// Counts of TileChange calls started and finished. They are equal only once the whole spread
	/// has settled.
	/// </summary>
	int tileChangeCount1;
	int tileChangeCount2;
	/// <summary>
	/// Blocks a new move while a spread is running; ClearCheck turns it back on.
	/// </summary>
	bool isTileChange = true;
	/// <summary>
	/// Scratch flags, one per color, which GamePlayClearCheck fills and then clears.
	/// </summary>
	int[] isTileTypeClearCheck = new int[5];

	public static bool isEnter;
	public int _clearCount;

	public int targetColorType;
	public int tu_Stage;
	public Image targetColor;
	public Text clearCountText;

	public bool delay;
	public AudioClip tileSound;
	public AudioClip failSound;
	public AudioClip clearSound;

	public RewardStarManager rewardStarMgr;

	void Start () {
		Tutotial_TileType.TileDownEvent += new Tutotial_TileType.Tu_TileTouchDownEvent(TileDownEvent);
		Tutotial_TileType.TileUpEvent += new Tutotial_TileType.Tu_TileTouchUpEvent(TileUpEvent);
		Tutotial_TileType.TileSelectEvent += new Tutotial_TileType.Tu_TileChangeSelectEvent(TileSelectEvent);
	}

	void OnDestroy () {
		// A new delegate built on the same method and instance compares equal, so this removes the
		// handler that Start added.
		Tutotial_TileType.TileDownEvent -= new Tutotial_TileType.Tu_TileTouchDownEvent(TileDownEvent);
		Tutotial_TileType.TileUpEvent -= new Tutotial_TileType.Tu_TileTouchUpEvent(TileUpEvent);
		Tutotial_TileType.TileSelectEvent -= new Tutotial_TileType.Tu_TileChangeSelectEvent(TileSelectEvent);
	}

	public void ValueReset(){
		Debug.Log("이벤트 리셋");
		downTileNum = 0;
		downTileType = 0;
		upTileNum = 0;
		upTileType = 0;
		upTileChangeType = 0;
	}

	public void TileDataInit(){
		// Takes the first 25 children of the board in order. Child order therefore fixes each
		// tile's index and the ±1 and ±5 neighbor steps used below.
		tiletypes = new Tutotial_TileType[25];

		for(int i = 0; i < tiletypes.Length; i++){
			tiletypes[i] = tutorial.transform.GetChild(i).GetComponent<Tutotial_TileType>();
		}
	}

	public void TutorialStart(){
		// Shows the board's parent, sets up step one and shows the first finger hint. The second
		// hint is reset and hidden.
		tutorial.transform.parent.gameObject.SetActive(true);
		StartCoroutine(Tutorial01_Setting());
		StartCoroutine(FingerAnimation(true));
		StartCoroutine(FingerAnimation2(false));
	}

	public void TutorialEnd(){
		ValueReset();
		if(tu_Stage == 1) StartCoroutine(FingerAnimation(false));
		else if(tu_Stage == 2) StartCoroutine(FingerAnimation2(false));
	}

	/// <summary>
	/// Turning off cancels the loop tween and puts the finger back at its start, so the next show
	/// begins from the same spot.
	/// </summary>
	IEnumerator FingerAnimation(bool isOn){
		if(isOn){
			finger.gameObject.SetActive(true);
			// Moves the finger from its current spot to the target over 1.5 s, jumping back to the
			// start at each loop.
			LeanTween.move(finger, new Vector3(75f, -206f, 0f), 1.5f).setLoopClamp();

		} else {
			finger.gameObject.SetActive(false);
			LeanTween.cancel(finger.gameObject);
			finger.localPosition = new Vector3(-125f, 9f, 0f);
		}
		yield return 0;
	}

	IEnumerator FingerAnimation2(bool isOn){
		if(isOn){
			finger2.gameObject.SetActive(true);
			LeanTween.move(finger2, new Vector3(-125f, 0f, 0f), 1.5f).setLoopClamp();

		} else {
			finger2.gameObject.SetActive(false);
			LeanTween.cancel(finger2.gameObject);
			finger2.localPosition = new Vector3(75f, -100f, 0f);
		}
		yield return 0;
	}

	IEnumerator Tutorial01_Setting(){
		tutorialText_02.SetActive(false);
		tutorialText_01.SetActive(true);

		// tu_Stage chooses which layout TileDataReset reloads and which finger TutorialEnd hides.
		tu_Stage = 1;

		// Step one allows one move toward color index 1.
		_clearCount = 1;
		targetColorType = 1;
		clearCountText.text = _clearCount.ToString();
		targetColor.color = colors[targetColorType];

		TileDataSetting(1);
		yield return 0;
	}

	IEnumerator Tutorial02_Setting(){
		delay = true;
		// Zeroes upTileType, and TileUpEvent ignores a release while it is 0, so an old drag
		// cannot act on the new layout.
		ValueReset();
		tutorialText_01.SetActive(false);
		tutorialText_02.SetActive(true);

		tu_Stage = 2;

		_clearCount = 2;
		targetColorType = 2;
		clearCountText.text = _clearCount.ToString();
		targetColor.color = colors[targetColorType];

		// The layout is swapped just as the 0.4 s shrink begins, so the new colors appear as the
		// tiles grow back. The finger hint follows a second later.
		yield return new WaitForSeconds(0.3f);
		TileSettingAnimation();
		TileDataSetting(2);
		yield return new WaitForSeconds(1f);
		StartCoroutine(FingerAnimation2(true));
		delay = false;
		yield return 0;
	}

	IEnumerator TutorialClear(){
		// Lets the clear effects play for 1.5 s before ending them.
		yield return new WaitForSeconds(1.5f);
		rewardStarMgr.EffectEnd("StageClear1");
		rewardStarMgr.EffectEnd("StageClear2");
	}

	public void TileDataSetting(int stage){
		// Writes each tile's color index and its matching color. Stage values other than 1 and 2
		// change nothing.
		if(stage == 1){
			for(int i = 0; i < tiletypes.Length; i++){
				tiletypes[i].tileType = tu01_TileData[i];
				tiletypes[i].ColorDataSeting(colors[tu01_TileData[i]]);
			}
		} else if(stage == 2){
			for(int i = 0; i < tiletypes.Length; i++){
				tiletypes[i].tileType = tu02_TileData[i];
				tiletypes[i].ColorDataSeting(colors[tu02_TileData[i]]);
			}
		}


	}

	void TileDownEvent(int tileNum, int tileTypeNum){
		downTileNum = tileNum;
		downTileType = tileTypeNum;
		// upTileType starts equal to the pressed type, so a release without selecting another tile
		// does nothing in TileUpEvent.
		upTileType = tileTypeNum;

		tileSetScale(downTileNum, false);


	}

	void TileUpEvent(){
		tileSetScale(downTileNum, true);

		// A move needs a different color under the release, no spread in progress and a non-zero
		// selected type.
		if(upTileType != downTileType && isTileChange && upTileType != 0){
			// Paints the target at once; TileChange then updates its type and spreads the color to
			// its neighbors.
			tiletypes[upTileNum].GetComponent<Image>().color = tiletypes[downTileNum].GetComponent<Image>().color;
			StartCoroutine(TileChange(downTileNum, upTileNum, upTileChangeType));
			isTileChange = false;
		}




	}

	void TileSelectEvent(int tileNum, int tileTypeNum, int colorChangeType){
		// Records the candidate target. colorChangeType chooses which neighbor directions
		// TileChange checks from this tile.
		upTileNum = tileNum;
		upTileType = tileTypeNum;
		upTileChangeType = colorChangeType;
	}

	void tileSetScale(int tileNum, bool isUp){
		// A pressed tile shrinks to 85% and returns to full size on release.
		if(isUp) LeanTween.scale(tiletypes[tileNum].GetComponent<RectTransform>(), new Vector3(1f,1f,1f), 0.1f);
		else LeanTween.scale(tiletypes[tileNum].GetComponent<RectTransform>(), new Vector3(0.85f,0.85f,1f), 0.1f);
	}

	IEnumerator TileChange(int startTile, int nextTile, int colorChangeType) {
		// Counted before the wait, so ClearCheck cannot see equal counts while this change is
		// still pending.
		tileChangeCount1++;
		yield return new WaitForSeconds(0.05f);
		// 0 checks all four neighbors. 1 to 4 drop up, down, left or right in that order. 5 to 8
		// keep only right+down, left+down, right+up or left+up. Any other value checks nothing but
		// is still counted.
		if(colorChangeType == 0) {
			// Acts only if the target still differs, so a tile that another branch has already
			// converted does not spread again.
			if(tiletypes[nextTile].tileType != tiletypes[startTile].tileType){
				SoundManager.Instance.GamePlay(tileSound);
				StartCoroutine(TileLeftChange(startTile, nextTile));
				StartCoroutine(TileRightChange(startTile, nextTile));
				StartCoroutine(TileUpChange(startTile, nextTile));
				StartCoroutine(TileDownChange(startTile, nextTile));
				// The type is written after the neighbor coroutines have run their checks. Those
				// checks ran up to their first yield and compared neighbors with this tile's old
				// color, which is how the old color spreads.
				tiletypes[nextTile].tileType = tiletypes[startTile].tileType;
			}


		} else if(colorChangeType == 1){
			if(tiletypes[nextTile].tileType != tiletypes[startTile].tileType){
				SoundManager.Instance.GamePlay(tileSound);
				StartCoroutine(TileLeftChange(startTile, nextTile));
				StartCoroutine(TileRightChange(startTile, nextTile));
				StartCoroutine(TileDownChange(startTile, nextTile));
				tiletypes[nextTile].tileType = tiletypes[startTile].tileType;
			}

		} else if(colorChangeType == 2){
			if(tiletypes[nextTile].tileType != tiletypes[startTile].tileType){
				SoundManager.Instance.GamePlay(tileSound);
				StartCoroutine(TileLeftChange(startTile, nextTile));
				StartCoroutine(TileRightChange(startTile, nextTile));
				StartCoroutine(TileUpChange(startTile, nextTile));
				tiletypes[nextTile].tileType = tiletypes[startTile].tileType;
			}

		} else if(colorChangeType == 3){
			if(tiletypes[nextTile].tileType != tiletypes[startTile].tileType){
				SoundManager.Instance.GamePlay(tileSound);
				StartCoroutine(TileRightChange(startTile, nextTile));
				StartCoroutine(TileUpChange(startTile, nextTile));
				StartCoroutine(TileDownChange(startTile, nextTile));
				tiletypes[nextTile].tileType = tiletypes[startTile].tileType;
			}

		} else if(colorChangeType == 4){
			if(tiletypes[nextTile].tileType != tiletypes[startTile].tileType){
				SoundManager.Instance.GamePlay(tileSound);
				StartCoroutine(TileLeftChange(startTile, nextTile));
				StartCoroutine(TileUpChange(startTile, nextTile));
				StartCoroutine(TileDownChange(startTile, nextTile));
				tiletypes[nextTile].tileType = tiletypes[startTile].tileType;
			}

		} else if(colorChangeType == 5){
			if(tiletypes[nextTile].tileType != tiletypes[startTile].tileType){
				SoundManager.Instance.GamePlay(tileSound);
				StartCoroutine(TileRightChange(startTile, nextTile));
				StartCoroutine(TileDownChange(startTile, nextTile));
				tiletypes[nextTile].tileType = tiletypes[startTile].tileType;
			}

		} else if(colorChangeType == 6){
			if(tiletypes[nextTile].tileType != tiletypes[startTile].tileType){
				SoundManager.Instance.GamePlay(tileSound);
				StartCoroutine(TileLeftChange(startTile, nextTile));
				StartCoroutine(TileDownChange(startTile, nextTile));
				tiletypes[nextTile].tileType = tiletypes[startTile].tileType;
			}

		} else if(colorChangeType == 7){
			if(tiletypes[nextTile].tileType != tiletypes[startTile].tileType){
				SoundManager.Instance.GamePlay(tileSound);
				StartCoroutine(TileRightChange(startTile, nextTile));
				StartCoroutine(TileUpChange(startTile, nextTile));
				tiletypes[nextTile].tileType = tiletypes[startTile].tileType;
			}

		} else if(colorChangeType == 8){
			if(tiletypes[nextTile].tileType != tiletypes[startTile].tileType){
				SoundManager.Instance.GamePlay(tileSound);
				StartCoroutine(TileLeftChange(startTile, nextTile));
				StartCoroutine(TileUpChange(startTile, nextTile));
				tiletypes[nextTile].tileType = tiletypes[startTile].tileType;
			}

		}

		// Child changes have already raised the start count by this point, so the counts match
		// only when the deepest change finishes.
		tileChangeCount2++;
		ClearCheck();

		yield return 0;
	}

	IEnumerator TileLeftChange(int startTile, int nextTile){
		// Spreads left only if that neighbor shares this tile's old color and is not already the
		// start color. The neighbor takes the start color at 15% alpha and fades in over 0.3 s,
		// then the flood continues from it.
		if(tiletypes[nextTile - 1].tileType == tiletypes[nextTile].tileType && tiletypes[nextTile - 1].tileType != tiletypes[startTile].tileType){
			tiletypes[nextTile - 1].GetComponent<Image>().color = tiletypes[startTile].GetComponent<Image>().color;
			tiletypes[nextTile - 1].GetComponent<Image>().color = new Vector4(tiletypes[startTile].GetComponent<Image>().color.r, tiletypes[startTile].GetComponent<Image>().color.g, tiletypes[startTile].GetComponent<Image>().color.b, 0.15f);
			LeanTween.alpha(tiletypes[nextTile - 1].GetComponent<RectTransform>(), 1f, 0.3f);
			StartCoroutine(TileScaleAnimation(tiletypes[nextTile - 1].GetComponent<RectTransform>()));
			StartCoroutine(TileChange(startTile, nextTile - 1, tiletypes[nextTile - 1].GetColorChangeType()));
		}
		yield return 0;
	}

	IEnumerator TileRightChange(int startTile, int nextTile){
		// Same rule as the left step, one index to the right.
		if(tiletypes[nextTile + 1].tileType == tiletypes[nextTile].tileType && tiletypes[nextTile + 1].tileType != tiletypes[startTile].tileType){
			tiletypes[nextTile + 1].GetComponent<Image>().color = tiletypes[startTile].GetComponent<Image>().color;
			tiletypes[nextTile + 1].GetComponent<Image>().color = new Vector4(tiletypes[startTile].GetComponent<Image>().color.r, tiletypes[startTile].GetComponent<Image>().color.g, tiletypes[startTile].GetComponent<Image>().color.b, 0.15f);
			LeanTween.alpha(tiletypes[nextTile + 1].GetComponent<RectTransform>(), 1f, 0.3f);
			StartCoroutine(TileScaleAnimation(tiletypes[nextTile + 1].GetComponent<RectTransform>()));
			StartCoroutine(TileChange(startTile, nextTile + 1, tiletypes[nextTile + 1].GetColorChangeType()));
		}
		yield return 0;
	}

	IEnumerator TileUpChange(int startTile, int nextTile){
		// Same rule five indices back, which is the tile in the row above.
		if(tiletypes[nextTile - 5].tileType == tiletypes[nextTile].tileType  && tiletypes[nextTile - 5].tileType != tiletypes[startTile].tileType){
			tiletypes[nextTile - 5].GetComponent<Image>().color = tiletypes[startTile].GetComponent<Image>().color;
			tiletypes[nextTile - 5].GetComponent<Image>().color = new Vector4(tiletypes[startTile].GetComponent<Image>().color.r, tiletypes[startTile].GetComponent<Image>().color.g, tiletypes[startTile].GetComponent<Image>().color.b, 0.15f);
			StartCoroutine(TileChange(startTile, nextTile - 5, tiletypes[nextTile - 5].GetColorChangeType()));
			LeanTween.alpha(tiletypes[nextTile - 5].GetComponent<RectTransform>(), 1f, 0.3f);
			StartCoroutine(TileScaleAnimation(tiletypes[nextTile - 5].GetComponent<RectTransform>()));
		}
		yield return 0;
	}

	IEnumerator TileDownChange(int startTile, int nextTile){
		// Same rule five indices ahead, which is the tile in the row below.
		if(tiletypes[nextTile + 5].tileType == tiletypes[nextTile].tileType && tiletypes[nextTile + 5].tileType != tiletypes[startTile].tileType){
			tiletypes[nextTile + 5].GetComponent<Image>().color = tiletypes[startTile].GetComponent<Image>().color;
			tiletypes[nextTile + 5].GetComponent<Image>().color = new Vector4(tiletypes[startTile].GetComponent<Image>().color.r, tiletypes[startTile].GetComponent<Image>().color.g, tiletypes[startTile].GetComponent<Image>().color.b, 0.15f);
			LeanTween.alpha(tiletypes[nextTile + 5].GetComponent<RectTransform>(), 1f, 0.3f);
			StartCoroutine(TileScaleAnimation(tiletypes[nextTile + 5].GetComponent<RectTransform>()));
			StartCoroutine(TileChange(startTile, nextTile + 5, tiletypes[nextTile + 5].GetColorChangeType()));
		}
		yield return 0;
	}

	/// <summary>
	/// Dips a tile to 80% and back over 0.2 s as the flood reaches it.
	/// </summary>
	IEnumerator TileScaleAnimation(RectTransform target){
		LeanTween.scale(target, new Vector3(0.8f, 0.8f, 1f), 0.1f);
		yield return new WaitForSeconds(0.1f);
		LeanTween.scale(target, new Vector3(1f, 1f, 1f), 0.1f);
	}

	public void ClearCheck(){
		if(tileChangeCount1 == tileChangeCount2){

			tileChangeCount2 = 0;
			tileChangeCount1 = 0;
			// Moves are turned back on before the board is judged, so the next drag is accepted
			// even when a reset follows.
			isTileChange = true;
			if(tu_Stage == 2) StartCoroutine(FingerAnimation2(false));

			// A move that removes every tile of the target color fails at once and reloads the
			// step before the move is spent.
			if(FailCheck()){
				Debug.Log("실패 : 실패 현재 모든 타일에서 목표타일이 없을 때");
				SoundManager.Instance.GamePlay(failSound);
				TileDataReset();
				return;
			}

			// Spends the move. Step one starts at 1, so its single move drops the count to 0.
			_clearCount--;
			clearCountText.text = _clearCount.ToString();

			// Fewer than two colors left means the board is uniform. The step is won if any tile
			// holds the target color and fails otherwise.
			if(GamePlayClearCheck() < 2){
				for(int i = 0; i < tiletypes.Length; i ++){
					if(tiletypes[i].tileType == targetColorType){
						Debug.Log("클리어!!!!!!!!!!!!!!");
						SoundManager.Instance.GamePlay(clearSound);
						if(tu_Stage == 1) {
							StartCoroutine(FingerAnimation(false));
							StartCoroutine(Tutorial02_Setting());
						} else if(tu_Stage == 2) {
							StartCoroutine(TutorialClear());
							rewardStarMgr.EffectStart("StageClear1");
							rewardStarMgr.EffectStart("StageClear2");
						}


						return;
					}
				}

				Debug.Log("실패 : 모든 타일이 같은 색상으로 통일 됬는데 목표 타일이 아닐경우");
				TileDataReset();
				SoundManager.Instance.GamePlay(failSound);
			} else {

				// With two or more colors left and no moves remaining, the step fails and reloads.
				// With moves left, play continues.
				if(_clearCount <= 0){
					Debug.Log("실패 : 클리어 카운트 0 인데 클리어 실패 시");
					TileDataReset();
					SoundManager.Instance.GamePlay(failSound);
				}
			}
		}
	}

	bool FailCheck(){
		for(int i = 0; i < tiletypes.Length; i++){
			if(tiletypes[i].tileType == targetColorType){
				return false;
			}
		}
		return true;
	}

	int GamePlayClearCheck(){
		int colorCount = 0;
		for(int i = 0; i < tiletypes.Length; i++){
			// Flags each of the five listed colors found on the board; types matching none of them
			// are not counted.
			if(tiletypes[i].tileType == (int)TILE_COLOR_TYPE.RED) isTileTypeClearCheck[0] = 1;
			else if(tiletypes[i].tileType == (int)TILE_COLOR_TYPE.BLACK) isTileTypeClearCheck[1] = 1;
			else if(tiletypes[i].tileType == (int)TILE_COLOR_TYPE.YELLOW) isTileTypeClearCheck[2] = 1;
			else if(tiletypes[i].tileType == (int)TILE_COLOR_TYPE.BLUE) isTileTypeClearCheck[3] = 1;
			else if(tiletypes[i].tileType == (int)TILE_COLOR_TYPE.GREEN) isTileTypeClearCheck[4] = 1;

		}

		// Sums and clears the flags in one pass, so the array is zero for the next call; a board
		// of red and blue returns 2.
		for(int i = 0; i < 5; i++){
			colorCount += isTileTypeClearCheck[i];
			isTileTypeClearCheck[i] = 0;
		}

		return colorCount;
	}

	public void TileDataReset(){
		// Reloads the current step's layout, target and move count.
		if(tu_Stage == 1) StartCoroutine(Tutorial01_Setting());
		else if(tu_Stage == 2) StartCoroutine(Tutorial02_Setting());
	}

	public void TileSettingAnimation(){
		for(int i = 0; i < tiletypes.Length; i++){
			// Shrinks every tile to zero over 0.4 s, then grows it back with one ping-pong.
			LeanTween.scale(tiletypes[i].GetComponent<RectTransform>(), new Vector3(0f, 0f, 0f), 0.4f).setLoopPingPong(1);
		}
	}
}
