/*
 * Lists user-made maps fetched from the server in two scrolling lists. AWS_MapLoadQuery sends a
 * paged query for the selected QueryType and shows a loading panel. UserMapLoad and MyMapLoad take
 * a result count and clone row prefabs under their list. When a page fills to a twentieth row,
 * that row gets a trigger collider with ScrollCollEvent, and reaching it requests the next page.
 * The counters are shared by both lists and are reset by ListReset whenever a fresh query starts.
 */
using UnityEngine;
using UnityEngine.UI;

public class EditorMapManager : MonoBehaviour {

	// Use this for initialization

	public GameObject mapList;
	public GameObject mapObject;
	public RectTransform firstMapObject;
	public GameObject loadingPanel;

	public GameObject myMapObject;
	public GameObject myMapList;
	public RectTransform myFirstMapObject;

	private RectTransform rect_mapList;
	private RectTransform rect_myMapList;

	/// <summary>
	/// Running row count across pages; it sets the displayed row numbers and the 500-row cap.
	/// </summary>
	private int mpaListCount =0;
	/// <summary>
	/// Number of appended pages, used to offset the list position.
	/// </summary>
	private int scrollPageCount = 0;
	/// <summary>
	/// Page index sent with each query; it goes up once per non-empty page loaded.
	/// </summary>
	private int pagecount = 0;


	public QueryType queryType;


	public Text searchText;

	public GameObject searchTypeObject;
	public GameObject Search_Panel;
	public GameObject tileMapPanel;
	public GameObject myMapTilePanel;

	private bool test =true;
	void Start () {
		rect_mapList = mapList.GetComponent<RectTransform> ();
		rect_myMapList = myMapList.GetComponent<RectTransform> ();
	}

	public void SetQueryType(int type){  // 에디터맵 Search 타입 변경

		queryType = (QueryType)type;
		// Changing the type always restarts from the first page.
		AWS_MapLoadQuery (false);
	}


	// 파라미터가 false면 높이 초기화 후 메뉴타입 별로 쿼리보내기 / true면 다음 페이지 테이블 쿼리
	public void  AWS_MapLoadQuery(bool isScroll){

		// With no connection, the error is shown and the list stays as it was.
		if (MainState.Instance.NowInternetConnectCheck () == false) {
			
			ExceptionHandlingManager.Instance.ExceptionType ("InternetFail");
			return;
		}
		if (isScroll == false) {
			// Only a fresh query clears the rows and LoadKey; a scroll query keeps both and
			// appends.
			ListReset();

		}
		
		if (queryType == QueryType.Time) {
			AWS_Manager.Instance.DBQuery (pagecount, "Time", null);
		} else if (queryType == QueryType.LikeCount) {
			AWS_Manager.Instance.DBQuery (pagecount, "LikeCount", null);
		} else if (queryType == QueryType.PlayCount) {
			AWS_Manager.Instance.DBQuery (pagecount, "PlayCount", null);
		} else if (queryType == QueryType.MapName) {
			
			// MapName searches use the upper-cased text, while UserID searches use the raw text.
			AWS_Manager.Instance.DBQuery (pagecount, "MapName", GetSearchText());
			
		}else if(queryType== QueryType.UserID){
			AWS_Manager.Instance.DBQuery (pagecount, "UserID", searchText.text);
		}else if(queryType== QueryType.MyMap){
			// MyMap queries the signed-in user's ID and ignores the search field.
			AWS_Manager.Instance.DBQuery (pagecount, "MyMap",AWS_Manager.Instance.GetUserID());
		}
		loadingPanel.SetActive (true);
		
	}



	public string GetSearchText(){ // 영어 대문자로 변경	

		string CleanString= null;

		// ToUpper uses the current culture.
		CleanString = searchText.text.ToUpper (); 


		return CleanString;
	}
	private bool IsKorean(char ch)
	{
		// True for Hangul syllables (U+AC00 to U+D7A3) and Hangul compatibility jamo (U+3131 to
		// U+318E).
		if (('\uAC00' <= ch && ch <= '\uD7A3') || ('\u3131' <= ch && ch <= '\u318E'))
		{
			return true;
		}
		return false;
	}


