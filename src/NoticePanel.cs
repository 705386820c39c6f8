/*
 * Slides a notice panel open and shut with LeanTween. Click moves it to x -198 and shows the
 * notice texts, and Click_Close moves it to x -432.8 and hides them. IsActive guards opening and
 * IsClose guards closing. Each method resets the other flag, so repeated clicks in the same state
 * do nothing.
 */
using UnityEngine;

public class NoticePanel : MonoBehaviour {
    public GameObject CloseButton;
    public GameObject OpenButton;
    public GameObject Notice_Panel;
    public GameObject[] Notice_Text;
    public bool IsActive;
    public bool IsClose;
    
    public void Click()
    {
        if(IsActive == false)
        {
            IsActive = true;

            // The move takes 0.3 seconds, but the texts and buttons below change in the same frame
            // it starts.
            LeanTween.move(Notice_Panel.GetComponent<RectTransform>(), new Vector3(-198f, 278.2f, 0f), 0.3f);

            for (int i = 0; i < Notice_Text.Length; i++)
            {
                Notice_Text[i].SetActive(true);
            }

            IsClose = false;
            // The open and close buttons are swapped so that only the action that applies is
            // offered.
            CloseButton.SetActive(true);
            OpenButton.SetActive(false);
        }
    }

    public void Click_Close()
    {
        if(IsClose == false)
        {
            IsClose = true;

            LeanTween.move(Notice_Panel.GetComponent<RectTransform>(), new Vector3(-432.8f, 278.2f, 0f), 0.3f);

            for (int i = 0; i < Notice_Text.Length; i++)
            {
                Notice_Text[i].SetActive(false);
            }

            IsActive = false;
            OpenButton.SetActive(true);
            CloseButton.SetActive(false);
        }
        
    }
}
