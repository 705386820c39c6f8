/*
 * Drives one numbered stage button on the stage-select screen. Start reads the stage number from
 * the object's name and finds the scene's MapInfoManager. StageButtonTypeSetting sets the button's
 * look and clickability from a state code, and StageStart acts on that code when the button is
 * pressed. ClickDown and ClickUp darken and restore the button's Clear and UnClear child images.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class StageSelect : MonoBehaviour
{

    // 버튼 타입이 0이면 스테이지 풀림, 1이면 클리어, 2면 낚시 광고페이지, 3이면 미개방

    public int buttonType;


    public int stageNum;

    public MapInfoManager mapInfoMgr;

    public Sprite[] buttonSprite;       // 버튼들 스프라이트
    public Sprite[] buttonPushSprite;   // 버튼 누를때 스프라이트

    public GameObject adsPanel;         // 광보 판넬

    public StageSetting stageSettingMgr;

    // Use this for initialization
    void Start()
    {
        // The GameObject must be named with digits only, e.g. "12" gives stageNum 12; any other
        // name makes int.Parse throw.
        stageNum = int.Parse(this.name);
        
        
        // Needs an active object named exactly MapInfoManager; otherwise Find returns null and
        // GetComponent throws.
        mapInfoMgr = GameObject.Find("MapInfoManager").GetComponent<MapInfoManager>();
    }



    public void ClickDown()
    {

        // Both Clear and UnClear children must exist, since each is dimmed to 30% grey while the
        // button is held and restored by ClickUp.
        transform.Find("UnClear").GetComponent<Image>().color = new Color(0.3f, 0.3f, 0.3f);
        transform.Find("Clear").GetComponent<Image>().color = new Color(0.3f, 0.3f, 0.3f);
    }


    public void ClickUp()
    {
        transform.Find("UnClear").GetComponent<Image>().color = new Color(1, 1, 1);
        transform.Find("Clear").GetComponent<Image>().color = new Color(1, 1, 1);
    }





    public void StageStart()
    {



        // Values below 2, including negatives, load the stage; 3 or anything above does nothing
        // here.
        if (buttonType < 2)
        {
            UserData.SetNowStage(stageNum);

            mapInfoMgr.MapLoadStart(2);             // 맵 정보 넘겨주고 맵 불러오기   



        }


        else if (buttonType == 2)
        {
            Debug.Log("광보보면 풀어줄게");

            adsPanel.SetActive(true);

            // Hands this button's stage number to stageSettingMgr in the same frame the ad panel
            // opens.
            stageSettingMgr.stageButtonNum = stageNum;


        }






    }



    public void StageButtonTypeSetting(int type)
    {
        // SpriteState is a struct, so this is a copy: the pressed sprite set below only takes
        // effect through the assignment at the end of the method.
        SpriteState spriteState = GetComponent<Button>().spriteState;


        // buttonSprite and buttonPushSprite need at least four entries, indexed by type; a type
        // outside 0–3 only updates buttonType.
        buttonType = type;


        if (type == 0)              // 해금됨
        {
            spriteState.pressedSprite = buttonPushSprite[0];
            GetComponent<Image>().sprite = buttonSprite[0];
            GetComponent<Button>().interactable = true;                 // 기능 사용함
            transform.GetChild(0).gameObject.SetActive(true);       // 스테이지 넘버가 들어간 자식 오브젝트
        }

        else if (type == 1)         // 클리어 한 스테이지
        {
            spriteState.pressedSprite = buttonPushSprite[1];
            GetComponent<Image>().sprite = buttonSprite[1];
            GetComponent<Button>().interactable = true;                 // 기능 사용함
            transform.GetChild(0).gameObject.SetActive(true);
        }


        else if (type == 2)         // 낚시 광고 부분 
        {
            spriteState.pressedSprite = buttonPushSprite[2];
            GetComponent<Image>().sprite = buttonSprite[2];
            GetComponent<Button>().interactable = true;                 // 기능 사용함
            transform.GetChild(0).gameObject.SetActive(false);
        }

        else if (type == 3)         // 미개방 스테이지
        {
            spriteState.pressedSprite = buttonPushSprite[3];
            GetComponent<Image>().sprite = buttonSprite[3];
            GetComponent<Button>().interactable = false;                 // 기능 사용함 못함
            transform.GetChild(0).gameObject.SetActive(false);
        }


        GetComponent<Button>().spriteState = spriteState;
    }











}
