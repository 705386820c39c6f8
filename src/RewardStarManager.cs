/*
 * Shows the star reward panel. A coroutine opens the panel, plays the GetStar effect and sound,
 * counts the number up and credits the stars to UserData; only after that can the panel be closed.
 * EffectStart and EffectEnd map effect names to assigned Spine skeletons, switching their objects
 * on or off and setting or clearing the animation name.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class RewardStarManager : MonoBehaviour
{
    public GameObject rewardStarPanel;

    public Text ReawedStarText;

    public GameObject _effPos;

    /// <summary>
    /// Set once the stars are credited, about one second into RewardPanelStart. RewardPanelOff does
    /// nothing until then and clears the flag when it closes the panel.
    /// </summary>
    bool isDelay;

    public AudioClip getStarSound;
    //Eff

    public Spine.Unity.SkeletonAnimation stageClear1;
    public Spine.Unity.SkeletonAnimation stageClear2;

    public GameObject stageClearEff1;
    public Spine.Unity.SkeletonAnimation stageClear3;
    public Spine.Unity.SkeletonAnimation stageClear4;

    public GameObject stageClearEff2;
    public Spine.Unity.SkeletonAnimation stageClear5;
    public Spine.Unity.SkeletonAnimation stageClear6;

    public GameObject stageClearEff3;
    public Spine.Unity.SkeletonAnimation stageClear7;
    public Spine.Unity.SkeletonAnimation stageClear8;

    public GameObject stageClearEff4;
    public Spine.Unity.SkeletonAnimation stageClear9;
    public Spine.Unity.SkeletonAnimation stageClear10;

    void Start()
    {
    }
    
    public IEnumerator RewardPanelStart(int star)
    {
        MainState.Instance.CanvasRenderChange(true);
        ReawedStarText.text = 0.ToString();
        rewardStarPanel.SetActive(true);

        // 별이펙트
        RewardEffectCreate();

        SoundManager.Instance.GamePlay(getStarSound);

        yield return new WaitForSeconds(0.5f);

        // Count runs as its own coroutine alongside the remaining wait, so the number climbs
        // during the next half second.
        StartCoroutine(Count(star));

        yield return new WaitForSeconds(0.5f);

        UserData.SetUserStar(star, true);

        isDelay = true;

        yield return 0;
    }

    public void RewardEffectCreate()
    {
        EffectStart("GetStar");
    }
    // 받은 별 개수 출력
    private IEnumerator Count(int star)
    {
        float current = 0;
        float time = 0.5f;
        // offset is stars per second for a 0.5-second count; for 20 stars it is 40, about 0.67 per
        // frame at 60 fps. The loop stops once current reaches star, and the text is then set to
        // the exact total. For 0 stars the loop is skipped and "+0" is shown.
        float offset = star / time;

        while (current < star)
        {
            current += offset * Time.deltaTime;
            ReawedStarText.text = "+" + ((int)current).ToString();
            yield return null;
        }
        current = star;
        ReawedStarText.text = "+" + ((int)current).ToString();
    }

    public void GiftButton()
    {
        int star = 0;
        // The int overload of Random.Range excludes its upper bound, so a gift gives 10 to 25
        // stars.
        star = Random.Range(10, 26);
        
        StartCoroutine(RewardPanelStart(star));
    }

    public void RewardPanelOff()
    {
        if (isDelay)
        {
            EffectEnd("GetStar");
            rewardStarPanel.SetActive(false);
            isDelay = false;
            MainState.Instance.CanvasRenderChange(false);
        }
    }

    public void  EffectCreate(GameObject effPos, GameObject effect)
    {
        GameObject EffPrefab = Instantiate(effect);
        // Setting transform.parent keeps the spawned effect's world position instead of moving it
        // to effPos.
        EffPrefab.transform.parent = effPos.transform;
    }
    public void ChapterBuyEffect()
    {

    }

    public void EffectStart(string type)
    {
        // A name with no match does nothing. StageClear1 and StageClear2 switch on the skeleton's
        // own object. The other names switch on a container and set two skeletons, one to
        // "animation" and one to "Rays". GetStar uses stageClearEff3 with skeletons 7 and 8, while
        // StageClear5 uses stageClearEff4 with skeletons 9 and 10.
        if(type == "StageClear1")
        {
            stageClear1.gameObject.SetActive(true);
            stageClear1.AnimationName = "animation";
        }

        if (type == "StageClear2")
        {
            stageClear2.gameObject.SetActive(true);
            stageClear2.AnimationName = "animation";
        }

        if (type == "StageClear3")
        {
            stageClearEff1.SetActive(true);
            stageClear3.AnimationName = "animation";
            stageClear4.AnimationName = "Rays";
        }

        if (type == "StageClear4")
        {
            stageClearEff2.SetActive(true);
            stageClear5.AnimationName = "animation";
            stageClear6.AnimationName = "Rays";
        }

        if (type == "StageClear5")
        {
            stageClearEff4.SetActive(true);
            stageClear9.AnimationName = "animation";
            stageClear10.AnimationName = "Rays";
        }

        if (type == "GetStar")
        {
            stageClearEff3.SetActive(true);
            stageClear7.AnimationName = "Rays";
            stageClear8.AnimationName = "animation";
        }

    }

    public void EffectEnd(string type)
    {
        // Each case acts only while its object is active, so ending an effect that is not showing
        // does nothing. The animation names are cleared before the object is switched off.
        if (type == "StageClear1" && stageClear1.gameObject.activeSelf)
        {
            stageClear1.AnimationName = null;
            stageClear1.gameObject.SetActive(false);
        }

        if (type == "StageClear2" && stageClear2.gameObject.activeSelf)
        {
            stageClear2.AnimationName = null;
            stageClear2.gameObject.SetActive(false);
        }

        if (type == "StageClear3" && stageClearEff1.activeSelf)
        {
            stageClear3.AnimationName = null;
            stageClear4.AnimationName = null;
            stageClearEff1.SetActive(false);
        }

        if (type == "StageClear4" && stageClearEff2.activeSelf)
        {
            stageClear5.AnimationName = null;
            stageClear6.AnimationName = null;
            stageClearEff2.SetActive(false);
        }

        if (type == "StageClear5" && stageClearEff4.activeSelf)
        {
            stageClear9.AnimationName = null;
            stageClear10.AnimationName = null;
            stageClearEff4.SetActive(false);
        }

        if (type == "GetStar" && stageClearEff3.activeSelf)
        {
            stageClear7.AnimationName = null;
            stageClear8.AnimationName = null;
            stageClearEff3.SetActive(false);
        }

    }
}
