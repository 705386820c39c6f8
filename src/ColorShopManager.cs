/*
 * Handles buying and selecting color packages on the already-built shop cards. ColorPackageBuy
 * finds the package's ColorData row and, by its Buy column, charges stars, or records the purchase
 * and opens a social page, or only unlocks the card. ColorPackageData then swaps the matching
 * card's blind and buy button for the OnOff toggle. ColorPackageSelect saves the choice, marks
 * only that card and copies its tile colors into myTilePanel, and ColorBuyAch unlocks achievements
 * based on the purchase count.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ColorShopManager : MonoBehaviour {

    private List<Dictionary<string, object>> csv_ColorData;
    public GameObject colorPackages;
    public GameObject myTilePanel;
    public SocialManager socialMgr;

    void Awake() {
        csv_ColorData = CSVReader.Read("ColorData");
    }

    void Start() {

    }

    void Update() {

    }

    public void ColorPackageBuy(string colorPackageName) {
        // count becomes the index of the first row, among the first colorPackageMax ColorData
        // rows, whose Name matches; with no match it ends at colorPackageMax.
        int count = 0;
        for (int i = 0; i < UserData.Instance.colorPackageMax; i++) {
            if (csv_ColorData[i]["Name"].ToString() == colorPackageName) {
                break;
            }
            count++;
        }

        if (csv_ColorData[count]["Buy"].ToString() == "star") {
            // Pays only when the star balance covers Price; the negated price goes to SetUserStar,
            // and the purchase is recorded before ColorBuyAch so the new package is counted.
            if (UserData.GetUserStar() >= System.Convert.ToInt32(csv_ColorData[count]["Price"].ToString())) {
                UserData.SetUserStar(-System.Convert.ToInt32(csv_ColorData[count]["Price"].ToString()),true);
                UserData.SetColorPackageBuyList(colorPackageName);
                ColorPackageData(colorPackageName);
                ColorBuyAch();
                AnalyticsManager.Instance.UserDataEvent("Color", colorPackageName);
            }
            else {
                ExceptionHandlingManager.Instance.ExceptionType("Star");
            }
        }
        else if (csv_ColorData[count]["Buy"].ToString() == "level") {
            ColorPackageData(colorPackageName);
        }
        else if (csv_ColorData[count]["Buy"].ToString() == "facebook") {
            UserData.SetColorPackageBuyList(colorPackageName);
            socialMgr.FaceBookPageStart();
            ColorPackageData(colorPackageName);
        }
        else if (csv_ColorData[count]["Buy"].ToString() == "twitter") {
            UserData.SetColorPackageBuyList(colorPackageName);
            socialMgr.TwitterPageStart();
            ColorPackageData(colorPackageName);
        }
    }

    void ColorPackageData(string colorPackageName) {
        // Cards are read from child index 1, skipping the first child; every card whose label
        // equals the name is switched to the owned look.
        for (int i = 0; i < (colorPackages.transform.childCount - 1); i++) {
            if (colorPackages.transform.GetChild(i + 1).FindChild("Color_Text").GetComponent<Text>().text == colorPackageName) {
                colorPackages.transform.GetChild(i + 1).FindChild("Blind").gameObject.SetActive(false);
                colorPackages.transform.GetChild(i + 1).FindChild("BuyButton").gameObject.SetActive(false);
                colorPackages.transform.GetChild(i + 1).FindChild("OnOff").gameObject.SetActive(true);
            }
        }

    }

    public void ColorPackageSelect(string colorPackageName) {
        // The loop both marks the matching card and clears the mark on every other card, so only
        // one check stays visible.
        for (int i = 0; i < (colorPackages.transform.childCount - 1); i++) {
            if (colorPackages.transform.GetChild(i + 1).FindChild("Color_Text").GetComponent<Text>().text == colorPackageName) {
                colorPackages.transform.GetChild(i + 1).Find("OnOff").GetChild(0).gameObject.SetActive(true);
                UserData.SetColorSelected(colorPackageName);
                myTilePanel.transform.GetChild(0).GetComponent<Image>().color = colorPackages.transform.GetChild(i + 1).FindChild("Tile1").GetComponent<Image>().color;
                myTilePanel.transform.GetChild(1).GetComponent<Image>().color = colorPackages.transform.GetChild(i + 1).FindChild("Tile2").GetComponent<Image>().color;
                myTilePanel.transform.GetChild(2).GetComponent<Image>().color = colorPackages.transform.GetChild(i + 1).FindChild("Tile3").GetComponent<Image>().color;
                myTilePanel.transform.GetChild(3).GetComponent<Image>().color = colorPackages.transform.GetChild(i + 1).FindChild("Tile4").GetComponent<Image>().color;
                myTilePanel.transform.GetChild(4).GetComponent<Image>().color = colorPackages.transform.GetChild(i + 1).FindChild("Tile5").GetComponent<Image>().color;
            }
            else {
                colorPackages.transform.GetChild(i + 1).Find("OnOff").GetChild(0).gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 컬러 패키지 구입 업적
    /// </summary>
    public void ColorBuyAch() {
        // Each threshold is checked on its own, so with 12 purchases both ach_08 and ach_09 are
        // requested on every star purchase.
        if (ColorButCounting() >= 3) {
            GooglePlayManager.Instance.AchievementUnLock(GooglePlayManager.Instance.ach_08);
        }
        if (ColorButCounting() >= 10) {
            GooglePlayManager.Instance.AchievementUnLock(GooglePlayManager.Instance.ach_09);
        }
        if (ColorButCounting() >= 25) {
            GooglePlayManager.Instance.AchievementUnLock(GooglePlayManager.Instance.ach_10);
        }
        if (ColorButCounting() >= 40) {
            GooglePlayManager.Instance.AchievementUnLock(GooglePlayManager.Instance.ach_11);
        }
    }

    int ColorButCounting() {
        return UserData.GetColorPackageBuyList().Count;
    }
}
