/*
 * Gives press feedback: the button grows to 1.1 when pressed and returns to 1 when released, each
 * over 0.4 seconds with an overshoot ease.
 */
using UnityEngine;

public class EditButton : MonoBehaviour {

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

    }
}
