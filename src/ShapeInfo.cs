/*
 * Handles the button for one tile shape, identified by typeNum as a child index of shapes: an
 * unowned shape is bought for price stars and unlocked, an owned one becomes the selected shape,
 * and the shape display is refreshed either way.
 */
using UnityEngine;
using UnityEngine.UI;


public class ShapeInfo : MonoBehaviour {

    public int typeNum;
    public GameObject shapes;
    public ColorShopManager colorShopMgr;
    public ShapeManager shapeMgr;
    public int price = 50;

    public AudioClip buySound;
    public AudioClip selectSound;

    public void ShapeBuyButton() {
        if (!UserData.Instance.saveData.userTileShapeBuyList.Contains(typeNum)) {
            // Buying does not select the shape, so a second press selects it; buySound plays
            // whether or not the stars suffice.
            if (UserData.GetUserStar() >= price) {
                UserData.Instance.saveData.userTileShapeBuyList.Add(typeNum);
                shapes.transform.GetChild(typeNum).FindChild("Lock").gameObject.SetActive(false);
                UserData.SetUserStar(-price, true);
                SoundManager.Instance.UIPlay(buySound);
            }
            else {
                ExceptionHandlingManager.Instance.ExceptionType("Star");
                SoundManager.Instance.UIPlay(buySound);
            }
        }
        else if (UserData.Instance.saveData.userTileShapeSelect != typeNum) {
            UserData.Instance.saveData.userTileShapeSelect = typeNum;
            SoundManager.Instance.UIPlay(selectSound);
        }
        // Runs on every press, including failed purchases and presses on the already selected
        // shape.
        shapeMgr.TileShapeSetting();
    }

}