	private bool isSpecialTextCheck(string text){
		// Matches if any listed character appears anywhere in the text. For example, "my map!"
		// matches, but "my_map" does not, since the underscore is not listed.
		string pattern = @"[~!@\#$%^&*\()\=+|\\/:;?""<>']"; 
		System.Text.RegularExpressions.Regex rex = new System.Text.RegularExpressions.Regex(pattern);
		return rex.IsMatch(text);

	}
	public void SearchStart() {

		// Empty or whitespace-only input returns quietly, without an error.
		if (string.IsNullOrEmpty (searchText.text.Trim())) {
			return;
		}

		if (isSpecialTextCheck (searchText.text)) {
			ExceptionHandlingManager.Instance.ExceptionType ("MapNameError");
			return;
		}
		SetQueryType ((int)QueryType.MapName);  // mapName So 쿼리
	}

	public void TextInputController() {

	}

	public void SearchSetActive(bool isActive){
		if (isActive) {  //검색창 열기

			// Clears the previous input each time the panel opens.
			Search_Panel.transform.FindChild ("InputField").GetComponent<InputField> ().text = null;
			Search_Panel.SetActive(true);
		

		}else{		// 검색창 닫기
			
			Search_Panel.SetActive(false);
		
		}
	}

	public void UserMapLoad(int mapCount,int addCount = 0){ //유저맵 이름 표시 mapCount: 테이블 갯수 addCount: 다음 페이지 카운트

		// An empty page returns before pagecount changes, so the list and counters stay as they
		// were.
		if (mapCount == 0) {
			return;
		}


		pagecount++;

		// The height allows 95 units per row for earlier rows plus new ones; 20 new rows after 20
		// old rows give 3800.
		rect_mapList.sizeDelta = new Vector2 (300f, 95 * (mapCount + addCount));
		rect_mapList.transform.localPosition= new Vector2(0,-45 * (mapCount + addCount));

		if (addCount > 0) {
			// For appended pages this replaces the position set above. With 20 rows per page, the
			// first append gives -362+0+0 = -362 and the second gives -362+800+0 = 438.
			rect_mapList.transform.localPosition = new Vector2(0,-362+(800*scrollPageCount)+(800-(mapCount*40)));
			scrollPageCount++;
		}
		for (int i = 0; i < mapCount; i++) {

			RectTransform objs = Instantiate(mapObject.GetComponent<RectTransform> ());
			// Setting parent keeps the world transform, so size and position are set explicitly
			// afterwards.
			objs.transform.parent = mapList.transform; //스크롤뷰에 미리 만들어 놓은 오브젝트를 붙여줌	
			objs.transform.GetChild(0).GetComponent<Text>().text = (mpaListCount+1).ToString(); // 번호 표시

			objs.localScale = new Vector3(1.3f,1.3f,1);
			objs.sizeDelta = new Vector2(firstMapObject.sizeDelta.x, firstMapObject.sizeDelta.y);// 오브젝트 크기를 조정
			objs.position= new Vector3(firstMapObject.position.x,firstMapObject.position.y, firstMapObject.position.z);		
			// Each row sits 95 units below the template, shifted down by the rows already listed.
			// Row i of a page added after 20 rows is at the template's y minus 95*(20+i).
			objs.localPosition= new Vector3(firstMapObject.localPosition.x , firstMapObject.localPosition.y -(95*(i+addCount)) ,0);


			mpaListCount++;
			// i==19 is reached only on a page of at least 20 rows. The count is checked after it
			// goes up, so a shorter page, or reaching 500 rows, stops further paging.
			if (i == 19 && mpaListCount<500) {
				
				objs.gameObject.AddComponent<BoxCollider2D>();
				objs.gameObject.AddComponent<ScrollCollEvent>();
				
			}
		}

	}

