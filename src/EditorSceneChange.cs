/*
 * Animates a Unity UI between three screens (title, editor and editor map) by sliding
 * RectTransforms and fading Image or Text alpha with LeanTween. Each public transition method
 * starts one or two coroutines. One tweens the outgoing elements away, while the other waits 0.9
 * s, swaps which panel is active and tweens the incoming elements to fixed resting coordinates.
 * The title and editor transitions are each guarded by a bool that blocks repeat calls until a
 * coroutine clears it; the editor map transitions have no guard. Elements are addressed by fixed
 * indices into Inspector-assigned arrays, and each setSpriteAlpha callback is bound to one index,
 * so the arrays' order must match the scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The coroutines run on this component, and Unity stops them if its GameObject is deactivated. A
/// transition cut off that way leaves IsActive or IsClose set, which then blocks that transition
/// from starting again.
/// </summary>
public class EditorSceneChange : MonoBehaviour {

    /// <summary>
    /// Title elements. Indices 0 to 3 and 5 to 13 are tweened. 0 and 14 need an Animator. The alpha
    /// callbacks need an Image on 0, 2, 3, 5 to 8, 12 and 13, and a Text on 1. Elements 9 to 11 are
    /// only moved.
    /// </summary>
    public GameObject[] TitleObj;
    /// <summary>
    /// Editor elements 0 to 11. All are slid in and out except 6, which is only faded. Element 5
    /// needs an Image and element 6 a Text for setSpriteAlpha14 and setSpriteAlpha15.
    /// </summary>
    public GameObject[] EditorObj;
    /// <summary>
    /// Editor map elements 0 to 5. Elements 1 to 4 need an Image. Element 1 is only faded, 0 and 5
    /// are only moved, and 2 to 4 are both moved and faded.
    /// </summary>
    public GameObject[] EditorMapObj;
    /// <summary>
    /// Only these roots are activated or deactivated; their children keep whatever position and
    /// alpha the last tween left. Each entry tween therefore starts from the pose the previous exit
    /// left, or from the scene layout on the first run, so that layout must already place entering
    /// elements off-screen or transparent.
    /// </summary>
    public GameObject TitlePanel;
    public GameObject EditorPanel;
    public GameObject EditorMapPanel;
    /// <summary>
    /// EditorMapToEditor resets this pair to show 0 and hide 1; ReportCheckPanel is reset the same
    /// way.
    /// </summary>
    public GameObject[] SortButton;
    /// <summary>
    /// EditorMapToEditor collapses this and SortingTrophy to zero scale instead of deactivating
    /// them.
    /// </summary>
    public GameObject SortingClear;
    public GameObject SortingTrophy;
    public GameObject ReportPanel;
    public GameObject[] ReportCheckPanel;

    /// <summary>
    /// Set by TitleToEditor and cleared at the end of StartEditor, 1.3 s later (0.9 + 0.1 × 4).
    /// StartTitle also reads it, to leave TitleObj[0]'s Animator off if the editor transition has
    /// begun again.
    /// </summary>
    bool IsActive = false;
    /// <summary>
    /// Set by EditorToTitle and cleared in StartTitle, about 1.24 s later (0.9 + 0.1 +
    /// 0.1 + 0.05 + 0.03 × 3). It is cleared as soon as the last tweens start, not when they
    /// finish.
    /// </summary>
    bool IsClose = false;

	/// <summary>
	/// StarButtonMove tweens the title out while StartEditor runs alongside it, waits 0.9 s and
	/// brings the editor in. Calls while IsActive is set are ignored.
	/// </summary>
	public void TitleToEditor () {
        if(!IsActive)
        {
            IsActive = true;

            // Both Animators are turned off before the tweens start, so they no longer update
            // these objects while the title leaves; StartTitle and EditorToTitle turn them back
            // on.
            TitleObj[0].GetComponent<Animator>().enabled = false;
            StartCoroutine(StarButtonMove());
            StartCoroutine(StartEditor());

            TitleObj[14].GetComponent<Animator>().enabled = false;
        }
	}

    /// <summary>
    /// Mirrors TitleToEditor: CloseEditor slides the editor away at once, and StartTitle waits 0.9
    /// s before swapping the panels back. IsClose only blocks repeat calls of this method; it does
    /// not check IsActive, and TitleToEditor does not check IsClose.
    /// </summary>
    public void EditorToTitle()
    {
        if(!IsClose)
        {
            IsClose = true;
            StartCoroutine(CloseEditor());
            StartCoroutine(StartTitle());

            // TitleObj[0]'s Animator is re-enabled by StartTitle once its tweens are done.
            // TitleObj[14] is hidden, and its Animator is re-enabled so it is ready to run the
            // next time the object is shown.
            TitleObj[14].SetActive(false);

            TitleObj[14].GetComponent<Animator>().enabled = true;
        }
    }

    /// <summary>
    /// Switches at once, with no guard flag. StartEditorMap then tweens the map elements in from
    /// the pose CloseEditorMap last set.
    /// </summary>
    public void EditorToEditorMap()
    {
        EditorPanel.SetActive(false);
        StartCoroutine(StartEditorMap());
    }

    /// <summary>
    /// Returns without tweening: CloseEditorMap snaps the map elements back to their pre-entry pose
    /// so the next StartEditorMap plays the same way, then the editor's sort and report widgets are
    /// put back in their default state.
    /// </summary>
    public void EditorMapToEditor()
    {
        CloseEditorMap();
        EditorMapPanel.SetActive(false);
        EditorPanel.SetActive(true);

        // Default state: sort button 0 shown and 1 hidden, report panel closed, report check 0
        // shown and 1 hidden, and both sorting panels collapsed to zero scale.
        SortButton[0].SetActive(true);
        SortButton[1].SetActive(false);
        ReportPanel.SetActive(false);
        ReportCheckPanel[0].SetActive(true);
        ReportCheckPanel[1].SetActive(false);
        SortingClear.GetComponent<RectTransform>().localScale = new Vector3(0,0,0);
        SortingTrophy.GetComponent<RectTransform>().localScale = new Vector3(0, 0, 0);
    }

    /// <summary>
    /// Start times relative to the call: 0 and 1 at 0 s, 2 at 0.1 s, and 3, 12 and 13 at 0.2 s.
    /// Then 5, 6 and 7 start at 0.25, 0.28 and 0.31 s, and 8 to 11 at 0.34 s. The last 0.8 s moves
    /// end at 1.14 s, after StartEditor has hidden TitlePanel at 0.9 s.
    /// </summary>
    IEnumerator StarButtonMove()
    {
        // Each move keeps the other axis at its current localPosition value and sets z to 0. The
        // 0.6 s fade is shorter than the 0.8 s move, so the element is fully transparent before it
        // stops.
        LeanTween.move(TitleObj[0].GetComponent<RectTransform>(), 
            new Vector3(-1200, TitleObj[0].GetComponent<RectTransform>().localPosition.y, 0), 0.8f)
            .setEase(LeanTweenType.easeInOutSine);
        LeanTween.value(TitleObj[0], setSpriteAlpha0, 1f, 0f, 0.6f);

        LeanTween.move(TitleObj[1].GetComponent<RectTransform>(),
            new Vector3(-1200, TitleObj[1].GetComponent<RectTransform>().localPosition.y, 0), 0.8f)
            .setEase(LeanTweenType.easeInOutSine);
        LeanTween.value(TitleObj[1], setSpriteAlpha1, 1f, 0f, 0.6f);
        yield return new WaitForSeconds(0.1f);

        LeanTween.move(TitleObj[2].GetComponent<RectTransform>(),
            new Vector3(-1200, TitleObj[2].GetComponent<RectTransform>().localPosition.y, 0), 0.8f)
            .setEase(LeanTweenType.easeInOutSine);
        LeanTween.value(TitleObj[2], setSpriteAlpha2, 1f, 0f, 0.6f);
        yield return new WaitForSeconds(0.1f);

        LeanTween.move(TitleObj[3].GetComponent<RectTransform>(),
            new Vector3(-1200, TitleObj[3].GetComponent<RectTransform>().localPosition.y, 0), 0.8f)
            .setEase(LeanTweenType.easeInOutSine);
        LeanTween.value(TitleObj[3], setSpriteAlpha3, 1f, 0f, 0.6f);

        // 12 and 13 rise only to y 260, over 0.25 and 0.3 s, much faster than the other title
        // elements.
        LeanTween.move(TitleObj[12].GetComponent<RectTransform>(),
            new Vector3(TitleObj[12].GetComponent<RectTransform>().localPosition.x, 260, 0), 0.25f)
            .setEase(LeanTweenType.easeInOutSine);
        LeanTween.value(TitleObj[12], setSpriteAlpha12, 1f, 0f, 0.2f);

        LeanTween.move(TitleObj[13].GetComponent<RectTransform>(),
            new Vector3(TitleObj[13].GetComponent<RectTransform>().localPosition.x, 260, 0), 0.3f)
            .setEase(LeanTweenType.easeInOutSine);
        LeanTween.value(TitleObj[13], setSpriteAlpha13, 1f, 0f, 0.25f);
        yield return new WaitForSeconds(0.05f);

        LeanTween.move(TitleObj[5].GetComponent<RectTransform>(),
            new Vector3(TitleObj[5].GetComponent<RectTransform>().localPosition.x, -400, 0), 0.8f)
            .setEase(LeanTweenType.easeInOutSine);
        LeanTween.value(TitleObj[5], setSpriteAlpha5, 1f, 0f, 0.5f);
        yield return new WaitForSeconds(0.03f);

        LeanTween.move(TitleObj[6].GetComponent<RectTransform>(),
            new Vector3(TitleObj[6].GetComponent<RectTransform>().localPosition.x, -400, 0), 0.8f)
            .setEase(LeanTweenType.easeInOutSine);
        LeanTween.value(TitleObj[6], setSpriteAlpha6, 1f, 0f, 0.5f);
        yield return new WaitForSeconds(0.03f);

        LeanTween.move(TitleObj[7].GetComponent<RectTransform>(),
            new Vector3(TitleObj[7].GetComponent<RectTransform>().localPosition.x, -400, 0), 0.8f)
            .setEase(LeanTweenType.easeInOutSine);
        LeanTween.value(TitleObj[7], setSpriteAlpha7, 1f, 0f, 0.5f);
        yield return new WaitForSeconds(0.03f);

        LeanTween.move(TitleObj[8].GetComponent<RectTransform>(),
            new Vector3(TitleObj[8].GetComponent<RectTransform>().localPosition.x, -400, 0), 0.8f)
            .setEase(LeanTweenType.easeInOutSine);
        LeanTween.value(TitleObj[8], setSpriteAlpha8, 1f, 0f, 0.5f);

        // 9 to 11 are moved without a fade: 9 and 10 go up to y 1000, and 11 goes left to x -1000.
        LeanTween.move(TitleObj[9].GetComponent<RectTransform>(),
            new Vector3(TitleObj[9].GetComponent<RectTransform>().localPosition.x, +1000, 0), 0.8f)
            .setEase(LeanTweenType.easeInOutSine);
        LeanTween.move(TitleObj[10].GetComponent<RectTransform>(),
            new Vector3(TitleObj[10].GetComponent<RectTransform>().localPosition.x, 1000, 0), 0.8f)
            .setEase(LeanTweenType.easeInOutSine);
        LeanTween.move(TitleObj[11].GetComponent<RectTransform>(),
            new Vector3(-1000, TitleObj[11].GetComponent<RectTransform>().localPosition.y, 0), 0.8f)
            .setEase(LeanTweenType.easeInOutSine);
    }

    /// <summary>
    /// Waits 0.9 s while the title leaves, swaps the panels, then slides the editor elements to
    /// their resting coordinates in waves 0.1 s apart. EditorObj[5] and [6] also fade in from 0.
    /// IsActive is cleared at 1.3 s. The last tween (EditorObj[10], started at 1.2 s for 0.74 s) is
    /// still running until 1.94 s.
    /// </summary>
    IEnumerator StartEditor()
    {
        yield return new WaitForSeconds(0.9f);

        TitlePanel.SetActive(false);
        EditorPanel.SetActive(true);

        // 0 and 1 both go to x -259.1, with durations of 0.65 and 0.7 s, so 1 arrives slightly
        // later.
        LeanTween.move(EditorObj[0].GetComponent<RectTransform>(),
            new Vector3(-259.1f, EditorObj[0].GetComponent<RectTransform>().localPosition.y, 0), 0.65f)
            .setEase(LeanTweenType.easeInOutSine);

        LeanTween.move(EditorObj[1].GetComponent<RectTransform>(),
            new Vector3(-259.1f, EditorObj[1].GetComponent<RectTransform>().localPosition.y, 0), 0.7f)
            .setEase(LeanTweenType.easeInOutSine);
        yield return new WaitForSeconds(0.1f);

        LeanTween.move(EditorObj[2].GetComponent<RectTransform>(),
            new Vector3(EditorObj[2].GetComponent<RectTransform>().localPosition.x, 563.5f, 0), 0.7f)
            .setEase(LeanTweenType.easeInOutSine);

        LeanTween.move(EditorObj[3].GetComponent<RectTransform>(),
            new Vector3(EditorObj[3].GetComponent<RectTransform>().localPosition.x, 587.8f, 0), 0.75f)
            .setEase(LeanTweenType.easeInOutSine);

        LeanTween.move(EditorObj[4].GetComponent<RectTransform>(),
            new Vector3(EditorObj[4].GetComponent<RectTransform>().localPosition.x, 587.8f, 0), 0.75f)
            .setEase(LeanTweenType.easeInOutSine);
        yield return new WaitForSeconds(0.1f);

        LeanTween.move(EditorObj[5].GetComponent<RectTransform>(),
            new Vector3(EditorObj[5].GetComponent<RectTransform>().localPosition.x, 346, 0), 0.5f)
            .setEase(LeanTweenType.easeInOutSine);
        // EditorObj[6] fades in alongside [5] but is not moved.
        LeanTween.value(EditorObj[5], setSpriteAlpha14, 0f, 1f, 0.5f);
        LeanTween.value(EditorObj[6], setSpriteAlpha15, 0f, 1f, 0.5f);
        yield return new WaitForSeconds(0.1f);

        // In this wave durations rise from 0.55 s to 0.74 s, so 11, 7, 8, 9 and 10 arrive one
        // after another.
        LeanTween.move(EditorObj[11].GetComponent<RectTransform>(),
            new Vector3(81, EditorObj[11].GetComponent<RectTransform>().localPosition.y, 0), 0.55f)
            .setEase(LeanTweenType.easeInOutSine);

        LeanTween.move(EditorObj[7].GetComponent<RectTransform>(),
            new Vector3(0, EditorObj[7].GetComponent<RectTransform>().localPosition.y, 0), 0.6f)
            .setEase(LeanTweenType.easeInOutSine);

        LeanTween.move(EditorObj[8].GetComponent<RectTransform>(),
            new Vector3(-98.5f, EditorObj[8].GetComponent<RectTransform>().localPosition.y, 0), 0.65f)
            .setEase(LeanTweenType.easeInOutSine);

        LeanTween.move(EditorObj[9].GetComponent<RectTransform>(),
            new Vector3(98.5f, EditorObj[9].GetComponent<RectTransform>().localPosition.y, 0), 0.7f)
            .setEase(LeanTweenType.easeInOutSine);

        LeanTween.move(EditorObj[10].GetComponent<RectTransform>(),
            new Vector3(310.4f, EditorObj[10].GetComponent<RectTransform>().localPosition.y, 0), 0.74f)
            .setEase(LeanTweenType.easeInOutSine);
        yield return new WaitForSeconds(0.1f);

        IsActive = false;
    }

    /// <summary>
    /// Runs with no initial wait, in three waves. 0 and 1 go left to x -1000 at 0 s, and 2 to 4 go
    /// up to y 1000 at 0.1 s. The rest leave at 0.2 s. The longest ends at 0.2 + 0.54 = 0.74 s,
    /// before StartTitle swaps the panels at 0.9 s.
    /// </summary>
    IEnumerator CloseEditor()
    {
        LeanTween.move(EditorObj[0].GetComponent<RectTransform>(),
            new Vector3(-1000, EditorObj[0].GetComponent<RectTransform>().localPosition.y, 0), 0.45f)
            .setEase(LeanTweenType.easeInOutSine);

        LeanTween.move(EditorObj[1].GetComponent<RectTransform>(),
            new Vector3(-1000, EditorObj[1].GetComponent<RectTransform>().localPosition.y, 0), 0.5f)
            .setEase(LeanTweenType.easeInOutSine);
        yield return new WaitForSeconds(0.1f);

        LeanTween.move(EditorObj[2].GetComponent<RectTransform>(),
            new Vector3(EditorObj[2].GetComponent<RectTransform>().localPosition.x, 1000, 0), 0.5f)
            .setEase(LeanTweenType.easeInOutSine);

        LeanTween.move(EditorObj[3].GetComponent<RectTransform>(),
            new Vector3(EditorObj[3].GetComponent<RectTransform>().localPosition.x, 1000, 0), 0.55f)
            .setEase(LeanTweenType.easeInOutSine);

        LeanTween.move(EditorObj[4].GetComponent<RectTransform>(),
            new Vector3(EditorObj[4].GetComponent<RectTransform>().localPosition.x, 1000, 0), 0.55f)
            .setEase(LeanTweenType.easeInOutSine);
        yield return new WaitForSeconds(0.1f);

        // Durations rise from 0.35 s to 0.54 s, so 11, 7, 9, 8 and 10 clear the screen in that
        // order.
        LeanTween.move(EditorObj[11].GetComponent<RectTransform>(),
            new Vector3(1085, EditorObj[11].GetComponent<RectTransform>().localPosition.y, 0), 0.35f)
            .setEase(LeanTweenType.easeInOutSine);

        LeanTween.move(EditorObj[7].GetComponent<RectTransform>(),
            new Vector3(1000, EditorObj[7].GetComponent<RectTransform>().localPosition.y, 0), 0.4f)
            .setEase(LeanTweenType.easeInOutSine);

        LeanTween.move(EditorObj[9].GetComponent<RectTransform>(),
            new Vector3(1000, EditorObj[9].GetComponent<RectTransform>().localPosition.y, 0), 0.45f)
            .setEase(LeanTweenType.easeInOutSine);

        LeanTween.move(EditorObj[8].GetComponent<RectTransform>(),
            new Vector3(1000, EditorObj[8].GetComponent<RectTransform>().localPosition.y, 0), 0.5f)
            .setEase(LeanTweenType.easeInOutSine);

        LeanTween.move(EditorObj[10].GetComponent<RectTransform>(),
            new Vector3(1000, EditorObj[10].GetComponent<RectTransform>().localPosition.y, 0), 0.54f)
            .setEase(LeanTweenType.easeInOutSine);

        // EditorObj[5] goes back up to y 425 while it and [6] fade out. StartEditor later tweens
        // [5] down to y 346 from there.
        LeanTween.move(EditorObj[5].GetComponent<RectTransform>(),
            new Vector3(EditorObj[5].GetComponent<RectTransform>().localPosition.x, 425, 0), 0.45f)
            .setEase(LeanTweenType.easeInOutSine);
        LeanTween.value(EditorObj[5], setSpriteAlpha14, 1f, 0f, 0.5f);
        LeanTween.value(EditorObj[6], setSpriteAlpha15, 1f, 0f, 0.5f);
    }

    /// <summary>
    /// After the 0.9 s wait and the panel swap, tweens the title elements back to their resting
    /// coordinates and fades each from 0 to 1. The waves are timed like StarButtonMove's, except
    /// that 12 and 13 move in the last wave.
    /// </summary>
    IEnumerator StartTitle()
    {
        yield return new WaitForSeconds(0.9f);

        EditorPanel.SetActive(false);
        TitlePanel.SetActive(true);

        LeanTween.move(TitleObj[0].GetComponent<RectTransform>(),
            new Vector3(0.6f, TitleObj[0].GetComponent<RectTransform>().localPosition.y, 0), 0.8f)
            .setEase(LeanTweenType.easeInOutSine);
        LeanTween.value(TitleObj[0], setSpriteAlpha0, 0f, 1f, 0.6f);

        LeanTween.move(TitleObj[1].GetComponent<RectTransform>(),
            new Vector3(-57.4f, TitleObj[1].GetComponent<RectTransform>().localPosition.y, 0), 0.8f)
            .setEase(LeanTweenType.easeInOutSine);
        LeanTween.value(TitleObj[1], setSpriteAlpha1, 0f, 1f, 0.6f);
        yield return new WaitForSeconds(0.1f);

        LeanTween.move(TitleObj[2].GetComponent<RectTransform>(),
            new Vector3(0, TitleObj[2].GetComponent<RectTransform>().localPosition.y, 0), 0.8f)
            .setEase(LeanTweenType.easeInOutSine);
        LeanTween.value(TitleObj[2], setSpriteAlpha2, 0f, 1f, 0.6f);
        yield return new WaitForSeconds(0.1f);

        LeanTween.move(TitleObj[3].GetComponent<RectTransform>(),
            new Vector3(0, TitleObj[3].GetComponent<RectTransform>().localPosition.y, 0), 0.8f)
            .setEase(LeanTweenType.easeInOutSine);
        LeanTween.value(TitleObj[3], setSpriteAlpha3, 0f, 1f, 0.6f);
        yield return new WaitForSeconds(0.05f);

        LeanTween.move(TitleObj[5].GetComponent<RectTransform>(),
            new Vector3(TitleObj[5].GetComponent<RectTransform>().localPosition.x, -273.4f, 0), 0.8f)
            .setEase(LeanTweenType.easeInOutSine);
        LeanTween.value(TitleObj[5], setSpriteAlpha5, 0f, 1f, 0.5f);
        yield return new WaitForSeconds(0.03f);

        LeanTween.move(TitleObj[6].GetComponent<RectTransform>(),
            new Vector3(TitleObj[6].GetComponent<RectTransform>().localPosition.x, -273.4f, 0), 0.8f)
            .setEase(LeanTweenType.easeInOutSine);
        LeanTween.value(TitleObj[6], setSpriteAlpha6, 0f, 1f, 0.5f);
        yield return new WaitForSeconds(0.03f);

        LeanTween.move(TitleObj[7].GetComponent<RectTransform>(),
            new Vector3(TitleObj[7].GetComponent<RectTransform>().localPosition.x, -273.4f, 0), 0.8f)
            .setEase(LeanTweenType.easeInOutSine);
        LeanTween.value(TitleObj[7], setSpriteAlpha7, 0f, 1f, 0.5f);
        yield return new WaitForSeconds(0.03f);

        LeanTween.move(TitleObj[8].GetComponent<RectTransform>(),
            new Vector3(TitleObj[8].GetComponent<RectTransform>().localPosition.x, -273.4f, 0), 0.8f)
            .setEase(LeanTweenType.easeInOutSine);
        LeanTween.value(TitleObj[8], setSpriteAlpha8, 0f, 1f, 0.5f);

        LeanTween.move(TitleObj[9].GetComponent<RectTransform>(),
            new Vector3(TitleObj[9].GetComponent<RectTransform>().localPosition.x, 563.5f, 0), 0.8f)
            .setEase(LeanTweenType.easeInOutSine);
        LeanTween.move(TitleObj[10].GetComponent<RectTransform>(),
            new Vector3(TitleObj[10].GetComponent<RectTransform>().localPosition.x, 563.5f, 0), 0.8f)
            .setEase(LeanTweenType.easeInOutSine);
        LeanTween.move(TitleObj[11].GetComponent<RectTransform>(),
            new Vector3(-432.8f, TitleObj[11].GetComponent<RectTransform>().localPosition.y, 0), 0.8f)
            .setEase(LeanTweenType.easeInOutSine);

        // 12 and 13 come back down from y 260 to 167, fading in over 0.25 and 0.3 s.
        LeanTween.move(TitleObj[12].GetComponent<RectTransform>(),
            new Vector3(TitleObj[12].GetComponent<RectTransform>().localPosition.x, 167, 0), 0.3f)
            .setEase(LeanTweenType.easeInOutSine);
        LeanTween.value(TitleObj[12], setSpriteAlpha12, 0f, 1f, 0.25f);

        LeanTween.move(TitleObj[13].GetComponent<RectTransform>(),
            new Vector3(TitleObj[13].GetComponent<RectTransform>().localPosition.x, 167f, 0), 0.4f)
            .setEase(LeanTweenType.easeInOutSine);
        LeanTween.value(TitleObj[13], setSpriteAlpha13, 0f, 1f, 0.3f);
        IsClose = false;

        // TitleObj[0]'s 0.8 s return tween ends 0.46 s later; then its Animator runs again, unless
        // the title is already leaving.
        yield return new WaitForSeconds(0.5f);
        // If IsActive is set, TitleToEditor ran during this wait and its tweens now drive
        // TitleObj[0], so the Animator stays off.
        if (!IsActive) TitleObj[0].GetComponent<Animator>().enabled = true;
    }

    /// <summary>
    /// Shows the map panel and tweens its elements in. 0 moves to y 0 while 1 fades in, and 2 moves
    /// to y 413 while fading. After 0.2 s, 3 and 4 move to y -435. After a further 0.1 s, 5 slides
    /// to x 310.9.
    /// </summary>
    IEnumerator StartEditorMap()
    {
        EditorPanel.SetActive(false);
        EditorMapPanel.SetActive(true);

        LeanTween.move(EditorMapObj[0].GetComponent<RectTransform>(),
            new Vector3(EditorMapObj[0].GetComponent<RectTransform>().localPosition.x, 0, 0), 0.4f)
            .setEase(LeanTweenType.easeInOutSine);
        LeanTween.value(EditorMapObj[1], setSpriteAlpha16, 0f, 1f, 0.3f);

        LeanTween.move(EditorMapObj[2].GetComponent<RectTransform>(),
            new Vector3(EditorMapObj[2].GetComponent<RectTransform>().localPosition.x, 413, 0), 0.5f)
            .setEase(LeanTweenType.easeInOutSine);
        LeanTween.value(EditorMapObj[2], setSpriteAlpha17, 0f, 1f, 0.4f);
        yield return new WaitForSeconds(0.2f);

        LeanTween.move(EditorMapObj[3].GetComponent<RectTransform>(),
            new Vector3(EditorMapObj[3].GetComponent<RectTransform>().localPosition.x, -435f, 0), 0.4f)
            .setEase(LeanTweenType.easeInOutSine);
        LeanTween.value(EditorMapObj[3], setSpriteAlpha18, 0f, 1f, 0.3f);

        LeanTween.move(EditorMapObj[4].GetComponent<RectTransform>(),
            new Vector3(EditorMapObj[4].GetComponent<RectTransform>().localPosition.x, -435f, 0), 0.5f)
            .setEase(LeanTweenType.easeInOutSine);
        LeanTween.value(EditorMapObj[4], setSpriteAlpha19, 0f, 1f, 0.4f);
        yield return new WaitForSeconds(0.1f);

        LeanTween.move(EditorMapObj[5].GetComponent<RectTransform>(),
            new Vector3(310.9f, EditorMapObj[5].GetComponent<RectTransform>().localPosition.y, 0), 0.5f)
            .setEase(LeanTweenType.easeInOutSine);
    }

    /// <summary>
    /// Sets position and alpha directly rather than tweening, so the map is back in its entry pose
    /// in the same frame it is hidden. Y values 92, 505 and -346.4 are the points StartEditorMap
    /// tweens away from, and x is kept.
    /// </summary>
    void CloseEditorMap()
    {

        EditorMapObj[0].GetComponent<RectTransform>().localPosition = 
            new Vector3(EditorMapObj[0].GetComponent<RectTransform>().localPosition.x, 92, 0);
        // Alpha is zeroed while keeping the Image's current RGB, unlike the setSpriteAlpha
        // callbacks, which force RGB to white.
        EditorMapObj[1].GetComponent<Image>().color = 
            new Color(EditorMapObj[1].GetComponent<Image>().color.r, EditorMapObj[1].GetComponent<Image>().color.g,
            EditorMapObj[1].GetComponent<Image>().color.b, 0);

        EditorMapObj[2].GetComponent<RectTransform>().localPosition =
            new Vector3(EditorMapObj[2].GetComponent<RectTransform>().localPosition.x, 505f, 0);
        EditorMapObj[2].GetComponent<Image>().color =
            new Color(EditorMapObj[2].GetComponent<Image>().color.r, EditorMapObj[2].GetComponent<Image>().color.g,
            EditorMapObj[2].GetComponent<Image>().color.b, 0);

        EditorMapObj[3].GetComponent<RectTransform>().localPosition =
            new Vector3(EditorMapObj[3].GetComponent<RectTransform>().localPosition.x, -346.4f, 0);
        EditorMapObj[3].GetComponent<Image>().color =
            new Color(EditorMapObj[3].GetComponent<Image>().color.r, EditorMapObj[3].GetComponent<Image>().color.g,
            EditorMapObj[3].GetComponent<Image>().color.b, 0);

        EditorMapObj[4].GetComponent<RectTransform>().localPosition =
            new Vector3(EditorMapObj[4].GetComponent<RectTransform>().localPosition.x, -346.4f, 0);
        EditorMapObj[4].GetComponent<Image>().color =
            new Color(EditorMapObj[4].GetComponent<Image>().color.r, EditorMapObj[4].GetComponent<Image>().color.g,
            EditorMapObj[4].GetComponent<Image>().color.b, 0);
    }

    /// <summary>
    /// LeanTween.value callbacks: each receives the tweened value on every update and writes it as
    /// alpha, with RGB forced to white, so any tint set in the scene is replaced. Numbers 0 to 13
    /// match TitleObj indices.
    /// </summary>
    public void setSpriteAlpha0(float val)
    {
        TitleObj[0].GetComponent<Image>().color = new Color(1, 1, 1, val);
    }

    public void setSpriteAlpha1(float val)
    {
        // Writes a Text color, not an Image color, so TitleObj[1] must carry a Text component.
        TitleObj[1].GetComponent<Text>().color = new Color(1, 1, 1, val);
    }

    public void setSpriteAlpha2(float val)
    {
        TitleObj[2].GetComponent<Image>().color = new Color(1, 1, 1, val);
    }

    public void setSpriteAlpha3(float val)
    {
        TitleObj[3].GetComponent<Image>().color = new Color(1, 1, 1, val);
    }

    public void setSpriteAlpha5(float val)
    {
        TitleObj[5].GetComponent<Image>().color = new Color(1, 1, 1, val);
    }

    public void setSpriteAlpha6(float val)
    {
        TitleObj[6].GetComponent<Image>().color = new Color(1, 1, 1, val);
    }

    public void setSpriteAlpha7(float val)
    {
        TitleObj[7].GetComponent<Image>().color = new Color(1, 1, 1, val);
    }

    public void setSpriteAlpha8(float val)
    {
        TitleObj[8].GetComponent<Image>().color = new Color(1, 1, 1, val);
    }

    public void setSpriteAlpha12(float val)
    {
        TitleObj[12].GetComponent<Image>().color = new Color(1, 1, 1, val);
    }

    public void setSpriteAlpha13(float val)
    {
        TitleObj[13].GetComponent<Image>().color = new Color(1, 1, 1, val);
    }

    /// <summary>
    /// 14 and 15 drive EditorObj[5] and [6], so their numbers do not match the index.
    /// </summary>
    public void setSpriteAlpha14(float val)
    {
        EditorObj[5].GetComponent<Image>().color = new Color(1, 1, 1, val);
    }

    public void setSpriteAlpha15(float val)
    {
        // Text again, so EditorObj[6] must carry a Text component.
        EditorObj[6].GetComponent<Text>().color = new Color(1, 1, 1, val);
    }

    /// <summary>
    /// 16 to 19 drive EditorMapObj[1] to [4], offset by 15 from the index.
    /// </summary>
    public void setSpriteAlpha16(float val)
    {
        EditorMapObj[1].GetComponent<Image>().color = new Color(1, 1, 1, val);
    }

    public void setSpriteAlpha17(float val)
    {
        EditorMapObj[2].GetComponent<Image>().color = new Color(1, 1, 1, val);
    }

    public void setSpriteAlpha18(float val)
    {
        EditorMapObj[3].GetComponent<Image>().color = new Color(1, 1, 1, val);
    }

    public void setSpriteAlpha19(float val)
    {
        EditorMapObj[4].GetComponent<Image>().color = new Color(1, 1, 1, val);
    }

}
