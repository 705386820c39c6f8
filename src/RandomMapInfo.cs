/*
 * Holds one server map's metadata and loads that map for play. MapRandomStart asks AWS_Manager for
 * a random map unless the device is offline or isOn is set. S3_MapDataLoad copies the metadata
 * into AWS_Manager and MapDataManager. It then reads the map from a cached file under
 * persistentDataPath, or downloads and caches it, passes the first line to MapDataManager and
 * calls MapLoadStart(4).
 */
using UnityEngine;
using System.Collections;
using System;
using System.IO;

public class RandomMapInfo : MonoBehaviour {

	public MapInfoManager mapInfoMgr;
	public string mapId;
	public string mapName;
	public string userId;
	public string platform;
	public int clearCount;
	public int playcount;
	public int likecount;
	public bool isOn;
	public GameObject loadingobject;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void IsOn(bool _isOn){
		if (_isOn) {
			isOn = true;
		} else {
			isOn = false;
		}

	}

	public void MapRandomStart(){
		if (MainState.Instance.NowInternetConnectCheck() == false){
			ExceptionHandlingManager.Instance.ExceptionType("InternetFail");
			return;
		}
		// isOn, set through IsOn, stops the random start.
		if (isOn) {
			return;
		}
		loadingobject.SetActive (true);
		AWS_Manager.Instance.GetRandomMap (RandomGUID(),false);
	}

	// GUID 생성
	public string RandomGUID(){

		Guid guid = Guid.NewGuid ();
		string strGuid = guid.ToString ();
		return strGuid;

	}

	// 해당하는 맵 다운받기
	public IEnumerator S3_MapDataLoad(){



		AWS_Manager.Instance.nowMapID = mapId; //현재 맵의 GUID 값
		MapDataManager.Instance.mapUserID = userId; //맵 유저 id 값 
		MapDataManager.Instance.mapPlatform = platform; //플랫폼 타입
		MapDataManager.Instance.aws_ClearCount = clearCount; // aws 총 클리어 횟수
		MapDataManager.Instance.playCount = playcount; // aws 총 플레이 횟수
		MapDataManager.Instance.likeCount = likecount; // ws 총 좋아요 갯수

		string mapFilePath = MapCachePath();
		// The path is null when the name would lead outside the storage folder, for example
		// through "../" parts; the loading panel is hidden and nothing loads.
		if (mapFilePath == null) {
			Debug.Log ("맵 경로 오류");
			loadingobject.SetActive (false);
			yield break;
		}

		// 폴더안 정보 있음
		if( File.Exists(mapFilePath) ){

			Debug.Log("맵이 저장소에 있음");

			StreamReader sr = new StreamReader(mapFilePath);

			// Only the first line is read, so the map data must be on a single line.
			MapDataManager.Instance.GetUserEditorMap(sr.ReadLine());
			sr.Close();

			loadingobject.SetActive (false);
			mapInfoMgr.MapLoadStart (4);

		}else{//폴더안에 정보없음
			Debug.Log("맵을 S3에서 다운로드");

			//S3 다운로드
			WWW www = new WWW("https://maps.cdn.example/" + WWW.EscapeURL(mapName) + "-" + mapId + ".txt");

			// The coroutine waits here until the request finishes.
			yield return www;

			if( www.error == null ){
				StreamWriter sw = null;
				// The response is written to the cache and then read back, so both paths load the
				// map the same way.
				sw = File.CreateText(mapFilePath);
				sw.WriteLine(www.text);
				sw.Close();
				StreamReader sr = new StreamReader(mapFilePath);

				MapDataManager.Instance.GetUserEditorMap(sr.ReadLine());
				Debug.Log ("맵 로드 완료");
				Debug.Log (www.text);
				sr.Close();
				www.Dispose ();
				loadingobject.SetActive (false);
				mapInfoMgr.MapLoadStart (4);

			}else {
				// On error no file is written, so the next attempt downloads again.
				Debug.Log ("S3 다운로드 에러");
				www.Dispose ();
				loadingobject.SetActive (false);
			}
		}

		yield return 0;
	}

	// 저장소 안의 맵 파일 경로 (저장소 밖이면 null)
	private string MapCachePath(){
		// Trailing separators are trimmed so that the prefix check below adds exactly one
		// separator, whether or not persistentDataPath ends with one.
		string basePath = Path.GetFullPath(Application.persistentDataPath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
		string filePath = Path.GetFullPath(Path.Combine(basePath, mapName+"-"+mapId+".txt"));
		// An ordinal prefix check that includes the separator also rejects sibling folders whose
		// names start with the base folder's name.
		if (!filePath.StartsWith(basePath + Path.DirectorySeparatorChar, StringComparison.Ordinal)) {
			return null;
		}
		return filePath;
	}

}
