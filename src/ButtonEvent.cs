using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Press effect of a tab button: grows while held and eases back on release. Disabling the
/// component (the selected tab) turns the effect off.
/// </summary>
public class ButtonEvent : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {

    public void OnPointerDown(PointerEventData data)
    {
        LeanTween.scale(GetComponent<RectTransform>(), new Vector3(1.1f, 1.1f, 1f), 0.1f);
    }

    public void OnPointerUp(PointerEventData data)
    {
        LeanTween.scale(GetComponent<RectTransform>(), new Vector3(1f, 1f, 1f), 0.1f);
    }
}