	/// <summary>
	/// Same layout as UserMapLoad, but it uses the my-map list and template; both methods share the
	/// same counters.
	/// </summary>
	public void MyMapLoad(int mapCount,int addCount = 0){ //유저맵 이름 표시 mapCount: 테이블 갯수 addCount: 다음 페이지 카운트

		if (mapCount == 0) {
			return;
		}
		
		
		pagecount++;
		
		rect_myMapList.sizeDelta = new Vector2 (300f, 95 * (mapCount + addCount));
		rect_myMapList.transform.localPosition= new Vector2(0,-45 * (mapCount + addCount));
		
		if (addCount > 0) {

			rect_myMapList.transform.localPosition = new Vector2(0,-362+(800*scrollPageCount)+(800-(mapCount*40)));
			scrollPageCount++;
		}
		for (int i = 0; i < mapCount; i++) {
			
			RectTransform objs = Instantiate(myMapObject.GetComponent<RectTransform> ());
			objs.transform.parent = myMapList.transform; //스크롤뷰에 미리 만들어 놓은 오브젝트를 붙여줌	
			objs.transform.GetChild(0).GetComponent<Text>().text = (mpaListCount+1).ToString(); // 번호 표시
			

			objs.localScale = new Vector3(1.3f,1.3f,1);
			objs.sizeDelta = new Vector2(myFirstMapObject.sizeDelta.x,myFirstMapObject.sizeDelta.y);// 오브젝트 크기를 조정
			objs.position= new Vector3(myFirstMapObject.position.x,myFirstMapObject.position.y, myFirstMapObject.position.z);		
			objs.localPosition= new Vector3(myFirstMapObject.localPosition.x , myFirstMapObject.localPosition.y -(95*(i+addCount)) ,0);
			
			
			mpaListCount++;
			if (i == 19 && mpaListCount<500) {
				
				objs.gameObject.AddComponent<BoxCollider2D>();
				objs.gameObject.AddComponent<ScrollCollEvent>();
				
			}
		}
		
	}


	public void ListReset(){ //리스트 [번호, 맵이름] 정보 갱신

		mpaListCount = 0;
		scrollPageCount =0;
		pagecount = 0;

		// LoadKey is cleared here only on a fresh query.
		if (AWS_Manager.Instance.LoadKey!=null) {
			AWS_Manager.Instance.LoadKey=null;
		}
		
		// Starting at 1 keeps child 0, the template row. Destroy is deferred until the end of the
		// frame, so childCount does not shrink during the loop.
		for(int i=1; i<mapList.transform.childCount; i++){
			Destroy(mapList.transform.GetChild(i).gameObject);
		}

		for(int i=1; i<myMapList.transform.childCount; i++){
			Destroy(myMapList.transform.GetChild(i).gameObject);
		}


	}
	public void TestAddMapLoad(){
		// Appends 500 rows after the current ones; the count then reaches 500 or more, so no
		// paging trigger is added.
		UserMapLoad (500, mpaListCount);
	}

	public void MapListTileDataReset(){ //맵 리스트 맵이름 버튼 리셋
		
		// Does nothing until a map with a name has been loaded.
		if (string.IsNullOrEmpty (MapDataManager.Instance.mapData.mapName)) {
			return;
		}
		
		for (int i = 0; i < tileMapPanel.transform.childCount; i++) {
			if (tileMapPanel.transform.GetChild (i).gameObject.activeSelf) {
				tileMapPanel.transform.GetChild (i).gameObject.SetActive (false);
			}
		}
		MapListButtonReset ();
	}

	public void MyMapListTileDataReset(){ //맵 리스트 맵이름 버튼 리셋
		
		if (string.IsNullOrEmpty (MapDataManager.Instance.mapData.mapName)) {
			return;
		}
		
		for (int i = 0; i < myMapTilePanel.transform.childCount; i++) {
			if (myMapTilePanel.transform.GetChild (i).gameObject.activeSelf) {
				myMapTilePanel.transform.GetChild (i).gameObject.SetActive (false);
			}
		}
		MyMapListButtonReset ();
	}
	
	public void MapListButtonReset(){ //전체 맵 버튼 리셋
		
		for (int i = 1; i < mapList.transform.childCount; i++) {

				// Child 0 is skipped, and every other row gets the same dim colour; the Vector4
				// converts implicitly to Color.
				mapList.transform.GetChild(i).GetComponent<Image> ().color = new Vector4 (0.4f, 0.4f, 0.4f, 0.15f);

		}
		
	}


	public void MyMapListButtonReset(){ //내 맵 버튼 리셋
		
		for (int i = 1; i < myMapList.transform.childCount; i++) {
			
			myMapList.transform.GetChild(i).GetComponent<Image> ().color = new Vector4 (0.4f, 0.4f, 0.4f, 0.15f);
			
		}
		
	}

	/// <summary>
	/// SetQueryType receives the int positions of this order (Time 0 through MyMap 5), so
	/// reordering the values changes which query each caller triggers.
	/// </summary>
	public enum QueryType{ 
		Time,  LikeCount,  PlayCount,  UserID, MapName, MyMap,
	}


}
