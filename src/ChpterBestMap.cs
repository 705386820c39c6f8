/*
 * Plays a bundled map: MapPlay loads the TextAsset's text into MapDataManager and then sets the
 * map owner ID.
 */
using UnityEngine;

public class ChpterBestMap : MonoBehaviour {

	public TextAsset mapData;
	public string userID;

	// Use this for initialization
	void Start () {
	
	}
	
	public void MapPlay () {
		MapDataManager.Instance.ChapterBestMapDataLoad (mapData.text);
		MapDataManager.Instance.mapUserID = userID;
	}
}
