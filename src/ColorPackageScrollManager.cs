/*
 * Builds a horizontally scrolling strip of color-package panels from two CSV tables, and refills
 * it each time a category tab is chosen. Awake loads the package table and the color table. In the
 * package table each category is a column and each row is a slot. Start counts the filled slots
 * per category and clones colorMaxNum panels once. ColorPackageChangeButton then hides every
 * panel, shows and fills as many as the chosen category needs, and marks its tab. Each shown panel
 * gets tile colors, a name and a buy button from its matching color row, then its owned and
 * selected state from UserData, and finally the strip scrolls to the selected color.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ColorPackageScrollManager : MonoBehaviour
{
    private static ColorPackageScrollManager scrollMgr;

    public GameObject myColorPackage;
    public GameObject colorPackages;
    public GameObject colorPackagePrefab;

    public RectTransform firstColorPackage;

    public GameObject colorPackButton;

    /// <summary>
    /// Rows of the package table, read by the column names in colorPackCategory; a cell holding the
    /// text "null" marks an empty slot.
    /// </summary>
    private List<Dictionary<string, object>> csv_ColorPackagedata; //PackageCSV
    /// <summary>
    /// Rows of the color table, matched by their Name column; each row also supplies RGB_01R
    /// through RGB_05B, Buy and Price.
    /// </summary>
    private List<Dictionary<string, object>> csv_ColorData; //ColorCSV

    /// <summary>
    /// Filled-slot count per category, indexed like colorPackCategory; it is allocated in Awake
    /// from allPackageMaxNum, so that value must already be set in the Inspector.
    /// </summary>
    public int[] packageCount;
    public int allPackageMaxNum;
    /// <summary>
    /// Number of rows scanned in both tables and number of panels cloned, so each table needs at
    /// least this many rows.
    /// </summary>
    public int colorMaxNum;
    /// <summary>
    /// Scratch counter for colorPackageCsvLoad, set back to zero after each category.
    /// </summary>
    private int tempCount;
    public string[] colorPackCategory;//CSV로드후 말고 이 스크립트에 직접 저장합시다

    /// <summary>
    /// Tab sprites indexed by the tab's child index under colorPackButton; both arrays need at
    /// least as many entries as that object has children.
    /// </summary>
    public Sprite[] selectTabSprite;
    public Sprite[] unSelectTabSprite;

    public static ColorPackageScrollManager Instance
    {
        get
        {
            // Only reached if called before Awake; the scene's instance is looked up.
            if (scrollMgr == null)
            {
                scrollMgr = FindObjectOfType<ColorPackageScrollManager>();
            }
            return scrollMgr;
        }
    }

    void Awake()
    {
        // Registering in Awake lets other components reach this manager through Instance from
        // their Start onward.
        scrollMgr = this;
        csv_ColorPackagedata = CSVReader.Read("ColorPackageData");
        csv_ColorData = CSVReader.Read("ColorData");

        packageCount = new int[allPackageMaxNum];
    }
    // Use this for initialization
    void Start()
    {
        colorPackageCsvLoad();
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Counts, for each category column, how many of the first colorMaxNum rows are not "null".
    /// Example: with colorMaxNum 5 and a column holding A, B, null, C, null, that category's count
    /// is 3. ColorPackageSetting later fills panels from rows 0 up to count minus one, so the count
    /// matches the shown colors only when filled cells come first.
    /// </summary>
    void colorPackageCsvLoad() //전체 패키지 갯수 카운트.
    {
        //csv에서 받은대로 배열에 삽입
        for (int i = 0; i < allPackageMaxNum; i++)
        {
            for (int j = 0; j < colorMaxNum; j++)
            {
                if (csv_ColorPackagedata[j][colorPackCategory[i]].ToString() != "null")
                {
                    tempCount++;
                }
            }
            packageCount[i] = tempCount;
            tempCount = 0;
        }
        // Panels are cloned only after every count exists, because ColorPackageinit ends by
        // showing category 0, which reads packageCount.
        ColorPackageinit(colorMaxNum);
    }

    /// <summary>
    /// 오브젝트주입 및 사이즈조정
    /// </summary>
    /// <param name="_colorMaxNum"></param>
    public void ColorPackageinit(int _colorMaxNum)
    {
        // Content width is 300 per panel, and its x is half that width; for example, 6 panels give
        // width 1800 and x 900.
        colorPackages.GetComponent<RectTransform>().sizeDelta = new Vector2(300 * _colorMaxNum, 400); //이 콘텐츠 전체크기
        colorPackages.GetComponent<RectTransform>().transform.localPosition = new Vector2(150 * _colorMaxNum, 0); //이 콘텐츠 전체고정위치

        for (int i = 0; i < _colorMaxNum; i++)
        {
            RectTransform panel_object = Instantiate(colorPackagePrefab.GetComponent<RectTransform>());
            // Clones are appended after the content's existing children; ColorPackageSetting and
            // ColorPackageReset reach them with GetChild(i + 1), which assumes exactly one child
            // comes before them.
            panel_object.transform.parent = colorPackages.transform;     //scrollComponents object 의 child로 설정
            panel_object.transform.localScale = new Vector3(1, 1, 1);     //단순히 크기만을 조절하는 method
            panel_object.sizeDelta = new Vector2(firstColorPackage.sizeDelta.x, firstColorPackage.sizeDelta.y);          //object size     
            panel_object.transform.position = new Vector3(firstColorPackage.transform.position.x, firstColorPackage.transform.position.y, 0);
            // Each clone sits 300 units right of the previous one, measured from
            // firstColorPackage; with that panel at local x 0, the clone for i = 2 lands at x 600.
            panel_object.transform.localPosition = new Vector3(firstColorPackage.transform.localPosition.x + 300 * i, firstColorPackage.transform.localPosition.y, 0);
        }
        // Category 0 is shown as the starting tab.
        ColorPackageChangeButton(0);
    }

    /// <summary>
    /// Shows and fills the first _packageCount panels from category _packageNum, resizing the
    /// content to that count first. For example, 4 panels give width 1200 and x 600 before
    /// ColorPackagePageSetting shifts it.
    /// </summary>
    public void ColorPackageSetting(int _packageCount, int _packageNum) //오브젝트에 셋팅
    {
        colorPackages.GetComponent<RectTransform>().sizeDelta = new Vector2(300 * _packageCount, 400); //이 콘텐츠 전체크기
        colorPackages.GetComponent<RectTransform>().transform.localPosition = new Vector2(150 * _packageCount, 0); //이 콘텐츠 전체고정위치

        for (int i = 0; i < _packageCount; i++)
        {
            //컬러분류
            Image packageObject1 = colorPackages.transform.GetChild(i + 1).GetChild(2).GetComponent<Image>();// 패키지의 해당순서 색칠
            // A panel's children 2 through 6 are its five tiles; they receive RGB_01 through
            // RGB_05 in this order.
            Image packageObject2 = colorPackages.transform.GetChild(i + 1).GetChild(3).GetComponent<Image>();// 패키지의 해당순서 색칠
            Image packageObject3 = colorPackages.transform.GetChild(i + 1).GetChild(4).GetComponent<Image>();// 패키지의 해당순서 색칠
            Image packageObject4 = colorPackages.transform.GetChild(i + 1).GetChild(5).GetComponent<Image>();// 패키지의 해당순서 색칠
            Image packageObject5 = colorPackages.transform.GetChild(i + 1).GetChild(6).GetComponent<Image>();// 패키지의 해당순서 색칠

            colorPackages.transform.GetChild(i + 1).gameObject.SetActive(true);        //이를 컬러팩의 갯수만큼만 보여줌.
            // The second argument is the row index i: row i of the category column picks the color
            // for panel i. This must run before the buy-state check that follows. That check reads
            // Color_Text, and ColorDataLoad has just written the name into the panel's child 1,
            // provided that child is Color_Text.
            ColorDataLoad(_packageNum, i, packageObject1, packageObject2, packageObject3, packageObject4, packageObject5);
            // 구매여부판단
            ColorPackageBuyListSetting(colorPackages.transform.GetChild(i + 1).FindChild("Color_Text").GetComponent<Text>().text, colorPackages.transform.GetChild(i + 1).FindChild("OnOff").gameObject, colorPackages.transform.GetChild(i + 1).FindChild("BuyButton").gameObject, colorPackages.transform.GetChild(i + 1).FindChild("Blind").gameObject);
        }
        // Scrolling runs last, so its shift starts from the x set at the top of this method.
        ColorPackagePageSetting(_packageNum);
    }
    //모든 오브젝트 비활성화
    public void ColorPackageReset()
    {
        // Hides every clone, not just those of the current category, so panels left over from a
        // larger category do not stay visible.
        for (int i = 0; i < colorMaxNum; i++)
        {
            colorPackages.transform.GetChild(i + 1).gameObject.SetActive(false);
        }
    }

    public void ColorPackageChangeButton(int PackNum)
    {
        ColorPackageReset();
        ColorPackageSetting(packageCount[PackNum], PackNum);
        // Every tab first gets its unselected sprite; then the chosen tab's sprite is replaced, so
        // only that tab looks selected.
        for (int i = 0; i < colorPackButton.transform.childCount; i++)
        {
            colorPackButton.transform.GetChild(i).GetComponent<Image>().sprite = unSelectTabSprite[i];
        }

        colorPackButton.transform.GetChild(PackNum).GetComponent<Image>().sprite = selectTabSprite[PackNum];
    }

    /// <summary>
    /// Searches the first colorMaxNum color rows for the name found in row _packageCount of the
    /// category column. On a match it paints the five tiles, sets the name label and prepares the
    /// buy button. The loop does not stop at a match, so when names repeat the last matching row
    /// wins. With no match, the panel keeps whatever it showed before.
    /// </summary>
    public void ColorDataLoad(int _packageNum, int _packageCount, Image colorObject1, Image colorObject2, Image colorObject3, Image colorObject4, Image colorObject5)
    {
        //칼라분류
        for (int i = 0; i < colorMaxNum; i++)
        {
            if (csv_ColorPackagedata[_packageCount][colorPackCategory[_packageNum]].ToString() == csv_ColorData[i]["Name"].ToString())
            {
                // Each 0–255 CSV value is divided by 255 and alpha is 1; for example, 255, 128, 0
                // becomes about (1, 0.502, 0, 1). System.Convert throws on a cell that is not
                // numeric.
                colorObject1.color = new Vector4(System.Convert.ToSingle(csv_ColorData[i]["RGB_01R"].ToString()) / 255, System.Convert.ToSingle(csv_ColorData[i]["RGB_01G"].ToString()) / 255, System.Convert.ToSingle(csv_ColorData[i]["RGB_01B"].ToString()) / 255, 1);
                colorObject2.color = new Vector4(System.Convert.ToSingle(csv_ColorData[i]["RGB_02R"].ToString()) / 255, System.Convert.ToSingle(csv_ColorData[i]["RGB_02G"].ToString()) / 255, System.Convert.ToSingle(csv_ColorData[i]["RGB_02B"].ToString()) / 255, 1);
                colorObject3.color = new Vector4(System.Convert.ToSingle(csv_ColorData[i]["RGB_03R"].ToString()) / 255, System.Convert.ToSingle(csv_ColorData[i]["RGB_03G"].ToString()) / 255, System.Convert.ToSingle(csv_ColorData[i]["RGB_03B"].ToString()) / 255, 1);
                colorObject4.color = new Vector4(System.Convert.ToSingle(csv_ColorData[i]["RGB_04R"].ToString()) / 255, System.Convert.ToSingle(csv_ColorData[i]["RGB_04G"].ToString()) / 255, System.Convert.ToSingle(csv_ColorData[i]["RGB_04B"].ToString()) / 255, 1);
                colorObject5.color = new Vector4(System.Convert.ToSingle(csv_ColorData[i]["RGB_05R"].ToString()) / 255, System.Convert.ToSingle(csv_ColorData[i]["RGB_05G"].ToString()) / 255, System.Convert.ToSingle(csv_ColorData[i]["RGB_05B"].ToString()) / 255, 1);
                colorObject1.transform.parent.GetChild(1).GetComponent<Text>().text = csv_ColorData[i]["Name"].ToString();
                // 구매버튼에 별 or 레벨 텍스트설정하는곳

                if (csv_ColorData[i]["Buy"].ToString() == "star")
                {
                    colorObject1.transform.parent.FindChild("BuyButton").FindChild("StarBuy_Button").gameObject.SetActive(true);
                    colorObject1.transform.parent.FindChild("BuyButton").FindChild("LevelBuy_Button").gameObject.SetActive(false);
                    colorObject1.transform.parent.FindChild("BuyButton").FindChild("StarBuy_Button").GetChild(0).GetComponent<Text>().text = csv_ColorData[i]["Price"].ToString();
                }
                else if (csv_ColorData[i]["Buy"].ToString() == "level")
                {
                    colorObject1.transform.parent.FindChild("BuyButton").FindChild("StarBuy_Button").gameObject.SetActive(false);
                    colorObject1.transform.parent.FindChild("BuyButton").FindChild("LevelBuy_Button").gameObject.SetActive(true);
                    colorObject1.transform.parent.FindChild("BuyButton").FindChild("LevelBuy_Button").GetChild(0).GetComponent<Text>().text = "Level " + csv_ColorData[i]["Price"].ToString();
                }
                else if (csv_ColorData[i]["Buy"].ToString() == "facebook")
                {
                    colorObject1.transform.parent.FindChild("BuyButton").FindChild("StarBuy_Button").gameObject.SetActive(true);
                    colorObject1.transform.parent.FindChild("BuyButton").FindChild("LevelBuy_Button").gameObject.SetActive(false);
                    colorObject1.transform.parent.FindChild("BuyButton").FindChild("StarBuy_Button").GetChild(0).GetComponent<Text>().text = csv_ColorData[i]["Price"].ToString();
                }
            }
        }
    }

    /// <summary>
    /// Scrolls to the category row that holds the selected color. _pageNum is one more than the
    /// matching row index, and the shift is 300 per page from the current x. Example: with 4 panels
    /// x starts at 600; a match in row 2 gives _pageNum 3, so x becomes 600 − 900 = −300. If no row
    /// matches, x is unchanged.
    /// </summary>
    void ColorPackagePageSetting(int _packageNum)
    {
        //사용중인 팩에 맞는 페이지로 이동
        int _pageNum = 0;
        for (int i = 0; i < colorMaxNum; i++)
        {
            _pageNum += 1;
            if (csv_ColorPackagedata[i][colorPackCategory[_packageNum]].ToString() == UserData.GetColorSelected())
            {
                colorPackages.GetComponent<RectTransform>().transform.localPosition = new Vector2(colorPackages.GetComponent<RectTransform>().transform.localPosition.x - 300 * _pageNum, 0); //이 콘텐츠 전체고정위치
                break;
            }
        }
    }

    /// <summary>
    /// Sets a panel to owned or locked by whether its name is in the bought list. Owned shows the
    /// on/off toggle and hides the buy button and blind; locked does the reverse.
    /// </summary>
    void ColorPackageBuyListSetting(string colorPackageName, GameObject onoffButton, GameObject buyButton, GameObject blindImage)
    {
        if (UserData.GetColorPackageBuyList().Contains(colorPackageName))
        {
            onoffButton.SetActive(true);
            buyButton.SetActive(false);
            blindImage.SetActive(false);
        }
        else
        {// 잠금상태판매
            onoffButton.SetActive(false);
            buyButton.SetActive(true);
            blindImage.SetActive(true);
        }

        // For the selected color, the toggle's first child (its check mark) is turned on. The
        // panel's Tile1–Tile5 colors, already painted by ColorDataLoad, are then copied onto the
        // five preview images under myColorPackage.
        if (UserData.GetColorSelected() == colorPackageName) // 사용여부
        {
            onoffButton.transform.GetChild(0).gameObject.SetActive(true);//온오프 체크박스

            myColorPackage.transform.GetChild(0).GetComponent<Image>().color = onoffButton.transform.parent.FindChild("Tile1").GetComponent<Image>().color;
            myColorPackage.transform.GetChild(1).GetComponent<Image>().color = onoffButton.transform.parent.FindChild("Tile2").GetComponent<Image>().color;
            myColorPackage.transform.GetChild(2).GetComponent<Image>().color = onoffButton.transform.parent.FindChild("Tile3").GetComponent<Image>().color;
            myColorPackage.transform.GetChild(3).GetComponent<Image>().color = onoffButton.transform.parent.FindChild("Tile4").GetComponent<Image>().color;
            myColorPackage.transform.GetChild(4).GetComponent<Image>().color = onoffButton.transform.parent.FindChild("Tile5").GetComponent<Image>().color;
        }
        else
        {
            onoffButton.transform.GetChild(0).gameObject.SetActive(false); //off된 것.
        }
    }
}
