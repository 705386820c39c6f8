/*
 * Shrinks this UI element to a tenth of its size and back after a delay, and plays its sound on
 * request; both rely on components cached in Start.
 */
using UnityEngine;
using System.Collections;

public class TileAnimation : MonoBehaviour {
	public float time;
	RectTransform thisRect;
	public AudioSource soundSource;

	// Use this for initialization
	void Start () {
		thisRect = GetComponent<RectTransform>();
		soundSource = GetComponent<AudioSource>();
	}

	public void TileAnimationStart(){
		StartCoroutine(SetTileAnimation());
	}

	IEnumerator SetTileAnimation(){
		yield return new WaitForSeconds(time);
		LeanTween.scale(thisRect, new Vector3(0.1f, 0.1f, 1f), 0.2f);
		yield return new WaitForSeconds(0.2f);
		LeanTween.scale(thisRect, new Vector3(1f, 1f, 1f), 0.2f);
	}

	/// <summary>
	/// Restores full scale so a pulse cut off mid-shrink does not leave the element small.
	/// </summary>
	void OnDisable(){
		LeanTween.scale(thisRect, new Vector3(1f, 1f, 1f), 0.2f);
	}

	public void TileSoundStart(){
		soundSource.Play();
	}
}
