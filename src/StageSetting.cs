/*
 * Fills a chapter's stage select grid from saved progress. SetStageButtonsSetting walks the first
 * stageMax children of this object, one per stage. For each it sets two clear markers and one of
 * four button types, and marks as next the first locked stage that comes after an unbroken run of
 * unlocked ones. SetChapterText labels the chapter in the user's language. ADS_Clear unlocks
 * stageButtonNum and rebuilds the grid. AllChapterStartClearCheck sets the reward button's sprite,
 * type and interactability.
 */
using UnityEngine;
using UnityEngine.UI;

public class StageSetting : MonoBehaviour {
    /// <summary>
    /// The number of stage buttons read, so this object needs at least this many children.
    /// </summary>
    public int stageMax = 24;

    public Sprite[] unClearbuttonSprite;
    public Sprite[] clearbuttonSprite;

    public Text chapterText;

    public int stageButtonNum;
    //모든 스테이지 클리어했을 시 보상 받기 버튼
    public Image allClearRewardButton;
    public Sprite[] allClearRewardButtonSprires;

    // Use this for initialization
    void Start () {  
    }

    // 열려있는 스테이지 클리어조건 확인
    public void SetStageButtonsSetting()
    {
        // The lock and marker lookups take the stage as 1-based, but GetColorStageClear takes
        // chapter - 1 and the 0-based index i.
        int chapter = UserData.Instance.nowChater;
        //버튼세팅
        SetChapterText();
        int count=0;
        for (int i = 0; i < stageMax; i++)
        {
            //홀라키 클리어 했으면
            if (UserData.GetOneClearStage(chapter, (i + 1)))
            {
                // Child 1 of each stage button shows the GetOneClearStage result and child 2 shows
                // the GetGlobalClearStage result.
                this.transform.GetChild(i).GetChild(1).gameObject.SetActive(true);
            }
            else
            {
                this.transform.GetChild(i).GetChild(1).gameObject.SetActive(false);
            }
            //글로벌 클리어 했으면
            if (UserData.GetGlobalClearStage(chapter, (i + 1)))
            {
                this.transform.GetChild(i).GetChild(2).gameObject.SetActive(true);
            }
            else
            {
                this.transform.GetChild(i).GetChild(2).gameObject.SetActive(false);
            }
            // An unlocked stage gets type 1 if cleared and 0 otherwise, and it adds one to count.
            if (UserData.GetColorStageLock(chapter, (i + 1)))
            {
                if (UserData.GetColorStageClear(chapter - 1, i))
                {
                    this.transform.GetChild(i).GetComponent<StageSelect>().StageButtonTypeSetting(1);
                }
                else
                {
                    this.transform.GetChild(i).GetComponent<StageSelect>().StageButtonTypeSetting(0);
                }
                count++;
            }
            //아직 진행안한 스테이지 버튼 처리
            //count가 마지막 스테이지 번호가 되면
            else
            {
                // i equals count only when every stage before i is unlocked. For example, if
                // stages at indices 0 to 2 are unlocked, count is 3, so index 3 gets type 2 and
                // later locked stages get type 3. Once a locked stage has been passed, count stays
                // behind i for the rest of the loop.
                if (i == count)
                {
                    //버튼 활성화 (잠궈진 표시 숨기기)
                    this.transform.GetChild(i).GetComponent<StageSelect>().StageButtonTypeSetting(2);
                   
                }
                else
                {
                    //버튼 비활성화
                    this.transform.GetChild(i).GetComponent<StageSelect>().StageButtonTypeSetting(3);
                   
                }
                
            }
        }

    }

    //챕터 텍스트 바꾸기
    public void SetChapterText()
    {
        //언어 셋팅에 따라 출력되는 텍스트 달라짐
        if (UserData.GetUserLanguage() =="Korean")
        {
            // Language names must match exactly, and a value outside these seven leaves
            // chapterText unchanged.
            chapterText.text = "챕터 " + UserData.Instance.nowChater;
        }
        else if (UserData.GetUserLanguage() == "English")
        {
            chapterText.text = "Chapter " + UserData.Instance.nowChater;
        }
        else if (UserData.GetUserLanguage() == "ChineseSimplified")
        {

            chapterText.text = "章节 " + UserData.Instance.nowChater;
        }
        else if (UserData.GetUserLanguage() == "ChineseTraditional")
        {

            chapterText.text = "章節 " + UserData.Instance.nowChater;
        }
        else if (UserData.GetUserLanguage() == "Japanese")
        {
            chapterText.text = "チャプター " + UserData.Instance.nowChater;
        }
        else if (UserData.GetUserLanguage() == "Spanish")
        {
            chapterText.text = "Capítulo " + UserData.Instance.nowChater;
        }
        else if (UserData.GetUserLanguage() == "Russian")
        {
            chapterText.text = "Часть " + UserData.Instance.nowChater;
        }

    }
    // 광고 시청 이후 
    public void ADS_Clear()
    {
        // Unlocks stageButtonNum in the current chapter, then redraws every button so the unlock
        // and the new next-stage marker show at once.
        UserData.SetColorStageLock(UserData.Instance.nowChater, stageButtonNum);
        SetStageButtonsSetting();
    }

    //챕터 스테이지 클리어했는 지 확인
    public void AllChapterStartClearCheck(int chapter)
    {
        // SpriteState is a struct, so this is a copy; changes to pressedSprite only take effect
        // when it is assigned back at the end.
        SpriteState state = allClearRewardButton.GetComponent<Button>().spriteState;
        int count = 0;
        //스테이지 클리어 했는지 체크
        for(int i =0; i < stageMax; i++)
        {
            // Uses the same chapter - 1, 0-based lookup as the button types. The reward counts as
            // earned only when all stageMax stages are cleared.
            if(UserData.GetColorStageClear(chapter - 1, i))
            {
                count++;
            }
        }

        //모든 스테이지 클리어 했을 경우
        if (count == stageMax)
        {
            //보상 이미 받음
            //보상 버튼
            if (UserData.GetAllStageClearReward(chapter))
            {
                // When the reward is already claimed, the button shows sprite 2 and is disabled,
                // and pressedSprite is left as it was.
                allClearRewardButton.sprite = allClearRewardButtonSprires[2];
                allClearRewardButton.GetComponent<AllStageClearReward>().type =  "Reward";
                allClearRewardButton.GetComponent<Button>().interactable = false;
            }
            //보상 클리어 버튼
            else
            {
                // When every stage is cleared but the reward is unclaimed, the button shows sprite
                // 1 with pressed sprite 2 and type Clear.
                state.pressedSprite = allClearRewardButtonSprires[2];
                allClearRewardButton.sprite = allClearRewardButtonSprires[1];
                allClearRewardButton.GetComponent<AllStageClearReward>().type = "Clear";
                allClearRewardButton.GetComponent<Button>().interactable = true;
            }
        }
        //모든 스테이지 클리어 못했을 경우
        else
        {
            
                // When not every stage is cleared, the button shows sprite 0 with pressed sprite 3
                // and stays clickable with type NoClear, so the sprite array needs four entries.
                allClearRewardButton.sprite = allClearRewardButtonSprires[0];
                state.pressedSprite = allClearRewardButtonSprires[3];
                allClearRewardButton.GetComponent<AllStageClearReward>().type = "NoClear";
                allClearRewardButton.GetComponent<Button>().interactable = true;
        }
        allClearRewardButton.GetComponent<Button>().spriteState = state;

    }
}
