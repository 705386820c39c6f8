/*
 * Swaps between the edit panel and the color shop panel. Opening the shop hides the edit panel,
 * and closing the shop shows the edit panel again.
 */
using UnityEngine;
using UnityEngine.UI;

public class EditToColorShopChange : MonoBehaviour
{
    /// <summary>
    /// ★ 상품화면 이동 스크립트입니다.
    /// </summary>
    public GameObject ColorShopPanel;
    public GameObject EditPanel;
    public ColorShopAnim ColorShopMgr;
    public GameObject[] ReSettingColor;

    public void ClickColorShopButton()
    {
        EditPanel.SetActive(false);
        ColorShopPanel.SetActive(true);
    }
    public void ClickCloseColorShop()
    {
        ColorShopPanel.SetActive(false);
        EditPanel.SetActive(true);
    }
}
