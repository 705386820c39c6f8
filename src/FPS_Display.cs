/*
 * Shows the frame rate and screen resolution on UI text from one instance kept across scene loads.
 * Awake stores the component in the static field. Start runs a coroutine that waits one second and
 * then refreshes both texts in a loop.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class FPS_Display : MonoBehaviour {

	private static FPS_Display _fpsDisplay;           
	public static FPS_Display Instance
	{
		get
		{
			if (_fpsDisplay == null)
			{                 
				_fpsDisplay = new FPS_Display();
			}
			return _fpsDisplay;       
		}
	}


	public Text fpsText;
	public Text screenText;
	private float count;

	void Awake(){
		_fpsDisplay = this;
		DontDestroyOnLoad (this);
	}
	// Use this for initialization
	void Start () {
		StartCoroutine (FPS_CountStart ());
	}

	IEnumerator FPS_CountStart(){
		yield return new WaitForSeconds(1f);


		while (true) {

			// Updates only when timeScale is exactly 1; at any other scale it shows "Pause".
			if (Time.timeScale == 1.0f) {
				yield return new WaitForSeconds(0.1f);
				// Uses only the last frame's time: a deltaTime of 0.02 gives 50.
				count = (1f / Time.deltaTime);
				fpsText.text = "FPS : " + Mathf.Round (count).ToString ();
				screenText.text = Screen.width.ToString ()+"x"+ Screen.height.ToString ();
			}else{
				fpsText.text = "Pause";
			}

			// When running, each pass takes about 0.6 seconds, 0.1 above plus 0.5 here.
			yield return new WaitForSeconds(0.5f);

		}
	}
	
}
