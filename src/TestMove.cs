using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TestMove : MonoBehaviour {
	public RawImage testMyTexture;
	public RawImage[] testTexture;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Waits for the request to finish before reading its texture, so the image is complete when
	/// assigned.
	/// </summary>
	IEnumerator MoveStart(){
		WWW www = new WWW("https://graph.facebook.com/000000000000000/picture");
		yield return www;
		testMyTexture.texture = www.texture;
	}

}
