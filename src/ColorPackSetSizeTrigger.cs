/*
 * Pages through color packs by trigger: a "ColorPack" collider inside this trigger is shown at
 * full size with its buttons enabled, and when it leaves it shrinks to 80% with those buttons
 * disabled.
 */
using UnityEngine;

public class ColorPackSetSizeTrigger : MonoBehaviour
{
	void OnTriggerEnter2D(Collider2D collision)
	{
		if (collision.CompareTag("ColorPack"))
		{
			collision.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
			// The pack needs a "BuyButton" child with at least three children and an "OnOff"
			// child, each holding a Button, or GetComponent returns null and this line throws.
			collision.transform.FindChild("BuyButton").GetChild(0).GetComponent<UnityEngine.UI.Button>().interactable = true;
            collision.transform.FindChild("BuyButton").GetChild(1).GetComponent<UnityEngine.UI.Button>().interactable = true;
            collision.transform.FindChild("BuyButton").GetChild(2).GetComponent<UnityEngine.UI.Button>().interactable = true;
            collision.transform.FindChild("OnOff").GetComponent<UnityEngine.UI.Button>().interactable = true;
		}
	}
    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.CompareTag("ColorPack"))
        {
            // Only x and y shrink; z stays 1.
            collision.GetComponent<RectTransform>().localScale = new Vector3(0.8f, 0.8f, 1f);
            collision.transform.FindChild("BuyButton").GetChild(0).GetComponent<UnityEngine.UI.Button>().interactable = false;
            collision.transform.FindChild("BuyButton").GetChild(1).GetComponent<UnityEngine.UI.Button>().interactable = false;
            collision.transform.FindChild("BuyButton").GetChild(2).GetComponent<UnityEngine.UI.Button>().interactable = false;
            collision.transform.FindChild("OnOff").GetComponent<UnityEngine.UI.Button>().interactable = false;
        }
    }
}
