/*
 * Uses the same press and release scaling as the other menu buttons, and a click starts
 * multiplayer through the GoogleMultiPlayerManager in the scene.
 */
using UnityEngine;

public class PvPButton : MonoBehaviour {

    public void ClickDown()
    {
        LeanTween.scale(GetComponent<RectTransform>(), new Vector3(1.1f, 1.1f, 1.1f), 0.4f).setEase(LeanTweenType.easeOutBack);
    }
    public void ClickUp()
    {
        LeanTween.scale(GetComponent<RectTransform>(), new Vector3(1f, 1f, 1f), 0.4f).setEase(LeanTweenType.easeOutBack);
    }
    public void Click()
    {
        // The manager is looked up on every click, and the call fails if the scene has none.
        FindObjectOfType<GoogleMultiPlayerManager>().GoogleMultiPlayerStart();
    }
}
