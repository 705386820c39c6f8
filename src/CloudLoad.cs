/*
 * Drives the cloud load dialog: ClickLoadButton opens the panel and ClickCloseButton hides it.
 * Confirming starts two coroutines side by side, one showing the loading panel for two seconds and
 * one that then shows Success or Fail according to IsLoad.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CloudLoad : MonoBehaviour {
    public GameObject CloudPanel;
    public GameObject LoadingPanel;
    public GameObject Success;
    public GameObject Fail;

    public bool IsLoad;
	
    public void ClickLoadButton()
    {
        CloudPanel.SetActive(true);
    }

    public void ClickOkayButton()
    {
        // Both coroutines wait 2 seconds, so the loading panel hides in the same frame as the
        // result appears.
        StartCoroutine(LoadingTime());
        StartCoroutine(LoadComplete());
        
    }

    public void ClickCloseButton()
    {
        CloudPanel.SetActive(false);
    }

    IEnumerator LoadingTime()
    {
        LoadingPanel.SetActive(true);
        yield return new WaitForSeconds(2f);
        LoadingPanel.SetActive(false);
    }
    IEnumerator LoadComplete()
    {
        yield return new WaitForSeconds(2f);
        if (IsLoad)
        {
            Success.SetActive(true);
        }
        else if (!IsLoad)
        {
            Fail.SetActive(true);
        }
    }
}
