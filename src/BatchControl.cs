/*
 * Each frame, hides every object in ControlObj while the settings panel is near local x = 0 and
 * shows them whenever it is elsewhere.
 */
using UnityEngine;

public class BatchControl : MonoBehaviour {
    public GameObject[] ControlObj;
    public GameObject SettingPanel;
	
	// Update is called once per frame
	void Update () {

        // The band runs from -2 to 2 inclusive, so x = 1.5 hides the objects and x = 3 shows them.
        if (SettingPanel.GetComponent<RectTransform>().localPosition.x >=-2
            && SettingPanel.GetComponent<RectTransform>().localPosition.x<= 2)
        {
            for (int i = 0; i < ControlObj.Length; i++)
            {
                ControlObj[i].SetActive(false);
            }
        }
        else
        {
            for (int i = 0; i < ControlObj.Length; i++)
            {
                ControlObj[i].SetActive(true);
            }
        }
	}
}
