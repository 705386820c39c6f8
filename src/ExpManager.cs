using UnityEngine;
using UnityEngine.UI;

public class ExpManager : MonoBehaviour {
	public Slider expSlider;

	// Use this for initialization
	void Start () {
		// Subscribes to a static event; OnDestroy must remove it or the event keeps this destroyed
		// object alive.
		GameManager.ClearEvent += StageClearEvent;
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void OnDestroy () {
		GameManager.ClearEvent -= StageClearEvent;
	}

	/// <summary>
	/// Runs on every stage clear; it does nothing yet.
	/// </summary>
	void StageClearEvent() {
	}
}
