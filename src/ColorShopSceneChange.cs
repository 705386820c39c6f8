/*
 * Swaps between the chapter panel and the color shop panel, so that only one of the two is shown
 * at a time.
 */
using UnityEngine;
using UnityEngine.UI;

public class ColorShopSceneChange : MonoBehaviour {

    public GameObject ColorShopPanel;
    public GameObject ChapterPanel;
    public ColorShopAnim ColorShopMgr;
    public GameObject[] ReSettingColor;

    public void ClickColorShopButton()
    {
        // Hides the chapter panel before showing the shop.
        ChapterPanel.SetActive(false);
        ColorShopPanel.SetActive(true);
    }

    public void ClickCloseColorShop()
    {
        ColorShopPanel.SetActive(false);
        ChapterPanel.SetActive(true);
    }
}
