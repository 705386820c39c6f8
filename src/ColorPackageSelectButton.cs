using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sends the pack name from the sibling Color_Text to the shop when the pack is selected.
/// </summary>
public class ColorPackageSelectButton : MonoBehaviour
{
	public ColorShopManager colorShopMgr;

	// Use this for initialization
	void Start()
	{
        colorShopMgr = GameObject.Find("ColorShopMgr").GetComponent<ColorShopManager>();
	}
	
	// Update is called once per frame
	void Update()
	{
	}

	public void ColorPackageSelect()
	{
        colorShopMgr.ColorPackageSelect(transform.parent.FindChild("Color_Text").GetComponent<Text>().text);
	}
}
