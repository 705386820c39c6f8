using UnityEngine;

public class Radial_Rotate : MonoBehaviour {
    
    // Update is called once per frame
    void Update () {
        // Turns by a fixed 0.1 degrees per frame, so a full turn takes 3600 frames, one minute at
        // 60 fps.
        transform.Rotate(new Vector3(0, 0, -0.1f));
	}
}
