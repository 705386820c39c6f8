/*
 * Builds a horizontal strip of color-package cards and fills it for each shop tab. Awake loads the
 * ColorPackageData and ColorData tables, and ColorPackageInit clones colorItemMaxCount cards under
 * itemPanel. ColorPackageChange then resets every card, shows the ones the tab needs and marks
 * that tab's button. Tabs 0 to 3 list a column of ColorPackageData, while tab 4 lists the saved
 * purchases by name. For each shown card, ColorDataLoad paints five tiles and the name label from
 * ColorData, and ColorPackageBuyListSetting switches owned or for-sale parts from UserData. A
 * centering pass then slides the panel to the selected package, enlarges that card and makes only
 * its buttons interactable.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ColorShopItemManager : MonoBehaviour {
    /// <summary>
    /// Rows of ColorPackageData; row i is card i, and each column named in colorCategoryName holds
    /// the package name shown on that card for that tab.
    /// </summary>
    private List<Dictionary<string, object>> csv_ColorPackagedata;
    /// <summary>
    /// Rows of ColorData matched by Name, with RGB_01R to RGB_05B columns (0 to 255) for the five
    /// tiles and Buy and Price columns for the purchase method.
    /// </summary>
    private List<Dictionary<string, object>> csv_ColorData;

    /// <summary>
    /// Five-child preview whose Images receive the tile colors of the currently selected package.
    /// </summary>
    public GameObject myColorPackage;
    public GameObject colorPackButton;
    public RectTransform itemPanel;
    public RectTransform startPosItem;
    public RectTransform item;
    /// <summary>
    /// Number of card copies ColorPackageInit creates; every tab reuses these same cards, so no tab
    /// can show more than this many.
    /// </summary>
    public int colorItemMaxCount;
    public int colorCategoryCount;
    /// <summary>
    /// ColorPackageData column name for each tab index 0 to 3; colorCategory holds the matching
    /// card count per tab.
    /// </summary>
    public string[] colorCategoryName;
    public int[] colorCategory;
    /// <summary>
    /// Indexed by the child index of colorPackButton, so both sprite arrays need at least as many
    /// entries as it has children.
    /// </summary>
    public Sprite[] selectTabSprite;
    public Sprite[] unSelectTabSprite;

    public int targetItemCount;

    void Awake() {
        csv_ColorPackagedata = CSVReader.Read("ColorPackageData");
        csv_ColorData = CSVReader.Read("ColorData");
    }

    void Start() {
        
    }

    public void ColorPackageInit() {

        // Each card takes 350 units; the width adds 290 and x moves half a card per card, e.g. 5
        // cards give width 2040 and x 700, which the centering pass later shifts from.
        itemPanel.sizeDelta = new Vector2((colorItemMaxCount * 350) + 290, 360);
        itemPanel.localPosition = new Vector2((colorItemMaxCount * 175) - 175, 0);

        for (int a = 0; a < colorItemMaxCount; a++) {
            // Copies are spaced 350 apart from startPosItem; the rest of the class addresses card
            // a as child a + 1, so the panel's first child must not be a card.
            RectTransform obj = Instantiate(item, startPosItem.position, startPosItem.rotation);
            obj.parent = itemPanel;
            obj.localPosition = new Vector2(startPosItem.localPosition.x + 350 * a, obj.localPosition.y);
        }
        // The strip opens on tab 0.
        ColorPackageChange(0);
    }

    /// <summary>
    /// Returns every card to the hidden, 0.8-scaled, non-interactive state so a tab change starts
    /// from a blank strip; the centering pass restores scale 1 and interactivity on one card only.
    /// </summary>
    public void ColorPackageReset() {
        for (int a = 0; a < colorItemMaxCount; a++) {
            itemPanel.transform.GetChild(a + 1).gameObject.SetActive(false);            
            itemPanel.transform.GetChild(a + 1).GetComponent<RectTransform>().localScale = new Vector3(0.8f, 0.8f, 1);
            ITemFix(a + 1, false);
        }
    }

    public void ColorPackageChange(int packNum) {
        // Tab 4 is the owned-packages tab, filled from the saved purchase list rather than from a
        // ColorPackageData column.
        if(packNum == 4) {
            ColorPackageReset();
            for(int z = 0; z < colorPackButton.transform.childCount; z++) {
                colorPackButton.transform.GetChild(z).GetComponent<Image>().sprite = unSelectTabSprite[z];
            }
            colorPackButton.transform.GetChild(packNum).GetComponent<Image>().sprite = selectTabSprite[packNum];
            MyColorPackageSetting(packNum);
        }
        else {
            ColorPackageReset();
            // colorCategory[packNum] gives how many cards this tab uses, and packNum picks the
            // column name.
            ColorPackageSetting(colorCategory[packNum], packNum);
            for (int z = 0; z < colorPackButton.transform.childCount; z++) {
                colorPackButton.transform.GetChild(z).GetComponent<Image>().sprite = unSelectTabSprite[z];
            }
            colorPackButton.transform.GetChild(packNum).GetComponent<Image>().sprite = selectTabSprite[packNum];
        }

    }

    public void ColorPackageSetting(int itemCount, int categoryCount) {

        itemPanel.sizeDelta = new Vector2((itemCount * 350) + 290, 360);
        itemPanel.localPosition = new Vector2((itemCount * 175) - 175, 0);

        // Card i is child i + 1 and shows row i of the tab's column; children 2 to 6 of a card are
        // its five tile Images.
        for (int i = 0; i < itemCount; i++) {
            Image colorObject1 = itemPanel.transform.GetChild(i + 1).GetChild(2).GetComponent<Image>();
            Image colorObject2 = itemPanel.transform.GetChild(i + 1).GetChild(3).GetComponent<Image>();
            Image colorObject3 = itemPanel.transform.GetChild(i + 1).GetChild(4).GetComponent<Image>();
            Image colorObject4 = itemPanel.transform.GetChild(i + 1).GetChild(5).GetComponent<Image>();
            Image colorObject5 = itemPanel.transform.GetChild(i + 1).GetChild(6).GetComponent<Image>();
            itemPanel.transform.GetChild(i + 1).gameObject.SetActive(true);

            ColorDataLoad(categoryCount, i, colorObject1, colorObject2, colorObject3, colorObject4, colorObject5);
            // Runs after ColorDataLoad because it reads the name label just written and may copy
            // the freshly painted Tile1 to Tile5 colors into myColorPackage.
            ColorPackageBuyListSetting(itemPanel.transform.GetChild(i + 1).FindChild("Color_Text").GetComponent<Text>().text,
                itemPanel.transform.GetChild(i + 1).FindChild("OnOff").gameObject,
                itemPanel.transform.GetChild(i + 1).FindChild("BuyButton").gameObject,
                itemPanel.transform.GetChild(i + 1).FindChild("Blind").gameObject);
        }
        TargetItemPos(categoryCount);
    }

    public void TargetItemPos(int categoryCount) {
        int count = 0;
        // Scans the first colorItemMaxCount rows whatever the tab's card count, so the table needs
        // at least that many rows; count is the 1-based card index of row i.
        for(int i = 0; i < colorItemMaxCount; i++) {
            count++;
            if(csv_ColorPackagedata[i][colorCategoryName[categoryCount]].ToString() == UserData.GetColorSelected()) {
                // Shifts left by count - 1 cards: a match on the third row (count 3) moves x by
                // 350 - 1050 = -700, bringing card 3 to where card 1 sat.
                itemPanel.localPosition = new Vector2(itemPanel.localPosition.x + 350 + (count * -350), 0);
                itemPanel.transform.GetChild(count).GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
                ITemFix(count, true);
                return;
            }
        }

        // With no match, the first card is the one enlarged and enabled.
        itemPanel.transform.GetChild(1).GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
        ITemFix(1, true);
    }

    /// <summary>
    /// Finds the ColorData row whose Name matches — in tab 4 the name is colorName, otherwise row
    /// _packageCount of the tab's ColorPackageData column — and paints its tiles and the card's
    /// name label (child 1 of the tile's parent). With no matching row nothing changes; with
    /// several, the last wins.
    /// </summary>
    public void ColorDataLoad(int _packageNum, int _packageCount, Image colorObject1, Image colorObject2, Image colorObject3, Image colorObject4, Image colorObject5, string colorName = null) {
        // This branch leaves the purchase buttons as they are; for an owned package
        // ColorPackageBuyListSetting hides BuyButton anyway.
        if(_packageNum == 4) {
            for (int e = 0; e < csv_ColorData.Count; e++) {
                if (colorName == csv_ColorData[e]["Name"].ToString()) {
                    // Channels are stored 0 to 255 and divided by 255 with alpha 1, e.g. 255, 128,
                    // 0 gives about (1, 0.502, 0, 1); the Vector4 converts to Color.
                    colorObject1.color = new Vector4(System.Convert.ToSingle(csv_ColorData[e]["RGB_01R"].ToString()) / 255f, System.Convert.ToSingle(csv_ColorData[e]["RGB_01G"].ToString()) / 255f, System.Convert.ToSingle(csv_ColorData[e]["RGB_01B"].ToString()) / 255f, 1);
                    colorObject2.color = new Vector4(System.Convert.ToSingle(csv_ColorData[e]["RGB_02R"].ToString()) / 255f, System.Convert.ToSingle(csv_ColorData[e]["RGB_02G"].ToString()) / 255f, System.Convert.ToSingle(csv_ColorData[e]["RGB_02B"].ToString()) / 255f, 1);
                    colorObject3.color = new Vector4(System.Convert.ToSingle(csv_ColorData[e]["RGB_03R"].ToString()) / 255f, System.Convert.ToSingle(csv_ColorData[e]["RGB_03G"].ToString()) / 255f, System.Convert.ToSingle(csv_ColorData[e]["RGB_03B"].ToString()) / 255f, 1);
                    colorObject4.color = new Vector4(System.Convert.ToSingle(csv_ColorData[e]["RGB_04R"].ToString()) / 255f, System.Convert.ToSingle(csv_ColorData[e]["RGB_04G"].ToString()) / 255f, System.Convert.ToSingle(csv_ColorData[e]["RGB_04B"].ToString()) / 255f, 1);
                    colorObject5.color = new Vector4(System.Convert.ToSingle(csv_ColorData[e]["RGB_05R"].ToString()) / 255f, System.Convert.ToSingle(csv_ColorData[e]["RGB_05G"].ToString()) / 255f, System.Convert.ToSingle(csv_ColorData[e]["RGB_05B"].ToString()) / 255f, 1);
                    colorObject1.transform.parent.GetChild(1).GetComponent<Text>().text = csv_ColorData[e]["Name"].ToString();
                }
            }
        }
        else {
            for (int i = 0; i < csv_ColorData.Count; i++) {
                if (csv_ColorPackagedata[_packageCount][colorCategoryName[_packageNum]].ToString() == csv_ColorData[i]["Name"].ToString()) {
                    colorObject1.color = new Vector4(System.Convert.ToSingle(csv_ColorData[i]["RGB_01R"].ToString()) / 255f, System.Convert.ToSingle(csv_ColorData[i]["RGB_01G"].ToString()) / 255f, System.Convert.ToSingle(csv_ColorData[i]["RGB_01B"].ToString()) / 255f, 1);
                    colorObject2.color = new Vector4(System.Convert.ToSingle(csv_ColorData[i]["RGB_02R"].ToString()) / 255f, System.Convert.ToSingle(csv_ColorData[i]["RGB_02G"].ToString()) / 255f, System.Convert.ToSingle(csv_ColorData[i]["RGB_02B"].ToString()) / 255f, 1);
                    colorObject3.color = new Vector4(System.Convert.ToSingle(csv_ColorData[i]["RGB_03R"].ToString()) / 255f, System.Convert.ToSingle(csv_ColorData[i]["RGB_03G"].ToString()) / 255f, System.Convert.ToSingle(csv_ColorData[i]["RGB_03B"].ToString()) / 255f, 1);
                    colorObject4.color = new Vector4(System.Convert.ToSingle(csv_ColorData[i]["RGB_04R"].ToString()) / 255f, System.Convert.ToSingle(csv_ColorData[i]["RGB_04G"].ToString()) / 255f, System.Convert.ToSingle(csv_ColorData[i]["RGB_04B"].ToString()) / 255f, 1);
                    colorObject5.color = new Vector4(System.Convert.ToSingle(csv_ColorData[i]["RGB_05R"].ToString()) / 255f, System.Convert.ToSingle(csv_ColorData[i]["RGB_05G"].ToString()) / 255f, System.Convert.ToSingle(csv_ColorData[i]["RGB_05B"].ToString()) / 255f, 1);
                    colorObject1.transform.parent.GetChild(1).GetComponent<Text>().text = csv_ColorData[i]["Name"].ToString();

                    // Buy picks the visible purchase button: star shows the star button with the
                    // Price text, facebook or twitter show only that button, and any other value
                    // leaves all three unchanged.
                    if (csv_ColorData[i]["Buy"].ToString() == "star") {
                        colorObject1.transform.parent.FindChild("BuyButton").FindChild("StarBuy_Button").gameObject.SetActive(true);
                        colorObject1.transform.parent.FindChild("BuyButton").FindChild("StarBuy_Button").GetChild(0).GetComponent<Text>().text = csv_ColorData[i]["Price"].ToString();

                        colorObject1.transform.parent.FindChild("BuyButton").FindChild("FaceBook_Button").gameObject.SetActive(false);
                        colorObject1.transform.parent.FindChild("BuyButton").FindChild("Twitter_Button").gameObject.SetActive(false);
                    }
                    else if (csv_ColorData[i]["Buy"].ToString() == "facebook") {
                        colorObject1.transform.parent.FindChild("BuyButton").FindChild("StarBuy_Button").gameObject.SetActive(false);

                        colorObject1.transform.parent.FindChild("BuyButton").FindChild("FaceBook_Button").gameObject.SetActive(true);
                        colorObject1.transform.parent.FindChild("BuyButton").FindChild("Twitter_Button").gameObject.SetActive(false);
                    }
                    else if (csv_ColorData[i]["Buy"].ToString() == "twitter") {
                        colorObject1.transform.parent.FindChild("BuyButton").FindChild("StarBuy_Button").gameObject.SetActive(false);
                        colorObject1.transform.parent.FindChild("BuyButton").FindChild("FaceBook_Button").gameObject.SetActive(false);

                        colorObject1.transform.parent.FindChild("BuyButton").FindChild("Twitter_Button").gameObject.SetActive(true);
                    }
                }
            }
        }
       
    }

    /// <summary>
    /// Packages in the saved purchase list show the OnOff toggle; others show BuyButton and the
    /// Blind overlay; the name match is exact string equality.
    /// </summary>
    void ColorPackageBuyListSetting(string colorPackageName, GameObject onoffButton, GameObject buyButton, GameObject blindImage) {
        if (UserData.GetColorPackageBuyList().Contains(colorPackageName)) {
            onoffButton.SetActive(true);
            buyButton.SetActive(false);
            blindImage.SetActive(false);
        }
        else {
            onoffButton.SetActive(false);
            buyButton.SetActive(true);
            blindImage.SetActive(true);
        }

        // For the selected package the toggle's first child is shown and the card's Tile1 to Tile5
        // colors go into the myColorPackage preview; onoffButton's parent is the card.
        if (UserData.GetColorSelected() == colorPackageName) {
            onoffButton.transform.GetChild(0).gameObject.SetActive(true);
            myColorPackage.transform.GetChild(0).GetComponent<Image>().color = onoffButton.transform.parent.FindChild("Tile1").GetComponent<Image>().color;
            myColorPackage.transform.GetChild(1).GetComponent<Image>().color = onoffButton.transform.parent.FindChild("Tile2").GetComponent<Image>().color;
            myColorPackage.transform.GetChild(2).GetComponent<Image>().color = onoffButton.transform.parent.FindChild("Tile3").GetComponent<Image>().color;
            myColorPackage.transform.GetChild(3).GetComponent<Image>().color = onoffButton.transform.parent.FindChild("Tile4").GetComponent<Image>().color;
            myColorPackage.transform.GetChild(4).GetComponent<Image>().color = onoffButton.transform.parent.FindChild("Tile5").GetComponent<Image>().color;
        }
        else {
            onoffButton.transform.GetChild(0).gameObject.SetActive(false);
        }

    }
    /// <summary>
    /// Toggles every buy button (star, Facebook, Twitter) and the select toggle.
    /// </summary>
    void ITemFix(int count,bool isActive) {
        // count is the panel child index, i.e. the card number starting at 1; every child of
        // BuyButton needs a Button component.
        if(isActive) {
            for (int b = 0; b < itemPanel.transform.GetChild(count).FindChild("BuyButton").childCount; b++)
                itemPanel.transform.GetChild(count).FindChild("BuyButton").GetChild(b).GetComponent<Button>().interactable = true;
            itemPanel.transform.GetChild(count).FindChild("OnOff").GetComponent<Button>().interactable = true;
        }
        else {
            for (int b = 0; b < itemPanel.transform.GetChild(count).FindChild("BuyButton").childCount; b++)
                itemPanel.transform.GetChild(count).FindChild("BuyButton").GetChild(b).GetComponent<Button>().interactable = false;
            itemPanel.transform.GetChild(count).FindChild("OnOff").GetComponent<Button>().interactable = false;
        }
    }
    /// <summary>
    /// The owned tab shows one card per saved purchase, in purchase order, and each is looked up by
    /// name; there are colorItemMaxCount cards, so purchases past that are not shown.
    /// </summary>
    void MyColorPackageSetting(int categoryCount) {

        // Same 350-per-card layout as ColorPackageSetting, sized by the number of saved purchases.
        itemPanel.sizeDelta = new Vector2((UserData.Instance.saveData.userColorPackageBuyList.Count * 350) + 290, 360);
        itemPanel.localPosition = new Vector2((UserData.Instance.saveData.userColorPackageBuyList.Count * 175) - 175, 0);

        for (int i = 0; i < UserData.Instance.saveData.userColorPackageBuyList.Count && i < colorItemMaxCount; i++) {
            Image colorObject1 = itemPanel.transform.GetChild(i + 1).GetChild(2).GetComponent<Image>();
            Image colorObject2 = itemPanel.transform.GetChild(i + 1).GetChild(3).GetComponent<Image>();
            Image colorObject3 = itemPanel.transform.GetChild(i + 1).GetChild(4).GetComponent<Image>();
            Image colorObject4 = itemPanel.transform.GetChild(i + 1).GetChild(5).GetComponent<Image>();
            Image colorObject5 = itemPanel.transform.GetChild(i + 1).GetChild(6).GetComponent<Image>();
            itemPanel.transform.GetChild(i + 1).gameObject.SetActive(true);

            // categoryCount is 4 here, so ColorDataLoad ignores the row argument 0 and looks the
            // package up by the saved name.
            ColorDataLoad(categoryCount, 0, colorObject1, colorObject2, colorObject3, colorObject4, colorObject5, UserData.Instance.saveData.userColorPackageBuyList[i]);
            ColorPackageBuyListSetting(itemPanel.transform.GetChild(i + 1).FindChild("Color_Text").GetComponent<Text>().text,
                itemPanel.transform.GetChild(i + 1).FindChild("OnOff").gameObject,
                itemPanel.transform.GetChild(i + 1).FindChild("BuyButton").gameObject,
                itemPanel.transform.GetChild(i + 1).FindChild("Blind").gameObject);
        }
        MyColorTargetItemPos();
    }
    /// <summary>
    /// Same centering as TargetItemPos, but matches the selected package against the purchase list
    /// in purchase order.
    /// </summary>
    public void MyColorTargetItemPos() {
        int count = 0;
        for (int i = 0; i < UserData.Instance.saveData.userColorPackageBuyList.Count && i < colorItemMaxCount; i++) {
            count++;
            if (UserData.Instance.saveData.userColorPackageBuyList[i] == UserData.GetColorSelected()) {
                itemPanel.localPosition = new Vector2(itemPanel.localPosition.x + 350 + (count * -350), 0);
                itemPanel.transform.GetChild(count).GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
                ITemFix(count, true);
                return;
            }
        }
        itemPanel.transform.GetChild(1).GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
        ITemFix(1, true);
    }
}
