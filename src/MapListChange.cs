/*
 * Opens and closes the editor's map-list screen. EditorToEditorMap hides the editor panel and runs
 * a staggered entrance: EditorMapObj[0], [2], [3] and [4] slide to target heights, [5] slides to a
 * fixed x, and [1] through [4] fade from transparent to opaque through the setSpriteAlpha
 * callbacks. EditorMapToEditor stops that entrance, puts objects 0 to 4 back at their start
 * heights with zero alpha, and returns the sort controls to their first state, so the next opening
 * starts from the same layout.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class MapListChange : MonoBehaviour {

    public GameObject[] EditorMapObj;

    public GameObject EditorPanel;

    public GameObject EditorMapPanel;

    public GameObject[] SortButton;

    public GameObject SortingClear;
    public GameObject SortingTrophy;

    public void EditorToEditorMap()
    {
        EditorPanel.SetActive(false);
        StartCoroutine(StartEditorMap());
    }
    public void EditorMapToEditor()
    {
        // An entrance still under way stops first, so it cannot move what is reset below.
        StopAllCoroutines();
        // Cancels tweens already queued on each object, so a running move or fade cannot overwrite
        // the positions and alphas that CloseEditorMap sets next.
        for (int i = 0; i < EditorMapObj.Length; i++) LeanTween.cancel(EditorMapObj[i]);
        CloseEditorMap();
        EditorMapPanel.SetActive(false);
        EditorPanel.SetActive(true);

        // Only the first sort button is shown, and both sorting options are scaled to zero so they
        // stay hidden until expanded again.
        SortButton[0].SetActive(true);
        SortButton[1].SetActive(false);

        SortingClear.GetComponent<RectTransform>().localScale = new Vector3(0, 0, 0);

        SortingTrophy.GetComponent<RectTransform>().localScale = new Vector3(0, 0, 0);
    }
    /// <summary>
    /// The waits stagger the entrance: objects 0 to 2 start at once, objects 3 and 4 after 0.2
    /// seconds, and object 5 after a further 0.1 seconds, at 0.3 seconds in all.
    /// </summary>
    IEnumerator StartEditorMap()
    {
        EditorPanel.SetActive(false);
        EditorMapPanel.SetActive(true);

        LeanTween.move(EditorMapObj[0].GetComponent<RectTransform>(), new Vector3(EditorMapObj[0].GetComponent<RectTransform>().localPosition.x, 0, 0), 0.4f).setEase(LeanTweenType.easeInOutCubic);

        LeanTween.value(EditorMapObj[1], setSpriteAlpha16, 0, 1, 0.3f);

        LeanTween.move(EditorMapObj[2].GetComponent<RectTransform>(), new Vector3(EditorMapObj[2].GetComponent<RectTransform>().localPosition.x, 413, 0), 0.5f).setEase(LeanTweenType.easeInOutCubic);

        LeanTween.value(EditorMapObj[2], setSpriteAlpha17, 0, 1, 0.4f);
        yield return new WaitForSeconds(0.2f);
        LeanTween.move(EditorMapObj[3].GetComponent<RectTransform>(), new Vector3(EditorMapObj[3].GetComponent<RectTransform>().localPosition.x, -435, 0), 0.4f).setEase(LeanTweenType.easeInOutCubic);

        LeanTween.value(EditorMapObj[3], setSpriteAlpha18, 0, 1, 0.3f);

        LeanTween.move(EditorMapObj[4].GetComponent<RectTransform>(), new Vector3(EditorMapObj[4].GetComponent<RectTransform>().localPosition.x, -435, 0), 0.5f).setEase(LeanTweenType.easeInOutCubic);

        LeanTween.value(EditorMapObj[4], setSpriteAlpha19, 0, 1, 0.4f);
        yield return new WaitForSeconds(0.1f);
        LeanTween.move(EditorMapObj[5].GetComponent<RectTransform>(), new Vector3(310.9f, EditorMapObj[5].GetComponent<RectTransform>().localPosition.y, 0), 0.5f).setEase(LeanTweenType.easeInOutCubic);
    }
    /// <summary>
    /// Restores the start layout for objects 0 to 4: each keeps its x, gets its start height, and
    /// has its Image alpha set to 0 while its red, green and blue stay unchanged.
    /// </summary>
    void CloseEditorMap()
    {
        EditorMapObj[0].GetComponent<RectTransform>().localPosition
            = new Vector3(EditorMapObj[0].GetComponent<RectTransform>().localPosition.x, 92, 0);

        EditorMapObj[1].GetComponent<Image>().color = new Color(EditorMapObj[1].GetComponent<Image>().color.r,
                                                                    EditorMapObj[1].GetComponent<Image>().color.g,
                                                                    EditorMapObj[1].GetComponent<Image>().color.b,
                                                                    0);
        EditorMapObj[2].GetComponent<RectTransform>().localPosition
           = new Vector3(EditorMapObj[2].GetComponent<RectTransform>().localPosition.x, 505, 0);

        EditorMapObj[2].GetComponent<Image>().color = new Color(EditorMapObj[2].GetComponent<Image>().color.r,
                                                                    EditorMapObj[2].GetComponent<Image>().color.g,
                                                                     EditorMapObj[2].GetComponent<Image>().color.b,
                                                                    0);
        EditorMapObj[3].GetComponent<RectTransform>().localPosition
           = new Vector3(EditorMapObj[3].GetComponent<RectTransform>().localPosition.x, -346.4f, 0);

        EditorMapObj[3].GetComponent<Image>().color = new Color(EditorMapObj[3].GetComponent<Image>().color.r,
                                                                EditorMapObj[3].GetComponent<Image>().color.g,
                                                                EditorMapObj[3].GetComponent<Image>().color.b,
                                                                0);

        EditorMapObj[4].GetComponent<RectTransform>().localPosition = new Vector3(EditorMapObj[4].GetComponent<RectTransform>().localPosition.x, -346.4f, 0);

        EditorMapObj[4].GetComponent<Image>().color = new Color(EditorMapObj[4].GetComponent<Image>().color.r,
        EditorMapObj[4].GetComponent<Image>().color.g,
         EditorMapObj[4].GetComponent<Image>().color.b,
                                                    0);
    }


    /// <summary>
    /// LeanTween.value callback for EditorMapObj[1]: each frame it receives the tweened value,
    /// moving from 0 to 1, and uses it as alpha, with the colour forced to white.
    /// </summary>
    public void setSpriteAlpha16(float val)
    {
        EditorMapObj[1].GetComponent<Image>().color = new Color(1, 1, 1, val);
    }

    /// <summary>
    /// Same as setSpriteAlpha16, but for EditorMapObj[2].
    /// </summary>
    public void setSpriteAlpha17(float val)
    {
        EditorMapObj[2].GetComponent<Image>().color = new Color(1, 1, 1, val);
    }

    /// <summary>
    /// Same as setSpriteAlpha16, but for EditorMapObj[3].
    /// </summary>
    public void setSpriteAlpha18(float val)
    {
        EditorMapObj[3].GetComponent<Image>().color = new Color(1, 1, 1, val);
    }

    /// <summary>
    /// Same as setSpriteAlpha16, but for EditorMapObj[4].
    /// </summary>
    public void setSpriteAlpha19(float val)
    {
        EditorMapObj[4].GetComponent<Image>().color = new Color(1, 1, 1, val);
    }
}
