/*
 * Opens the settings panel only once, restarting its Animator from the default state; SettingExit
 * clears IsActive so the panel can open again.
 */
using UnityEngine;

public class SettingButton : MonoBehaviour {

    public GameObject SettingPanel;
    public bool IsActive;
  
    public void ClickSettingButton()
    {
        if(IsActive == false)
        {
            IsActive = true;
            SettingPanel.GetComponent<Animator>().Rebind();
            SettingPanel.SetActive(true);
        } 
    }
}
