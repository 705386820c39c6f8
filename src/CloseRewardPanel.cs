/*
 * Closes the reward panel, hides each reward object, and clears the start flag on two boom
 * managers.
 */
using UnityEngine;

public class CloseRewardPanel : MonoBehaviour {

    public GameObject Reward_Panel;
    public GameObject[] Reward;
    public  BoomObjectManager[] BoomMgr;

    public void Click()
    {
        Reward_Panel.SetActive(false);
        for (int i = 0; i < Reward.Length; i++)
        {
            Reward[i].SetActive(false);
        }
        // Only indices 0 and 1 are cleared, so BoomMgr needs at least two entries.
        BoomMgr[0].IsStartBoom = false;
        BoomMgr[1].IsStartBoom = false;
    }
}
