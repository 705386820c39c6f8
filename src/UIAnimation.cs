/*
 * Spins this UI element one full turn every time seconds, without end.
 */
using UnityEngine;

public class UIAnimation : MonoBehaviour
{
    public float time;

	// Use this for initialization
	void Start ()
    {
        LeanTween.rotate(GetComponent<RectTransform>(), -360.0f, time).setLoopClamp();
	}
}
