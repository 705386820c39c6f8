/*
 * Drives the color shop screen on one GameObject. One second after Start, it asks the sibling
 * ColorPackageManager, ShapeManager, CollectionManager and SpecialPackageManager components to
 * build their lists, then shows the normal package panel. Category and tab buttons go through
 * CategoryButton and ButtonType; for types 0 to 6, ButtonType shows one of seven panels and hides
 * the other six. Notice badges follow four flags in UserData.Instance.saveData. Raising or
 * clearing a type updates that type's badge and flag, then recomputes the shop-wide badges from
 * all four flags.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ColorShopController : MonoBehaviour {
    public GameObject normalPackagePanel;
    public GameObject specialPackagePanel;
    public GameObject shapPanel;

    public GameObject keepNormalPackagePanel;
    public GameObject keepSpecialPackagePanel;
    public GameObject keepShapPanel;
    public GameObject coolectionsPanel;
    public GameObject[] categoryButton;
    public Image[] categoryButtonImage;
    public Sprite[] categorySprite;

    /// <summary>
    /// Shop-wide badges, switched together. They are on while at least one of the four notice flags
    /// is set.
    /// </summary>
    public GameObject[] colorShopCheckPoint;
    /// <summary>
    /// Per-type badges. GetTypeNoticeSetActive pairs each of these with one save flag.
    /// </summary>
    public GameObject mySpecialColorsCheckPoint;
    public GameObject myCollectionsCheckPoint;
    public GameObject myColorCheckPoint;
    public GameObject myshapCheckPonit;
    // Use this for initialization
    void Start() {
        // Runs delayStart one second later instead of now. By then the Start methods of the
        // sibling components, including SpecialPackageManager's CSV load, have run.
        Invoke("delayStart", 1);

    }

    /// <summary>
    /// Builds every sibling list once. All four managers are reached through GetComponent, so they
    /// must sit on this same GameObject.
    /// </summary>
    void delayStart()
    {
        GetComponent<ColorPackageManager>().ColorPackageStart();
        GetComponent<ShapeManager>().TileShapeSetting();
        GetComponent<CollectionManager>().CollectionUISetting();
        GetComponent<CollectionManager>().CollectionSetting();
        GetComponent<SpecialPackageManager>().SpecialListSetting();
        GetComponent<SpecialPackageManager>().KeepSpecialPackageSetting();

        normalPackagePanel.SetActive(true);
    }

    /// <summary>
    /// Switches category tabs: 0 returns to the shop with normal packages, 1 opens the shape shop,
    /// and 2 opens the owned normal packages. Any other value does nothing.
    /// </summary>
    public void CategoryButton(int type)
    {
        if(type == 0)
        {
            categoryButton[0].SetActive(true);
            categoryButton[1].SetActive(false);

            ButtonType(0);

            // Restyles five category images: image 0 gets sprite 0, image 3 gets sprite 2, and
            // images 1, 2 and 4 get sprite 1. So categoryButtonImage needs five entries and
            // categorySprite needs three.
            categoryButtonImage[0].sprite = categorySprite[0];
            categoryButtonImage[1].sprite = categorySprite[1];
            categoryButtonImage[2].sprite = categorySprite[1];
            categoryButtonImage[3].sprite = categorySprite[2];
            categoryButtonImage[4].sprite = categorySprite[1];
        }
        else if (type == 1)
        {
            categoryButton[0].SetActive(false);
            categoryButton[1].SetActive(false);

            ButtonType(2);
        }
        else if (type == 2)
        {
            // Rebuilds the owned package list first, then waits 0.12 seconds before
            // DelaykeepColorPackage shows its panel.
            GetComponent<ColorPackageManager>().KeepColorPackageStart();

            categoryButton[0].SetActive(false);
            categoryButton[1].SetActive(true);

            Invoke("DelaykeepColorPackage", 0.12f);
        }
    }

    /// <summary>
    /// Invoked by name from CategoryButton. Showing type 3 also clears the Color notice.
    /// </summary>
    void DelaykeepColorPackage()
    {
        ButtonType(3);
    }

    /// <summary>
    /// Any value outside 0 to 6 changes nothing. Types 1 and 6 refresh their manager's data. Types
    /// 3 to 6 clear the notice for the panel they open, so its badge goes off once that panel is
    /// shown.
    /// </summary>
    public void ButtonType(int type)
    {


        if(type == 0)
        {
            normalPackagePanel.SetActive(true);
            specialPackagePanel.SetActive(false);
            shapPanel.SetActive(false);
            coolectionsPanel.SetActive(false);
            keepShapPanel.SetActive(false);
            keepSpecialPackagePanel.SetActive(false);
            keepNormalPackagePanel.SetActive(false);
        }
        else if (type == 1)
        {
            specialPackagePanel.SetActive(true);
            normalPackagePanel.SetActive(false);
            shapPanel.SetActive(false);
            coolectionsPanel.SetActive(false);
            keepShapPanel.SetActive(false);
            keepSpecialPackagePanel.SetActive(false);
            keepNormalPackagePanel.SetActive(false);
            // Refreshes both special lists each time this tab opens, so the bought and selected
            // markers match the current save data.
            GetComponent<SpecialPackageManager>().SpecialListSetting();
            GetComponent<SpecialPackageManager>().KeepSpecialPackageSetting();
        }
        else if (type == 2)
        {
            specialPackagePanel.SetActive(false);
            normalPackagePanel.SetActive(false);
            shapPanel.SetActive(true);
            coolectionsPanel.SetActive(false);
            keepShapPanel.SetActive(false);
            keepSpecialPackagePanel.SetActive(false);
            keepNormalPackagePanel.SetActive(false);
        }
        else if (type == 3)
        {
            keepNormalPackagePanel.SetActive(true);
            keepSpecialPackagePanel.SetActive(false);
            keepShapPanel.SetActive(false);
            normalPackagePanel.SetActive(false);
            specialPackagePanel.SetActive(false);
            shapPanel.SetActive(false);
            coolectionsPanel.SetActive(false);

            ColorShopTypeNoticeCheck("Color");
        }
        else if (type == 4)
        {
            keepSpecialPackagePanel.SetActive(true);
            keepShapPanel.SetActive(false);
            normalPackagePanel.SetActive(false);
            specialPackagePanel.SetActive(false);
            shapPanel.SetActive(false);
            coolectionsPanel.SetActive(false);
            keepNormalPackagePanel.SetActive(false);

            ColorShopTypeNoticeCheck("SpecialColor");
        }
        else if (type == 5)
        {
            keepShapPanel.SetActive(true);
            normalPackagePanel.SetActive(false);
            specialPackagePanel.SetActive(false);
            shapPanel.SetActive(false);
            coolectionsPanel.SetActive(false);
            keepSpecialPackagePanel.SetActive(false);
            keepNormalPackagePanel.SetActive(false);

            ColorShopTypeNoticeCheck("Shap");
        }
        else if (type == 6)
        {
            // Collection data is rebuilt before the panel turns on.
            GetComponent<CollectionManager>().CollectionSetting();
            normalPackagePanel.SetActive(false);
            specialPackagePanel.SetActive(false);
            shapPanel.SetActive(false);
            coolectionsPanel.SetActive(true);
            keepShapPanel.SetActive(false);
            keepSpecialPackagePanel.SetActive(false);
            keepNormalPackagePanel.SetActive(false);

            ColorShopTypeNoticeCheck("Collections");
        }
    }

    /// <summary>
    /// Raises the notice for a type: the badge turns on, the save flag is set, and the shop-wide
    /// badges are recomputed.
    /// </summary>
    public void ColorShopTypeNoticeStart(string type)
    {
        GetTypeNoticeSetActive(type, true);
    }

    /// <summary>
    /// Clears the notice for a type in the same way, resetting its flag.
    /// </summary>
    public void ColorShopTypeNoticeCheck(string type)
    {
        GetTypeNoticeSetActive(type, false);
    }

    /// <summary>
    /// Each set flag turns its badge on, checked in the order Color, SpecialColor, Shap,
    /// Collections. The shop-wide badges are computed from all four flags.
    /// </summary>
    public void ColorShopNoticeLoad()
    {
        // Only raises notices. A false flag leaves its badge untouched, so a badge that is already
        // on stays on.
        if (UserData.Instance.saveData.isColorNotice == true)
        {
            ColorShopTypeNoticeStart("Color");
        }
        if (UserData.Instance.saveData.isSpecialColorNotice == true)
        {
            ColorShopTypeNoticeStart("SpecialColor");
        }
        if (UserData.Instance.saveData.isShapNotice == true)
        {
            ColorShopTypeNoticeStart("Shap");
        }
        if (UserData.Instance.saveData.isCollectionNotice == true)
        {
            ColorShopTypeNoticeStart("Collections");
        }
    }

    /// <summary>
    /// Sets every shop-wide badge to isActive. An empty array changes nothing.
    /// </summary>
    public void ColorShopCheckPointNoticeOnOff(bool isActive)
    {
        for (int i = 0; i < this.colorShopCheckPoint.Length; i++)
        {
            if (isActive == true)
            {
                this.colorShopCheckPoint[i].SetActive(true);
            }
            else
            {
                this.colorShopCheckPoint[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Matches type against Color, SpecialColor, Shap or Collections and sets that badge and its
    /// save flag together. An unrecognized string changes no flag but still recomputes the
    /// shop-wide badges.
    /// </summary>
    public void GetTypeNoticeSetActive(string type, bool isActive)
    {
        if (type == "Color")
        {
            if (isActive == true)
            {
                myColorCheckPoint.SetActive(true);
                UserData.Instance.saveData.isColorNotice = true;
            }
            else
            {
                myColorCheckPoint.SetActive(false);
                UserData.Instance.saveData.isColorNotice = false;
            }
        }
        else if (type == "SpecialColor")
        {
            if (isActive == true)
            {
                mySpecialColorsCheckPoint.SetActive(true);
                UserData.Instance.saveData.isSpecialColorNotice = true;
            }
            else
            {
                mySpecialColorsCheckPoint.SetActive(false);
                UserData.Instance.saveData.isSpecialColorNotice = false;
            }
        }
        else if (type == "Shap")
        {
            if (isActive == true)
            {
                myshapCheckPonit.SetActive(true);
                UserData.Instance.saveData.isShapNotice = true;
            }
            else
            {
                myshapCheckPonit.SetActive(false);
                UserData.Instance.saveData.isShapNotice = false;
            }
        }
        else if (type == "Collections")
        {
            if (isActive == true)
            {
                myCollectionsCheckPoint.SetActive(true);
                UserData.Instance.saveData.isCollectionNotice = true;
            }
            else
            {
                myCollectionsCheckPoint.SetActive(false);
                UserData.Instance.saveData.isCollectionNotice = false;
            }

        }

        // The shop-wide badges stay on while any flag is set. For example, clearing Color while
        // isShapNotice is still true leaves them on.
        if(UserData.Instance.saveData.isColorNotice == true || UserData.Instance.saveData.isSpecialColorNotice == true
            || UserData.Instance.saveData.isShapNotice == true || UserData.Instance.saveData.isCollectionNotice == true)
        {
            ColorShopCheckPointNoticeOnOff(true);
        }
        else
        {
            ColorShopCheckPointNoticeOnOff(false);
        }
    }

    public void ColorShopNoticeCheck()
    {
    }

}
