/*
 * Closes the settings panel by clearing SettingButton's open flag, showing the BatchControl
 * objects again and switching the exit Animator from IsStart to IsEnd.
 */
using UnityEngine;

public class SettingExit : MonoBehaviour {
    public GameObject ExitPanel;
    public GameObject[] BatchControl;

    public GameObject Credit_Anim;

    public SettingButton SettingBut;

    public  void ClickExitButton()
    {
        SettingBut.IsActive = false;
        for (int i = 0; i < BatchControl.Length; i++)
        {
            BatchControl[i].SetActive(true);
        }
        ExitPanel.GetComponent<Animator>().SetBool("IsStart", false);
        ExitPanel.GetComponent<Animator>().SetBool("IsEnd",true);
        ReSet();
    }
    void ReSet()
    {
        // Rebind returns the credit Animator to its default state before it is disabled, so the
        // animation starts fresh when enabled again.
        Credit_Anim.GetComponent<Animator>().Rebind();
        Credit_Anim.GetComponent<Animator>().enabled = false;
    }
}
