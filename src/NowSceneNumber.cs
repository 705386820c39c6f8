/*
 * Holds inspector references to scene panels, a scene number and two exit objects.
 */
using UnityEngine;
using UnityEngine.UI;

public class NowSceneNumber : MonoBehaviour {
    public GameObject[] ScenePanel;
    public int SceneNumber;

    public GameObject Chapter_ColorShopExit;
    public GameObject Edit_ColorShopExit;
    void Update()
    {

    }
}
