/*
 * Button handlers on shop cards: each reads the package name from the card's Name text and passes
 * it to the shop manager found by object name.
 */
using UnityEngine;

public class ColorShopBuyButton : MonoBehaviour {

    public ColorPackageManager colorPackageMgr;
    public SpecialPackageManager specialPackageMgr;

    void Start()
    {
        // Both managers sit on the object named ColorShopManager and are looked up once in Start.
        colorPackageMgr = GameObject.Find("ColorShopManager").GetComponent<ColorPackageManager>();
        specialPackageMgr = GameObject.Find("ColorShopManager").GetComponent<SpecialPackageManager>();
    }

    public void BuyButton()
    {
        // The button's grandparent is the card, whose Name text ColorDataSetting wrote from the
        // CSV.
        colorPackageMgr.ColorPackageBuy(transform.parent.parent.FindChild("Name").GetComponent<UnityEngine.UI.Text>().text);
    }

    public void SelectButton()
    {
        colorPackageMgr.ColorSelect(transform.parent.parent.FindChild("Name").GetComponent<UnityEngine.UI.Text>().text);
    }

    public void SpecialBuybutton()
    {
        // Quotes around the special name are trimmed before it is passed on.
        specialPackageMgr.BuyButton(transform.parent.parent.FindChild("Name").GetComponent<UnityEngine.UI.Text>().text.TrimStart('"').TrimEnd('"'));
    }

    public void SpecialSelectButton()
    {
        // The select button sits one level deeper, so the card is three parents up.
        specialPackageMgr.SelectButton(transform.parent.parent.parent.FindChild("Name").GetComponent<UnityEngine.UI.Text>().text.TrimStart('"').TrimEnd('"'));
    }
}
