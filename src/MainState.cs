/*
 * Keeps one scene-surviving component that records the current screen state and sub-state, caches
 * the main canvas and the chapter container, toggles horizontal scrolling of stage pages, and
 * assembles device details into text with <br/> line breaks. Awake fills the static instance and
 * both references, so the scroll toggling depends on Awake having run first.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Security.Cryptography;


public class MainState : MonoBehaviour {
	public enum State {
		MainTitle,
		MainChapter,
		UserMapTool,
		UserMapList,
		MyMapList,
		MapCreat,
		MapPlay
	}
	public enum SubState {
		None,
		ColorShop,
		Option
	}

	static MainState mainstate;

	public Canvas mainCanvas;
	public GameObject chapters;

	public bool isTitle;

	public MainState.State state;
	public MainState.SubState subState;
	
	
	public static MainState Instance {
		get {
			// Lazy fallback for callers that run before Awake; it stays null if no MainState
			// exists in the loaded scenes.
			if( mainstate == null ) { mainstate = FindObjectOfType<MainState>(); }
			return mainstate;
		}
	}
	
	void Awake()	{
		mainstate = this;
		// Keeps this object, and the cached canvas references, alive across scene loads.
		DontDestroyOnLoad( this );

		mainCanvas = GameObject.Find("MainCanvas").GetComponent<Canvas>();

		// Fixed path: child "Chapter", its first child twice, then the second child (index 1); a
		// changed hierarchy makes this lookup fail.
		chapters = mainCanvas.transform.FindChild("Chapter").GetChild(0).GetChild(0).GetChild(1).gameObject;		
	}

	public bool NowInternetConnectCheck()
	{		
		if (Application.internetReachability == NetworkReachability.NotReachable) { //접속된 네트워크가 없는 경우
			return false;
		}
		else {
			return true;
		}
		
	}

	public void CanvasRenderChange(bool isChange)
	{
	}

	//잠겨있는 챕터 스크롤 막기
	public void ScrollStop(bool isOff)
	{
		// Starts at index 1, so child 0 is never changed; with four children, indices 1 to 3 are
		// set.
		for (int b = 1; b < chapters.transform.childCount; b++) {
			if (isOff) {
				chapters.transform.GetChild(b).GetChild(0).FindChild("StageButtons").GetComponent<ScrollRect>().horizontal = false;
			}
			else {
				chapters.transform.GetChild(b).GetChild(0).FindChild("StageButtons").GetComponent<ScrollRect>().horizontal = true;
			}
		}
	}

	public string GetPlatform()
	{
		string str = "";

		if (Application.platform == RuntimePlatform.Android) {
			str = "Platform : Android" + "<br/>";
		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer) {
			str = "Platform : ios" + "<br/>";
		}
		else {
			str = "Platform : PC" + "<br/>";
		}
		return str;
	}

	public string GetNowDayTime()
	{
		string str = "Time : " + UnbiasedTime.Instance.Now().ToString() + "<br/>";
		return str;
	}

	public string GetUserID()
	{
		// Unique ID and user name are joined with no separator.
		string str = "ID : " + (UserData.GetUniqueID() + UserData.GetUserName())  + "<br/>";
		return str;
	}
	public string GetSystemLanguage()
	{
		string str = "Language : " + Application.systemLanguage.ToString()  + "<br/>";
		return str;
	}
	public string GetAppVersion()
	{
		string str = "Ver : " +  Application.version.ToString() + "<br/>";
		return str;
	}
	public string GetDeviceModel()
	{
		string str = "모델명 : " +  SystemInfo.deviceModel.ToString() + "<br/>";
		return str;
	}
	public string GetOperatingSystem()
	{
		string str = "OS : " +  SystemInfo.operatingSystem.ToString() + "<br/>";
		return str;
	}

	public string MailBody()
	{
		// Each part ends in <br/>, giving six lines: time, OS, version, model, language, ID.
		string str = GetNowDayTime() + GetOperatingSystem() + GetAppVersion() + GetDeviceModel() + GetSystemLanguage() + GetUserID();

		return str;
	}
}
