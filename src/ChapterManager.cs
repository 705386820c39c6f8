/*
 * Manages the chapter and stage select UI. It marks cleared stages, slides the chapter strip in
 * and out with LeanTween, pops the lock and infinite buttons on press and release, and switches
 * between normal and blind stage panels. The chosen mode is written to UserData as 0 for normal or
 * 1 for blind.
 */
using UnityEngine;

public class ChapterManager : MonoBehaviour {

    // 챕터 보상 구매버튼 
    // 버튼 복수 엑스표 소유된버튼 공개
    public GameObject LockPanel;
    public GameObject LockBuyButton;

    // 색칠 선택 버튼
    public GameObject NormalButton;
    public GameObject BlindButton;
    public GameObject[] NormalStagePanel;
    public GameObject[] BlindStagePanel;
    public GameObject InfiniteButton;

    // Chapter 오브젝트 전체
    public GameObject chapterObjects;

    // 스테이지 오브젝트들
    public int chapterMax = 12;
    public int stageMax = 24;

    /// <summary>
    /// Filled from UserData each time the chapter strip opens.
    /// </summary>
    public int nowChater = 0;
    void Awake()
    {
    }

    
    /// <summary>
    /// For every chapter i and stage j, the second child of stage j in NormalStagePanel[i] is shown
    /// if UserData reports that stage cleared. NormalStagePanel needs chapterMax entries, each with
    /// stageMax stage children. Blind panels are not marked here.
    /// </summary>
    public void StageClearSetting()
    {
        for (int i = 0; i < chapterMax; i++)
        {
            for (int j = 0; j < stageMax; j++)
            {
                if (UserData.GetColorStageClear(i, j) == true)
                {
                    NormalStagePanel[i].transform.GetChild(j).GetChild(1).gameObject.SetActive(true);
                }
                else
                {
                    NormalStagePanel[i].transform.GetChild(j).GetChild(1).gameObject.SetActive(false);
                }
            }
           
        }
    }

    public void ChapterObjectSetting()
    {
        nowChater = UserData.GetChapterSelect();

        // Slides the strip to x = 0 (on screen) over 0.6 seconds, and ChapterObjectClose moves it
        // back to x = 720.
        LeanTween.moveX(chapterObjects.GetComponent<RectTransform>(),0, 0.6f).setEase(LeanTweenType.easeInOutSine);
    }
    public void ChapterObjectClose()
    {
        LeanTween.moveX(chapterObjects.GetComponent<RectTransform>(), 720, 0.6f).setEase(LeanTweenType.easeInOutSine);
    }
    public void ChatperPanelMove()
    {
        
    }

    public void LockClickDown()
    {
        // Grows the button to 1.1 while pressed; LockClickUp returns it to 1.
        LeanTween.scale(LockBuyButton.GetComponent<RectTransform>(), new Vector3(1.1f, 1.1f, 1.1f), 0.4f).setEase(LeanTweenType.easeOutBack);
    }

    public void LockClickUp()
    {
        LeanTween.scale(LockBuyButton.GetComponent<RectTransform>(), new Vector3(1f, 1f, 1f), 0.4f).setEase(LeanTweenType.easeOutBack);
    }

    public void LockClick()
    {
        LockPanel.SetActive(false);
    }

    

    public void ClickNormal()
    {
        NormalButton.SetActive(true);
        BlindButton.SetActive(false);

        // BlindStagePanel is indexed with the normal array's length, so it must be at least as
        // long.
        for(int i=0; i < NormalStagePanel.Length; i++)
        {
            NormalStagePanel[i].SetActive(true);
            BlindStagePanel[i].SetActive(false);
        }
        UserData.SetNowMode(0);
    }

    public void ClickBlind()
    {
        BlindButton.SetActive(true);
        NormalButton.SetActive(false);
        // Same loop as in ClickNormal with the two roles reversed.
        for (int i = 0; i < NormalStagePanel.Length; i++)
        {
            BlindStagePanel[i].SetActive(true);
            NormalStagePanel[i].SetActive(false);
        }
        UserData.SetNowMode(1);
    }

    public void InfiniteClickDown()
    {
        LeanTween.scale(InfiniteButton.GetComponent<RectTransform>(), new Vector3(1.1f, 1.1f, 1.1f), 0.4f).setEase(LeanTweenType.easeOutBack);
    }

    public void InfiniteClickUp()
    {
        LeanTween.scale(InfiniteButton.GetComponent<RectTransform>(), new Vector3(1f, 1f, 1f), 0.4f).setEase(LeanTweenType.easeOutBack);
    }

    public void InfiniteClick()
    {

    }
}
