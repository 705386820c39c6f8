/*
 * Runs a minutes-and-seconds play clock that ticks once a second in a coroutine and shows a
 * zero-padded MM:SS label. It also fills clear-panel labels in an 00:MM:SS form. Awake stores the
 * live component as the shared static instance and builds the one tick enumerator that
 * SetTimerOnOff starts or stops. The static helpers read and reset the clock through that
 * instance. The clear-panel labels show the current run, the best time stored in UserData, or a
 * total passed to SetGlobalTime.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Timer : MonoBehaviour {
	private static Timer timer;

	public float timerCount;
	public Text timeText;
	public Text nowTimeText;
	public Text topTimeText;
	public Text globalTimeText;
	public float globalTime;
	/// <summary>
	/// Minutes and seconds of the running clock. s stays between 0 and 59 and rolls over into m.
	/// </summary>
	public float m;
	public float s;

	IEnumerator timeStart;

	public static Timer Instance{
		get{
			if(timer == null) timer = new Timer();
			return timer;
		}
	}

	void Awake(){
		timer = this;
		DontDestroyOnLoad(this);
		timeStart = TimerStart();
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {

	}

	public IEnumerator TimerStart(){
		while(true) {
			// The increment comes before the label update, so the first tick shows 00:01. When s
			// reaches 60 it resets to 0 and m goes up by one, so 00:59 becomes 01:00.
			s+=1;
			if(s > 59f){
				s = 0;
				m+=1;
			}
			GetTimeText();
			yield return new WaitForSeconds(1);
		}
	}

	void GetTimeText(){
		// Each branch adds a leading zero to whichever of m and s has one digit; m=3 and s=7 give
		// "03:07".
		if(m > 9 && s > 9) timeText.text = m.ToString()+":"+s.ToString();
		else if(m < 10 && s > 9) timeText.text = "0"+m.ToString()+":"+s.ToString();
		else if(m > 9 && s < 10) timeText.text = m.ToString()+":0"+s.ToString();
		else if(m < 10 && s < 10) timeText.text = "0"+m.ToString()+":0"+s.ToString();
	}

	public static int GetTimerCount(){
		// Total elapsed whole seconds; 2 minutes 5 seconds gives 125.
		return (int)(Instance.m * 60 + Instance.s);
	}

	public void SetTimerOnOff(bool isOn){
		StartCoroutine(TimeOnOff(isOn));
	}

	/// <summary>
	/// Resuming waits one second before ticking, so the first increment is not immediate. Stopping
	/// also ends a resume still waiting, and a later start continues the same enumerator's count.
	/// </summary>
	IEnumerator TimeOnOff(bool isOn){
		if(isOn){
			yield return new WaitForSeconds(1f);
			GetComponent<Timer>().StartCoroutine(timeStart);
		} else {
			GetComponent<Timer>().StopAllCoroutines();
		}

	}

	public static void SetTimerReset(){
		// Clears the label and the counters without stopping the loop, so a running clock keeps
		// ticking from zero.
		Instance.timeText.text = "00:00";
		Instance.s = 0;
		Instance.m = 0;
	}

	void SetTimeText(){

	}

	public void ClearPanel_NowTimeText(){
		// Uses the same padding as GetTimeText with a fixed "00:" in front; m=12 and s=4 give
		// "00:12:04".
		if(m > 9 && s > 9) nowTimeText.text = "00:"+m.ToString()+":"+s.ToString();
		else if(m < 10 && s > 9) nowTimeText.text = "00:0"+m.ToString()+":"+s.ToString();
		else if(m > 9 && s < 10) nowTimeText.text = "00:"+m.ToString()+":0"+s.ToString();
		else if(m < 10 && s < 10) nowTimeText.text = "00:0"+m.ToString()+":0"+s.ToString();
	}

	public void ClearPanel_MyTopTimeText(bool isFirst = true){
		if(isFirst){
			if(m > 9 && s > 9) topTimeText.text = "00:"+m.ToString()+":"+s.ToString();
			else if(m < 10 && s > 9) topTimeText.text = "00:0"+m.ToString()+":"+s.ToString();
			else if(m > 9 && s < 10) topTimeText.text = "00:"+m.ToString()+":0"+s.ToString();
			else if(m < 10 && s < 10) topTimeText.text = "00:0"+m.ToString()+":0"+s.ToString();
		} else {
			// With isFirst false, the label shows the best time stored for the current chapter and
			// stage instead of the current run, split into minutes and seconds.
			int topM = GetMyTopTimeM(UserData.Instance.nowChater, UserData.Instance.nowStage), topS = GetMyTopTimeS(UserData.Instance.nowChater, UserData.Instance.nowStage);
			if(topM > 9 && topS > 9) topTimeText.text = "00:"+topM.ToString()+":"+topS.ToString();
			else if(topM < 10 && topS > 9) topTimeText.text = "00:0"+topM.ToString()+":"+topS.ToString();
			else if(topM > 9 && topS < 10) topTimeText.text = "00:"+topM.ToString()+":0"+topS.ToString();
			else if(topM < 10 && topS < 10) topTimeText.text = "00:0"+topM.ToString()+":0"+topS.ToString();
		}
	}

	public void ClearPanel_GlobalTimeText(){
		if(GetGlobalTimeM() > 9 && GetGlobalTimeS() > 9) globalTimeText.text = "00:"+GetGlobalTimeM().ToString()+":"+GetGlobalTimeS().ToString();
		else if(GetGlobalTimeM() < 10 && GetGlobalTimeS() > 9) globalTimeText.text = "00:0"+GetGlobalTimeM().ToString()+":"+GetGlobalTimeS().ToString();
		else if(GetGlobalTimeM() > 9 && GetGlobalTimeS() < 10) globalTimeText.text = "00:"+GetGlobalTimeM().ToString()+":0"+GetGlobalTimeS().ToString();
		else if(GetGlobalTimeM() < 10 && GetGlobalTimeS() < 10) globalTimeText.text = "00:0"+GetGlobalTimeM().ToString()+":0"+GetGlobalTimeS().ToString();
	}

	/* ClearPanel Global */
	public static void SetGlobalTime(float time){
		Instance.globalTime = time;
	}

	public static int GetGlobalTime(){
		return (int)Instance.globalTime;
	}

	int GetGlobalTimeM(){
		// Integer division, so 125 seconds gives 2 minutes. For totals from 0 to 59 the branch
		// returns 0.
		if(GetGlobalTime()/60 >= 1) return GetGlobalTime()/60;
		else return 0;
	}

	int GetGlobalTimeS(){
		// 125 seconds gives 5, and zero or negative totals give 0.
		if(GetGlobalTime() > 0) return GetGlobalTime() % 60;
		else return 0;
	}

	/* ClearPanel MyTop */
	int GetMyTopTimeM(int ch, int stage){
		if(UserData.GetMyTopTimeStage(ch, stage)/60 >= 1) return UserData.GetMyTopTimeStage(ch, stage)/60;
		else return 0;
	}

	int GetMyTopTimeS(int ch, int stage){
		// Remainder of the stored best time; 125 gives 5.
		return UserData.GetMyTopTimeStage(ch, stage) % 60;
	}

}
