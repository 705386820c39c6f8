/*
 * Runs a two-player real-time match through Google Play Games. It matches one opponent in the
 * chosen zone, then trades user IDs and random numbers once the room connects, and the peer with
 * the larger number picks and sends the maps. Every message is one type byte followed by a
 * payload: Send builds it and OnMessage dispatches it to the map, gameplay and result managers.
 * The isGame flag is set when maps load and cleared on exit, and it decides whether a peer leaving
 * produces a result.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using GooglePlayGames;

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
        // Both peers run this on connect, so each sends its ID and number and decides the master
        // role on its own side.
        PlayGamesPlatform.Instance.RealTime.RoomConnected += (bool success) => { if (success) SendID(); };
        PlayGamesPlatform.Instance.RealTime.MessageReceived += OnMessage;
        PlayGamesPlatform.Instance.RealTime.PeersDisconnected += OnPeerDisconnect;
    }

    // 메시지 : the first byte is its type (I id, D number, M maps, T move, C clear, R retry)
    void OnMessage(byte[] data)
    {
        switch ((char)data[0])
        {
            case 'I':
                // The payload starts at byte 1 and is decoded as UTF-8, mirroring Send_id.
                SetUserIDText(UserData.Instance.GetUserID(), System.Text.Encoding.UTF8.GetString(data, 1, data.Length - 1));
                break;
            case 'D':
                // 큰 숫자가 방장 : the master chooses the maps; a tie draws again
                euNum = System.BitConverter.ToInt16(data, 1);
                // On a tie both peers see equal numbers and both re-roll. Only the larger side
                // sends maps, so with ours 500 and theirs 300 we become master and the other peer
                // waits for 'M'.
                if (euNum == myRandomNum)
                {
                    SendData();
                }
                else if (myRandomNum > euNum)
                {
                    isMaster = true;
                    SendMapList();
                }
                break;
            case 'M':
                // Each map entry is one byte, so only values 0–255 survive the round trip from
                // SendMapList.
                int[] mapList = new int[data.Length - 1];
                for (int i = 0; i < mapList.Length; i++)
                {
                    mapList[i] = data[i + 1];
                }
                mapInfoMgr.SetMapCountList(mapList);
                MapSetting();
                break;
            case 'T':
                // Three payload bytes in the order SendTileUpEvent writes them: down, up, upType.
                gameMgr.TileUpEvent(data[1], data[2], data[3]);
                break;
            case 'C':
                // An incoming 'C' means the opponent cleared the map, so the local result is
                // reported with false.
                _gmaeMgr.PvP_Result(false);
                break;
            case 'R':
                mapInfoMgr.e_MapRetry();
                break;
        }
    }

    void Send(char type, byte[] data)
    {
        // One extra byte holds the type, so Send('D', two bytes) produces three bytes: 'D'
        // followed by the short.
        byte[] message = new byte[data.Length + 1];
        message[0] = (byte)type;
        data.CopyTo(message, 1);
        // The true flag requests reliable delivery, which the ID, number and map handshake depends
        // on.
        PlayGamesPlatform.Instance.RealTime.SendMessageToAll(true, message);
    }

    void Update()
    {
    }


    void OnPeerDisconnect(string[] data)
    {
        Debug.Log("상대 나감");
        // A peer leaving before the maps are set up is only logged.
        if (isGame == true)
        {
            _gmaeMgr.PvP_Result(true);
        }
    }


    public void PvPGameExit()
    {
        isGame = false;
        PlayGamesPlatform.Instance.RealTime.LeaveRoom();
        resultPanel.SetActive(false);
        mapInfoMgr.gamePlay.transform.parent.gameObject.SetActive(false);
        gamePanel.SetActive(false);
    }

    public void ZoneButton(int num)
    {
        // Numbers other than the two zone constants leave the zone unchanged.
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
        LeanTween.scale(VsPanel, new Vector3(1f, 1f, 1), 0.5f);
    }

    void ShowWatingRoom()
    {
        PlayGamesPlatform.Instance.RealTime.ShowWaitingRoomUI();
    }



    public void GoogleMultiPlayerStart()
    {
        isMaster = false;
        lodingPanel.SetActive(true);
        // 같은 존의 상대와 매칭
        PlayGamesPlatform.Instance.RealTime.CreateQuickGame(1, 1, (uint)zone);
        ShowWatingRoom();
    }

    public void GoogleMultiPlayerMatchCancel()
    {
        PlayGamesPlatform.Instance.RealTime.LeaveRoom();
        lodingPanel.SetActive(false);
    }

    public void TestData()
    {
    }
    public void SendData()
    {
        // Unity's integer Random.Range excludes the upper bound, so values run from 1 to 32766 and
        // never match the initial 0.
        myRandomNum = (short)Random.Range(1, short.MaxValue);
        Send('D', System.BitConverter.GetBytes(myRandomNum));
    }

    void SendID()
    {
        Send_id();
        SendData();
    }

    void SendMapList()
    {
        mapInfoMgr.SetMapLandomList(2);
        byte[] mapList = new byte[mapInfoMgr.mapCountList.Count];
        for (int i = 0; i < mapList.Length; i++)
        {
            // Entries are cast to byte, so map counts above 255 wrap.
            mapList[i] = (byte)mapInfoMgr.mapCountList[i];
        }
        Send('M', mapList);
        // The master loads its own maps right after sending, while the other peer loads them from
        // the 'M' handler.
        MapSetting();
    }

    void MapSetting()
    {
        // Set on both peers here, so disconnects are reported only after maps are chosen.
        isGame = true;
        lodingPanel.SetActive(false);
        gamePanel.SetActive(true);
        StartCoroutine(VSOn());
        StartCoroutine(MapLoadStart());
    }

    IEnumerator MapLoadStart()
    {
        yield return new WaitForSeconds(0.1f);
        StartCoroutine(mapInfoMgr.MapLoadStart(3));
    }

    public void SendTileUpEvent(int down, int up, int upType)
    {
        Send('T', new byte[] { (byte)down, (byte)up, (byte)upType });
    }

    public void SendMapClearEvent()
    {
        // An empty payload sends a message that holds only the type byte.
        Send('C', new byte[0]);
    }

    public void SendRetry()
    {
        Send('R', new byte[0]);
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
        Send('I', sendbytes);
    }

    public void SetUserIDText(string myid, string enemyid)
    {
        myID.text = myid; myID2.text = myid;
        enemyID.text = enemyid; enemyID2.text = enemyid; enemyID3.text = enemyid;
    }
}
