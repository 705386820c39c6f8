using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

/// <summary>
/// Sends the pack name to the shop, taken from the Color_Text found two levels up from this button.
/// </summary>
public class ColorPackageBuyButton : MonoBehaviour
{
	public ColorShopManager colorShopMgr;

	// Use this for initialization
	void Start()
	{
        // The manager is found by object name at Start, so the object must be named exactly
        // ColorShopMgr.
        colorShopMgr = GameObject.Find("ColorShopMgr").GetComponent<ColorShopManager>();
	}

    // Update is called once per frame
    void Update()
	{
	}

	public void BuyButton()
	{
        colorShopMgr.ColorPackageBuy(transform.parent.parent.FindChild("Color_Text").GetComponent<Text>().text);
    }
}
