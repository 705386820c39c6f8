/*
 * Maps a brain-point score to a rank level using thresholds loaded from a CSV table. It shows that
 * level as sprites, a progress slider and a percentage, and grants special colour packages when a
 * score reaches certain levels. It also talks to a ranking server through form posts: it uploads
 * scores, fetches the player's rank, a top list, a window of rows around the player and per-friend
 * scores, and fills a scrolling list by placing row objects under rankObjectList. Each request
 * runs as a coroutine, and several reply handlers are attached to events just before a request and
 * detach themselves when they run. Each list row sends its own request for the member's name,
 * nation and picture, which fills the row later; Awake must load the table before Start builds
 * brainPointList, which every level lookup reads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class BrainPointRankManager : MonoBehaviour
{
    /// <summary>
    /// Rows read from the BrainPointData table in Awake; row i supplies the threshold for level i
    /// in its BrainPoint column.
    /// </summary>
    List<Dictionary<string,object>> brainPointData;
    /// <summary>
    /// Score thresholds, one per level, built by GetBrainPointData; a score reaches level n when it
    /// is at least brainPointList[n]. The level loops stop at the first threshold the score misses,
    /// so they expect the values to rise.
    /// </summary>
    public int[] brainPointList;
    /// <summary>
    /// Number of levels read from the table; it must not exceed the table's row count or the length
    /// of any array or child list indexed by level.
    /// </summary>
    public int brainPointMaxLevel;

    /// <summary>
    /// Level sprites indexed by the value SetRankLevel returns, so index 0 is the first level.
    /// </summary>
    public Sprite[] brainPointLevelSprites;
    public Slider[] brainPointSliders;
    public Text brainPointEXPText;
    public Text brainPointEXPText2;
    public Image[] brainPointImages;
    /// <summary>
    /// Raw images showing the player's own picture; the first one's texture is copied into the
    /// player's row of the top list.
    /// </summary>
    public RawImage[] myImages;
	/// <summary>
	/// Shown in place of a level icon for levels the player has not reached.
	/// </summary>
	public Sprite lockBrainPointImages;
	/// <summary>
	/// Parent whose children, in order, are the level icons; child i stands for level i.
	/// </summary>
	public GameObject brainRankInfoIcons;
	public Sprite[] nationIcon;

	public Text myRankText;
	public Sprite noneFBIcon;

	public GameObject BrainPointRankPanel;
	/// <summary>
	/// Row templates: elements 0 and 1 alternate in the top and friend lists, and element 1 or 3
	/// marks the player's own row in the window around their rank.
	/// </summary>
	public RectTransform[] rankObjects;
	/// <summary>
	/// Content rect holding the rows; rows are 75 units apart, so its height is set to 75 times the
	/// row count and it is shifted so the first rows show.
	/// </summary>
	public RectTransform rankObjectList;
	/// <summary>
	/// Where new rows are spawned before they are reparented and moved down 75 units per index.
	/// </summary>
	public RectTransform startPos;
	public int rankObjectCount;
	/// <summary>
	/// Shown while a rank request is pending and hidden when its reply is handled.
	/// </summary>
	public GameObject lodingObject;
	/// <summary>
	/// Member ids from the last top-list reply, in reply order.
	/// </summary>
	public string[] top200List;
	public NationManager nationMgr;
	/// <summary>
	/// The three tab buttons, in the order top list, my rank, friends, as SetRankTypeButtonSetting
	/// indexes them.
	/// </summary>
	public Image[] rankTypeButtonImages;
	public Sprite[] rankTypeSprites;
	public RectTransform[] rankTypeButtonTexts;
	/// <summary>
	/// Element 0 is shown when the account is logged in, element 1 when it is not.
	/// </summary>
	public GameObject[] faceBookLoginButton;
	/// <summary>
	/// When set, SetBrainImage also writes to myImages and the player's row in the rank window uses
	/// template 3 instead of 1.
	/// </summary>
	public bool isChinaSetting;
	/// <summary>
	/// First half of the entries from the last paged reply, filled by NewGetTop100Info.
	/// </summary>
	private string[] top100List;
	private int[] top100Score;
	/// <summary>
	/// Pool of prebuilt rows; NewGetTop100Info takes them from here instead of instantiating new
	/// ones.
	/// </summary>
	public GameObject rankLists;

	/// <summary>
	/// Runs before any Start, so the table is loaded by the time Start builds the thresholds from
	/// it.
	/// </summary>
	void Awake()
	{
		brainPointData = CSVReader.Read("BrainPointData");
	}
	void Start()
	{
		GetBrainPointData ();
	}

	/// <summary>
	/// Acts only when the current score reaches at least the threshold after the level of the score
	/// before the gain. Example: with thresholds 0, 100, 300 a previous score of 150 is level 1, so
	/// a current score of 300 passes the check and level 2 is then looked up. For levels 2, 4, 5,
	/// 7, 8, 10, 11 and 12 it starts the SpecialColor notice and records the package name, and the
	/// buy-list check makes each grant happen once. Only the level now reached is checked, so
	/// levels skipped in a single jump are not granted.
	/// </summary>
	public void RankUpEvent(int beforeBrainPoint)
	{
		// From the top level there is no next level to reach.
		if(SetRankLevel(beforeBrainPoint) + 1 < brainPointMaxLevel && UserData.GetBrainPoint() >= brainPointList[SetRankLevel(beforeBrainPoint) + 1])
		{
			if (SetRankLevel (UserData.GetBrainPoint ()) == 2) {
				Debug.Log ("거북이 달성");
				if (!UserData.GetSpecialPackageBuyList ().Contains ("Autoportrait")) {
					// The ColorShopManager object is found by name each time, so it must exist in
					// the scene and carry a ColorShopController.
					GameObject.Find ("ColorShopManager").GetComponent<ColorShopController> ().ColorShopTypeNoticeStart ("SpecialColor");
					UserData.SetSpecialPackageBuyList ("Autoportrait");
				}
			} else if (SetRankLevel (UserData.GetBrainPoint ()) == 4) {
				if (!UserData.GetSpecialPackageBuyList ().Contains ("The Starry Night")) {
					GameObject.Find ("ColorShopManager").GetComponent<ColorShopController> ().ColorShopTypeNoticeStart ("SpecialColor");
					UserData.SetSpecialPackageBuyList ("The Starry Night");
				}
			} else if (SetRankLevel (UserData.GetBrainPoint ()) == 5) {
				if (!UserData.GetSpecialPackageBuyList ().Contains ("Cafe Terrace, Place du Forum, Arles")) {
					GameObject.Find ("ColorShopManager").GetComponent<ColorShopController> ().ColorShopTypeNoticeStart ("SpecialColor");
					UserData.SetSpecialPackageBuyList ("Cafe Terrace, Place du Forum, Arles");
				}
			} else if (SetRankLevel (UserData.GetBrainPoint ()) == 7) {
				if (!UserData.GetSpecialPackageBuyList ().Contains ("Sunflowers")) {
					GameObject.Find ("ColorShopManager").GetComponent<ColorShopController> ().ColorShopTypeNoticeStart ("SpecialColor");
					UserData.SetSpecialPackageBuyList ("Sunflowers");
				}
			} else if (SetRankLevel (UserData.GetBrainPoint ()) == 8) {
				if (!UserData.GetSpecialPackageBuyList ().Contains ("Les Joueurs de cartes")) {
					GameObject.Find ("ColorShopManager").GetComponent<ColorShopController> ().ColorShopTypeNoticeStart ("SpecialColor");
					UserData.SetSpecialPackageBuyList ("Les Joueurs de cartes");
				}
			} else if (SetRankLevel (UserData.GetBrainPoint ()) == 10) {
				if (!UserData.GetSpecialPackageBuyList ().Contains ("Napoleon Crossing the Alps")) {
					GameObject.Find ("ColorShopManager").GetComponent<ColorShopController> ().ColorShopTypeNoticeStart ("SpecialColor");
					UserData.SetSpecialPackageBuyList ("Napoleon Crossing the Alps");
				}
			} else if (SetRankLevel (UserData.GetBrainPoint ()) == 11) {
				if (!UserData.GetSpecialPackageBuyList ().Contains ("Lamplight")) {
					GameObject.Find ("ColorShopManager").GetComponent<ColorShopController> ().ColorShopTypeNoticeStart ("SpecialColor");
					UserData.SetSpecialPackageBuyList ("Lamplight");
				}
			} else if (SetRankLevel (UserData.GetBrainPoint ()) == 12) {
				if (!UserData.GetSpecialPackageBuyList ().Contains ("Le fifre")) {
					GameObject.Find ("ColorShopManager").GetComponent<ColorShopController> ().ColorShopTypeNoticeStart ("SpecialColor");
					UserData.SetSpecialPackageBuyList ("Le fifre");
				}
			}
		}
	}
	/// <summary>
	/// Destroy takes effect at the end of the frame, so childCount stays fixed through the loop and
	/// every child is removed. The content rect is then put back to its empty size and position;
	/// with no children the method returns before touching either.
	/// </summary>
	public void RankObjectReset()
	{
		if (rankObjectList.childCount < 1)return;
		Debug.Log ("랭킹 리셋");
		for (int i = 0; i < rankObjectList.childCount; i++) {
			Destroy (rankObjectList.GetChild (i).gameObject);
		}
		rankObjectList.sizeDelta = new Vector2 (595, 591);
		rankObjectList.localPosition = new Vector2 (0, 0);
	}
	/// <summary>
	/// Opening starts three independent steps without waiting for any of them: the top list request
	/// (which also requests the player's rank), the friend score requests and the login button
	/// state. With no network it reports InternetFail instead, and closing only hides the panel.
	/// </summary>
	public void BrainPointPanelSetActive(bool isActive)
	{
		if (isActive) {
			if (IsInternetCheck ()) {
				RedisTOP200Post ();
				GetFaceBookFriendsRANK ();
				FaceBookLoginButtonSetting ();
			} else {
				ExceptionHandlingManager.Instance.ExceptionType("InternetFail");
			}
		} else {
			BrainPointRankPanel.SetActive (false);
		}
	}
	/// <summary>
	/// Only NotReachable counts as offline; a reachable network does not mean the server will
	/// answer.
	/// </summary>
	bool IsInternetCheck()
	{
		if (Application.internetReachability == NetworkReachability.NotReachable) return false;
		return true;
	}
	public void SetUserInfo_DBSetting()
	{
		AWS_Manager.Instance.UserInfo_DBSetting();
	}

	/// <summary>
	/// Parses the BrainPoint cell of the first brainPointMaxLevel rows as an int; a missing row or
	/// a non-numeric cell throws.
	/// </summary>
	public void GetBrainPointData()
	{
		
		brainPointList = new int[brainPointMaxLevel];

		for(int i=0; i<brainPointMaxLevel; i++)
		{
			brainPointList[i] = int.Parse(brainPointData[i]["BrainPoint"].ToString());
		}
	}

	/// <summary>
	/// Counts the thresholds the score meets, stopping at the first it misses, so myLevel is one
	/// more than SetRankLevel would return. Example: thresholds 0, 100, 300 and a point of 150 give
	/// myLevel 2, sprite index 1, and a slider from 100 to 300. The score must meet the first
	/// threshold, because myLevel 0 would ask for sprite -1.
	/// </summary>
	public void SetUserBrainPointSetting(int point)
	{
		int myLevel = 0;
		for(int i=0; i<brainPointMaxLevel; i++)
		{
			if(point >= brainPointList[i])
			{
				++myLevel;
			}
			else
			{
				break;
			}
		}

		SetBrainImage(brainPointLevelSprites[myLevel-1]);
		SetBrainPointEXP(myLevel, point);
	}

	/// <summary>
	/// Puts one sprite on every brain-point image so all views of the player's level stay in step.
	/// </summary>
	public void SetBrainImage(Sprite sprite)
	{
		for(int i=0; i<brainPointImages.Length; ++i)
		{
			brainPointImages[i].sprite = sprite;
		}
		// The raw images take the whole texture behind the sprite, not only the sprite's own
		// rectangle.
		if (isChinaSetting) {
			for(int i=0; i<myImages.Length; ++i)
			{
				myImages[i].texture = sprite.texture;
			}
		}
	}

	/// <summary>
	/// Level here is the count from SetUserBrainPointSetting, one above the SetRankLevel index, so
	/// brainPointList[level - 1] is the threshold already reached and brainPointList[level] the
	/// next one; level must be at least 1.
	/// </summary>
	public void SetBrainPointEXP(int level, int point)
	{
		// The top level has no next level: its bar shows the last step full.
		if (level >= brainPointMaxLevel)
		{
			level = brainPointMaxLevel - 1;
			point = brainPointList[level];
		}
		for(int i=0; i<brainPointSliders.Length; ++i)
		{
			brainPointSliders[i].minValue = brainPointList[level - 1];
			brainPointSliders[i].maxValue = brainPointList[level];
			brainPointSliders[i].value = point;
		}

		// Share of the way from the reached threshold to the next, rounded to a whole percent.
		// Example: thresholds 100 and 300 with a point of 150 give (150 - 100) / (300 - 100) * 100
		// = 25, shown as 25%. At the top level the point equals the upper bound, so it reads 100%.
		brainPointEXPText.text = (Math.Round(((float)point - (float) brainPointList[level - 1]) / ((float)brainPointList[level] - (float) brainPointList[level - 1]) * 100f, 0)).ToString() + "%";
		brainPointEXPText2.text = (Math.Round(((float)point - (float) brainPointList[level - 1]) / ((float)brainPointList[level] - (float) brainPointList[level - 1]) * 100f, 0)).ToString() + "%";
	}

	/// <summary>
	/// Icon i shows its level sprite when the player's level index is at least i, otherwise the
	/// lock sprite. With level index 2, icons 0 to 2 are unlocked and the rest locked; the player's
	/// level is recomputed on every pass of the loop.
	/// </summary>
	public void SetBrainPointRankInfoSetting()
	{
		for(int i=0; i<brainPointMaxLevel; i++)
		{
			if(SetRankLevel(UserData.GetBrainPoint()) >= i)
			{
				brainRankInfoIcons.transform.GetChild(i).GetComponent<Image>().sprite = brainPointLevelSprites[i];
			}
			else
			{
				brainRankInfoIcons.transform.GetChild(i).GetComponent<Image>().sprite = lockBrainPointImages;
			}
		}
	}

    #region brain point rank

    #region top200 event
    /// <summary>
    /// Reply handlers are added to these events just before each request and remove themselves when
    /// they run. If the same handler is added twice before a reply arrives, that reply runs it
    /// twice.
    /// </summary>
    public delegate void Top200ListPostCallBackDelegate(string content);

    public event Top200ListPostCallBackDelegate top200listPostCallBack;
    #endregion

    #region list event
    public delegate void ListPostCallBackDelegate(string content);

    public event ListPostCallBackDelegate listPostCallBack;
    #endregion

    #region Rank event
    public delegate void RANKPostCallBackDelegate(string content);

    public event RANKPostCallBackDelegate rankPostCallBack;
    #endregion

    #region GetMyRank event
    /// <summary>
    /// Raised with the rank from StageModeGetMyRank and BrainPointUpdate replies, and only when
    /// something has subscribed.
    /// </summary>
    public delegate void GetMyRankEvent(int rank);
    public event GetMyRankEvent getMyRankEvent;
    #endregion

    /// <summary>
    /// The chosen tab gets sprite 1, its label moved down to y -5 and its ButtonEvent turned off,
    /// while the other two get sprite 0, a label at y 5 and ButtonEvent on. An unknown type changes
    /// nothing and starts no delay.
    /// </summary>
    public void SetRankTypeButtonSetting(string type)
	{
		if (type == "top200") {
			rankTypeButtonImages[0].sprite = rankTypeSprites[1];
			rankTypeButtonImages [1].sprite = rankTypeSprites [0];
			rankTypeButtonImages [2].sprite = rankTypeSprites [0];

			rankTypeButtonTexts [0].localPosition = new Vector3 (0, -5, 0);
			rankTypeButtonTexts [1].localPosition = new Vector3 (0, 5, 0);
			rankTypeButtonTexts [2].localPosition = new Vector3 (0, 5, 0);

			rankTypeButtonImages [0].GetComponent<ButtonEvent> ().enabled = false;
			rankTypeButtonImages [1].GetComponent<ButtonEvent> ().enabled = true;
			rankTypeButtonImages [2].GetComponent<ButtonEvent> ().enabled = true;
			StartCoroutine (RankButtonDelay ("top200"));
		} else if (type == "myrank") {
			rankTypeButtonImages[0].sprite = rankTypeSprites[0];
			rankTypeButtonImages [1].sprite = rankTypeSprites [1];
			rankTypeButtonImages [2].sprite = rankTypeSprites [0];

			rankTypeButtonTexts [0].localPosition = new Vector3 (0, 5, 0);
			rankTypeButtonTexts [1].localPosition = new Vector3 (0, -5, 0);
			rankTypeButtonTexts [2].localPosition = new Vector3 (0, 5, 0);

			rankTypeButtonImages [0].GetComponent<ButtonEvent> ().enabled = true;
			rankTypeButtonImages [1].GetComponent<ButtonEvent> ().enabled = false;
			rankTypeButtonImages [2].GetComponent<ButtonEvent> ().enabled = true;
			StartCoroutine (RankButtonDelay ("myrank"));
		} else if (type == "FBRank") {
			rankTypeButtonImages[0].sprite = rankTypeSprites[0];
			rankTypeButtonImages [1].sprite = rankTypeSprites [0];
			rankTypeButtonImages [2].sprite = rankTypeSprites [1];

			rankTypeButtonTexts [0].localPosition = new Vector3 (0, 5, 0);
			rankTypeButtonTexts [1].localPosition = new Vector3 (0, 5, 0);
			rankTypeButtonTexts [2].localPosition = new Vector3 (0, -5, 0);

			rankTypeButtonImages [0].GetComponent<ButtonEvent> ().enabled = true;
			rankTypeButtonImages [1].GetComponent<ButtonEvent> ().enabled = true;
			rankTypeButtonImages [2].GetComponent<ButtonEvent> ().enabled = false;
			StartCoroutine (RankButtonDelay ("FBRank"));
		}
	}

	/// <summary>
	/// Locks all three tab buttons for one second, then unlocks only the two not chosen, so the
	/// chosen tab stays non-interactable until another type is chosen. Each call runs its own
	/// coroutine, and each one unlocks its own pair when its second is up.
	/// </summary>
	IEnumerator RankButtonDelay(string type)
	{
		rankTypeButtonImages [0].GetComponent<Button> ().interactable = false;
		rankTypeButtonImages [1].GetComponent<Button> ().interactable = false;
		rankTypeButtonImages [2].GetComponent<Button> ().interactable = false;
		yield return new WaitForSeconds (1f);
		if (type == "top200") {
			rankTypeButtonImages [1].GetComponent<Button> ().interactable = true;
			rankTypeButtonImages [2].GetComponent<Button> ().interactable = true;
		} else if (type == "myrank") {
			rankTypeButtonImages [0].GetComponent<Button> ().interactable = true;
			rankTypeButtonImages [2].GetComponent<Button> ().interactable = true;
		} else if (type == "FBRank") {
			rankTypeButtonImages [0].GetComponent<Button> ().interactable = true;
			rankTypeButtonImages [1].GetComponent<Button> ().interactable = true;
		}
	}

	/// <summary>
	/// Switches between the two login button objects according to FBMgr's login check.
	/// </summary>
	public void FaceBookLoginButtonSetting()
	{
		if (FBMgr.FaceBookLoginCheck ()) {
			faceBookLoginButton [0].SetActive (true);
			faceBookLoginButton [1].SetActive (false);
		} else {
			faceBookLoginButton [0].SetActive (false);
			faceBookLoginButton [1].SetActive (true);
		}
	}

	/// <summary>
	/// Requests the player's rank through GetRankInfo(1), which only stores it in myRank and
	/// myRankText, and separately requests the top list. The two replies can arrive in either
	/// order, and the player's row shows whatever myRankText holds when the list reply is handled.
	/// The list is cleared here and again inside GetRankInfo.
	/// </summary>
	public void RedisTOP200Post()
	{
		GetRankInfo (1);
		SetRankTypeButtonSetting ("top200");
		lodingObject.SetActive (true);
		RankObjectReset ();
		top200listPostCallBack += new Top200ListPostCallBackDelegate (GetTOP200info);

		WWWForm form = new WWWForm ();
		form.AddField ("e", "e");

		// Giving WWW a form makes it send a POST; the coroutine below waits for the reply.
		WWW www = new WWW ("http://203.0.113.1:3000/getRankList", form);
		StartCoroutine (Top200WaitForRequest (www));
	}

	/// <summary>
	/// On success the attached handler runs and detaches itself; on failure the handler is detached
	/// here and the loader hidden.
	/// </summary>
	IEnumerator Top200WaitForRequest(WWW www)
	{
		yield return www;

		// check for errors
		if (www.error == null)
		{
			top200listPostCallBack (www.text);
		} else {
			Debug.Log ("WWW Error : " + www.error);
			top200listPostCallBack -= new Top200ListPostCallBackDelegate (GetTOP200info);
			lodingObject.SetActive (false);
		}    
	}

	/// <summary>
	/// Row 0 is the player's own entry and rows 1 to count show the reply entries, entry i - 1 at
	/// rank i, so count + 1 rows are built 75 units apart. Example: 10 entries give 11 rows, a
	/// content height of 825 and, since 10 is more than 8, a shift of -(11 - 8) * 37.5 = -112.5.
	/// </summary>
	void GetTOP200info(string row)
	{
		top200listPostCallBack -= new Top200ListPostCallBackDelegate (GetTOP200info);
		JSONObject tempJson = new JSONObject (row);
		int listCount = tempJson.Count;
		top200List = new string[listCount];
		for (int i = 0; i < top200List.Length; i++) {
			// Members and scores come back as JSON strings, so ToString keeps the quotes and Trim
			// removes them.
			top200List [i] = tempJson [i] ["member"].ToString ().Trim ('"');
		}

		int count = listCount;
		// rank 객체 갯수
		Debug.Log("카운트 : " + count);
		rankObjectList.sizeDelta = new Vector2 (595, 75 * (count + 1));

		// Eight rows fit without scrolling; each extra row moves the content by half a row height.
		if (count > 8) {
			rankObjectList.localPosition = new Vector2 (0, -(count + 1 - 8) * 37.5f);
		}
			
		for (int i = 0; i < count+1; i++) {
			// Row 0 and odd rows use template 0 and even rows template 1, which alternates the
			// look. Rows 1, 2 and 3 get userImage children 1, 2 and 3 and a tinted background, and
			// every other row gets child 0.
			if (i == 0 || i % 2 != 0) {
				RectTransform bestRankList;
				if (i == 0) {
					bestRankList = Instantiate (rankObjects [0], startPos.position, startPos.rotation);
					// A player with no points shows a dash and level sprite 0, and SetRankLevel is
					// not called for them.
					if (UserData.GetBrainPoint () <= 0) {
						bestRankList.FindChild ("rank").GetComponent<Text> ().text = "-";
						bestRankList.FindChild ("class").GetComponent<Image> ().sprite = brainPointLevelSprites[0];
					} else {
						// The rank text comes from myRankText, which GetMyRankInfo or ResRankInfo
						// fills.
						bestRankList.FindChild ("rank").GetComponent<Text> ().text = myRankText.text;
						bestRankList.FindChild ("class").GetComponent<Image> ().sprite = brainPointLevelSprites[SetRankLevel(UserData.GetBrainPoint())];
					}
					bestRankList.FindChild ("point").GetComponent<Text> ().text = UserData.GetBrainPoint ().ToString ();
					bestRankList.FindChild ("Name").GetComponent<Text> ().text = UserData.GetUserName ();
					bestRankList.FindChild ("nation").GetComponent<Image> ().sprite = nationMgr.nationIcons[nationMgr.GetNationCodeIndex(UserData.GetUserNation())];
					bestRankList.FindChild ("userImage").GetComponent<RawImage> ().texture = myImages [0].texture;
				} else {
					bestRankList = Instantiate (rankObjects [0], startPos.position, startPos.rotation);
					bestRankList.FindChild ("rank").GetComponent<Text> ().text = (i).ToString ();
					bestRankList.FindChild ("point").GetComponent<Text> ().text = tempJson [i - 1] ["score"].ToString ().Trim ('"');
					// Name, nation and picture are filled later by a separate request for this
					// member.
					GetUserInfoPOST (tempJson [i - 1] ["member"].ToString ().Trim ('"'), bestRankList);
					bestRankList.FindChild ("class").GetComponent<Image> ().sprite = brainPointLevelSprites[SetRankLevel(int.Parse(tempJson [i - 1] ["score"].ToString ().Trim ('"')))];
				}
				// Assigning parent keeps the world position, so the row stays at startPos and is
				// then moved down i * 75 in local space.
				bestRankList.parent = rankObjectList;
				bestRankList.localScale = new Vector3 (1, 1, 1);
				bestRankList.localPosition = new Vector2 (bestRankList.localPosition.x, bestRankList.localPosition.y - (i * 75));
				if (i == 1) {
					bestRankList.FindChild ("userImage").GetChild (1).gameObject.SetActive (true);
					bestRankList.FindChild ("Image").GetComponent<Image> ().color = new Vector4 (219.0f / 255.0f, 178.0f / 255.0f, 84.0f / 255.0f, 255.0f / 255.0f);
				} else if (i == 3) {
					bestRankList.FindChild ("userImage").GetChild (3).gameObject.SetActive (true);
					bestRankList.FindChild ("Image").GetComponent<Image> ().color = new Vector4 (129.0f / 255.0f, 113.0f / 255.0f, 85.0f / 255.0f, 255.0f / 255.0f);
				} else {
					bestRankList.FindChild ("userImage").GetChild (0).gameObject.SetActive (true);
				}
			} else {
				RectTransform bestRankList = Instantiate (rankObjects [1], startPos.position, startPos.rotation);
				bestRankList.parent = rankObjectList;
				bestRankList.localScale = new Vector3 (1, 1, 1);
				bestRankList.localPosition = new Vector2 (bestRankList.localPosition.x, bestRankList.localPosition.y - (i * 75));
				bestRankList.FindChild ("rank").GetComponent<Text> ().text = (i).ToString();
				bestRankList.FindChild ("point").GetComponent<Text> ().text = tempJson [i - 1] ["score"].ToString ().Trim ('"');
				GetUserInfoPOST (tempJson [i - 1] ["member"].ToString ().Trim ('"'), bestRankList);
				bestRankList.FindChild ("class").GetComponent<Image> ().sprite = brainPointLevelSprites[SetRankLevel(int.Parse(tempJson [i - 1] ["score"].ToString ().Trim ('"')))];
				if (i == 2) {
					bestRankList.FindChild ("userImage").GetChild (2).gameObject.SetActive (true);
					bestRankList.FindChild ("Image").GetComponent<Image> ().color = new Vector4 (161.0f / 255.0f, 161.0f / 255.0f, 161.0f / 255.0f, 255.0f / 255.0f);
				} else {
					bestRankList.FindChild ("userImage").GetChild (0).gameObject.SetActive (true);
				}
			}
		}

		lodingObject.SetActive (false);
	}

	/// <summary>
	/// Sends one user-info request per row; the reply fills that row's name, nation and picture.
	/// </summary>
	public void GetUserInfoPOST(string id, RectTransform rankObject)
	{
		WWWForm form = new WWWForm ();
		form.AddField ("id", id);

		WWW www = new WWW ("http://203.0.113.1:3000/getUserInfo", form);
		StartCoroutine (GetUserInfoRequest (www, rankObject));
	}

	/// <summary>
	/// The reply's value field holds the user record as a JSON string with escaped quotes;
	/// backslashes are removed so it parses as its own object with name, nation and fbid.
	/// </summary>
	IEnumerator GetUserInfoRequest(WWW www, RectTransform rankObject)
	{
		yield return www;
		// A failed request has no user, and a row cleared meanwhile has nothing to fill.
		if (www.error != null || rankObject == null) yield break;
		JSONObject tempJson = new JSONObject(www.text);
		Dictionary<string,string> tempJson2= tempJson.ToDictionary ();
		JSONObject tempJson3 = new JSONObject (tempJson2["value"].Replace("\\", string.Empty));
		rankObject.FindChild ("Name").GetComponent<Text> ().text = tempJson3 ["name"].ToString ().Trim ('"');
		rankObject.FindChild ("nation").GetComponent<Image> ().sprite = nationMgr.nationIcons [nationMgr.GetNationCodeIndex (tempJson3 ["nation"].ToString ().Trim ('"'))];
			// An fbid longer than three characters counts as a linked account and its picture is
			// loaded; shorter ones, including an empty one, get the default icon.
			if (tempJson3 ["fbid"].ToString ().Trim ('"').Length>3) {
				StartCoroutine (MoveStart (rankObject.FindChild ("userImage").GetComponent<RawImage> (), tempJson3 ["fbid"].ToString ().Trim ('"'),1));
			} else {
				StartCoroutine (MoveStart (rankObject.FindChild ("userImage").GetComponent<RawImage> (), tempJson3 ["fbid"].ToString ().Trim ('"'), 0));
			}
	}
	/// <summary>
	/// Type 0 sets the default icon at once, type 1 downloads the account's picture from the Graph
	/// API, and any other type does nothing. The texture is set only if the image still exists,
	/// because a list reset may destroy the row during the download.
	/// </summary>
	IEnumerator MoveStart(RawImage userImage, string myid, int type)
	{
		if (type == 0) {
			userImage.texture = noneFBIcon.texture;
		} else if (type == 1) {
			WWW www = new WWW ("https://graph.facebook.com/" + myid + "/picture");
			yield return www;
			if (userImage != null) {
				userImage.texture = www.texture;
			}
		}
	}
	#region ImageCode
	/// <summary>
	/// Returns the index of the highest threshold the score meets, counting up from the first and
	/// stopping at the first miss. Example: with thresholds 0, 100, 300, a point of 300 gives 2 and
	/// a point of 99 gives 0. A point below the first threshold gives -1, which must not be used as
	/// an index.
	/// </summary>
	public int SetRankLevel(int point)
	{
		int myLevel = 0;
		for (int i = 0; i < brainPointMaxLevel; i++) {
			if (point >= brainPointList [i]) {
				++myLevel;
			} else {
				break;
			}
		}

		return myLevel-1;
	}

    #endregion

    /// <summary>
    /// Uploads the player's unique id and current score; the reply is only logged.
    /// </summary>
    public void RedisServerPOST()
    {
		Dictionary<string, string> post = new Dictionary<string, string>();

        post.Add("userid", UserData.GetUniqueID());
        post.Add("score", UserData.GetBrainPoint().ToString());

        POST_Rank("http://203.0.113.1:3000/profile", post);
    }            
    // main routine which creates POST web request
    void POST_Rank(string url, Dictionary<string, string> post)
    {
        WWWForm form = new WWWForm();

        foreach (KeyValuePair<string, string> post_arg in post)
        {
            form.AddField(post_arg.Key, post_arg.Value);
        }

        WWW www = new WWW(url, form);

        StartCoroutine(WaitForRequest(www));
    }
    // standard POST response coroutine
    IEnumerator WaitForRequest(WWW www)
    {
        // Only a successful reply is logged; a failed one is dropped without a message.
        yield return www;

        // check for errors
        if (www.error == null)
        {
            Debug.Log("WWW ok! : " + www.text);
        }
    }

	/// <summary>
	/// Asks for zero-based list positions around the player, starting up to three places above them
	/// and ending seven positions after the start. Example: rank 10 asks for 6 to 13, which
	/// RankObjectCreate labels as ranks 7 to 14 with the player in the fourth row; rank 2 asks for
	/// 0 to 7. A rank of zero or below sends no request.
	/// </summary>
	public void GetRedisRankList(int rank)
	{
		if (rank == 1) {
			Dictionary<string, string> post = new Dictionary<string, string> ();
			post.Add ("start", (rank - 1).ToString ());
			post.Add ("end", (rank + 6).ToString ());

			RankPOST ("http://203.0.113.1:3000/getRankList2", post);
		} else if (rank == 2) {
			Dictionary<string, string> post = new Dictionary<string, string> ();
			post.Add ("start", (rank - 2).ToString ()); 
			post.Add ("end", (rank + 5).ToString ());

			RankPOST ("http://203.0.113.1:3000/getRankList2", post);
		} else if (rank == 3) {
			Dictionary<string, string> post = new Dictionary<string, string> ();
			post.Add ("start", (rank - 3).ToString ()); 
			post.Add ("end", (rank + 4).ToString ());

			RankPOST ("http://203.0.113.1:3000/getRankList2", post);
		} else if (rank > 3) {
			Dictionary<string, string> post = new Dictionary<string, string> ();
			post.Add ("start", (rank - 4).ToString ()); 
			post.Add ("end", (rank + 3).ToString ());

			RankPOST ("http://203.0.113.1:3000/getRankList2", post);
		}
	}

	/// <summary>
	/// Member ids from the last window reply; AWS_GetUserInfo reads them.
	/// </summary>
	public string[] rankIdList;
	public string[] rankNameList;

    /// <summary>
    /// Attaches TestRankList for the reply, then sends every pair as a form field.
    /// </summary>
    void RankPOST(string url, Dictionary<string, string> post)
    {
        listPostCallBack += new ListPostCallBackDelegate(TestRankList);

        WWWForm form = new WWWForm();

        foreach (KeyValuePair<string, string> post_arg in post)
        {
            form.AddField(post_arg.Key, post_arg.Value);
        }

        WWW www = new WWW(url, form);

        StartCoroutine(ListWaitForRequest(www));
    }

    /// <summary>
    /// On failure the handler is detached here; on success it detaches itself when it runs.
    /// </summary>
    IEnumerator ListWaitForRequest(WWW www)
    {
        yield return www;

        // check for errors
        if (www.error == null)
        {
			listPostCallBack(www.text);
        }
        else
        {
            listPostCallBack -= new ListPostCallBackDelegate(TestRankList);
        }
    }

	public FaceBookManager FBMgr; 

    /// <summary>
    /// Detaches itself, keeps the member ids in rankIdList and builds one row per entry.
    /// </summary>
    void TestRankList(string rows)
    {
        listPostCallBack -= new ListPostCallBackDelegate(TestRankList);
        JSONObject tempJson = new JSONObject(rows);
		rankIdList = new string[tempJson.Count];
		for(int i=0;i<tempJson.Count;i++)
		{
			rankIdList [i] = tempJson [i] ["member"].ToString ().Trim ('"');
		}
		Rank200ListStart (tempJson);
		RankObjectCreate (tempJson.Count,tempJson);
    }

	public void Rank200ListStart(JSONObject data)
	{
	}
	/// <summary>
	/// The player's rank from the latest rank reply; RankObjectCreate numbers rows from it, and the
	/// window request is only sent after ResRankInfo has set it.
	/// </summary>
	public int myRank;
	/// <summary>
	/// Number of rows shown above the player, 0 to 3, matching the start offset in
	/// GetRedisRankList.
	/// </summary>
	private int upcount;
    /// <summary>
    /// Row i is labelled i + myRank - upcount. The row whose label equals myRank, that is i equal
    /// to upcount, is the player's: it uses template 1, or 3 under isChinaSetting, a grey tint and
    /// userImage child 4, and every other row uses template 0. Example: myRank 2 gives upcount 1,
    /// so the labels read 1, 2, 3 and row 1 is the player's.
    /// </summary>
    private void RankObjectCreate(int count, JSONObject data)
    {
		// rank 객체 갯수
		rankObjectList.sizeDelta = new Vector2 (595, 75 * (count));

		if (count > 8) {
			rankObjectList.localPosition = new Vector2 (0, -(count - 8) * 37.5f);
		}
        for (int i = 0; i < count; i++)
        {
				// With myRank below 1 none of these branches runs and upcount keeps its previous
				// value.
				if (myRank == 1) {
					upcount = 0;
				} else if (myRank == 2) {
					upcount = 1;
				} else if (myRank == 3) {
					upcount = 2;
				} else if (myRank > 3) {
					upcount = 3;
				}
				if (i + myRank - upcount != myRank) {
					RectTransform bestRankList = Instantiate (rankObjects [0], startPos.position, startPos.rotation);
					bestRankList.parent = rankObjectList;
					bestRankList.localScale = new Vector3 (1, 1, 1);
					bestRankList.localPosition = new Vector2 (bestRankList.localPosition.x, bestRankList.localPosition.y - (i * 75));
					bestRankList.FindChild ("rank").GetComponent<Text> ().text = (i + myRank - upcount).ToString ();
					bestRankList.FindChild ("point").GetComponent<Text> ().text = data [i] ["score"].ToString ().Trim ('"');
					GetUserInfoPOST (data [i] ["member"].ToString ().Trim ('"'), bestRankList);
					bestRankList.FindChild ("class").GetComponent<Image> ().sprite = brainPointLevelSprites[SetRankLevel(int.Parse(data [i] ["score"].ToString ().Trim ('"')))];
					bestRankList.FindChild ("userImage").GetChild (0).gameObject.SetActive (true);
				} else {
					RectTransform bestRankList;
					if (!isChinaSetting) {
						bestRankList = Instantiate (rankObjects [1], startPos.position, startPos.rotation);
					} else {
						bestRankList = Instantiate (rankObjects [3], startPos.position, startPos.rotation);
					}
					bestRankList.parent = rankObjectList;
					bestRankList.localScale = new Vector3 (1, 1, 1);
					bestRankList.localPosition = new Vector2 (bestRankList.localPosition.x, bestRankList.localPosition.y - (i * 75));
					bestRankList.FindChild ("rank").GetComponent<Text> ().text = (i + myRank - upcount).ToString ();
					bestRankList.FindChild ("point").GetComponent<Text> ().text = data [i] ["score"].ToString ().Trim ('"');
					GetUserInfoPOST (data [i] ["member"].ToString ().Trim ('"'), bestRankList);
					bestRankList.FindChild ("class").GetComponent<Image> ().sprite = brainPointLevelSprites[SetRankLevel(int.Parse(data [i] ["score"].ToString ().Trim ('"')))];
					bestRankList.FindChild ("Image").GetComponent<Image> ().color = new Vector4 (139.0f / 255.0f, 139.0f / 255.0f, 139.0f / 255.0f, 255.0f / 255.0f);
					bestRankList.FindChild ("userImage").GetChild (4).gameObject.SetActive (true);
				}
        }
    }

	/// <summary>
	/// Calls AWS_Manager once per id from the last window reply, so a window reply must have set
	/// rankIdList first.
	/// </summary>
	public void AWS_GetUserInfo()
	{
		for(int i=0; i<rankIdList.Length; i++)
		{
			AWS_Manager.Instance.GetUserInfo(rankIdList [i]);
		}
	}

	/// <summary>
	/// Type 0 is the my-rank tab: it shows the loader and attaches ResRankInfo, which then requests
	/// the window around the player. Type 1 attaches GetMyRankInfo, which only stores the rank. Any
	/// other type attaches nothing, so its reply finds no handler.
	/// </summary>
	public void GetRankInfo(int type)
	{
		RankObjectReset ();
		if (type == 0) {
			SetRankTypeButtonSetting ("myrank");
			lodingObject.SetActive (true);
			rankPostCallBack += new RANKPostCallBackDelegate (ResRankInfo);
		} else if (type == 1) {
			rankPostCallBack += new RANKPostCallBackDelegate (GetMyRankInfo);
		}

		WWWForm form = new WWWForm ();
		form.AddField ("userid", UserData.GetUniqueID ());

		WWW www = new WWW ("http://203.0.113.1:3000/getRank", form);
		StartCoroutine (RankWaitForRequest (www));
	}
	/// <summary>
	/// The loader is hidden once the rank reply is handled, before any window rows that follow it.
	/// </summary>
	IEnumerator RankWaitForRequest(WWW www)
	{
		yield return www;

		// check for errors
		// Both handlers answer the first response, so a second one may find none left.
		if (www.error == null && rankPostCallBack != null)
		{
			rankPostCallBack (www.text);
		}
		lodingObject.SetActive (false);
	}
	/// <summary>
	/// Detaches itself, stores the rank and text, then requests the rows around that rank.
	/// </summary>
	public void ResRankInfo(string row)
	{
		rankPostCallBack -= new RANKPostCallBackDelegate (ResRankInfo);
		JSONObject tempJson = new JSONObject (row);

		Debug.Log (tempJson ["rank"].ToString () + "등");
		// A rank field that is not an integer makes int.Parse throw and stops the handler here.
		myRank = int.Parse(tempJson ["rank"].ToString ());
		myRankText.text = myRank.ToString ();

		GetRedisRankList (myRank);
	}
	/// <summary>
	/// Stores the rank and its text without requesting any rows.
	/// </summary>
	public void GetMyRankInfo(string row)
	{
		rankPostCallBack -= new RANKPostCallBackDelegate (GetMyRankInfo);
		JSONObject tempJson = new JSONObject (row);

		Debug.Log (tempJson ["rank"].ToString () + "등");
		myRank = int.Parse(tempJson ["rank"].ToString ());
		myRankText.text = myRank.ToString ();
	}

    /// <summary>
    /// Sends the current score with two keys, each built by appending the user name: one to the
    /// unique id and one to a fixed prefix. The reply's success field is only logged.
    /// </summary>
    public void SetRemoveMyID()
    {
        WWWForm form = new WWWForm();
        form.AddField("userid", UserData.GetUniqueID() + UserData.GetUserName());
        form.AddField("newid", "e031711848495783259" + UserData.GetUserName());
        form.AddField("score", UserData.GetBrainPoint().ToString());
        WWW www = new WWW("http://203.0.113.1:3000/SetRemove", form);
        StartCoroutine(RemoveWaitForRequest(www));
    }
    IEnumerator RemoveWaitForRequest(WWW www)
    {
        yield return www;

        // check for errors
        if (www.error == null)
        {
            JSONObject tempJson = new JSONObject(www.text);
            Debug.Log("삭제여부 : " + tempJson ["success"].ToString ());
        }
    }
	/// <summary>
	/// Clears both friend maps, then requests the score of the player (only when they have points)
	/// and of each friend id. The replies fill the maps in whatever order they arrive, and FBRank
	/// later shows whatever has arrived by then.
	/// </summary>
	public void GetFaceBookFriendsRANK() //페이스북 랭킹 가져오기
	{
		FB_friendsList.Clear ();
		FB_friendsScoreList.Clear ();
		Debug.Log (FBMgr.friendList.Count);
		if (UserData.GetBrainPoint () > 0) {
			GetRankPOST (UserData.GetUniqueID());
		}
		if (FBMgr.friendList.Count > 0) {
			for (int i = 0;i < FBMgr.friendList.Count;i++) {
				GetRankPOST (FBMgr.friendList [i]);
			}
		}
	}
	public void GetRankPOST(string id) // 페이스북 친구 랭킹 가져오기
	{
		WWWForm form = new WWWForm ();
		form.AddField ("userid", id);

		WWW www = new WWW ("http://203.0.113.1:3000/getRankScore", form);
		StartCoroutine (GetRANKRequest (www,id));
	}
	/// <summary>
	/// Global rank to member id; a later reply with the same rank replaces the earlier id.
	/// </summary>
	public Dictionary<int,string> FB_friendsList = new Dictionary<int, string>();
	/// <summary>
	/// Member id to score text, as returned by the server.
	/// </summary>
	public Dictionary<string,string> FB_friendsScoreList= new Dictionary<string, string>();
	IEnumerator GetRANKRequest(WWW www,string id)
	{
		yield return www;

		// check for errors
		if (www.error == null)
		{
			JSONObject tempJson = new JSONObject(www.text);

			// Entries with a score of zero or below are left out of both maps.
			if (int.Parse (tempJson ["score"].ToString ()) >0){
				FB_friendsList [int.Parse(tempJson ["rank"].ToString ())] = id;
				FB_friendsScoreList [id] = tempJson ["score"].ToString ();
			}
		} else {
			Debug.Log ("WWW Error : " + www.error);
		}
	}
	/// <summary>
	/// Sorted copy of FB_friendsList that FBRank builds its rows from.
	/// </summary>
	public List<KeyValuePair<int,string>> myList;

	/// <summary>
	/// Copies the rank-to-id map and sorts it by global rank so the best comes first, then numbers
	/// the rows 1 to n in that order. Example: friends at global ranks 40 and 7 appear as 1 for
	/// rank 7 and 2 for rank 40.
	/// </summary>
	public void FBRank() //페이스북 랭킹 보여주기
	{
		SetRankTypeButtonSetting ("FBRank");
		RankObjectReset ();
		myList = new List<KeyValuePair<int, string>> (FB_friendsList);

		myList.Sort((KeyValuePair<int, string> first, KeyValuePair<int, string> next) =>
			{
				return first.Key.CompareTo(next.Key);
			}
		);

		for (int i = 0; i < myList.Count; i++) {
			Debug.Log (myList [i].Value + " : " + myList [i].Key + " : " + FB_friendsScoreList[myList[i].Value]);
		}

		// Uses the same 75-unit row height and eight-row view as the other lists.
		rankObjectList.sizeDelta = new Vector2 (595, 75 * (myList.Count));

		if (myList.Count > 8) {
			rankObjectList.localPosition = new Vector2 (0, -(myList.Count - 8) * 37.5f);
		}
		for (int i = 0; i < myList.Count; i++) {
			// Even rows use template 0 and odd rows template 1. Rows 0, 1 and 2 get userImage
			// children 1, 2 and 3 and tinted backgrounds, and the rest get child 0.
			if (i == 0 || i % 2 == 0) {
				RectTransform bestRankList = Instantiate (rankObjects [0], startPos.position, startPos.rotation);
				bestRankList.parent = rankObjectList;
				bestRankList.localScale = new Vector3 (1, 1, 1);
				bestRankList.localPosition = new Vector2 (bestRankList.localPosition.x, bestRankList.localPosition.y - (i * 75));
				bestRankList.FindChild ("rank").GetComponent<Text> ().text = (i+1).ToString ();
				// A score below 1 shows as 0 with level sprite 0, so SetRankLevel is not called
				// for it.
				if (int.Parse(FB_friendsScoreList[myList[i].Value]) < 1) {
					bestRankList.FindChild ("point").GetComponent<Text> ().text = 0.ToString ();
					bestRankList.FindChild ("class").GetComponent<Image> ().sprite = brainPointLevelSprites[0];
				} else {
					bestRankList.FindChild ("point").GetComponent<Text> ().text = FB_friendsScoreList [myList [i].Value];
					bestRankList.FindChild ("class").GetComponent<Image> ().sprite = brainPointLevelSprites[SetRankLevel(int.Parse(FB_friendsScoreList [myList [i].Value]))];
				}
				GetUserInfoPOST (myList [i].Value.ToString(), bestRankList);
				if (i == 0) {
					bestRankList.FindChild ("userImage").GetChild (1).gameObject.SetActive (true);
					bestRankList.FindChild ("Image").GetComponent<Image> ().color = new Vector4 (219.0f / 255.0f, 178.0f / 255.0f, 84.0f / 255.0f, 255.0f / 255.0f);
				} else if (i == 2) {
					bestRankList.FindChild ("userImage").GetChild (3).gameObject.SetActive (true);
					bestRankList.FindChild ("Image").GetComponent<Image> ().color = new Vector4 (129.0f / 255.0f, 113.0f / 255.0f, 85.0f / 255.0f, 255.0f / 255.0f);
				} else {
					bestRankList.FindChild ("userImage").GetChild (0).gameObject.SetActive (true);
				}
			} else {
				RectTransform bestRankList = Instantiate (rankObjects [1], startPos.position, startPos.rotation);
				bestRankList.parent = rankObjectList;
				bestRankList.localScale = new Vector3 (1, 1, 1);
				bestRankList.localPosition = new Vector2 (bestRankList.localPosition.x, bestRankList.localPosition.y - (i * 75));
				bestRankList.FindChild ("rank").GetComponent<Text> ().text = (i+1).ToString ();
				if (int.Parse(FB_friendsScoreList[myList[i].Value]) < 1) {
					bestRankList.FindChild ("point").GetComponent<Text> ().text = 0.ToString ();
					bestRankList.FindChild ("class").GetComponent<Image> ().sprite = brainPointLevelSprites[0];
				} else {
					bestRankList.FindChild ("point").GetComponent<Text> ().text = FB_friendsScoreList [myList [i].Value];
					bestRankList.FindChild ("class").GetComponent<Image> ().sprite = brainPointLevelSprites[SetRankLevel(int.Parse(FB_friendsScoreList [myList [i].Value]))];
				}
				GetUserInfoPOST (myList [i].Value.ToString(), bestRankList);
				if (i == 1) {
					bestRankList.FindChild ("userImage").GetChild (2).gameObject.SetActive (true);
					bestRankList.FindChild ("Image").GetComponent<Image> ().color = new Vector4 (161.0f / 255.0f, 161.0f / 255.0f, 161.0f / 255.0f, 255.0f / 255.0f);
				} else {
					bestRankList.FindChild ("userImage").GetChild (0).gameObject.SetActive (true);
				}
			}
		}
	}
	/// <summary>
	/// Popup texts in the order level name, threshold and player's score.
	/// </summary>
	public Text[] brainPointInfoTexts;
	public Image brainPointInfoImage;

	/// <summary>
	/// Shows the name of level type, its threshold followed by a tilde and the player's score, and
	/// keeps the icon locked while the score is below that threshold. Type indexes
	/// brainPointRankName, brainPointList and the sprites, so it must be below brainPointMaxLevel.
	/// </summary>
	public void BrainPointInfo(int type)
	{
		brainPointInfoTexts [0].text = brainPointRankName [type];
		brainPointInfoTexts [1].text = brainPointList[type]+"~";
		brainPointInfoTexts [2].text = UserData.GetBrainPoint().ToString();
		if (UserData.GetBrainPoint () < brainPointList [type]) {
			brainPointInfoImage.sprite = lockBrainPointImages;
		} else {
			brainPointInfoImage.sprite = brainPointLevelSprites [type];
		}
	}

	/// <summary>
	/// Level names indexed like the level sprites.
	/// </summary>
	public string[] brainPointRankName;

    #region HashID
    /// <summary>
    /// Asks the server whether a user record exists for the id; the reply decides whether it is
    /// written again.
    /// </summary>
    public void UserInfoHashExists(string id)
    {
        WWWForm form = new WWWForm();
        form.AddField("id", id);

        WWW www = new WWW("http://203.0.113.1:3000/existsUserInfo", form);
        StartCoroutine(UserInfoHashExitsts_Request(www));
    }

    IEnumerator UserInfoHashExitsts_Request(WWW www)
    {
        yield return www;

        // check for errors
        if (www.error == null)
        {
            Debug.Log(www.text);
            // A reply of "0" means the record is missing, so it is written again; "1" means it
            // exists and nothing happens; any other text is only logged. The fbid sent is empty
            // when isFBConnect is set, and FBMyID otherwise.
            if (www.text == "0")
            {
				if(UserData.Instance.saveData.isFBConnect)
				{
					TESTHashID_POST(UserData.GetUniqueID(), UserData.GetUserName(), UserData.GetUserNation(), string.Empty);
				}
				else
				{
					TESTHashID_POST(UserData.GetUniqueID(), UserData.GetUserName(), UserData.GetUserNation(), UserData.Instance.FBMyID);
				}
                Debug.Log("Userinfo 없어서 다시 넣음");
            }
            else if (www.text == "1")
            {

            }
        }
        else
        {
            Debug.Log(www.error);
        }
    }
    /// <summary>
    /// Posts id, name, nation and fbid; the WWW constructor starts the request, and its reply is
    /// never read.
    /// </summary>
    public void TESTHashID_POST(string id, string name, string nation, string fbID)
    {
        WWWForm form = new WWWForm();
        form.AddField("id", id);
        form.AddField("name", name);
        form.AddField("nation", nation);
        form.AddField("fbid", fbID);

        WWW www = new WWW("http://203.0.113.1:3000/setUserInfo", form);
    }

    /// <summary>
    /// Fetches a user record and only logs the reply or the error.
    /// </summary>
    public void TESTHashID_GetPOST(string id)
    {
        WWWForm form = new WWWForm();
        form.AddField("id", id);

        WWW www = new WWW("http://203.0.113.1:3000/getUserInfo", form);
        StartCoroutine(testHASH(www));
    }

    IEnumerator testHASH(WWW www)
    {
        yield return www;

        // check for errors
        if (www.error == null)
        {
            Debug.Log(www.text);
        }
        else
        {
            Debug.Log("WWW Error : " + www.error);
        }
    }
    #endregion
    /// <summary>
    /// Requests page count of twenty ranks. Example: page 0 asks for 0 to 19 and page 2 for 40 to
    /// 59.
    /// </summary>
    public void GetNewRankList(int count)
    {
        WWWForm form = new WWWForm();
		form.AddField("minRank", 20*count);
		form.AddField("maxRank", 20*(count+1) - 1);

        WWW www = new WWW("http://203.0.113.1:3000/getNewRankList", form);
        StartCoroutine(GetNewRankList_Request(www));
    }

    IEnumerator GetNewRankList_Request(WWW www)
    {
        yield return www;

        // check for errors
        if (www.error == null)
        {
            Debug.Log(www.text);
            NewGetTop100Info(www.text);
        }
        else
        {
            Debug.Log("WWW Error : " + www.error);
        }
    }

    /// <summary>
    /// Uses the same layout as GetTOP200info, row 0 for the player and rows 1 to listCount for
    /// entries, but takes rows from the rankLists pool instead of instantiating them. The pool must
    /// hold at least listCount + 1 rows. top100List keeps the text of the first half of the
    /// entries.
    /// </summary>
    void NewGetTop100Info(string row)
    {
        JSONObject tempJson = new JSONObject (row);
        int listCount = tempJson.Count;
        top100List = new string[listCount / 2];
        top100Score = new int[listCount / 2];
        for (int i = 0; i < top100List.Length; i++) {
            top100List [i] = tempJson [i].ToString().Trim('"');
            Debug.Log (top100List [i]);
        }
        for (int i = 0; i < listCount+1; i++) {
            // Each pooled row leaves rankLists when it is placed, so the next one is always first.
            if (i == 0 || i%2 != 0) {
                RectTransform bestRankList = rankLists.transform.GetChild (0).GetComponent<RectTransform> ();
                if (i == 0) {
					if (UserData.GetBrainPoint () <= 0) {
						bestRankList.FindChild ("rank").GetComponent<Text> ().text = "-";
						bestRankList.FindChild ("class").GetComponent<Image> ().sprite = brainPointLevelSprites[0];
					} else {
						bestRankList.FindChild ("rank").GetComponent<Text> ().text = myRankText.text;
						bestRankList.FindChild ("class").GetComponent<Image> ().sprite = brainPointLevelSprites[SetRankLevel(UserData.GetBrainPoint())];
					}
                    bestRankList.FindChild ("point").GetComponent<Text> ().text = UserData.GetBrainPoint ().ToString ();
                    bestRankList.FindChild ("Name").GetComponent<Text> ().text = UserData.GetUserName ();
                    bestRankList.FindChild ("nation").GetComponent<Image> ().sprite = nationMgr.nationIcons [nationMgr.GetNationCodeIndex (UserData.GetUserNation ())];
                    bestRankList.FindChild ("userImage").GetComponent<RawImage> ().texture = myImages [0].texture;
                } else {
                    bestRankList.FindChild ("rank").GetComponent<Text> ().text = ((i).ToString ());
                    bestRankList.FindChild ("point").GetComponent<Text> ().text = tempJson [i - 1] ["score"].ToString ().Trim ('"');
                    GetUserInfoPOST (tempJson [i - 1] ["member"].ToString ().Trim ('"'), bestRankList);
					bestRankList.FindChild ("class").GetComponent<Image> ().sprite = brainPointLevelSprites[SetRankLevel(int.Parse(tempJson [i - 1] ["score"].ToString ().Trim ('"')))];
                }
                bestRankList.parent = rankObjectList;
                bestRankList.localScale = new Vector3 (1, 1, 1);
                bestRankList.localPosition = new Vector2 (bestRankList.localPosition.x, bestRankList.localPosition.y - (i * 75));
                if (i == 1) {
                    bestRankList.FindChild ("userImage").GetChild (1).gameObject.SetActive (true);
                    bestRankList.FindChild ("Image").GetComponent<Image> ().color = new Vector4 (219.0f / 255.0f, 178.0f / 255.0f, 84.0f / 255.0f, 255.0f / 255.0f);
                } else if (i == 3) {
                    bestRankList.FindChild ("userImage").GetChild (3).gameObject.SetActive (true);
                    bestRankList.FindChild ("Image").GetComponent<Image> ().color = new Vector4 (129.0f / 255.0f, 113.0f / 255.0f, 85.0f / 255.0f, 255.0f / 255.0f);
                } else {
                    bestRankList.FindChild ("userImage").GetChild (0).gameObject.SetActive (true);
                }

            } else {
                RectTransform bestRankList = rankLists.transform.GetChild (0).GetComponent<RectTransform> ();
                bestRankList.parent = rankObjectList;
                bestRankList.localScale = new Vector3 (1, 1, 1);
                bestRankList.localPosition = new Vector2 (bestRankList.localPosition.x, bestRankList.localPosition.y - (i * 75));
                bestRankList.FindChild ("rank").GetComponent<Text> ().text = (i).ToString();
                bestRankList.FindChild ("point").GetComponent<Text> ().text = tempJson [i - 1] ["score"].ToString ().Trim ('"');
                GetUserInfoPOST (tempJson [i - 1] ["member"].ToString ().Trim ('"'), bestRankList);
				bestRankList.FindChild ("class").GetComponent<Image> ().sprite = brainPointLevelSprites[SetRankLevel(int.Parse(tempJson [i - 1] ["score"].ToString ().Trim ('"')))];
                if (i == 2) {
                    bestRankList.FindChild ("userImage").GetChild (2).gameObject.SetActive (true);
                    bestRankList.FindChild ("Image").GetComponent<Image> ().color = new Vector4 (161.0f / 255.0f, 161.0f / 255.0f, 161.0f / 255.0f, 255.0f / 255.0f);
                } else {
                    bestRankList.FindChild ("userImage").GetChild (0).gameObject.SetActive (true);
                }
            }
        }
    }

	/// <summary>
	/// Requests the player's rank and raises getMyRankEvent with it; the score in the reply is not
	/// used.
	/// </summary>
	public void StageModeGetMyRank()
	{
		WWWForm form = new WWWForm();
		form.AddField("userid", UserData.GetUniqueID());

		WWW www = new WWW("http://203.0.113.1:3000/getRankScore", form);
		StartCoroutine(StageModeGetMyRank_Request(www));
	}

	IEnumerator StageModeGetMyRank_Request(WWW www)
	{
		yield return www;

		if(www.error == null)
		{
			JSONObject json = new JSONObject (www.text);
			int rank = int.Parse (json ["rank"].ToString ());

			if(getMyRankEvent != null)
			{
				getMyRankEvent(rank);
			}
		}
		else
		{
			Debug.Log ("WWW Error : " + www.error);
		}
	}

	/// <summary>
	/// Uploads the player's current score and raises getMyRankEvent with the rank the reply
	/// returns.
	/// </summary>
	public void BrainPointUpdate()
	{
		WWWForm form = new WWWForm();
		form.AddField("userid", UserData.GetUniqueID());
		form.AddField("score", UserData.GetBrainPoint().ToString());

		WWW www = new WWW("http://203.0.113.1:3000/setRankUpdate", form);
		StartCoroutine(BrainPointUpdate_Request(www));
	}

	IEnumerator BrainPointUpdate_Request(WWW www)
	{
		yield return www;

		if(www.error == null)
		{
			Debug.Log(www.text);
			JSONObject json = new JSONObject (www.text);
			// A rank field that is not an integer makes int.Parse throw here, and then the event
			// is not raised.
			int rank = int.Parse (json ["rank"].ToString ());
			Debug.Log(rank + "등");

			if(getMyRankEvent != null)
			{
				getMyRankEvent(rank);
			}
		}
		else
		{
			Debug.Log ("WWW Error : " + www.error);
		}
	}
    #endregion
}
