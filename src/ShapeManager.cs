/*
 * Shows tile shapes in two lists built from save data. The shop list marks which shapes are owned
 * and which one is selected; the owned list shows the bought shapes in ascending order.
 * TileShapeSetting refreshes the shop list and then calls KeepShapeSetting.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShapeManager : MonoBehaviour {

	public GameObject shapes;
	public Sprite[] shapeSprite;
	public Image[] shapeImages;
	public GameObject keepShapes;
	// Use this for initialization
	void Start () {
	
	}

	/// <summary>
	/// Child i of shapes stands for shape number i. Its child 2 is shown only while i is absent
	/// from userTileShapeBuyList. Its child 0 is opaque for the selected shape and fully
	/// transparent otherwise.
	/// </summary>
	public void TileShapeSetting()
	{
		for(int i = 0; i < shapes.transform.childCount; i++)
		{
			if(UserData.Instance.saveData.userTileShapeBuyList.Contains(i))
			{
				shapes.transform.GetChild(i).GetChild(2).gameObject.SetActive(false);
			}
			else
			{
				shapes.transform.GetChild(i).GetChild(2).gameObject.SetActive(true);
			}

            if(UserData.Instance.saveData.userTileShapeSelect == i)
			{
				shapes.transform.GetChild(i).GetChild(0).GetComponent<Image>().color = new Vector4(0.46f, 0.46f, 0.46f, 1f);
            } else
			{
				shapes.transform.GetChild(i).GetChild(0).GetComponent<Image>().color = new Vector4(0.46f, 0.46f, 0.46f, 0f);
			}
		}


		// All five preview images take the selected shape's sprite, so userTileShapeSelect must be
		// a valid index into shapeSprite.
		shapeImages[0].sprite = shapeSprite[UserData.Instance.saveData.userTileShapeSelect];
		shapeImages[1].sprite = shapeSprite[UserData.Instance.saveData.userTileShapeSelect];
		shapeImages[2].sprite = shapeSprite[UserData.Instance.saveData.userTileShapeSelect];
		shapeImages[3].sprite = shapeSprite[UserData.Instance.saveData.userTileShapeSelect];
		shapeImages[4].sprite = shapeSprite[UserData.Instance.saveData.userTileShapeSelect];


		KeepShapeSetting();
	}

    public void KeepShapeSetting()
	{
		// Sorts the saved list in place, so the new order stays in save data. For example, buy
		// list [3, 0] becomes [0, 3]: child 0 shows shape 0 and child 1 shows shape 3. keepShapes
		// needs at least as many children as there are owned shapes.
		UserData.Instance.saveData.userTileShapeBuyList.Sort();

		for (int i = 0; i < UserData.Instance.saveData.userTileShapeBuyList.Count; i++)
		{
			keepShapes.transform.GetChild(i).gameObject.SetActive(true);
            keepShapes.transform.GetChild(i).GetComponent<ShapeInfo>().typeNum = UserData.Instance.saveData.userTileShapeBuyList[i];
			keepShapes.transform.GetChild(i).GetChild(1).GetComponent<Image>().sprite = shapeSprite[UserData.Instance.saveData.userTileShapeBuyList[i]];

			if (UserData.Instance.saveData.userTileShapeSelect == keepShapes.transform.GetChild(i).GetComponent<ShapeInfo>().typeNum)
			{
				keepShapes.transform.GetChild(i).GetChild(0).GetComponent<Image>().color = new Vector4(0.46f, 0.46f, 0.46f, 1f);
			}
			else
			{
				keepShapes.transform.GetChild(i).GetChild(0).GetComponent<Image>().color = new Vector4(0.46f, 0.46f, 0.46f, 0f);
			}

		}


	}
}
