/*
 * Runs the normal color package shop and the list of packages the player owns. Start loads
 * ColorData; ColorPackageStart clones maxCount cards, and ColorDataSetting fills card i from CSV
 * row i with its name, five swatches, price and buy or select state, copying the selected
 * package's swatches onto myTileColor. ColorPackageBuy either charges stars or records a social
 * unlock by package name, then redraws. ColorSelect stores the choice and redraws this list, the
 * owned list and the special list. KeepColorPackageStart rebuilds the owned list: old cards are
 * queued for destruction, one card per owned package is cloned, and KeepColorDataSetting fills
 * them in CSV order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ColorPackageManager : MonoBehaviour {
    /// <summary>
    /// Loaded in Start, so ColorPackageStart and the buy and select calls must come after it.
    /// </summary>
    List<Dictionary<string, object>> csv_ColorData;

    public RectTransform colorPackage;
    public RectTransform colorPackageListObject;
    public RectTransform colorPackageStartPos;
    /// <summary>
    /// Number of shop cards and of CSV rows walked by both setting methods; the CSV needs at least
    /// this many rows.
    /// </summary>
    public int maxCount;

    /// <summary>
    /// Tile images recolored with the selected package's swatches; there can be at most five,
    /// because index j reads swatch child j.
    /// </summary>
    public Image[] myTileColor;

    /// <summary>
    /// Owned-list card prefab; the owned list holds one clone per bought package.
    /// </summary>
    public RectTransform keepColorPackage;
    public RectTransform keepColorPackageListObject;
    public RectTransform keepColorPackageStartPos;

    private void Start()
    {
        csv_ColorData = CSVReader.Read("ColorData");
    }

    public void ColorPackageBuy(string colorPackageName)
    {
        // index ends at the first row whose Name matches, e.g. 2 when row 2 matches; with no match
        // it equals colorPackageMax.
        int index = 0;

        for(int i = 0; i < UserData.Instance.colorPackageMax; ++i)
        {
            if(csv_ColorData[i]["Name"].ToString() == colorPackageName)
                break;
            else
                ++index;
        }

        // The Buy column picks how the package is obtained: star spends stars, facebook and
        // twitter add it at no cost, and level only redraws.
        if(csv_ColorData[index]["Buy"].ToString() == "star")
        {
            // The player needs a star total at least equal to Price; e.g. 300 stars buy a 300-star
            // package and leave 0.
            if(UserData.GetUserStar() >= Convert.ToInt32(csv_ColorData[index]["Price"].ToString()))
            {
                // The price is passed negated, and the name then joins the buy list so that the
                // redraw below shows the package as owned.
                UserData.SetUserStar(-Convert.ToInt32(csv_ColorData[index]["Price"].ToString()), true);
                UserData.SetColorPackageBuyList(colorPackageName);
                // Only the old owned cards are cleared on this path; the owned list is not rebuilt
                // here.
                KeepColorPackageReset();

                ColorDataSetting();
                AnalyticsManager.Instance.UserDataEvent("Color", colorPackageName);
            }
            else
            {
                // With too few stars the shared exception handler gets the Star type, and nothing
                // is charged or recorded.
                ExceptionHandlingManager.Instance.ExceptionType("Star");
            }
        }
        else if(csv_ColorData[index]["Buy"].ToString() == "level")
        {
            // This path makes no buy list change; both lists are only redrawn.
            ColorDataSetting();
            KeepColorPackageStart();
        }
        else if(csv_ColorData[index]["Buy"].ToString() == "facebook")
        {
            // Social unlocks add the package without any star check.
            UserData.SetColorPackageBuyList(colorPackageName);
            
            ColorDataSetting();
            KeepColorPackageStart();
        }
        else if(csv_ColorData[index]["Buy"].ToString() == "twitter")
        {
            UserData.SetColorPackageBuyList(colorPackageName);

            ColorDataSetting();
            KeepColorPackageStart();
        }
    }

    public void ColorSelect(string colorPackageName)
    {
        // Type N marks the selection as a normal package; the setting methods test it along with
        // the name.
        UserData.SetColorSelected(colorPackageName);
        UserData.SetPackageType("N");

        ColorDataSetting();
        KeepColorDataSetting();
        // The special list is redrawn too so it reflects the new selection.
        GetComponent<SpecialPackageManager>().SpecialListSetting();
    }

    public void ColorPackageStart()
    {
        // The height grows 200 per card and the list shifts down 100 per card after the first;
        // 200/2 is integer 100, so 5 cards give height 1000 at y -170.
        colorPackageListObject.sizeDelta = new Vector2(569, 200 * maxCount);
        colorPackageListObject.localPosition = new Vector2(0, 230 - 200/2 * (maxCount-1) );

        for(int i = 0; i < maxCount; ++i)
        {
            // Clones start at colorPackageStartPos and move down 200 per index; card i must match
            // CSV row i for ColorDataSetting.
            RectTransform cloneObject = Instantiate(colorPackage, colorPackageStartPos.position, colorPackageStartPos.rotation); 

            // Setting parent keeps the world position, so scale is reset afterwards.
            cloneObject.parent = colorPackageListObject;

            cloneObject.localScale = new Vector3(1, 1, 1);
            cloneObject.localPosition = new Vector2(cloneObject.localPosition.x, cloneObject.localPosition.y - 200 * i);
        }

        // The cards are filled right after cloning, because ColorDataSetting reads them by child
        // index.
        ColorDataSetting();
    }

    public void ColorDataSetting()
    {
        for(int i = 0; i < maxCount; ++i)
        {
            // Child i of the list is filled from CSV row i, so card order and row order must
            // agree.
            colorPackageListObject.transform.GetChild(i).FindChild("Name").GetComponent<UnityEngine.UI.Text>().text = csv_ColorData[i]["Name"].ToString();

            // Columns RGB_01R to RGB_05B give five swatches, each channel divided by 255, with
            // alpha 1.
            colorPackageListObject.transform.GetChild(i).FindChild("Color").GetChild(0).GetComponent<Image>().color = new Vector4(Convert.ToSingle(csv_ColorData[i]["RGB_01R"].ToString())/255.0f, Convert.ToSingle(csv_ColorData[i]["RGB_01G"].ToString())/255.0f, 
                                                                                                Convert.ToSingle(csv_ColorData[i]["RGB_01B"].ToString())/255.0f, 1.0f);
            colorPackageListObject.transform.GetChild(i).FindChild("Color").GetChild(1).GetComponent<Image>().color = new Vector4(Convert.ToSingle(csv_ColorData[i]["RGB_02R"].ToString())/255.0f, Convert.ToSingle(csv_ColorData[i]["RGB_02G"].ToString())/255.0f, 
                                                                                                Convert.ToSingle(csv_ColorData[i]["RGB_02B"].ToString())/255.0f, 1.0f);
            colorPackageListObject.transform.GetChild(i).FindChild("Color").GetChild(2).GetComponent<Image>().color = new Vector4(Convert.ToSingle(csv_ColorData[i]["RGB_03R"].ToString())/255.0f, Convert.ToSingle(csv_ColorData[i]["RGB_03G"].ToString())/255.0f, 
                                                                                                Convert.ToSingle(csv_ColorData[i]["RGB_03B"].ToString())/255.0f, 1.0f);
            colorPackageListObject.transform.GetChild(i).FindChild("Color").GetChild(3).GetComponent<Image>().color = new Vector4(Convert.ToSingle(csv_ColorData[i]["RGB_04R"].ToString())/255.0f, Convert.ToSingle(csv_ColorData[i]["RGB_04G"].ToString())/255.0f, 
                                                                                                Convert.ToSingle(csv_ColorData[i]["RGB_04B"].ToString())/255.0f, 1.0f);
            colorPackageListObject.transform.GetChild(i).FindChild("Color").GetChild(4).GetComponent<Image>().color = new Vector4(Convert.ToSingle(csv_ColorData[i]["RGB_05R"].ToString())/255.0f, Convert.ToSingle(csv_ColorData[i]["RGB_05G"].ToString())/255.0f, 
                                                                                                Convert.ToSingle(csv_ColorData[i]["RGB_05B"].ToString())/255.0f, 1.0f);
    

            // Button child 0 is the buy button holding the price. Children 1 and 2 swap when the
            // package is owned, with 2 showing for the selected normal package.
            if(UserData.GetColorPackageBuyList().Contains(csv_ColorData[i]["Name"].ToString()) == true)
            {
                colorPackageListObject.transform.GetChild(i).FindChild("Button").GetChild(0).gameObject.SetActive(false);

                // A package with the same name selected as type S does not count as selected here.
                if(UserData.GetColorSelected() == csv_ColorData[i]["Name"].ToString() && UserData.GetPackageType() == "N")
                {
                    colorPackageListObject.transform.GetChild(i).FindChild("Button").GetChild(1).gameObject.SetActive(false);
                    colorPackageListObject.transform.GetChild(i).FindChild("Button").GetChild(2).gameObject.SetActive(true);

                    // Copies this card's swatches, set just above, onto the tiles; index j reads
                    // swatch j.
                    for(int j = 0; j < myTileColor.Length; ++j)
                    {
                        myTileColor[j].color = colorPackageListObject.transform.GetChild(i).FindChild("Color").GetChild(j).GetComponent<Image>().color;
                    }
                }
                else
                {
                    colorPackageListObject.transform.GetChild(i).FindChild("Button").GetChild(1).gameObject.SetActive(true);
                    colorPackageListObject.transform.GetChild(i).FindChild("Button").GetChild(2).gameObject.SetActive(false);
                }
            }
            else
            {
                colorPackageListObject.transform.GetChild(i).FindChild("Button").GetChild(0).gameObject.SetActive(true);
                colorPackageListObject.transform.GetChild(i).FindChild("Button").GetChild(1).gameObject.SetActive(false);
                colorPackageListObject.transform.GetChild(i).FindChild("Button").GetChild(2).gameObject.SetActive(false);

                // The price text goes in the buy button's first child, taken straight from the CSV
                // cell.
                colorPackageListObject.transform.GetChild(i).FindChild("Button").GetChild(0).GetChild(0).GetComponent<UnityEngine.UI.Text>().text = csv_ColorData[i]["Price"].ToString();
            }
        }
    }

    public void KeepColorPackageStart()
    {
        // Destroy takes effect at the end of the frame, so the old cards stay as the first
        // children while the new ones are added after them.
        KeepColorPackageReset();

        // Sized from the buy list count like the shop list; 3 owned packages give height 600 at y
        // 30.
        keepColorPackageListObject.sizeDelta = new Vector2(569, 200 * UserData.GetColorPackageBuyList().Count);
        keepColorPackageListObject.localPosition = new Vector2(0, 230 - 200/2 * (UserData.GetColorPackageBuyList().Count-1) );


        for(int i = 0; i < UserData.GetColorPackageBuyList().Count; ++i)
        {
            RectTransform cloneObject = Instantiate(keepColorPackage, keepColorPackageStartPos.position, keepColorPackageStartPos.rotation); 

            cloneObject.parent = keepColorPackageListObject;

            cloneObject.localScale = new Vector3(1, 1, 1);
            cloneObject.localPosition = new Vector2(cloneObject.localPosition.x, cloneObject.localPosition.y - 200 * i);
        }

        // There are two fills: the immediate call writes into the old cards still at the front,
        // and the call 0.1 s later, once those are gone, fills the new cards.
        Invoke("KeepColorDataSetting", 0.1f);

        KeepColorDataSetting();
    }

    public void KeepColorDataSetting()
    {
        // With no cards there is nothing to fill.
        if(keepColorPackageListObject.childCount < 1)
            return;

        // myIndex advances only on owned rows, so owned packages fill cards 0, 1, 2 in CSV order,
        // not in purchase order.
        int myIndex = 0;

        for(int i = 0; i < maxCount; ++i)
        {
            if(UserData.GetColorPackageBuyList().Contains(csv_ColorData[i]["Name"].ToString()) == true)
            {
                keepColorPackageListObject.transform.GetChild(myIndex).FindChild("Name").GetComponent<UnityEngine.UI.Text>().text = csv_ColorData[i]["Name"].ToString();

                keepColorPackageListObject.transform.GetChild(myIndex).FindChild("Color").GetChild(0).GetComponent<Image>().color = new Vector4(Convert.ToSingle(csv_ColorData[i]["RGB_01R"].ToString())/255.0f, Convert.ToSingle(csv_ColorData[i]["RGB_01G"].ToString())/255.0f, 
                                                                                                    Convert.ToSingle(csv_ColorData[i]["RGB_01B"].ToString())/255.0f, 1.0f);
                keepColorPackageListObject.transform.GetChild(myIndex).FindChild("Color").GetChild(1).GetComponent<Image>().color = new Vector4(Convert.ToSingle(csv_ColorData[i]["RGB_02R"].ToString())/255.0f, Convert.ToSingle(csv_ColorData[i]["RGB_02G"].ToString())/255.0f, 
                                                                                                    Convert.ToSingle(csv_ColorData[i]["RGB_02B"].ToString())/255.0f, 1.0f);
                keepColorPackageListObject.transform.GetChild(myIndex).FindChild("Color").GetChild(2).GetComponent<Image>().color = new Vector4(Convert.ToSingle(csv_ColorData[i]["RGB_03R"].ToString())/255.0f, Convert.ToSingle(csv_ColorData[i]["RGB_03G"].ToString())/255.0f, 
                                                                                                    Convert.ToSingle(csv_ColorData[i]["RGB_03B"].ToString())/255.0f, 1.0f);
                keepColorPackageListObject.transform.GetChild(myIndex).FindChild("Color").GetChild(3).GetComponent<Image>().color = new Vector4(Convert.ToSingle(csv_ColorData[i]["RGB_04R"].ToString())/255.0f, Convert.ToSingle(csv_ColorData[i]["RGB_04G"].ToString())/255.0f, 
                                                                                                    Convert.ToSingle(csv_ColorData[i]["RGB_04B"].ToString())/255.0f, 1.0f);
                keepColorPackageListObject.transform.GetChild(myIndex).FindChild("Color").GetChild(4).GetComponent<Image>().color = new Vector4(Convert.ToSingle(csv_ColorData[i]["RGB_05R"].ToString())/255.0f, Convert.ToSingle(csv_ColorData[i]["RGB_05G"].ToString())/255.0f, 
                                                                                                    Convert.ToSingle(csv_ColorData[i]["RGB_05B"].ToString())/255.0f, 1.0f);
    

                // Same selection rule as the shop list: the selected card shows child 2 and
                // repaints the tiles.
                if(UserData.GetColorSelected() == csv_ColorData[i]["Name"].ToString() && UserData.GetPackageType() == "N")
                {
                    keepColorPackageListObject.transform.GetChild(myIndex).FindChild("Button").GetChild(1).gameObject.SetActive(false);
                    keepColorPackageListObject.transform.GetChild(myIndex).FindChild("Button").GetChild(2).gameObject.SetActive(true);

                    for(int j = 0; j < myTileColor.Length; ++j)
                    {
                        myTileColor[j].color = keepColorPackageListObject.transform.GetChild(myIndex).FindChild("Color").GetChild(j).GetComponent<Image>().color;
                    }
                }
                else
                {
                    keepColorPackageListObject.transform.GetChild(myIndex).FindChild("Button").GetChild(1).gameObject.SetActive(true);
                    keepColorPackageListObject.transform.GetChild(myIndex).FindChild("Button").GetChild(2).gameObject.SetActive(false);
                }

                ++myIndex;
            }
        }
    }

    public void KeepColorPackageReset()
    {
        if(keepColorPackageListObject.childCount > 0)
        {
            for(int i = 0; i < keepColorPackageListObject.childCount; ++i)
            {
                // The loop bound stays fixed because Destroy is deferred, so every child is
                // queued.
                Destroy(keepColorPackageListObject.GetChild(i).gameObject);
            }
        }
    }
}
