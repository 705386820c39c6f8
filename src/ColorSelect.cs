using UnityEngine;

/// <summary>
/// 맵툴 색상 브러쉬 선택 : Click_1 ~ Click_5 pick colours 1 to 5 and Click_6 the empty tile. The map
/// tool on the same object paints with the picked colour, and the picked brush button is shown
/// enlarged.
/// </summary>
public class ColorSelect : MonoBehaviour {

    // 브러쉬 버튼 (Color1 ~ Color5, Color6 = 빈 타일)
    public GameObject[] selectTile;

    public void Click_1() { Select(1); }
    public void Click_2() { Select(2); }
    public void Click_3() { Select(3); }
    public void Click_4() { Select(4); }
    public void Click_5() { Select(5); }
    public void Click_6() { Select(0); }

    void Select(int colorType)
    {
        if (GetComponent<User_MapToolManager>() != null)
        {
            GetComponent<User_MapToolManager>().colorType = colorType;
        }
        if (GetComponent<Dev_MapToolManager>() != null)
        {
            GetComponent<Dev_MapToolManager>().colorType = colorType;
        }

        // Button n - 1 is the brush for colour n; the empty tile's brush is the last one.
        int index = colorType == 0 ? 5 : colorType - 1;
        for (int i = 0; i < selectTile.Length; i++)
        {
            if (i == index)
            {
                selectTile[i].GetComponent<RectTransform>().localScale = new Vector3(1.2f, 1.2f, 1f);
            }
            else
            {
                selectTile[i].GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
            }
        }
    }
}
