/*
 * Drives the on-screen hints for tutorial stages 1 and 3: it shows and hides child panels under
 * tu_Objects and loops a pointing finger with LeanTween. It reacts to static events raised by
 * GamePlay, and each handler reads UserData.Instance.nowStage to pick which stage's hint to
 * change. In stage 1 the blocking overlay is hidden while a tile is held, and the whole hint ends
 * once a tile changes. In stage 3 the hint appears after a failed attempt in Base mode; its finger
 * stops when a tile changes, and its panels close when the stage is cleared. SetTutorialEnd and
 * TutorialSetting let other code end or start a stage directly.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TutorialStageManager : MonoBehaviour
{
    //tutorial objects
    [Header("Tutotial Objects")]
    public GameObject tu_Objects;
    public GameObject[] tu01_Objects;
    //touch_Finger rect transform
    public RectTransform tu01_Finger;
    public GameObject tu01_notTileObject;
    public RectTransform tu03_Finger;
    public GameObject tu03_Text;
    [Header("Base Magager")]
    public GamePlay gamePlayMgr;
    public MapInfoManager mapInfoMgr;

	// Use this for initialization
	void Start ()
    {
        // Handlers are added to static events and removed in OnDestroy.
        GamePlay.tu_TileDownEvent += TileDownEvent;
        GamePlay.tu_TileUpEvent += TileUpEvent;
        GamePlay.tu_TileChangeEvent += TileChangeEvent;
        GamePlay.tu_ClearEvent += ClearEvent;
        GamePlay.tu_FailEvent += FailEvent;

    }

    void OnDestroy()
    {
        // The events are static, so a destroyed manager that kept its handlers would still be
        // called by GamePlay.
        GamePlay.tu_TileDownEvent -= TileDownEvent;
        GamePlay.tu_TileUpEvent -= TileUpEvent;
        GamePlay.tu_TileChangeEvent -= TileChangeEvent;
        GamePlay.tu_ClearEvent -= ClearEvent;
        GamePlay.tu_FailEvent -= FailEvent;
    }

    public void SetTutorialEnd(int stage)
    {
        // SetTutorialEnd(1) does the same as a stage-1 tile change, and SetTutorialEnd(3) does the
        // same as a stage-3 clear.
        if (stage == 1)
        {
            StartCoroutine(Tutorial01_Animation(false));
            TutorialEnd();
        }
        else if (stage == 3)
        {
            TutorialEnd();
            tu03_Text.SetActive(false);
            StartCoroutine(Tutorial03_Animation(false));
        }
    }
    public void TutorialSetting(int tuCount)
    {
        //컬러, 2차, 3차 변환 튜토리얼
        if (tuCount == 1)
        {
            tu_Objects.SetActive(true);
            // The child index is tuCount - 1, so tuCount 1 opens the first child panel; other
            // counts do nothing here.
            tu_Objects.transform.GetChild(tuCount - 1).gameObject.SetActive(true);

            // Every stage-1 step object is hidden first and then only the first one is shown, so a
            // repeated call restarts from step one.
            for (int i = 0; i < tu01_Objects.Length; i++)
            {
                tu01_Objects[i].transform.gameObject.SetActive(false);
            }
            tu01_Objects[0].SetActive(true);
            
        }
    }

    public void TutorialEnd()
    {
        tu_Objects.SetActive(false);
        // The children are turned off as well as the parent, so the next activation of tu_Objects
        // shows no panel left over from before.
        for (int i = 0; i < tu_Objects.transform.childCount; i++)
        {
            tu_Objects.transform.GetChild(i).gameObject.SetActive(false);
        }

    }

    //tutorial Animation
    IEnumerator Tutorial01_Animation(bool isStart)
    {
        if (isStart)
        {
            yield return new WaitForSeconds(0.1f);

            // setLoopClamp slides the finger to (135, -49.2) over 1.5 s and restarts from its
            // start point each loop; that start is the (-165, -49.2) set by the stop branch.
            var move01 = LeanTween.move(tu01_Finger, new Vector3(135.0f, -49.2f, 0.0f), 1.5f).setLoopClamp();
        }
        else
        {
            yield return new WaitForSeconds(0.1f);
            // The loop tween is cancelled; the local position is then set by hand to the start
            // point.
            LeanTween.cancel(tu01_Finger.gameObject);
            tu01_Finger.localPosition = new Vector3(-165.0f, -49.2f, 0.0f);
        }
    }
    IEnumerator Tutorial03_Animation(bool isStart)
    {
        if (isStart)
        {
            yield return new WaitForSeconds(0.1f);
            // The finger becomes visible only after the 0.1 s wait, and the stop branch hides it,
            // so it is shown only while its loop runs.
            tu03_Finger.gameObject.SetActive(true);
            var move01 = LeanTween.move(tu03_Finger, new Vector3(87.0f, -200.0f, 0.0f), 1.5f).setLoopClamp();

        }
        else
        {
            // The finger is hidden before the 0.1 s wait, so it vanishes at once while the tween
            // is cancelled afterwards.
            tu03_Finger.gameObject.SetActive(false);
            yield return new WaitForSeconds(0.1f);
            LeanTween.cancel(tu03_Finger.gameObject);
            // After the reset, the next loop runs from (87, 89) down to (87, -200).
            tu03_Finger.localPosition = new Vector3(87.0f, 89.0f, 0.0f);
        }
    }

    public void Tu01_3Start()
    {
        StartCoroutine(Tutorial01_Animation(true));
        // The overlay appears together with the finger. In stage 1, TileDownEvent hides it while a
        // tile is pressed and TileUpEvent shows it again.
        tu01_notTileObject.SetActive(true);
    }
    void TileDownEvent()
    {
        if (UserData.Instance.nowStage == 1)
        {
            tu01_notTileObject.SetActive(false);
        }
    }
    void TileUpEvent()
    {
        if (UserData.Instance.nowStage == 1)
        {
            tu01_notTileObject.SetActive(true);
        }
    }

    void TileChangeEvent()
    {
        if (UserData.Instance.nowStage == 3)
        {
            // In stage 3 a tile change only stops and hides the finger; the panel and text stay
            // until the stage is cleared.
            StartCoroutine(Tutorial03_Animation(false));
        }
        else if (UserData.Instance.nowStage == 1)
        {
            StartCoroutine(Tutorial01_Animation(false));
            TutorialEnd();
        }
    }
    public void ClearEvent()
    {
        // Clearing stage 1 leaves the tutorial objects as they are.
        if (UserData.Instance.nowStage == 1)
        {
        }
        else if (UserData.Instance.nowStage == 3)
        {
            TutorialEnd();
            tu03_Text.SetActive(false);
            StartCoroutine(Tutorial03_Animation(false));
        }
    }

    void FailEvent()
    {

        // The stage-3 hint reappears only after a failed attempt in Base mode. It opens child
        // index 3 of tu_Objects, shows the text and starts the looping finger.
        if (mapInfoMgr.mode == MapInfoManager.Mode.Base)
        {
            if (UserData.Instance.nowStage == 3)
            {
                tu_Objects.SetActive(true);
                tu_Objects.transform.GetChild(3).gameObject.SetActive(true);
                tu03_Text.SetActive(true);
                StartCoroutine(Tutorial03_Animation(true));
            }
        }
    }
}
