/*
 * Shows a daily reward calendar. On Start, if today's reward is unclaimed, it marks today with an
 * arrow and shows earlier days as checks that have already flipped. ClickReward claims the reward
 * once, flipping today's check with a burst effect and closing the panel after two seconds.
 * ClickDown and ClickUp scale the Button the same way as the other menu buttons.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WeekendRewardManager : MonoBehaviour {

    public GameObject WeekendPanel;
    public GameObject[] NowDayArrow;
    public GameObject[] RewardCheck;
    public GameObject BoomObj;
   
    public GameObject Button;

    public bool IsReward;
    public int NowDay;
    bool IsActive = false;

    public GameObject[] TitleObj;

    public void Start()
    {
        if (IsReward == false)
        {
            // On day 0 only the first arrow is lit and the panel is opened; on any other day the
            // panel is not activated here.
            if (NowDay == 0)
            {
                NowDayArrow[NowDay].SetActive(true);
                WeekendPanel.SetActive(true);
            }
            else
            {
                // Only the arrow at NowDay stays active, so NowDayArrow needs more than NowDay
                // entries.
                for (int i = 0; i < NowDayArrow.Length; i++)
                {
                    if (i == NowDay)
                    {
                        NowDayArrow[i].SetActive(true);
                    }
                    else
                    {
                        NowDayArrow[i].SetActive(false);
                    }
                }
                // Days before NowDay appear already turned 180 degrees on Y, the end state of the
                // claim animation; for example, NowDay 3 shows checks 0, 1 and 2.
                for (int i = 0; i < NowDay; i++)
                {
                    RewardCheck[i].GetComponent<RectTransform>().rotation = Quaternion.Euler(new Vector3(0, 180, 0));
                    RewardCheck[i].SetActive(true);
                   
                }
            }
        }
    }
    IEnumerator RewardChekcAnim()
    {
        RewardCheck[NowDay].SetActive(true);
        LeanTween.rotateY(RewardCheck[NowDay], 180, 0.5f);
        // Moves the burst onto today's check before showing it.
        BoomObj.GetComponent<RectTransform>().localPosition = RewardCheck[NowDay].GetComponent<RectTransform>().localPosition;
        BoomObj.SetActive(true);
        // The flip takes 0.5 of these 2 seconds, and then the burst and the panel are hidden
        // together.
        yield return new WaitForSeconds(2f);
        BoomObj.SetActive(false);
        WeekendPanel.SetActive(false);
        // Clearing IsActive lets ClickReward run again, but only after the panel has closed.
        IsActive = false;
    }

    public void ClickDown()
    {
        LeanTween.scale(Button.GetComponent<RectTransform>(), new Vector3(1.1f, 1.1f, 1.1f), 0.4f).setEase(LeanTweenType.easeOutBack);
    }
    public void ClickUp()
    {
        LeanTween.scale(Button.GetComponent<RectTransform>(), new Vector3(1f, 1f, 1f), 0.4f).setEase(LeanTweenType.easeOutBack);
    }

    public void ClickReward()
    {
        if(IsActive == false)
        {
            // IsActive blocks a second claim while the animation is running, and IsReward records
            // that the reward was taken.
            IsActive = true;
            IsReward = true;

            StartCoroutine(RewardChekcAnim());
        }
    }
}
