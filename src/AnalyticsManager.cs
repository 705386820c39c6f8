/*
 * Sends Unity Analytics custom events for stage results, user data changes and menu clicks. Each
 * public method returns at once when isTest is set. Otherwise it builds a dictionary with one
 * entry and passes it, with an event name, to Analytics.CustomEvent. The static Instance finds the
 * scene's component on first use and caches it. Stage events are split into three bands of eight
 * stages, and the event name carries both the chapter and the band's letter.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Analytics;
public class AnalyticsManager : MonoBehaviour {
	/// <summary>
	/// Cache behind Instance. It stays null when the scene has no AnalyticsManager, and in that
	/// case Instance returns null.
	/// </summary>
	private static AnalyticsManager analyticsMgr;

	/// <summary>
	/// When true, every event method returns before anything reaches Analytics.
	/// </summary>
	public bool  isTest;

	public static AnalyticsManager Instance
	{
		get
		{
			if (analyticsMgr == null) 
			{
				// The scene search runs only while the cache is null, so later calls reuse the
				// first component found.
				analyticsMgr = FindObjectOfType<AnalyticsManager>();
			}
			return analyticsMgr;
		}
	}
	
	void Start () {

	}

	/// <summary>
	/// type must be exactly "Clear" or "Play" (case-sensitive), and stage must be 1 to 24; any
	/// other input sends nothing. For example, chapter 2, stage 10, "Clear" sends event
	/// "2B-StageClear" with key "Stage9~Stage16_Clear" and value "2-10".
	/// </summary>
	public void StageResultEvent(string type, int chapter, int stage){
		if( isTest ) return;
		// The three stage ranges do not overlap, so each call sends at most one event.
		if (stage > 0 && stage < 9) {
			if (type == "Clear") {
				string analyticsEvent = chapter + "A-StageClear";
				Dictionary<string, object> eventValues = new Dictionary<string, object>();
				eventValues.Add("Stage1~Stage8_Clear", chapter + "-" + stage);
				UnityEngine.Analytics.Analytics.CustomEvent(analyticsEvent, eventValues);
			} else if (type == "Play") {
				string analyticsEvent = chapter + "A-StagePlay";
				Dictionary<string, object> eventValues = new Dictionary<string, object>();
				eventValues.Add("Stage1~Stage8_Play", chapter + "-" + stage);
				UnityEngine.Analytics.Analytics.CustomEvent(analyticsEvent, eventValues);
			}
		}
		if (stage > 8 && stage < 17) {
			if (type == "Clear") {
				string analyticsEvent = chapter + "B-StageClear";
				Dictionary<string, object> eventValues = new Dictionary<string, object>();
				eventValues.Add("Stage9~Stage16_Clear", chapter + "-" + stage);
				UnityEngine.Analytics.Analytics.CustomEvent(analyticsEvent, eventValues);
			} else if (type == "Play") {
				string analyticsEvent = chapter + "B-StagePlay";
				Dictionary<string, object> eventValues = new Dictionary<string, object>();
				eventValues.Add("Stage9~Stage16_Play", chapter + "-" + stage);
				UnityEngine.Analytics.Analytics.CustomEvent(analyticsEvent, eventValues);
			}
		}
		if (stage > 16 && stage < 25) {
			if (type == "Clear") {
				string analyticsEvent = chapter + "C-StageClear";
				Dictionary<string, object> eventValues = new Dictionary<string, object>();
				eventValues.Add("Stage17~Stage24_Clear", chapter + "-" + stage);
				UnityEngine.Analytics.Analytics.CustomEvent(analyticsEvent, eventValues);
			} else if (type == "Play") {
				string analyticsEvent = chapter + "C-StagePlay";
				Dictionary<string, object> eventValues = new Dictionary<string, object>();
				eventValues.Add("Stage17~Stage24_Play", chapter + "-" + stage);
				UnityEngine.Analytics.Analytics.CustomEvent(analyticsEvent, eventValues);
			}
		}
		
		
	}
	/// <summary>
	/// type picks which key goes under the shared event name "UserDataEvent", and unknown types
	/// send nothing. item is read only for "Color" and "ChapterOpen". ChapterBuy and ChapterInfo
	/// pass "ChapterOpen" with "Chapter" plus the chapter number.
	/// </summary>
	public void UserDataEvent(string type, string item = null) {
		if( isTest ) return;
		if (type == "Star") {
			string analyticsEvent = "UserDataEvent";
			Dictionary<string, object> eventValues = new Dictionary<string, object>();
			// The star count is read at send time, so after a purchase it already reflects the
			// deduction.
			eventValues.Add("User_STAR", UserData.GetUserStar());
			UnityEngine.Analytics.Analytics.CustomEvent (analyticsEvent, eventValues);
		}else if (type == "Color") {
			string analyticsEvent = "UserDataEvent";
			Dictionary<string, object> eventValues = new Dictionary<string, object>();
			// item defaults to null and is sent as given.
			eventValues.Add("User_Color", item);
			UnityEngine.Analytics.Analytics.CustomEvent (analyticsEvent, eventValues);
		}else if (type == "EditerOpen") {
			string analyticsEvent = "UserDataEvent";
			Dictionary<string, object> eventValues = new Dictionary<string, object>();
			eventValues.Add("User_EditerOpen", "Open");
			UnityEngine.Analytics.Analytics.CustomEvent (analyticsEvent, eventValues);
		}else if (type == "ChapterOpen") {
			string analyticsEvent = "UserDataEvent";
			Dictionary<string, object> eventValues = new Dictionary<string, object>();
			eventValues.Add("User_ChapterOpen", item);
			UnityEngine.Analytics.Analytics.CustomEvent (analyticsEvent, eventValues);
		}

	}
	// 상점 선물함 열어본 건수
	public void GiftBoxClickEvent(){
		if (isTest) return;
		// The value is fixed, so each call counts as one occurrence.
		string analyticsEvent = "GiftBoxClickEvent";
		Dictionary<string, object> eventValues = new Dictionary<string, object>();
		eventValues.Add("GiftBoxClick", "Click");
		UnityEngine.Analytics.Analytics.CustomEvent (analyticsEvent, eventValues);
	}

	// 트로피룸 열어본 건수
	public void TrophyClickEvent(){
		if (isTest) return;
		string analyticsEvent = "TrophyClickEvent";
		Dictionary<string, object> eventValues = new Dictionary<string, object>();
		eventValues.Add("TrophyClick", "Click");
		UnityEngine.Analytics.Analytics.CustomEvent (analyticsEvent, eventValues);
	}
	// 힌트 사용 건수
	public void HintEvent(){
		if (isTest) return;
		string analyticsEvent = "HintEvent";
		Dictionary<string, object> eventValues = new Dictionary<string, object>();
		eventValues.Add("Hint", "Use");
		UnityEngine.Analytics.Analytics.CustomEvent (analyticsEvent, eventValues);
	}
	// 맵 에디터 사용 
	public void MapCreateEvent(){
		if (isTest) return;
		string analyticsEvent = "MapCreateEvent";
		Dictionary<string, object> eventValues = new Dictionary<string, object>();
		eventValues.Add("MapCreate", "Create");
		UnityEngine.Analytics.Analytics.CustomEvent (analyticsEvent, eventValues);
	}
	// 에디터맵 실행 건수 [ 에디터맵 창] [ 내가 만든 맵] [ 완전 랜덤]
	public void EditerMapPlayEvent(string type){
		// Only these three strings send anything. All three share the event name and key, and the
		// type string itself is the value.
		if (isTest) return;
		if (type=="EditorMap") {
			string analyticsEvent = "EditerMapPlayEvent";
			Dictionary<string, object> eventValues = new Dictionary<string, object>();
			eventValues.Add("EditerMapPlay", type);
			UnityEngine.Analytics.Analytics.CustomEvent (analyticsEvent, eventValues);
		}else if(type=="MyMap") {
			string analyticsEvent = "EditerMapPlayEvent";
			Dictionary<string, object> eventValues = new Dictionary<string, object>();
			eventValues.Add("EditerMapPlay", type);
			UnityEngine.Analytics.Analytics.CustomEvent (analyticsEvent, eventValues);
		}else if(type=="RandomMap") {
			string analyticsEvent = "EditerMapPlayEvent";
			Dictionary<string, object> eventValues = new Dictionary<string, object>();
			eventValues.Add("EditerMapPlay", type);
			UnityEngine.Analytics.Analytics.CustomEvent (analyticsEvent, eventValues);
		}
	}

	// sns 공유 건수
	public void StageShareEvent(){
		if (isTest) return;
		string analyticsEvent = "SNS_ShareEvent";
		Dictionary<string, object> eventValues = new Dictionary<string, object>();
		eventValues.Add("SNS_Share", "Share");
		UnityEngine.Analytics.Analytics.CustomEvent (analyticsEvent, eventValues);
	}

	// trophy point
	public void TrophyEvent(int trophy){
		if (isTest) return;
		string analyticsEvent = "TrophyPointEvent";
		Dictionary<string, object> eventValues = new Dictionary<string, object>();
		// The trophy value is sent as an int, unlike the string values used by the stage events.
		eventValues.Add("TrophyPoint", trophy);
		UnityEngine.Analytics.Analytics.CustomEvent (analyticsEvent, eventValues);
	}
}
