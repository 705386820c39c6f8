/*
 * Closes a load result by hiding each object in CloseObj along with the cloud panel.
 */
using UnityEngine;

public class LoadComplete : MonoBehaviour {

    public GameObject[] CloseObj;
    public GameObject CloudPanel;

    public void Click()
    {
        for(int i = 0; i < CloseObj.Length; i++)
        {
            CloseObj[i].gameObject.SetActive(false);
            // This runs inside the loop, so an empty CloseObj leaves the cloud panel open.
            CloudPanel.SetActive(false);
        }
    }
}
