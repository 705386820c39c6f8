using UnityEngine;

public class AlphaAnimation : MonoBehaviour {

	public float maxScale;

	// Use this for initialization
	void Start () {
	
	}
	
	/// <summary>
	/// Fades alpha to 1 over one second every time the object is enabled.
	/// </summary>
	void OnEnable(){
		
		LeanTween.alpha(gameObject, 1, 1f);
	}
}
