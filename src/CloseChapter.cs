/*
 * Hides the assigned chapter panel whenever its Click handler is called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CloseChapter : MonoBehaviour
{

    public GameObject Chapter_Panel;



    public void Click()
    {
        Chapter_Panel.SetActive(false);
    }

}
