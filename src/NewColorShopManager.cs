/*
 * Builds a vertical list of maxCount color-package rows inside a container whose height and offset
 * are sized to fit them.
 */
using UnityEngine;

public class NewColorShopManager : MonoBehaviour
{
    public RectTransform colorPackage;
    public RectTransform colorPackageListObject;
    public RectTransform colorPackageStartPos;
    public int maxCount;

    void Start()
    {
        ColorPackageStart(maxCount);
    }

    public void ColorPackageStart(int maxCount)
    {
        // 휠힘니 높이 세팅 목적
        colorPackageListObject.sizeDelta = new Vector2(569, 200 * maxCount);
        // With maxCount 3 the container is 600 high and sits at y = 230 - 200 = 30. Each row is
        // spawned at the start marker, reparented, and then moved down 200 units for each index
        // step.
        colorPackageListObject.localPosition = new Vector2(0, 230 - 100 * (maxCount - 1));

        for (int i = 0; i < maxCount; i++)
        {
            RectTransform pack = Instantiate(colorPackage, colorPackageStartPos.position, colorPackageStartPos.rotation);
            pack.parent = colorPackageListObject;
            pack.localScale = new Vector3(1, 1, 1);
            pack.localPosition = new Vector2(pack.localPosition.x, pack.localPosition.y - 200 * i);
        }
    }
}
