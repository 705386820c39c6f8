using UnityEngine;

/// <summary>
/// 챕터 올클리어 보상 버튼. StageSetting sets type: "Clear" when all 24 stages are cleared and the
/// reward is not taken yet, "Reward" once taken, "NoClear" before that.
/// </summary>
public class AllStageClearReward : MonoBehaviour {

    public string type;
    public int reward;
    public RewardStarManager rewardMgr;
    public StageSetting stageSetting;

    public void RewardButton()
    {
        if (type == "Clear")
        {
            UserData.SetAllStageClearReward(UserData.Instance.nowChater);
            StartCoroutine(rewardMgr.RewardPanelStart(reward));
            stageSetting.AllChapterStartClearCheck(UserData.Instance.nowChater);
        }
    }
}
