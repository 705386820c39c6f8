/*
 * Scales targetPanel to full size or to zero with LeanTween, using startTime or endTime and
 * easeType.
 */
using UnityEngine;
using System.Collections;

public class PanelActiveAnimation : MonoBehaviour {
    public GameObject targetPanel;
    public LeanTweenType easeType;
    public float startTime;
    public float endTime;
    RectTransform panelRect;
    // Use this for initialization
    void Start()
    {
        panelRect = targetPanel.GetComponent<RectTransform>();
    }

    public void PanelActiveOn()
    {
        StartCoroutine(AnimationStart(true));
    }

    public void PanelActiveOff()
    {
        StartCoroutine(AnimationStart(false));
    }

    IEnumerator AnimationStart(bool isStrart)
    {
        // Waits one frame before tweening; panelRect is only assigned in Start, which must have
        // run by then.
        yield return 0;
        if (isStrart)
        {   
            LeanTween.scale(panelRect, new Vector3(1, 1, 1), startTime).setEase(easeType);
        }
        else
        {   
            LeanTween.scale(panelRect, new Vector3(0, 0, 0), endTime).setEase(easeType);
        }
    }

}
