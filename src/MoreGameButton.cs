/*
 * Opens a store page that depends on the running platform, with one link for Android, one for
 * iPhone, and nothing for any other platform.
 */
using UnityEngine;

public class MoreGameButton : MonoBehaviour {

    public void MoreGameClick()
    {
        //구글
        if (Application.platform == RuntimePlatform.Android)
        {
            Application.OpenURL("https://store.example/developer/sample-studio");
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Application.OpenURL("https://apps.example/developer/sample-studio");
        }
    }
}
