/*
 * Animates the switch between the title screen and the chapter screen with LeanTween. SceneChange
 * starts StarButtonMove, which slides and fades the title elements out, and StartChapter, which
 * swaps the panels, slides the chapter elements in and has chaterMgr set up its stages and
 * objects. SceneChangeChapterToTitle runs CloseChapter and StartTitle, the reverse pair. Each pair
 * runs side by side from the same frame, with WaitForSeconds staggering the steps, and the
 * setSpriteAlpha methods are the per-frame callbacks of the alpha tweens.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TitleSceneChange : MonoBehaviour
{

    /// <summary>
    /// Called three times: StageClearSetting before the panels swap, ChapterObjectSetting once the
    /// chapter has slid in, and ChapterObjectClose while it slides out.
    /// </summary>
    public ChapterManager chaterMgr;



    /// <summary>
    /// Title elements by fixed index, so at least 15 entries are needed; 1 must hold a Text, 0, 2,
    /// 3, 5–8, 12 and 13 an Image, and 0 and 14 an Animator.
    /// </summary>
    public GameObject[] TitleObj;


    /// <summary>
    /// Chapter elements by fixed index, at least 13 entries; 4 must hold an Image and 5 a Text for
    /// the fade callbacks.
    /// </summary>
    public GameObject[] AppearChapterObj;

    public GameObject TitlePanel;       // 타이틀이 안보이게할 창
    public GameObject ChapterPanel;     // 타이틀이 보이게할 창

    /// <summary>
    /// IsActive and IsClose block a second press while their transition is still running. Each is
    /// cleared only by its own coroutine, so the two flags are independent.
    /// </summary>
    bool IsActive;
    bool IsClose;




    /// <summary>
    /// IsActive stays set until StartChapter ends, 0 + 0.4 + 0.2 + 0.5 = 1.1 s after the press plus
    /// a frame, so repeated presses in that window are ignored.
    /// </summary>
    public void SceneChange()
    {
        if (!IsActive)
        {
            IsActive = true;
            // Nothing on the SceneChange path turns this Animator back on.
            TitleObj[0].GetComponent<Animator>().enabled = false;
            StartCoroutine(StarButtonMove());
            StartCoroutine(StartChapter());

            TitleObj[14].GetComponent<Animator>().enabled = false;


        }




    }

    /// <summary>
    /// IsClose is cleared inside StartTitle after 1 + 0.1 + 0.1 + 0.05 + 3 × 0.03 = 1.34 s, while
    /// the title tweens are still running, so a second close is accepted from then on.
    /// </summary>
    public void SceneChangeChapterToTitle()
    {
        if (!IsClose)
        {
            IsClose = true;
            StartCoroutine(CloseChapter());
            StartCoroutine(StartTitle());

            // TitleObj[0]'s Animator comes back at the end of StartTitle, once its tweens are done.
            TitleObj[14].SetActive(false);
            // TitleObj[14] is hidden at once, before the chapter starts sliding out, and its
            // Animator is re-enabled while the object stays inactive.
            TitleObj[14].GetComponent<Animator>().enabled = true;
        }

    }











    /// <summary>
    /// Every tween here starts without being awaited; the waits only stagger start times, so the
    /// coroutine ends after 0.1 + 0.1 + 0.05 + 3 × 0.03 = 0.34 s while the last 0.8 s moves run
    /// until about 1.14 s.
    /// </summary>
    public IEnumerator StarButtonMove()
    {
        // Each element keeps its current y and moves to x = -1200 over 0.8 s, while its alpha goes
        // 1→0 in 0.6 s, so it is transparent before it stops; StartTitle brings x back to 0.6,
        // -57.4, 0 and 0 for TitleObj[0] to [3].
        LeanTween.move(TitleObj[0].GetComponent<RectTransform>(), new Vector3(-1200, TitleObj[0].GetComponent<RectTransform>().localPosition.y), 0.8f).setEase(LeanTweenType.easeInOutSine);
        LeanTween.value(TitleObj[0], setSpriteAlpha0, 1, 0, 0.6f);

        LeanTween.move(TitleObj[1].GetComponent<RectTransform>(), new Vector3(-1200, TitleObj[1].GetComponent<RectTransform>().localPosition.y), 0.8f).setEase(LeanTweenType.easeInOutSine);
        LeanTween.value(TitleObj[1], setSpriteAlpha1, 1, 0, 0.6f);
        yield return new WaitForSeconds(0.1f);


        LeanTween.move(TitleObj[2].GetComponent<RectTransform>(), new Vector3(-1200, TitleObj[2].GetComponent<RectTransform>().localPosition.y), 0.8f).setEase(LeanTweenType.easeInOutSine);
        LeanTween.value(TitleObj[2], setSpriteAlpha2, 1, 0, 0.6f);
        yield return new WaitForSeconds(0.1f);

        LeanTween.move(TitleObj[3].GetComponent<RectTransform>(), new Vector3(-1200, TitleObj[3].GetComponent<RectTransform>().localPosition.y), 0.8f).setEase(LeanTweenType.easeInOutSine);
        LeanTween.value(TitleObj[3], setSpriteAlpha3, 1, 0, 0.6f);



        // TitleObj[12] and [13] start in the same step as TitleObj[3] and rise to y = 278.2 in
        // 0.25 s and 0.3 s, faster than the rest; StartTitle returns them to y = 167.
        LeanTween.move(TitleObj[12].GetComponent<RectTransform>(), new Vector3(TitleObj[12].GetComponent<RectTransform>().localPosition.x, 278.2f), 0.25f).setEase(LeanTweenType.easeInOutSine);
        LeanTween.value(TitleObj[12], setSpriteAlpha22, 1, 0, 0.2f);


        LeanTween.move(TitleObj[13].GetComponent<RectTransform>(), new Vector3(TitleObj[13].GetComponent<RectTransform>().localPosition.x, 278.2f), 0.3f).setEase(LeanTweenType.easeInOutSine);
        LeanTween.value(TitleObj[13], setSpriteAlpha23, 1, 0, 0.25f);







        yield return new WaitForSeconds(0.05f);





        // TitleObj[5] to [8] drop to y = -400, each starting 0.03 s after the previous one; their
        // resting y in StartTitle is -273.4.
        LeanTween.move(TitleObj[5].GetComponent<RectTransform>(), new Vector3(TitleObj[5].GetComponent<RectTransform>().localPosition.x, -400), 0.8f).setEase(LeanTweenType.easeInOutSine);
        LeanTween.value(TitleObj[5], setSpriteAlpha5, 1, 0, 0.5f);
        yield return new WaitForSeconds(0.03f);



        LeanTween.move(TitleObj[6].GetComponent<RectTransform>(), new Vector3(TitleObj[6].GetComponent<RectTransform>().localPosition.x, -400), 0.8f).setEase(LeanTweenType.easeInOutSine);
        LeanTween.value(TitleObj[6], setSpriteAlpha6, 1, 0, 0.5f);
        yield return new WaitForSeconds(0.03f);



        LeanTween.move(TitleObj[7].GetComponent<RectTransform>(), new Vector3(TitleObj[7].GetComponent<RectTransform>().localPosition.x, -400), 0.8f).setEase(LeanTweenType.easeInOutSine);
        LeanTween.value(TitleObj[7], setSpriteAlpha7, 1, 0, 0.5f);
        yield return new WaitForSeconds(0.03f);


        LeanTween.move(TitleObj[8].GetComponent<RectTransform>(), new Vector3(TitleObj[8].GetComponent<RectTransform>().localPosition.x, -400), 0.8f).setEase(LeanTweenType.easeInOutSine);
        LeanTween.value(TitleObj[8], setSpriteAlpha8, 1, 0, 0.5f);





        // TitleObj[9] to [11] leave by movement alone, without a fade, and return to y = 563.5 and
        // x = -432.8 in StartTitle.
        LeanTween.move(TitleObj[9].GetComponent<RectTransform>(), new Vector3(TitleObj[9].GetComponent<RectTransform>().localPosition.x, 1000), 0.8f).setEase(LeanTweenType.easeInOutSine);
        LeanTween.move(TitleObj[10].GetComponent<RectTransform>(), new Vector3(TitleObj[10].GetComponent<RectTransform>().localPosition.x, 1000), 0.8f).setEase(LeanTweenType.easeInOutSine);
        LeanTween.move(TitleObj[11].GetComponent<RectTransform>(), new Vector3(-1000, TitleObj[11].GetComponent<RectTransform>().localPosition.y), 0.8f).setEase(LeanTweenType.easeInOutSine);

    }





    /// <summary>
    /// Targets here are the chapter layout's resting positions; CloseChapter sends the same
    /// elements to y = 1300, x = -1000, y = 470 or x = 1000.
    /// </summary>
    public IEnumerator StartChapter()
    {
        Debug.Log("챕터 시작!!");

        

        // Runs before ChapterPanel is switched on below.
        chaterMgr.StageClearSetting();       // 스테이지 클리어 활성화 세팅

        // WaitForSeconds(0) still yields, so the panel swap lands on a later frame than
        // StageClearSetting, after the title exit tweens have started.
        yield return new WaitForSeconds(0f);



        TitlePanel.SetActive(false);
        ChapterPanel.SetActive(true);






        LeanTween.move(AppearChapterObj[0].GetComponent<RectTransform>(), new Vector3(AppearChapterObj[0].GetComponent<RectTransform>().localPosition.x, 588.6f), 0.7f).setEase(LeanTweenType.easeInOutSine);
        LeanTween.move(AppearChapterObj[1].GetComponent<RectTransform>(), new Vector3(AppearChapterObj[1].GetComponent<RectTransform>().localPosition.x, 588.6f), 0.75f).setEase(LeanTweenType.easeInOutSine);


        LeanTween.move(AppearChapterObj[2].GetComponent<RectTransform>(), new Vector3(-283, AppearChapterObj[2].GetComponent<RectTransform>().localPosition.y), 0.6f).setEase(LeanTweenType.easeInOutSine);

        LeanTween.move(AppearChapterObj[3].GetComponent<RectTransform>(), new Vector3(-259.2f, AppearChapterObj[3].GetComponent<RectTransform>().localPosition.y), 0.65f).setEase(LeanTweenType.easeInOutSine);
        // The second group starts 0.4 s after the first; [10] takes 0.3 s and arrives before [11]
        // and [12], which take 0.6 s.
        yield return new WaitForSeconds(0.4f);


        LeanTween.move(AppearChapterObj[4].GetComponent<RectTransform>(), new Vector3(AppearChapterObj[4].GetComponent<RectTransform>().localPosition.x, 400), 0.6f).setEase(LeanTweenType.easeInOutSine);
        LeanTween.value(AppearChapterObj[4], setSpriteAlpha9, 0, 1, 0.4f);

        LeanTween.value(AppearChapterObj[5], setSpriteAlpha10, 0, 1, 0.6f);



      
        LeanTween.move(AppearChapterObj[11].GetComponent<RectTransform>(), new Vector3(0, AppearChapterObj[11].GetComponent<RectTransform>().localPosition.y), 0.6f).setEase(LeanTweenType.easeInOutSine);

        LeanTween.move(AppearChapterObj[10].GetComponent<RectTransform>(), new Vector3(312, AppearChapterObj[10].GetComponent<RectTransform>().localPosition.y), 0.3f).setEase(LeanTweenType.easeInOutSine);


        LeanTween.move(AppearChapterObj[12].GetComponent<RectTransform>(), new Vector3(284.3f, AppearChapterObj[12].GetComponent<RectTransform>().localPosition.y), 0.6f).setEase(LeanTweenType.easeInOutSine);


        yield return new WaitForSeconds(0.2f);

        // Called 0.6 s after the panel swap, while the second group still has about 0.4 s of
        // movement left.
        chaterMgr.ChapterObjectSetting();           // 챕터 활성화 매니 저 세팅




        yield return new WaitForSeconds(0.5f);

        // IsActive is cleared only here; coroutines stop when this GameObject is deactivated, and
        // SceneChange then stays blocked.
        IsActive = false; //중복 방지 효과
    }



    /// <summary>
    /// Starts moving 0.2 s after the press; the first group ends by 0.65 s and the second by 0.8 s,
    /// before StartTitle hides ChapterPanel at 1 s.
    /// </summary>
    IEnumerator CloseChapter()
    {
        yield return new WaitForSeconds(0.2f);


        LeanTween.move(AppearChapterObj[0].GetComponent<RectTransform>(), new Vector3(AppearChapterObj[0].GetComponent<RectTransform>().localPosition.x, 1300), 0.4f).setEase(LeanTweenType.easeInOutSine);
        LeanTween.move(AppearChapterObj[1].GetComponent<RectTransform>(), new Vector3(AppearChapterObj[1].GetComponent<RectTransform>().localPosition.x, 1300), 0.45f).setEase(LeanTweenType.easeInOutSine);


        LeanTween.move(AppearChapterObj[2].GetComponent<RectTransform>(), new Vector3(-1000, AppearChapterObj[2].GetComponent<RectTransform>().localPosition.y), 0.4f).setEase(LeanTweenType.easeInOutSine);

        LeanTween.move(AppearChapterObj[3].GetComponent<RectTransform>(), new Vector3(-1000, AppearChapterObj[3].GetComponent<RectTransform>().localPosition.y), 0.45f).setEase(LeanTweenType.easeInOutSine);
        yield return new WaitForSeconds(0.2f);


        // AppearChapterObj[4] goes up to y = 470 while fading out, so its next entry in
        // StartChapter slides it down to 400.
        LeanTween.move(AppearChapterObj[4].GetComponent<RectTransform>(), new Vector3(AppearChapterObj[4].GetComponent<RectTransform>().localPosition.x, 470), 0.4f).setEase(LeanTweenType.easeInOutSine);
        LeanTween.value(AppearChapterObj[4], setSpriteAlpha9, 1, 0, 0.3f);

        LeanTween.value(AppearChapterObj[5], setSpriteAlpha10, 1, 0, 0.4f);




        LeanTween.move(AppearChapterObj[11].GetComponent<RectTransform>(), new Vector3(1000, AppearChapterObj[11].GetComponent<RectTransform>().localPosition.y), 0.3f).setEase(LeanTweenType.easeInOutSine);

        LeanTween.move(AppearChapterObj[10].GetComponent<RectTransform>(), new Vector3(1000, AppearChapterObj[10].GetComponent<RectTransform>().localPosition.y), 0.3f).setEase(LeanTweenType.easeInOutSine);


        LeanTween.move(AppearChapterObj[12].GetComponent<RectTransform>(), new Vector3(1000, AppearChapterObj[12].GetComponent<RectTransform>().localPosition.y), 0.3f).setEase(LeanTweenType.easeInOutSine);




        // Called in the same frame the second group starts, about 0.4 s after the press, while
        // those tweens are still running.
        chaterMgr.ChapterObjectClose();


    }



    /// <summary>
    /// The first 1 s wait covers CloseChapter, whose tweens end by about 0.8 s, before the panels
    /// swap back.
    /// </summary>
    IEnumerator StartTitle()
    {

        yield return new WaitForSeconds(1f);


        ChapterPanel.SetActive(false);
        TitlePanel.SetActive(true);



        // Alpha tweens here run 0→1, the reverse of StarButtonMove, and the x and y targets are
        // the title layout's resting positions.
        LeanTween.move(TitleObj[0].GetComponent<RectTransform>(), new Vector3(0.6f, TitleObj[0].GetComponent<RectTransform>().localPosition.y), 0.8f).setEase(LeanTweenType.easeInOutSine);
        LeanTween.value(TitleObj[0], setSpriteAlpha0, 0, 1, 0.6f);

        LeanTween.move(TitleObj[1].GetComponent<RectTransform>(), new Vector3(-57.4f, TitleObj[1].GetComponent<RectTransform>().localPosition.y), 0.8f).setEase(LeanTweenType.easeInOutSine);
        LeanTween.value(TitleObj[1], setSpriteAlpha1, 0, 1, 0.6f);
        yield return new WaitForSeconds(0.1f);


        LeanTween.move(TitleObj[2].GetComponent<RectTransform>(), new Vector3(0, TitleObj[2].GetComponent<RectTransform>().localPosition.y), 0.8f).setEase(LeanTweenType.easeInOutSine);
        LeanTween.value(TitleObj[2], setSpriteAlpha2, 0, 1, 0.6f);
        yield return new WaitForSeconds(0.1f);

        LeanTween.move(TitleObj[3].GetComponent<RectTransform>(), new Vector3(0, TitleObj[3].GetComponent<RectTransform>().localPosition.y), 0.8f).setEase(LeanTweenType.easeInOutSine);
        LeanTween.value(TitleObj[3], setSpriteAlpha3, 0, 1, 0.6f);


        yield return new WaitForSeconds(0.05f);


        LeanTween.move(TitleObj[5].GetComponent<RectTransform>(), new Vector3(TitleObj[5].GetComponent<RectTransform>().localPosition.x, -273.4f), 0.8f).setEase(LeanTweenType.easeInOutSine);
        LeanTween.value(TitleObj[5], setSpriteAlpha5, 0, 1, 0.5f);
        yield return new WaitForSeconds(0.03f);



        LeanTween.move(TitleObj[6].GetComponent<RectTransform>(), new Vector3(TitleObj[6].GetComponent<RectTransform>().localPosition.x, -273.4f), 0.8f).setEase(LeanTweenType.easeInOutSine);
        LeanTween.value(TitleObj[6], setSpriteAlpha6, 0, 1, 0.5f);
        yield return new WaitForSeconds(0.03f);



        LeanTween.move(TitleObj[7].GetComponent<RectTransform>(), new Vector3(TitleObj[7].GetComponent<RectTransform>().localPosition.x, -273.4f), 0.8f).setEase(LeanTweenType.easeInOutSine);
        LeanTween.value(TitleObj[7], setSpriteAlpha7, 0, 1, 0.5f);
        yield return new WaitForSeconds(0.03f);


        LeanTween.move(TitleObj[8].GetComponent<RectTransform>(), new Vector3(TitleObj[8].GetComponent<RectTransform>().localPosition.x, -273.4f), 0.8f).setEase(LeanTweenType.easeInOutSine);
        LeanTween.value(TitleObj[8], setSpriteAlpha8, 0, 1, 0.5f);




        LeanTween.move(TitleObj[9].GetComponent<RectTransform>(), new Vector3(TitleObj[9].GetComponent<RectTransform>().localPosition.x, 563.5f), 0.8f).setEase(LeanTweenType.easeInOutSine);
        LeanTween.move(TitleObj[10].GetComponent<RectTransform>(), new Vector3(TitleObj[10].GetComponent<RectTransform>().localPosition.x, 563.5f), 0.8f).setEase(LeanTweenType.easeInOutSine);
        LeanTween.move(TitleObj[11].GetComponent<RectTransform>(), new Vector3(-432.8f, TitleObj[11].GetComponent<RectTransform>().localPosition.y), 0.8f).setEase(LeanTweenType.easeInOutSine);

        // TitleObj[12] and [13] start last here, whereas in StarButtonMove they leave together
        // with TitleObj[3].
        LeanTween.move(TitleObj[12].GetComponent<RectTransform>(), new Vector3(TitleObj[12].GetComponent<RectTransform>().localPosition.x, 167), 0.3f).setEase(LeanTweenType.easeInOutSine);
        LeanTween.value(TitleObj[12], setSpriteAlpha22, 0, 1, 0.25f);


        LeanTween.move(TitleObj[13].GetComponent<RectTransform>(), new Vector3(TitleObj[13].GetComponent<RectTransform>().localPosition.x, 167), 0.4f).setEase(LeanTweenType.easeInOutSine);
        LeanTween.value(TitleObj[13], setSpriteAlpha23, 0, 1, 0.3f);



        IsClose = false; //중복 방지 효과

        // TitleObj[0]'s 0.8 s return tween ends 0.46 s later; then its Animator runs again, unless
        // the title is already leaving.
        yield return new WaitForSeconds(0.5f);
        if (!IsActive) TitleObj[0].GetComponent<Animator>().enabled = true;
    }




















    /// <summary>
    /// Each alpha setter rebuilds the colour as white with the given alpha, so any RGB tint on the
    /// element is replaced on every tween frame.
    /// </summary>
    public void setSpriteAlpha0(float val)
    {
        TitleObj[0].GetComponent<Image>().color = new Color(1, 1, 1, val);
    }
    
    /// <summary>
    /// Reads a Text rather than an Image, as does setSpriteAlpha10.
    /// </summary>
    public void setSpriteAlpha1(float val)
    {
        TitleObj[1].GetComponent<Text>().color = new Color(1, 1, 1, val);
    }
    
    public void setSpriteAlpha2(float val)
    {
        TitleObj[2].GetComponent<Image>().color = new Color(1, 1, 1, val);
    }
    public void setSpriteAlpha3(float val)
    {
        TitleObj[3].GetComponent<Image>().color = new Color(1, 1, 1, val);
    }
    public void setSpriteAlpha4(float val)
    {
        TitleObj[4].GetComponent<Image>().color = new Color(1, 1, 1, val);
    }
    public void setSpriteAlpha5(float val)
    {
        TitleObj[5].GetComponent<Image>().color = new Color(1, 1, 1, val);
    }
    public void setSpriteAlpha6(float val)
    {
        TitleObj[6].GetComponent<Image>().color = new Color(1, 1, 1, val);
    }
    public void setSpriteAlpha7(float val)
    {
        TitleObj[7].GetComponent<Image>().color = new Color(1, 1, 1, val);
    }
    public void setSpriteAlpha8(float val)
    {
        TitleObj[8].GetComponent<Image>().color = new Color(1, 1, 1, val);
    }






    

    /// <summary>
    /// Drives AppearChapterObj[4]: 0→1 in StartChapter and 1→0 in CloseChapter.
    /// </summary>
    public void setSpriteAlpha9(float val)      // 챕터 창에서 쓰는 거
    {
        AppearChapterObj[4].GetComponent<Image>().color = new Color(1, 1, 1, val);        
    }
    public void setSpriteAlpha10(float val)
    {
        AppearChapterObj[5].GetComponent<Text>().color = new Color(1, 1, 1, val);
    }


    public void setSpriteAlpha11(float val)
    {
        AppearChapterObj[6].GetComponent<Image>().color = new Color(1, 1, 1, val);
    }
    public void setSpriteAlpha12(float val)
    {
        AppearChapterObj[7].GetComponent<Image>().color = new Color(1, 1, 1, val);
    }
    public void setSpriteAlpha13(float val)
    {
        AppearChapterObj[8].GetComponent<Image>().color = new Color(1, 1, 1, val);
    }









    /// <summary>
    /// Setter numbers don't follow array indexes: 22 and 23 drive TitleObj[12] and [13].
    /// </summary>
    public void setSpriteAlpha22(float val)
    {
        TitleObj[12].GetComponent<Image>().color = new Color(1, 1, 1, val);
    }
    public void setSpriteAlpha23(float val)
    {
        TitleObj[13].GetComponent<Image>().color = new Color(1, 1, 1, val);
    }







}
