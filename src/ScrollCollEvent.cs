using UnityEngine;

public class ScrollCollEvent : MonoBehaviour {

	private bool iscoll = true;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Requests the next page only on the first contact with a ScrollEnvnt-tagged collider.
	/// </summary>
	void OnTriggerEnter2D(Collider2D other){
		if (other.CompareTag ("ScrollEnvnt")) {

			if (iscoll) {

				iscoll =false;
				GameObject.Find("EditorMapManager").GetComponent<EditorMapManager>().AWS_MapLoadQuery(true);
			}
		}

	}
}
