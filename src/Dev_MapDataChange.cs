/*
 * Loads a bundled map into the map tool and uploads the current map. Start subscribes MapLoadEnd
 * to MapDataManager's static dev_MapLoadEnd event, and OnDestroy removes it. MapLoadButton starts
 * the load. MapLoadEnd, which runs when the event fires, pushes the loaded size, tiles and clear
 * color into the tool components.
 */
using UnityEngine;
using UnityEngine.UI;

public class Dev_MapDataChange : MonoBehaviour {


	public TextAsset mapdata;
	public Text mapName;
	// Use this for initialization
	void Start () {
	
		MapDataManager.dev_MapLoadEnd += new MapDataManager.Dev_MapLoadEnd (MapLoadEnd);
	}

	void OnDestroy () {
		// A static event keeps its handlers after this object is destroyed, so the handler is
		// removed here; an equal delegate is enough to remove it.
		MapDataManager.dev_MapLoadEnd -= new MapDataManager.Dev_MapLoadEnd (MapLoadEnd);
	}


	
	public void MapLoadButton () {
		MapDataManager.Instance.Dev_MapLoad(mapdata.text);
	}

	public void MapLoadEnd(){
		GetComponent<User_MapToolManager> ().GetColorData (true);
		transform.GetChild(0).GetComponent<User_MapToolGamePlay> ().TileSizeTypeList (MapDataManager.Instance.mapData.sizeType);
		// sizeType is passed unchanged above but reduced by one here.
		GetComponent<User_MapToolManager> ().TileSizeSetting (MapDataManager.Instance.mapData.sizeType-1);
		GetComponent<User_MapToolManager> ().TileDataReset (true);
		// Both hint points are cleared, so the loaded map carries no hints.
		MapDataManager.Instance.mapData.endPointHint = null;
		MapDataManager.Instance.mapData.startPointHint = null;

		GetComponent<User_MapToolManager> ().Dev_ClearColorSetting (MapDataManager.Instance.mapData.targetColorType);
	}

	public void MapUpLoadButton(){
		// A new GUID is made for each upload, so every upload gets a fresh ID.
		var guid = System.Guid.NewGuid ();
		MapDataManager.Instance.AWS_DevMapUpLoad (mapName.text,guid.ToString());
	}
}
