/*
 * Runs one chapter's entry on the chapter screen: it opens the chapter's stage panel, shows clear
 * progress and lock state, and sells the chapter for stars. A chapter counts as unlocked when
 * UserData.GetChapterBuy() is at least chapter-1, so chapter 1 is always open and buying chapter n
 * stores n-1.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class ChapterInfo : MonoBehaviour {

	public int price;
	public SystemManager systemMgr;
	public int chapter;
	public StageSetting stageButtons;
	public Slider slider;
	public Text clearRateText;
	public GameObject lockObjcet;
	public GameObject unLockObject;
	// Use this for initialization
	void Start () {
	
	}
	public void SetStagePanelSetting(){

		// The test is >=, so a stored value also unlocks every earlier chapter; a stored 2 opens
		// chapters 1 to 3.
		if(UserData.GetChapterBuy()>=chapter-1){

			UserData.SetNowChater(chapter);
			systemMgr.StageButtonPanelStart();

			stageButtons.SetStageButtonsSetting();
			stageButtons.AllChapterStartClearCheck (chapter);
		}
	}
	public void AllChapterStageClearCheck(){
		stageButtons.AllChapterStartClearCheck (chapter);
	}
	public void ChapterInfoSetting(){

		float clearCount =0;

		// Clear flags are read with stage indices 0 to 23.
		for (int i =0; i < 24; i++) {
			if(UserData.GetColorStageClear(chapter-1,i)){
				clearCount++;
			}
		}
		slider.value = clearCount;

		// For example, 7 cleared stages give 7/24*100 = 29.17, which is shown as "29%".
		float percent = ((clearCount / 24) * 100);
		clearRateText.text = Math.Round(percent, 0).ToString()+"%";



	}
	public void ChapterLockSetting(){

		// Chapter 1 never changes its lock visuals.
		if (chapter < 2) {
			return;
		}

		if(UserData.GetChapterBuy()>=chapter-1){

			lockObjcet.SetActive(false);
			unLockObject.SetActive(true);
		}else{
			lockObjcet.SetActive(true);
			unLockObject.SetActive(false);

			int lockCount = 0;
			for (int i = 0; i < 24; i++) {
				// Lock flags are read with stages 1 to 24, not 0 to 23.
				if (UserData.GetColorStageLock(chapter-1, i+1)) {
					lockCount++;
				}
			}
			// Child 0 shows only when all 24 lock flags are set; otherwise child 1 shows.
			if (lockCount >= 24) {
				lockObjcet.transform.GetChild(0).gameObject.SetActive(true);
				lockObjcet.transform.GetChild(1).gameObject.SetActive(false);
			} else {
				lockObjcet.transform.GetChild(0).gameObject.SetActive(false);
				lockObjcet.transform.GetChild(1).gameObject.SetActive(true);
			}
		}
	}



	public void ChapterBuy(){
		
		if (UserData.GetUserStar() >= price) {
			UserData.SetUserStar (-price, true); 
			UserData.SetChapterBuy(chapter-1);
			ChapterLockSetting();
			AnalyticsManager.Instance.UserDataEvent("ChapterOpen","Chapter"+chapter);
			// After a purchase, this makes an Image two levels up from the lock object receive
			// raycasts, so it can take clicks.
			lockObjcet.transform.parent.parent.GetChild(1).GetComponent<Image>().raycastTarget = true;
			
		}else{
			ExceptionHandlingManager.Instance.ExceptionType ("Star");
		}
		
		
	}

}
