/*
 * Buys a chapter with stars: if the user has at least price stars, it deducts them, records the
 * purchase, hides the parent object and logs "ChapterOpen"; otherwise it raises the "Star"
 * exception.
 */
using UnityEngine;

public class ChapterBuy : MonoBehaviour {

	public int chapterNum;    
	public int price;

	public RewardStarManager rewardMgr;
	// Use this for initialization
	void Start () {

		rewardMgr = GameObject.Find("SystemManager").GetComponent<RewardStarManager>();
	
	}

	public void  SetChapterBuy(){

		if (UserData.GetUserStar() >= price) {

			UserData.SetUserStar (-price, true); 
			// Records the chapter's zero-based index, as ChapterInfo reads it.
			UserData.SetChapterBuy(chapterNum - 1);
			transform.parent.gameObject.SetActive(false);
			AnalyticsManager.Instance.UserDataEvent("ChapterOpen","Chapter"+chapterNum);
		}else{
			ExceptionHandlingManager.Instance.ExceptionType ("Star");
		}


	}

}
