/*
 * Holds the listing data of one map entry and, when the entry is chosen, fills one of two info
 * panels and draws a tile preview of the map. The setters fill the fields that GetMyMapInfo and
 * GetMapInfo read, so they must run first. Both info methods write the maker name and counts into
 * their panel and hand those values and this component to MapDataManager. They then start
 * S3_MapDataLoad with type 1 (my-map panel) or type 2 (editor panel). That coroutine gets the map
 * text from a local file, or downloads and caches it, and parses its first line into
 * MapDataManager.mapData, which MapDataLoad, ColorPackageSetting and TileDataApply then use in
 * that order.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public class MapDataInfo : MonoBehaviour {
    public string mapId;
    public string mapName;
    public string userId;
    public int playCount;
    public int clearCount;
    public int likeCount;
    public string platform;
    public string mapdata;

    public GameObject editMapPanel;
    public GameObject myMapPanel;

    /// <summary>
    /// Six tile colours, indexed by the values in mapData.tileData: entry 0 is the blank colour and
    /// entries 1 to 5 come from the map's colour package.
    /// </summary>
    public Vector4[] colorPackage = new Vector4[6];

    void Start () {
        // Both panels are looked up by name under MainCanvas once, and every later method reaches
        // their children through these references.
        editMapPanel = GameObject.Find("MainCanvas").transform.FindChild("EditorMapPanel").gameObject;
        myMapPanel = GameObject.Find ("MainCanvas").transform.FindChild ("MyListMapPanel").gameObject;
    }

    public void SetMapID (string id) {
        mapId = id;
    }

    public void SetMapName (string name) {
        mapName = name;
        // The first child's Text shows the name, so the entry's label follows each call.
        transform.GetChild (0).GetComponent<Text>().text = mapName;
    }

    public void SetMapData (string data) {
        mapdata = data;
    }

    public void SetUserID (string id) {
        userId = id;
    }

    public void SetClearCount (int count) {
        clearCount = count;
    }

    public void SetPlayCount (int count) {
        playCount = count;
    }

    public void SetLikeCount (int count) {
        likeCount = count;
    }
    public void SetPlatform(string _platform)
    {
        platform = _platform;
    }

    public void GetMyMapInfo () {
        Debug.Log (userId);
        // Only this path checks the connection; with none, it reports "InternetFail" and leaves
        // the panel unchanged.
        if(!MainState.Instance.NowInternetConnectCheck ())
        {
            ExceptionHandlingManager.Instance.ExceptionType ("InternetFail");
            return;
        }

        // Ids longer than 16 characters show only what follows the first 16, so a 20-character id
        // shows its last 4; shorter ids are shown whole.
        if (userId.Length > 16)
        {
            myMapPanel.transform.FindChild("EditorName").GetComponent<Text>().text = userId.Substring(16);
        }
        else
        {
            myMapPanel.transform.FindChild("EditorName").GetComponent<Text>().text = userId;
        }

        myMapPanel.transform.FindChild ("PlayCount").GetComponent<Text> ().text = playCount.ToString ();
        myMapPanel.transform.FindChild ("TrophyCount").GetComponent<Text> ().text = likeCount.ToString ();
        MapDataManager.Instance.playCount = playCount;
        MapDataManager.Instance.likeCount = likeCount;
        // The manager keeps a reference to this component so that other code can reach the chosen
        // entry.
        MapDataManager.Instance.mapdataImfo = GetComponent<MapDataInfo> ();
        StartCoroutine (S3_MapDataLoad (1));
    }

    public void GetMapInfo()
    {
        Debug.Log(userId);
        if (userId.Length > 16)
        {
            editMapPanel.transform.FindChild("EditorName").GetComponent<Text>().text = userId.Substring(16);
        }
        else
        {
            editMapPanel.transform.FindChild("EditorName").GetComponent<Text>().text = userId;
        }
        editMapPanel.transform.FindChild ("PlayCount").GetComponent<Text> ().text = playCount.ToString ();
        editMapPanel.transform.FindChild ("TrophyCount").GetComponent<Text> ().text = likeCount.ToString ();
        MapDataManager.Instance.playCount = playCount;
        MapDataManager.Instance.likeCount = likeCount;
        MapDataManager.Instance.mapdataImfo = GetComponent<MapDataInfo> ();
        StartCoroutine(S3_MapDataLoad(2));
    }

	public IEnumerator S3_MapDataLoad (int type) {

        // The id, platform and clear count are handed over before any file work, so they are set
        // even if the download later fails.
        AWS_Manager.Instance.nowMapID = mapId;
        MapDataManager.Instance.mapUserID = userId;
        MapDataManager.Instance.mapPlatform = platform;
        MapDataManager.Instance.aws_ClearCount = clearCount;
        // The map's name is its maker's, so only its last part names the file, kept in this folder.
        string mapFilePath = Application.persistentDataPath + "/" + Path.GetFileName (mapName + "-" + mapId + ".txt");
        if (File.Exists (mapFilePath)) {
            Debug.Log ("맵이 저장소에 있음");
            // Only the first line of the file is parsed, so the map text must sit on one line.
            using (StreamReader sr = new StreamReader (mapFilePath))
                MapDataManager.Instance.GetUserEditorMap (sr.ReadLine ());
            MapDataLoad (type);
        } else {
            Debug.Log ("맵을 S3에서 다운로드");
            // The remote name uses the escaped map name, while the local path uses it unescaped.
            WWW www = new WWW ("https://maps.cdn.example/" + WWW.EscapeURL (mapName) + "-" + mapId + ".txt");
            yield return www;
            if (www.error == null) {
                StreamWriter fs = null;
                // The downloaded text is cached under the same path, so the next load of this map
                // takes the file branch; SetMapData stores the text only on this branch.
                fs = File.CreateText (mapFilePath);
                fs.WriteLine (www.text);
                SetMapData (www.text);
                fs.Close ();

                using (StreamReader sr = new StreamReader (mapFilePath))
                    MapDataManager.Instance.GetUserEditorMap (sr.ReadLine ());
                MapDataLoad (type);
                www.Dispose ();
            } else {
                    // On a download error nothing is parsed or drawn, and the panel keeps its
                    // earlier preview.
                    Debug.Log ("S3 다운로드 에러");
                    www.Dispose ();
            }
        }
    }

	/// <summary>
	/// Type 1 draws on the my-map panel and type 2 on the editor panel; for any other value
	/// ColorPackageSetting still runs, but no tiles change.
	/// </summary>
	void MapDataLoad (int type) {
		if (type == 1) {
			// MapPanel holds five layouts, one per size; all are hidden and cleared, then the one
			// at sizeType - 1 is shown, so sizeType 1 to 5 picks child 0 to 4.
			for(int i = 0; i < 5; i++) {
				myMapPanel.transform.transform.FindChild ("MapPanel").GetChild (i).gameObject.SetActive (false);
				MapDataReset (i, type);
			}
			myMapPanel.transform.transform.FindChild ("MapPanel").GetChild (MapDataManager.Instance.mapData.sizeType - 1).gameObject.SetActive (true);

		} else if (type == 2) {
			for(int i = 0; i < 5; i++) {
				editMapPanel.transform.transform.FindChild ("MapPanel").GetChild (i).gameObject.SetActive (false);
				MapDataReset (i, type);
			}
			editMapPanel.transform.transform.FindChild ("MapPanel").GetChild (MapDataManager.Instance.mapData.sizeType - 1).gameObject.SetActive (true);
		}
        ColorPackageSetting(type);
    }

    public void ColorPackageSetting (int type) {
        // Sixteen entries are read, but index 0 is never used below; entries 1 to 15 form five RGB
        // triples.
        string[] _colorString = new string[16];
        for (int i = 0; i < 16; i++) {
            // A slot whose colour data reads "NULL" takes the special data instead.
            if (UserData.GetColorData (MapDataManager.Instance.mapData.colorPackage, i) == "NULL") {
                _colorString [i] = UserData.GetSpecialData (MapDataManager.Instance.mapData.colorPackage, i);
            } else {
                _colorString [i] = UserData.GetColorData (MapDataManager.Instance.mapData.colorPackage, i);
            }
        }

        colorPackage [0] = new Vector4 (1, 1, 1, 0.0196f);
        // Each channel string is a 0 to 255 value scaled to 0 to 1, so "255", "128", "0" gives (1,
        // 0.502, 0, 1); a non-numeric string makes Convert.ToSingle throw and stops the draw.
        colorPackage [1] = new Vector4 (Convert.ToSingle (_colorString [1]) / 255f, Convert.ToSingle (_colorString [2]) / 255f, Convert.ToSingle (_colorString [3]) / 255f, 1);
        colorPackage [2] = new Vector4 (Convert.ToSingle (_colorString [4]) / 255f, Convert.ToSingle (_colorString [5]) / 255f, Convert.ToSingle (_colorString [6]) / 255f, 1);
        colorPackage [3] = new Vector4 (Convert.ToSingle (_colorString [7]) / 255f, Convert.ToSingle (_colorString [8]) / 255f, Convert.ToSingle (_colorString [9]) / 255f, 1);
        colorPackage [4] = new Vector4 (Convert.ToSingle (_colorString [10]) / 255f, Convert.ToSingle (_colorString [11]) / 255f, Convert.ToSingle (_colorString [12]) / 255f, 1);
        colorPackage [5] = new Vector4 (Convert.ToSingle (_colorString [13]) / 255f, Convert.ToSingle (_colorString [14]) / 255f, Convert.ToSingle (_colorString [15]) / 255f, 1);
		TileDataApply (type);
    }

	void TileDataApply(int type) {
		// This uses the same size-to-layout mapping as MapDataLoad.
		int sizeType = MapDataManager.Instance.mapData.sizeType-1;
		if (type == 1) {
			for (int i = 0; i < myMapPanel.transform.FindChild ("MapPanel").GetChild (sizeType).childCount; i++) {
				// Tile i takes colorPackage[tileData[i]], so tileData values must lie in 0 to 5
				// and tileData needs at least as many entries as the layout has tiles; every tile
				// gets the same sprite, tileShapes[tileShape].
				myMapPanel.transform.FindChild ("MapPanel").GetChild (sizeType).GetChild (i).GetComponent<Image> ().color = colorPackage [MapDataManager.Instance.mapData.tileData [i]];
				myMapPanel.transform.FindChild ("MapPanel").GetChild (sizeType).GetChild (i).GetComponent<Image> ().sprite = MapDataManager.Instance.tileShapes [MapDataManager.Instance.mapData.tileShape];
			}
		} else if (type == 2) {
			for (int i = 0; i < editMapPanel.transform.FindChild ("MapPanel").GetChild (sizeType).childCount; i++) {
				editMapPanel.transform.FindChild ("MapPanel").GetChild (sizeType).GetChild (i).GetComponent<Image> ().color = colorPackage [MapDataManager.Instance.mapData.tileData [i]];
				editMapPanel.transform.FindChild ("MapPanel").GetChild (sizeType).GetChild (i).GetComponent<Image> ().sprite = MapDataManager.Instance.tileShapes [MapDataManager.Instance.mapData.tileShape];
			}
		}
	}

	/// <summary>
	/// tileSize is the layout index 0 to 4, not a tile count; only colours are reset, and sprites
	/// stay as they were.
	/// </summary>
	public void MapDataReset (int tileSize, int type) {
		if (type == 1) {
			for (int i = 0; i < myMapPanel.transform.FindChild ("MapPanel").GetChild (tileSize).childCount; i++) {
				myMapPanel.transform.FindChild ("MapPanel").GetChild (tileSize).GetChild (i).GetComponent<Image> ().color = colorPackage [0];
			}
		} else if (type == 2) {
			for (int i = 0; i < editMapPanel.transform.FindChild ("MapPanel").GetChild (tileSize).childCount; i++) {
				editMapPanel.transform.FindChild ("MapPanel").GetChild (tileSize).GetChild (i).GetComponent<Image> ().color = colorPackage [0];
			}
		}
	}

    public void MapInfoCountUpdate () {
    }

    public void MapListButtonClick (Image buttonimage) {
        // The loop starts at 1, so the parent's first child keeps its colour; all other entries
        // are dimmed before the clicked one is brightened, which leaves one highlighted entry.
        for (int i = 1; i < transform.parent.childCount; i++) {
            transform.parent.GetChild (i).GetComponent<Image> ().color = new Vector4 (0.4f, 0.4f, 0.4f, 0.15f);
        }
        buttonimage.color = new Vector4 (1, 1, 1, 0.654f);
    }
}
