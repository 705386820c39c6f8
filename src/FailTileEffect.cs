/*
 * Plays a failure sweep over a grid of tiles by switching on each tile's Animator in timed waves.
 * The waves move diagonally from the tile named "1" to the highest-numbered tile.
 * FailTileAnimation starts the TileAnimation coroutine, which waits 0.1 seconds, reads panel_Size
 * to pick one of five board objects, then enables that board's tiles one anti-diagonal at a time
 * with a short pause after each wave. Tiles are found by numeric child names, so each board's
 * children must be named "1" up to its tile count. The board references and panel_Size are the
 * only state, and panel_Size is read once, after the first wait.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// The component must sit on an active GameObject, because the sweep runs as a coroutine on this
/// MonoBehaviour. Unity stops that coroutine if the object is deactivated or destroyed partway, and
/// only the waves already played stay switched on. No code here sets an Animator back to disabled,
/// so tiles stay animated after the sweep ends.
/// </summary>
public class FailTileEffect : MonoBehaviour {
	
	/// <summary>
	/// Board parent used only when panel_Size is 1; it needs direct children "1" to "48". The wave
	/// order implies 6 columns by 8 rows numbered row by row, so tile n sits at row (n-1)/6 and
	/// column (n-1)%6. For example, tile 13 gives 12/6 = 2 and 12%6 = 0, which is row 2, column 0.
	/// </summary>
	public GameObject SixToEight;
	/// <summary>
	/// Board parent used only when panel_Size is 2, with children "1" to "63" laid out as 7 columns
	/// by 9 rows. Tile 8 is row 1, column 0, because (8-1)/7 = 1 and (8-1)%7 = 0.
	/// </summary>
	public GameObject SevenToNine;
	/// <summary>
	/// Board parent used only when panel_Size is 3, with children "1" to "80" laid out as 8 columns
	/// by 10 rows, numbered row by row from tile 1 at row 0, column 0.
	/// </summary>
	public GameObject EightToTen;
	/// <summary>
	/// Board parent used only when panel_Size is 4, with children "1" to "120" laid out as 10
	/// columns by 12 rows; tile 120 is row 11, column 9, the last cell.
	/// </summary>
	public GameObject TenToTwelve;
	/// <summary>
	/// Board parent used only when panel_Size is 5, with children "1" to "168" laid out as 12
	/// columns by 14 rows. A board that panel_Size does not select is never touched, so it may be
	/// left unassigned.
	/// </summary>
	public GameObject TwelveToForteen;
	/// <summary>
	/// Chooses the board: 1 to 5 map, in order, to the five fields above. Any other value, such as
	/// 0 or 6, matches no branch, so the coroutine only waits 0.1 seconds and ends without enabling
	/// anything. The value is read after the opening wait, so a change made within that 0.1 seconds
	/// still takes effect.
	/// </summary>
	public int panel_Size;

	/// <summary>
	/// Entry point for the sweep. Each call starts an independent coroutine, so two calls close
	/// together run overlapping sweeps. Setting enabled to true on an Animator that is already
	/// enabled changes nothing, so the later sweep has no visible effect on tiles the earlier one
	/// has already reached.
	/// </summary>
	public void FailTileAnimation () {
		// The Coroutine handle returned by StartCoroutine is dropped, so a caller cannot yield on
		// the sweep finishing; it only knows the sweep has started.
		StartCoroutine(TileAnimation());
	}

	/// <summary>
	/// Every branch follows one rule. For a board W columns wide and R rows tall, wave k enables
	/// each tile whose row plus column equals k, which gives W + R - 1 waves. Within a wave the
	/// tile numbers climb by W - 1, because one row down adds W and one column left subtracts 1.
	/// Total running time is 0.1 seconds plus one pause per wave, counting the pause after the last
	/// wave.
	/// </summary>
	private IEnumerator TileAnimation(){
		// WaitForSeconds counts scaled game time. With Time.timeScale at 0, the sweep holds here,
		// and at every later pause, until time runs again.
		yield return new WaitForSeconds (0.1f);
		// 6 by 8 board: 6 + 8 - 1 = 13 waves, 0.06 seconds apart, so the whole sweep takes 0.1 +
		// 13 × 0.06 = 0.88 seconds. Tile numbers inside a wave rise by 5.
		if (panel_Size == 1) {
			// Wave 0 is tile 1 alone, at row 0, column 0. Transform.Find looks through direct
			// children for an exact name match and returns null when none matches. GetComponent on
			// that null then throws, which ends the coroutine at this tile, so every listed name
			// must exist with an Animator attached.
			SixToEight.transform.Find ("1").GetComponent<Animator> ().enabled = true;
			// Pause between waves: 0.06 seconds in branches 1 to 4 and 0.05 seconds in branch 5.
			yield return new WaitForSeconds (0.06f);
			// Wave 1: tile 2 is row 0, column 1 and tile 7 is row 1, column 0, so both sum to 1.
			// The gap 7 - 2 = 5 equals W - 1 for W = 6.
			SixToEight.transform.Find ("2").GetComponent<Animator> ().enabled = true;
			SixToEight.transform.Find ("7").GetComponent<Animator> ().enabled = true;
			yield return new WaitForSeconds (0.06f);
			// Wave 2: tiles 3, 8 and 13 are rows 0, 1 and 2. Waves grow by one tile each while
			// they are still limited by their distance from the starting corner.
			SixToEight.transform.Find ("3").GetComponent<Animator> ().enabled = true;
			SixToEight.transform.Find ("8").GetComponent<Animator> ().enabled = true;
			SixToEight.transform.Find ("13").GetComponent<Animator> ().enabled = true;
			yield return new WaitForSeconds (0.06f);
			// Wave 3 ends at tile 19, row 3, column 0. Each wave so far ends one full row, 6
			// tiles, further down the first column: 1, 7, 13, 19, 25, 31.
			SixToEight.transform.Find ("4").GetComponent<Animator> ().enabled = true;
			SixToEight.transform.Find ("9").GetComponent<Animator> ().enabled = true;
			SixToEight.transform.Find ("14").GetComponent<Animator> ().enabled = true;
			SixToEight.transform.Find ("19").GetComponent<Animator> ().enabled = true;
			yield return new WaitForSeconds (0.06f);
			// Wave 4 has five tiles, 5 through 25, the last at row 4, column 0.
			SixToEight.transform.Find ("5").GetComponent<Animator> ().enabled = true;
			SixToEight.transform.Find ("10").GetComponent<Animator> ().enabled = true;
			SixToEight.transform.Find ("15").GetComponent<Animator> ().enabled = true;
			SixToEight.transform.Find ("20").GetComponent<Animator> ().enabled = true;
			SixToEight.transform.Find ("25").GetComponent<Animator> ().enabled = true;
			yield return new WaitForSeconds (0.06f);
			// Diagonal reaching the full board width. It and the next two have six tiles;
			// after that they shrink by one per step.
			SixToEight.transform.Find ("6").GetComponent<Animator> ().enabled = true;
			SixToEight.transform.Find ("11").GetComponent<Animator> ().enabled = true;
			SixToEight.transform.Find ("16").GetComponent<Animator> ().enabled = true;
			SixToEight.transform.Find ("21").GetComponent<Animator> ().enabled = true;
			SixToEight.transform.Find ("26").GetComponent<Animator> ().enabled = true;
			SixToEight.transform.Find ("31").GetComponent<Animator> ().enabled = true;
			yield return new WaitForSeconds (0.06f);
			// Wave 6 starts at tile 12, row 1, column 5. Once the right edge is reached, each wave
			// starts one row lower in the last column, so start tiles run 6, 12, 18, 24 and so on
			// in steps of 6.
			SixToEight.transform.Find ("12").GetComponent<Animator> ().enabled = true;
			SixToEight.transform.Find ("17").GetComponent<Animator> ().enabled = true;
			SixToEight.transform.Find ("22").GetComponent<Animator> ().enabled = true;
			SixToEight.transform.Find ("27").GetComponent<Animator> ().enabled = true;
			SixToEight.transform.Find ("32").GetComponent<Animator> ().enabled = true;
			SixToEight.transform.Find ("37").GetComponent<Animator> ().enabled = true;
			yield return new WaitForSeconds (0.06f);
			// Wave 7 is the last six-tile wave and ends at tile 43, row 7, column 0, the
			// bottom-left corner. From the next wave on, wave ends move along the bottom row one
			// tile at a time: 44, 45, 46, 47.
			SixToEight.transform.Find ("18").GetComponent<Animator> ().enabled = true;
			SixToEight.transform.Find ("23").GetComponent<Animator> ().enabled = true;
			SixToEight.transform.Find ("28").GetComponent<Animator> ().enabled = true;
			SixToEight.transform.Find ("33").GetComponent<Animator> ().enabled = true;
			SixToEight.transform.Find ("38").GetComponent<Animator> ().enabled = true;
			SixToEight.transform.Find ("43").GetComponent<Animator> ().enabled = true;
			yield return new WaitForSeconds (0.06f);
			// Wave 8 drops to five tiles. The size of wave k is the smallest of k + 1, W, R and W
			// + R - 1 - k, here min(9, 6, 8, 5) = 5.
			SixToEight.transform.Find ("24").GetComponent<Animator> ().enabled = true;
			SixToEight.transform.Find ("29").GetComponent<Animator> ().enabled = true;
			SixToEight.transform.Find ("34").GetComponent<Animator> ().enabled = true;
			SixToEight.transform.Find ("39").GetComponent<Animator> ().enabled = true;
			SixToEight.transform.Find ("44").GetComponent<Animator> ().enabled = true;
			yield return new WaitForSeconds (0.06f);
			SixToEight.transform.Find ("30").GetComponent<Animator> ().enabled = true;
			SixToEight.transform.Find ("35").GetComponent<Animator> ().enabled = true;
			SixToEight.transform.Find ("40").GetComponent<Animator> ().enabled = true;
			SixToEight.transform.Find ("45").GetComponent<Animator> ().enabled = true;
			yield return new WaitForSeconds (0.06f);
			SixToEight.transform.Find ("36").GetComponent<Animator> ().enabled = true;
			SixToEight.transform.Find ("41").GetComponent<Animator> ().enabled = true;
			SixToEight.transform.Find ("46").GetComponent<Animator> ().enabled = true;
			yield return new WaitForSeconds (0.06f);
			// Wave 11 holds two tiles, 42 at row 6 and 47 at row 7, both in the closing corner.
			SixToEight.transform.Find ("42").GetComponent<Animator> ().enabled = true;
			SixToEight.transform.Find ("47").GetComponent<Animator> ().enabled = true;
			yield return new WaitForSeconds (0.06f);
			// Wave 12, the 13th and last: tile 48 is row 7, column 5, the far corner and the
			// highest name this board needs.
			SixToEight.transform.Find ("48").GetComponent<Animator> ().enabled = true;
			// Nothing follows this pause in the branch, so it only delays the end of the coroutine
			// by 0.06 seconds.
			yield return new WaitForSeconds (0.06f);
		}else if (panel_Size == 2) {
			SevenToNine.transform.Find ("1").GetComponent<Animator> ().enabled = true;
			yield return new WaitForSeconds (0.06f);
			// Wave 1: tile 2 at row 0, column 1 and tile 8 at row 1, column 0; 8 - 2 = 6.
			SevenToNine.transform.Find ("2").GetComponent<Animator> ().enabled = true;
			SevenToNine.transform.Find ("8").GetComponent<Animator> ().enabled = true;
			yield return new WaitForSeconds (0.06f);
			SevenToNine.transform.Find ("3").GetComponent<Animator> ().enabled = true;
			SevenToNine.transform.Find ("9").GetComponent<Animator> ().enabled = true;
			SevenToNine.transform.Find ("15").GetComponent<Animator> ().enabled = true;
			yield return new WaitForSeconds (0.06f);
			SevenToNine.transform.Find ("4").GetComponent<Animator> ().enabled = true;
			SevenToNine.transform.Find ("10").GetComponent<Animator> ().enabled = true;
			SevenToNine.transform.Find ("16").GetComponent<Animator> ().enabled = true;
			SevenToNine.transform.Find ("22").GetComponent<Animator> ().enabled = true;
			yield return new WaitForSeconds (0.06f);
			// Wave 4 ends at tile 29, row 4, column 0, since 28 = 4 × 7.
			SevenToNine.transform.Find ("5").GetComponent<Animator> ().enabled = true;
			SevenToNine.transform.Find ("11").GetComponent<Animator> ().enabled = true;
			SevenToNine.transform.Find ("17").GetComponent<Animator> ().enabled = true;
			SevenToNine.transform.Find ("23").GetComponent<Animator> ().enabled = true;
			SevenToNine.transform.Find ("29").GetComponent<Animator> ().enabled = true;
			yield return new WaitForSeconds (0.06f);
			SevenToNine.transform.Find ("6").GetComponent<Animator> ().enabled = true;
			SevenToNine.transform.Find ("12").GetComponent<Animator> ().enabled = true;
			SevenToNine.transform.Find ("18").GetComponent<Animator> ().enabled = true;
			SevenToNine.transform.Find ("24").GetComponent<Animator> ().enabled = true;
			SevenToNine.transform.Find ("30").GetComponent<Animator> ().enabled = true;
			SevenToNine.transform.Find ("36").GetComponent<Animator> ().enabled = true;
			yield return new WaitForSeconds (0.06f);
			// Wave 6 is the first to span all 7 columns, from tile 7 (row 0, column 6) to tile 43
			// (row 6, column 0). With 9 rows, 9 - 7 + 1 = 3 waves reach full width: this one and
			// the next two.
			SevenToNine.transform.Find ("7").GetComponent<Animator> ().enabled = true;
			SevenToNine.transform.Find ("13").GetComponent<Animator> ().enabled = true;
			SevenToNine.transform.Find ("19").GetComponent<Animator> ().enabled = true;
			SevenToNine.transform.Find ("25").GetComponent<Animator> ().enabled = true;
			SevenToNine.transform.Find ("31").GetComponent<Animator> ().enabled = true;
			SevenToNine.transform.Find ("37").GetComponent<Animator> ().enabled = true;
			SevenToNine.transform.Find ("43").GetComponent<Animator> ().enabled = true;
			yield return new WaitForSeconds (0.06f);
			// Wave 7 starts at tile 14, row 1, column 6. From here, start tiles step by 7 per
			// wave: 7, 14, 21, 28.
			SevenToNine.transform.Find ("14").GetComponent<Animator> ().enabled = true;
			SevenToNine.transform.Find ("20").GetComponent<Animator> ().enabled = true;
			SevenToNine.transform.Find ("26").GetComponent<Animator> ().enabled = true;
			SevenToNine.transform.Find ("32").GetComponent<Animator> ().enabled = true;
			SevenToNine.transform.Find ("38").GetComponent<Animator> ().enabled = true;
			SevenToNine.transform.Find ("44").GetComponent<Animator> ().enabled = true;
			SevenToNine.transform.Find ("50").GetComponent<Animator> ().enabled = true;
			yield return new WaitForSeconds (0.06f);
			// Wave 8 ends at tile 57, row 8, column 0, the bottom-left corner of this board.
			SevenToNine.transform.Find ("21").GetComponent<Animator> ().enabled = true;
			SevenToNine.transform.Find ("27").GetComponent<Animator> ().enabled = true;
			SevenToNine.transform.Find ("33").GetComponent<Animator> ().enabled = true;
			SevenToNine.transform.Find ("39").GetComponent<Animator> ().enabled = true;
			SevenToNine.transform.Find ("45").GetComponent<Animator> ().enabled = true;
			SevenToNine.transform.Find ("51").GetComponent<Animator> ().enabled = true;
			SevenToNine.transform.Find ("57").GetComponent<Animator> ().enabled = true;
			yield return new WaitForSeconds (0.06f);
			// Wave 9 shrinks to six tiles, 28 to 58. Tile 58 is row 8, column 1, so wave ends now
			// advance by 1 along the bottom row.
			SevenToNine.transform.Find ("28").GetComponent<Animator> ().enabled = true;
			SevenToNine.transform.Find ("34").GetComponent<Animator> ().enabled = true;
			SevenToNine.transform.Find ("40").GetComponent<Animator> ().enabled = true;
			SevenToNine.transform.Find ("46").GetComponent<Animator> ().enabled = true;
			SevenToNine.transform.Find ("52").GetComponent<Animator> ().enabled = true;
			SevenToNine.transform.Find ("58").GetComponent<Animator> ().enabled = true;
			yield return new WaitForSeconds (0.06f);
			SevenToNine.transform.Find ("35").GetComponent<Animator> ().enabled = true;
			SevenToNine.transform.Find ("41").GetComponent<Animator> ().enabled = true;
			SevenToNine.transform.Find ("47").GetComponent<Animator> ().enabled = true;
			SevenToNine.transform.Find ("53").GetComponent<Animator> ().enabled = true;
			SevenToNine.transform.Find ("59").GetComponent<Animator> ().enabled = true;
			yield return new WaitForSeconds (0.06f);
			SevenToNine.transform.Find ("42").GetComponent<Animator> ().enabled = true;
			SevenToNine.transform.Find ("48").GetComponent<Animator> ().enabled = true;
			SevenToNine.transform.Find ("54").GetComponent<Animator> ().enabled = true;
			SevenToNine.transform.Find ("60").GetComponent<Animator> ().enabled = true;
			yield return new WaitForSeconds (0.06f);
			// Wave 12 has three tiles, 49, 55 and 61, matching min(13, 7, 9, 15 - 12) = 3.
			SevenToNine.transform.Find ("49").GetComponent<Animator> ().enabled = true;
			SevenToNine.transform.Find ("55").GetComponent<Animator> ().enabled = true;
			SevenToNine.transform.Find ("61").GetComponent<Animator> ().enabled = true;
			yield return new WaitForSeconds (0.06f);
			SevenToNine.transform.Find ("56").GetComponent<Animator> ().enabled = true;
			SevenToNine.transform.Find ("62").GetComponent<Animator> ().enabled = true;
			yield return new WaitForSeconds (0.06f);
			// Wave 14, the 15th and last: tile 63 is row 8, column 6.
			SevenToNine.transform.Find ("63").GetComponent<Animator> ().enabled = true;
			// Trailing pause; once it elapses, the coroutine ends.
			yield return new WaitForSeconds (0.06f);
		}else if (panel_Size == 3) {
			EightToTen.transform.Find ("1").GetComponent<Animator> ().enabled = true;
			yield return new WaitForSeconds (0.06f);
			// Wave 1: tiles 2 and 9, since row 1 begins at tile 9.
			EightToTen.transform.Find ("2").GetComponent<Animator> ().enabled = true;
			EightToTen.transform.Find ("9").GetComponent<Animator> ().enabled = true;
			yield return new WaitForSeconds (0.06f);
			EightToTen.transform.Find ("3").GetComponent<Animator> ().enabled = true;
			EightToTen.transform.Find ("10").GetComponent<Animator> ().enabled = true;
			EightToTen.transform.Find ("17").GetComponent<Animator> ().enabled = true;
			yield return new WaitForSeconds (0.06f);
			EightToTen.transform.Find ("4").GetComponent<Animator> ().enabled = true;
			EightToTen.transform.Find ("11").GetComponent<Animator> ().enabled = true;
			EightToTen.transform.Find ("18").GetComponent<Animator> ().enabled = true;
			EightToTen.transform.Find ("25").GetComponent<Animator> ().enabled = true;
			yield return new WaitForSeconds (0.06f);
			EightToTen.transform.Find ("5").GetComponent<Animator> ().enabled = true;
			EightToTen.transform.Find ("12").GetComponent<Animator> ().enabled = true;
			EightToTen.transform.Find ("19").GetComponent<Animator> ().enabled = true;
			EightToTen.transform.Find ("26").GetComponent<Animator> ().enabled = true;
			EightToTen.transform.Find ("33").GetComponent<Animator> ().enabled = true;
			yield return new WaitForSeconds (0.06f);
			// Wave 5 runs from 6 to 41, and 41 is row 5, column 0 because 40 = 5 × 8.
			EightToTen.transform.Find ("6").GetComponent<Animator> ().enabled = true;
			EightToTen.transform.Find ("13").GetComponent<Animator> ().enabled = true;
			EightToTen.transform.Find ("20").GetComponent<Animator> ().enabled = true;
			EightToTen.transform.Find ("27").GetComponent<Animator> ().enabled = true;
			EightToTen.transform.Find ("34").GetComponent<Animator> ().enabled = true;
			EightToTen.transform.Find ("41").GetComponent<Animator> ().enabled = true;
			yield return new WaitForSeconds (0.06f);
			EightToTen.transform.Find ("7").GetComponent<Animator> ().enabled = true;
			EightToTen.transform.Find ("14").GetComponent<Animator> ().enabled = true;
			EightToTen.transform.Find ("21").GetComponent<Animator> ().enabled = true;
			EightToTen.transform.Find ("28").GetComponent<Animator> ().enabled = true;
			EightToTen.transform.Find ("35").GetComponent<Animator> ().enabled = true;
			EightToTen.transform.Find ("42").GetComponent<Animator> ().enabled = true;
			EightToTen.transform.Find ("49").GetComponent<Animator> ().enabled = true;
			yield return new WaitForSeconds (0.06f);
			// Wave 7 is the first full-width wave: eight tiles from 8 (row 0, column 7) to 57 (row
			// 7, column 0). With 10 rows, 10 - 8 + 1 = 3 waves have full width.
			EightToTen.transform.Find ("8").GetComponent<Animator> ().enabled = true;
			EightToTen.transform.Find ("15").GetComponent<Animator> ().enabled = true;
			EightToTen.transform.Find ("22").GetComponent<Animator> ().enabled = true;
			EightToTen.transform.Find ("29").GetComponent<Animator> ().enabled = true;
			EightToTen.transform.Find ("36").GetComponent<Animator> ().enabled = true;
			EightToTen.transform.Find ("43").GetComponent<Animator> ().enabled = true;
			EightToTen.transform.Find ("50").GetComponent<Animator> ().enabled = true;
			EightToTen.transform.Find ("57").GetComponent<Animator> ().enabled = true;
			yield return new WaitForSeconds (0.06f);
			// Wave 8 starts at tile 16, row 1, column 7; start tiles now rise by 8 per wave.
			EightToTen.transform.Find ("16").GetComponent<Animator> ().enabled = true;
			EightToTen.transform.Find ("23").GetComponent<Animator> ().enabled = true;
			EightToTen.transform.Find ("30").GetComponent<Animator> ().enabled = true;
			EightToTen.transform.Find ("37").GetComponent<Animator> ().enabled = true;
			EightToTen.transform.Find ("44").GetComponent<Animator> ().enabled = true;
			EightToTen.transform.Find ("51").GetComponent<Animator> ().enabled = true;
			EightToTen.transform.Find ("58").GetComponent<Animator> ().enabled = true;
			EightToTen.transform.Find ("65").GetComponent<Animator> ().enabled = true;
			yield return new WaitForSeconds (0.06f);
			// Wave 9 ends at tile 73, row 9, column 0, the bottom-left corner.
			EightToTen.transform.Find ("24").GetComponent<Animator> ().enabled = true;
			EightToTen.transform.Find ("31").GetComponent<Animator> ().enabled = true;
			EightToTen.transform.Find ("38").GetComponent<Animator> ().enabled = true;
			EightToTen.transform.Find ("45").GetComponent<Animator> ().enabled = true;
			EightToTen.transform.Find ("52").GetComponent<Animator> ().enabled = true;
			EightToTen.transform.Find ("59").GetComponent<Animator> ().enabled = true;
			EightToTen.transform.Find ("66").GetComponent<Animator> ().enabled = true;
			EightToTen.transform.Find ("73").GetComponent<Animator> ().enabled = true;
			yield return new WaitForSeconds (0.06f);
			// Wave 10 has seven tiles, 32 to 74; tile 74 is row 9, column 1, so wave ends now walk
			// the bottom row.
			EightToTen.transform.Find ("32").GetComponent<Animator> ().enabled = true;
			EightToTen.transform.Find ("39").GetComponent<Animator> ().enabled = true;
			EightToTen.transform.Find ("46").GetComponent<Animator> ().enabled = true;
			EightToTen.transform.Find ("53").GetComponent<Animator> ().enabled = true;
			EightToTen.transform.Find ("60").GetComponent<Animator> ().enabled = true;
			EightToTen.transform.Find ("67").GetComponent<Animator> ().enabled = true;
			EightToTen.transform.Find ("74").GetComponent<Animator> ().enabled = true;
			yield return new WaitForSeconds (0.06f);
			EightToTen.transform.Find ("40").GetComponent<Animator> ().enabled = true;
			EightToTen.transform.Find ("47").GetComponent<Animator> ().enabled = true;
			EightToTen.transform.Find ("54").GetComponent<Animator> ().enabled = true;
			EightToTen.transform.Find ("61").GetComponent<Animator> ().enabled = true;
			EightToTen.transform.Find ("68").GetComponent<Animator> ().enabled = true;
			EightToTen.transform.Find ("75").GetComponent<Animator> ().enabled = true;
			yield return new WaitForSeconds (0.06f);
			EightToTen.transform.Find ("48").GetComponent<Animator> ().enabled = true;
			EightToTen.transform.Find ("55").GetComponent<Animator> ().enabled = true;
			EightToTen.transform.Find ("62").GetComponent<Animator> ().enabled = true;
			EightToTen.transform.Find ("69").GetComponent<Animator> ().enabled = true;
			EightToTen.transform.Find ("76").GetComponent<Animator> ().enabled = true;
			yield return new WaitForSeconds (0.06f);
			// Wave 13 has four tiles, 56 to 77, matching min(14, 8, 10, 17 - 13) = 4.
			EightToTen.transform.Find ("56").GetComponent<Animator> ().enabled = true;
			EightToTen.transform.Find ("63").GetComponent<Animator> ().enabled = true;
			EightToTen.transform.Find ("70").GetComponent<Animator> ().enabled = true;
			EightToTen.transform.Find ("77").GetComponent<Animator> ().enabled = true;
			yield return new WaitForSeconds (0.06f);
			EightToTen.transform.Find ("64").GetComponent<Animator> ().enabled = true;
			EightToTen.transform.Find ("71").GetComponent<Animator> ().enabled = true;
			EightToTen.transform.Find ("78").GetComponent<Animator> ().enabled = true;
			yield return new WaitForSeconds (0.06f);
			EightToTen.transform.Find ("72").GetComponent<Animator> ().enabled = true;
			EightToTen.transform.Find ("79").GetComponent<Animator> ().enabled = true;
			yield return new WaitForSeconds (0.06f);
			// Wave 16, the 17th and last: tile 80 is row 9, column 7.
			EightToTen.transform.Find ("80").GetComponent<Animator> ().enabled = true;
			// Trailing pause; after it the coroutine ends.
			yield return new WaitForSeconds (0.06f);
		}else if (panel_Size == 4) {
			TenToTwelve.transform.Find ("1").GetComponent<Animator> ().enabled = true;
			yield return new WaitForSeconds (0.06f);
			// Wave 1: tiles 2 and 11, since row 1 begins at tile 11.
			TenToTwelve.transform.Find ("2").GetComponent<Animator> ().enabled = true;
			TenToTwelve.transform.Find ("11").GetComponent<Animator> ().enabled = true;
			yield return new WaitForSeconds (0.06f);
			TenToTwelve.transform.Find ("3").GetComponent<Animator> ().enabled = true;
			TenToTwelve.transform.Find ("12").GetComponent<Animator> ().enabled = true;
			TenToTwelve.transform.Find ("21").GetComponent<Animator> ().enabled = true;
			yield return new WaitForSeconds (0.06f);
			TenToTwelve.transform.Find ("4").GetComponent<Animator> ().enabled = true;
			TenToTwelve.transform.Find ("13").GetComponent<Animator> ().enabled = true;
			TenToTwelve.transform.Find ("22").GetComponent<Animator> ().enabled = true;
			TenToTwelve.transform.Find ("31").GetComponent<Animator> ().enabled = true;
			yield return new WaitForSeconds (0.06f);
			TenToTwelve.transform.Find ("5").GetComponent<Animator> ().enabled = true;
			TenToTwelve.transform.Find ("14").GetComponent<Animator> ().enabled = true;
			TenToTwelve.transform.Find ("23").GetComponent<Animator> ().enabled = true;
			TenToTwelve.transform.Find ("32").GetComponent<Animator> ().enabled = true;
			TenToTwelve.transform.Find ("41").GetComponent<Animator> ().enabled = true;
			yield return new WaitForSeconds (0.06f);
			TenToTwelve.transform.Find ("6").GetComponent<Animator> ().enabled = true;
			TenToTwelve.transform.Find ("15").GetComponent<Animator> ().enabled = true;
			TenToTwelve.transform.Find ("24").GetComponent<Animator> ().enabled = true;
			TenToTwelve.transform.Find ("33").GetComponent<Animator> ().enabled = true;
			TenToTwelve.transform.Find ("42").GetComponent<Animator> ().enabled = true;
			TenToTwelve.transform.Find ("51").GetComponent<Animator> ().enabled = true;
			yield return new WaitForSeconds (0.06f);
			TenToTwelve.transform.Find ("7").GetComponent<Animator> ().enabled = true;
			TenToTwelve.transform.Find ("16").GetComponent<Animator> ().enabled = true;
			TenToTwelve.transform.Find ("25").GetComponent<Animator> ().enabled = true;
			TenToTwelve.transform.Find ("34").GetComponent<Animator> ().enabled = true;
			TenToTwelve.transform.Find ("43").GetComponent<Animator> ().enabled = true;
			TenToTwelve.transform.Find ("52").GetComponent<Animator> ().enabled = true;
			TenToTwelve.transform.Find ("61").GetComponent<Animator> ().enabled = true;
			yield return new WaitForSeconds (0.06f);
			TenToTwelve.transform.Find ("8").GetComponent<Animator> ().enabled = true;
			TenToTwelve.transform.Find ("17").GetComponent<Animator> ().enabled = true;
			TenToTwelve.transform.Find ("26").GetComponent<Animator> ().enabled = true;
			TenToTwelve.transform.Find ("35").GetComponent<Animator> ().enabled = true;
			TenToTwelve.transform.Find ("44").GetComponent<Animator> ().enabled = true;
			TenToTwelve.transform.Find ("53").GetComponent<Animator> ().enabled = true;
			TenToTwelve.transform.Find ("62").GetComponent<Animator> ().enabled = true;
			TenToTwelve.transform.Find ("71").GetComponent<Animator> ().enabled = true;
			yield return new WaitForSeconds (0.06f);
			TenToTwelve.transform.Find ("9").GetComponent<Animator> ().enabled = true;
			TenToTwelve.transform.Find ("18").GetComponent<Animator> ().enabled = true;
			TenToTwelve.transform.Find ("27").GetComponent<Animator> ().enabled = true;
			TenToTwelve.transform.Find ("36").GetComponent<Animator> ().enabled = true;
			TenToTwelve.transform.Find ("45").GetComponent<Animator> ().enabled = true;
			TenToTwelve.transform.Find ("54").GetComponent<Animator> ().enabled = true;
			TenToTwelve.transform.Find ("63").GetComponent<Animator> ().enabled = true;
			TenToTwelve.transform.Find ("72").GetComponent<Animator> ().enabled = true;
			TenToTwelve.transform.Find ("81").GetComponent<Animator> ().enabled = true;
			yield return new WaitForSeconds (0.06f);
			// Wave 9 is the first full-width wave: ten tiles from 10 (row 0, column 9) to 91 (row
			// 9, column 0). With 12 rows, 12 - 10 + 1 = 3 waves reach full width.
			TenToTwelve.transform.Find ("10").GetComponent<Animator> ().enabled = true;
			TenToTwelve.transform.Find ("19").GetComponent<Animator> ().enabled = true;
			TenToTwelve.transform.Find ("28").GetComponent<Animator> ().enabled = true;
			TenToTwelve.transform.Find ("37").GetComponent<Animator> ().enabled = true;
			TenToTwelve.transform.Find ("46").GetComponent<Animator> ().enabled = true;
			TenToTwelve.transform.Find ("55").GetComponent<Animator> ().enabled = true;
			TenToTwelve.transform.Find ("64").GetComponent<Animator> ().enabled = true;
			TenToTwelve.transform.Find ("73").GetComponent<Animator> ().enabled = true;
			TenToTwelve.transform.Find ("82").GetComponent<Animator> ().enabled = true;
			TenToTwelve.transform.Find ("91").GetComponent<Animator> ().enabled = true;
			yield return new WaitForSeconds (0.06f);
			TenToTwelve.transform.Find ("20").GetComponent<Animator> ().enabled = true;
			TenToTwelve.transform.Find ("29").GetComponent<Animator> ().enabled = true;
			TenToTwelve.transform.Find ("38").GetComponent<Animator> ().enabled = true;
			TenToTwelve.transform.Find ("47").GetComponent<Animator> ().enabled = true;
			TenToTwelve.transform.Find ("56").GetComponent<Animator> ().enabled = true;
			TenToTwelve.transform.Find ("65").GetComponent<Animator> ().enabled = true;
			TenToTwelve.transform.Find ("74").GetComponent<Animator> ().enabled = true;
			TenToTwelve.transform.Find ("83").GetComponent<Animator> ().enabled = true;
			TenToTwelve.transform.Find ("92").GetComponent<Animator> ().enabled = true;
			// Names past 99 are plain three-digit strings such as "101". Find compares whole
			// names, so a child named with leading zeros would not match.
			TenToTwelve.transform.Find ("101").GetComponent<Animator> ().enabled = true;
			yield return new WaitForSeconds (0.06f);
			// Wave 11 ends at tile 111, row 11, column 0, the bottom-left corner.
			TenToTwelve.transform.Find ("30").GetComponent<Animator> ().enabled = true;
			TenToTwelve.transform.Find ("39").GetComponent<Animator> ().enabled = true;
			TenToTwelve.transform.Find ("48").GetComponent<Animator> ().enabled = true;
			TenToTwelve.transform.Find ("57").GetComponent<Animator> ().enabled = true;
			TenToTwelve.transform.Find ("66").GetComponent<Animator> ().enabled = true;
			TenToTwelve.transform.Find ("75").GetComponent<Animator> ().enabled = true;
			TenToTwelve.transform.Find ("84").GetComponent<Animator> ().enabled = true;
			TenToTwelve.transform.Find ("93").GetComponent<Animator> ().enabled = true;
			TenToTwelve.transform.Find ("102").GetComponent<Animator> ().enabled = true;
			TenToTwelve.transform.Find ("111").GetComponent<Animator> ().enabled = true;
			yield return new WaitForSeconds (0.06f);
			// Wave 12 has nine tiles, 40 to 112; tile 112 is row 11, column 1.
			TenToTwelve.transform.Find ("40").GetComponent<Animator> ().enabled = true;
			TenToTwelve.transform.Find ("49").GetComponent<Animator> ().enabled = true;
			TenToTwelve.transform.Find ("58").GetComponent<Animator> ().enabled = true;
			TenToTwelve.transform.Find ("67").GetComponent<Animator> ().enabled = true;
			TenToTwelve.transform.Find ("76").GetComponent<Animator> ().enabled = true;
			TenToTwelve.transform.Find ("85").GetComponent<Animator> ().enabled = true;
			TenToTwelve.transform.Find ("94").GetComponent<Animator> ().enabled = true;
			TenToTwelve.transform.Find ("103").GetComponent<Animator> ().enabled = true;
			TenToTwelve.transform.Find ("112").GetComponent<Animator> ().enabled = true;
			yield return new WaitForSeconds (0.06f);
			TenToTwelve.transform.Find ("50").GetComponent<Animator> ().enabled = true;
			TenToTwelve.transform.Find ("59").GetComponent<Animator> ().enabled = true;
			TenToTwelve.transform.Find ("68").GetComponent<Animator> ().enabled = true;
			TenToTwelve.transform.Find ("77").GetComponent<Animator> ().enabled = true;
			TenToTwelve.transform.Find ("86").GetComponent<Animator> ().enabled = true;
			TenToTwelve.transform.Find ("95").GetComponent<Animator> ().enabled = true;
			TenToTwelve.transform.Find ("104").GetComponent<Animator> ().enabled = true;
			TenToTwelve.transform.Find ("113").GetComponent<Animator> ().enabled = true;
			yield return new WaitForSeconds (0.06f);
			TenToTwelve.transform.Find ("60").GetComponent<Animator> ().enabled = true;
			TenToTwelve.transform.Find ("69").GetComponent<Animator> ().enabled = true;
			TenToTwelve.transform.Find ("78").GetComponent<Animator> ().enabled = true;
			TenToTwelve.transform.Find ("87").GetComponent<Animator> ().enabled = true;
			TenToTwelve.transform.Find ("96").GetComponent<Animator> ().enabled = true;
			TenToTwelve.transform.Find ("105").GetComponent<Animator> ().enabled = true;
			TenToTwelve.transform.Find ("114").GetComponent<Animator> ().enabled = true;
			yield return new WaitForSeconds (0.06f);
			TenToTwelve.transform.Find ("70").GetComponent<Animator> ().enabled = true;
			TenToTwelve.transform.Find ("79").GetComponent<Animator> ().enabled = true;
			TenToTwelve.transform.Find ("88").GetComponent<Animator> ().enabled = true;
			TenToTwelve.transform.Find ("97").GetComponent<Animator> ().enabled = true;
			TenToTwelve.transform.Find ("106").GetComponent<Animator> ().enabled = true;
			TenToTwelve.transform.Find ("115").GetComponent<Animator> ().enabled = true;
			yield return new WaitForSeconds (0.06f);
			TenToTwelve.transform.Find ("80").GetComponent<Animator> ().enabled = true;
			TenToTwelve.transform.Find ("89").GetComponent<Animator> ().enabled = true;
			TenToTwelve.transform.Find ("98").GetComponent<Animator> ().enabled = true;
			TenToTwelve.transform.Find ("107").GetComponent<Animator> ().enabled = true;
			TenToTwelve.transform.Find ("116").GetComponent<Animator> ().enabled = true;
			yield return new WaitForSeconds (0.06f);
			// Wave 17 has four tiles, 90 to 117, matching min(18, 10, 12, 21 - 17) = 4.
			TenToTwelve.transform.Find ("90").GetComponent<Animator> ().enabled = true;
			TenToTwelve.transform.Find ("99").GetComponent<Animator> ().enabled = true;
			TenToTwelve.transform.Find ("108").GetComponent<Animator> ().enabled = true;
			TenToTwelve.transform.Find ("117").GetComponent<Animator> ().enabled = true;
			yield return new WaitForSeconds (0.06f);
			TenToTwelve.transform.Find ("100").GetComponent<Animator> ().enabled = true;
			TenToTwelve.transform.Find ("109").GetComponent<Animator> ().enabled = true;
			TenToTwelve.transform.Find ("118").GetComponent<Animator> ().enabled = true;
			yield return new WaitForSeconds (0.06f);
			TenToTwelve.transform.Find ("110").GetComponent<Animator> ().enabled = true;
			TenToTwelve.transform.Find ("119").GetComponent<Animator> ().enabled = true;
			yield return new WaitForSeconds (0.06f);
			// Wave 20, the 21st and last: tile 120 is row 11, column 9.
			TenToTwelve.transform.Find ("120").GetComponent<Animator> ().enabled = true;
			// Trailing pause; after it the coroutine ends.
			yield return new WaitForSeconds (0.06f);
		}else if (panel_Size == 5) {
			TwelveToForteen.transform.Find ("1").GetComponent<Animator> ().enabled = true;
			// The 0.05 second pause here and after every later wave in this branch keeps the
			// larger board from running longer.
			yield return new WaitForSeconds (0.05f);
			// Wave 1: tiles 2 and 13, since row 1 begins at tile 13.
			TwelveToForteen.transform.Find ("2").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("13").GetComponent<Animator> ().enabled = true;
			yield return new WaitForSeconds (0.05f);
			TwelveToForteen.transform.Find ("3").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("14").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("25").GetComponent<Animator> ().enabled = true;
			yield return new WaitForSeconds (0.05f);
			TwelveToForteen.transform.Find ("4").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("15").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("26").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("37").GetComponent<Animator> ().enabled = true;
			yield return new WaitForSeconds (0.05f);
			TwelveToForteen.transform.Find ("5").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("16").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("27").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("38").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("49").GetComponent<Animator> ().enabled = true;
			yield return new WaitForSeconds (0.05f);
			TwelveToForteen.transform.Find ("6").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("17").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("28").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("39").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("50").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("61").GetComponent<Animator> ().enabled = true;
			yield return new WaitForSeconds (0.05f);
			TwelveToForteen.transform.Find ("7").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("18").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("29").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("40").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("51").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("62").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("73").GetComponent<Animator> ().enabled = true;
			yield return new WaitForSeconds (0.05f);
			TwelveToForteen.transform.Find ("8").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("19").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("30").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("41").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("52").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("63").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("74").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("85").GetComponent<Animator> ().enabled = true;
			yield return new WaitForSeconds (0.05f);
			TwelveToForteen.transform.Find ("9").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("20").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("31").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("42").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("53").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("64").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("75").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("86").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("97").GetComponent<Animator> ().enabled = true;
			yield return new WaitForSeconds (0.05f);
			TwelveToForteen.transform.Find ("10").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("21").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("32").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("43").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("54").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("65").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("76").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("87").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("98").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("109").GetComponent<Animator> ().enabled = true;
			yield return new WaitForSeconds (0.05f);
			TwelveToForteen.transform.Find ("11").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("22").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("33").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("44").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("55").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("66").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("77").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("88").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("99").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("110").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("121").GetComponent<Animator> ().enabled = true;
			yield return new WaitForSeconds (0.05f);
			// Wave 11 is the first full-width wave: twelve tiles from 12 (row 0, column 11) to 133
			// (row 11, column 0). With 14 rows, 14 - 12 + 1 = 3 full waves follow in turn: 12 to
			// 133, 24 to 145, 36 to 157.
			TwelveToForteen.transform.Find ("12").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("23").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("34").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("45").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("56").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("67").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("78").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("89").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("100").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("111").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("122").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("133").GetComponent<Animator> ().enabled = true;
			yield return new WaitForSeconds (0.05f);
			TwelveToForteen.transform.Find ("24").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("35").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("46").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("57").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("68").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("79").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("90").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("101").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("112").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("123").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("134").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("145").GetComponent<Animator> ().enabled = true;
			yield return new WaitForSeconds (0.05f);
			// Wave 13 ends at tile 157, row 13, column 0, the bottom-left corner.
			TwelveToForteen.transform.Find ("36").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("47").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("58").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("69").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("80").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("91").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("102").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("113").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("124").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("135").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("146").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("157").GetComponent<Animator> ().enabled = true;
			yield return new WaitForSeconds (0.05f);
			// Wave 14 has eleven tiles, 48 to 158; tile 158 is row 13, column 1.
			TwelveToForteen.transform.Find ("48").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("59").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("70").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("81").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("92").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("103").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("114").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("125").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("136").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("147").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("158").GetComponent<Animator> ().enabled = true;
			yield return new WaitForSeconds (0.05f);
			TwelveToForteen.transform.Find ("60").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("71").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("82").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("93").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("104").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("115").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("126").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("137").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("148").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("159").GetComponent<Animator> ().enabled = true;
			yield return new WaitForSeconds (0.05f);
			TwelveToForteen.transform.Find ("72").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("83").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("94").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("105").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("116").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("127").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("138").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("149").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("160").GetComponent<Animator> ().enabled = true;
			yield return new WaitForSeconds (0.05f);
			TwelveToForteen.transform.Find ("84").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("95").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("106").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("117").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("128").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("139").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("150").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("161").GetComponent<Animator> ().enabled = true;
			yield return new WaitForSeconds (0.05f);
			TwelveToForteen.transform.Find ("96").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("107").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("118").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("129").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("140").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("151").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("162").GetComponent<Animator> ().enabled = true;
			yield return new WaitForSeconds (0.05f);
			TwelveToForteen.transform.Find ("108").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("119").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("130").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("141").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("152").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("163").GetComponent<Animator> ().enabled = true;
			yield return new WaitForSeconds (0.05f);
			// Wave 20 has five tiles, 120 to 164, matching min(21, 12, 14, 25 - 20) = 5.
			TwelveToForteen.transform.Find ("120").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("131").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("142").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("153").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("164").GetComponent<Animator> ().enabled = true;
			yield return new WaitForSeconds (0.05f);
			TwelveToForteen.transform.Find ("132").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("143").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("154").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("165").GetComponent<Animator> ().enabled = true;
			yield return new WaitForSeconds (0.05f);
			TwelveToForteen.transform.Find ("144").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("155").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("166").GetComponent<Animator> ().enabled = true;
			yield return new WaitForSeconds (0.05f);
			TwelveToForteen.transform.Find ("156").GetComponent<Animator> ().enabled = true;
			TwelveToForteen.transform.Find ("167").GetComponent<Animator> ().enabled = true;
			yield return new WaitForSeconds (0.05f);
			// Wave 24, the 25th and last: tile 168 is row 13, column 11.
			TwelveToForteen.transform.Find ("168").GetComponent<Animator> ().enabled = true;
			// Trailing pause; after it the if-chain ends and the coroutine returns.
			yield return new WaitForSeconds (0.05f);
		}
	}
}
