/*
 * Opens the social pages in the device browser, choosing the Facebook address by platform. It can
 * also start two coroutines, each of which waits for the end of the current frame and then
 * finishes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SocialManager : MonoBehaviour
{
    public GameObject loadingPanel;
    public string android_FaceBookPage;
    public string ios_FaceBookPage;
    public string TwitterPage;

    void Awake()
    {
    }
	// Use this for initialization
	void Start ()
    {
	}

    public void FaceBookPageStart()
    {
        // On platforms other than Android and iPhone, nothing is opened.
        if (Application.platform == RuntimePlatform.Android)
        {
            Application.OpenURL(android_FaceBookPage);
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Application.OpenURL(ios_FaceBookPage);
        }
    }

    public void TwitterPageStart()
    {
            Application.OpenURL(TwitterPage);
    }

    public void TwitterTest()
    {
        StartCoroutine(MapScreenShot());
    }

    public void FaceBookTest()
    {
        StartCoroutine(FaceBookScreenShot());
    }

    IEnumerator MapScreenShot()
    {
        // WaitForEndOfFrame resumes after the frame has been rendered, which is when the screen
        // contents can be read.
        yield return new WaitForEndOfFrame();
    }

    IEnumerator FaceBookScreenShot()
    {
        yield return new WaitForEndOfFrame();
    }
}
