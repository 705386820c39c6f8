using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class GoogleMultiPlayerManager : MonoBehaviour
{
    public Text myID;
    public Text myID2;
    public Text enemyID;
    public Text enemyID2;
    public Text enemyID3;
    public int testcount;
    public Text output2;
    public Text outPut;
    public GameObject pvp_Panel;
    public GameObject lodingPanel;
    public GameObject gamePanel;
    public GameObject resultPanel;
    public RectTransform VsPanel;


    private bool isStart = true;
    private int zone = 1;

    static int test_01 = 1;
    static int test_02 = 2;

    static int ZONE_1 = 1;

    static int ZONE_2 = 2;

    private string name;


    public bool isMaster = false;

    public Image testMaster;

    public Image test2Master;



    public short myRandomNum = 0;
    public short euNum = 0;

    public MultiMapInfoManager mapInfoMgr;

    public e_MultiGamePlayManager gameMgr;
    public MultiGamePlayManager _gmaeMgr;

    public bool isGame = false;

    void Start()
    {
    }

    void Update()
    {
    }


    void OnPeerDisconnect(string[] data)
    {
        Debug.Log("상대 나감");
        // A disconnect only ends the match while isGame is true; before or after a game it is just
        // logged.
        if (isGame == true)
        {
            _gmaeMgr.PvP_Result(true);
        }
    }


    public void PvPGameExit()
    {
    }

    /// <summary>
    /// Any number other than ZONE_1 or ZONE_2 leaves the current zone unchanged.
    /// </summary>
    public void ZoneButton(int num)
    {
        if (num == ZONE_1)
        {
            zone = ZONE_1;
        }
        else if (num == ZONE_2)
        {
            zone = ZONE_2;
        }
    }

    IEnumerator VSOn()
    {
        yield return new WaitForSeconds(0.1f);
        VsPanel.gameObject.SetActive(true);
        // The tween grows the panel from its current scale to full size over 0.5 seconds, so it
        // must be active first to be seen.
        LeanTween.scale(VsPanel, new Vector3(1f, 1f, 1), 0.5f);
    }

    void ShowWatingRoom()
    {
    }



    public void GoogleMultiPlayerStart()
    {
    }

    public void GoogleMultiPlayerMatchCancel()
    {
    }

    public void TestData()
    {
    }
    public void SendData()
    {
    }

    void SendID()
    {
    }

    void SendMapList()
    {
    }

    void MapSetting()
    {
    }

    IEnumerator MapLoadStart()
    {
        yield return new WaitForSeconds(0.1f);
        // Started from this component, so the map load stops if this object is disabled or
        // destroyed.
        StartCoroutine(mapInfoMgr.MapLoadStart(3));
    }

    public void SendTileUpEvent(int down, int up, int upType)
    {
    }

    public void SendMapClearEvent()
    {
    }

    public void SendRetry()
    {
    }

    public void TextOutput(int count)
    {
        outPut.text = count.ToString();
    }

    public void PvP_PanelOff()
    {
        pvp_Panel.SetActive(false);
    }

    public void Send_id()
    {
        System.Text.UTF8Encoding encoder = new System.Text.UTF8Encoding();
        byte[] sendbytes = encoder.GetBytes(UserData.Instance.GetUserID());
    }

    public void SetUserIDText(string myid, string enemyid)
    {
        // Every label showing an ID is set together so all panels agree.
        myID.text = myid; myID2.text = myid;
        enemyID.text = enemyid; enemyID2.text = enemyid; enemyID3.text = enemyid;
    }
}
