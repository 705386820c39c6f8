/*
 * Starts the tile animations for the board of the current size and shakes a panel after a failed
 * move. TileAnimation runs a coroutine that raises AnimationStart, then calls TileAnimationStart
 * on each child of the grid chosen by panel_Size (1 to 5) whose tile type is not NONE, then raises
 * AnimationEnd. Update shakes camTransform[panel_Size - 1] while IsFail is set and shake counts
 * down, then puts the transform back and clears IsFail. Both events are static and shared by every
 * instance.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class TileEffect : MonoBehaviour {
    public enum TestAnimation { Base, AllScale, Svale, BaseAllScale, BaseScale }
    public delegate void TileAnimationStart();
    /// <summary>
    /// Static, so subscribers hear from every TileEffect; it fires before any tile is started.
    /// </summary>
    public static event TileAnimationStart AnimationStart;
    public delegate void TileAnimationEnd();
    /// <summary>
    /// It fires in the same frame, right after every start call returns, rather than when the tile
    /// animations finish.
    /// </summary>
    public static event TileAnimationEnd AnimationEnd;
    /// <summary>
    /// There is one tile grid for each panel_Size from 1 to 5, and each child whose type is not
    /// NONE must carry a TileAnimation.
    /// </summary>
    public GameObject SixToEight;
    public GameObject SevenToNine;
    public GameObject EightToTen;
    public GameObject TenToTwelve;
    public GameObject TwelveToForteen;
    /// <summary>
    /// A 1-based size that picks the grid in Animation and the shaken transform
    /// camTransform[panel_Size - 1]; any value outside 1 to 5 animates no tiles.
    /// </summary>
    public int panel_Size;

    public Transform[] camTransform;

    /// <summary>
    /// The remaining shake, lowered each frame by Time.deltaTime times decreaseFactor; set it above
    /// 0 together with IsFail to start a shake.
    /// </summary>
    public float shake;
    /// <summary>
    /// A single rest position shared by every entry of camTransform.
    /// </summary>
    Vector3 originalPos;

    public bool IsFail;

    public float resetTime;

    /// <summary>
    /// The radius of the random offset; each frame places the panel at a random point within this
    /// distance of originalPos.
    /// </summary>
    public float shakeAmount = 0.7f;
    public float decreaseFactor = 1.0f;

    public float[] _time;
    public TestAnimation testAni;
    void Awake()
    {
        // Empty slots fall back to this object's own Transform, so Update always has something to
        // move.
        for(int i = 0; i < camTransform.Length; i++)
        {
            if (camTransform[i] == null)
            {
                camTransform[i] = GetComponent(typeof(Transform)) as Transform;
            }
        }
    }
    private void OnEnable()
    {
        // Each pass overwrites originalPos, so only the last entry's position as it was when the
        // object was enabled is kept, and every shake centers on and returns to that point.
        for (int i = 0; i < camTransform.Length; i++)
        {
            originalPos = camTransform[i].localPosition;
        }
    }

    private void Update()
    {
        // If shake is already 0 when IsFail is set, the first frame just snaps back and clears the
        // flag.
        if (IsFail == true)
        {
            if (shake > 0)
            {
                camTransform[panel_Size - 1].localPosition = originalPos + Random.insideUnitSphere * shakeAmount;

                // With shake 0.5 and decreaseFactor 1 at 60 fps, shake drops about 0.0167 per
                // frame, which gives roughly 30 frames of shaking.
                shake -= Time.deltaTime * decreaseFactor;
            }
            else
            {
                shake = 0f;
                // Restoring the position and clearing IsFail stops later frames from touching the
                // transform.
                camTransform[panel_Size - 1].localPosition = originalPos;

                IsFail = false;
            }
       
        }
      
    }

    public void TileAnimation()
    {
        StartCoroutine(Animation());
    }

    IEnumerator Animation()
    {
        // A static event with no subscribers is null, so it is checked before being raised.
        if (AnimationStart != null)
        {
            AnimationStart();
        }

        // Only one grid is walked per call, and children with neither tile component are skipped.
        if (panel_Size == 1)
        {
            
                for (int j = 0; j < SixToEight.transform.childCount; j++)
                {

                    // A child with Main_TileType is judged by that alone, and User_TileType is
                    // only checked when Main_TileType is missing.
                    if (SixToEight.transform.GetChild(j).GetComponent<Main_TileType>() != null)
                    {
                        if (SixToEight.transform.GetChild(j).GetComponent<Main_TileType>().tileType != Main_TileType.Type.NONE)
                        {
                            SixToEight.transform.GetChild(j).GetComponent<TileAnimation>().TileAnimationStart();
                        }
                    }
                    else if (SixToEight.transform.GetChild(j).GetComponent<User_TileType>() != null)
                    {
                        if (SixToEight.transform.GetChild(j).GetComponent<User_TileType>().tileType != User_TileType.Type.NONE) { SixToEight.transform.GetChild(j).GetComponent<TileAnimation>().TileAnimationStart();}
                    }
                }
            
        }
        else if (panel_Size == 2)
        {

                for (int j = 0; j < SevenToNine.transform.childCount; j++)
                {

                    if (SevenToNine.transform.GetChild(j).GetComponent<Main_TileType>() != null)
                    {
                        if ((SevenToNine.transform.GetChild(j).GetComponent<Main_TileType>().tileType) != Main_TileType.Type.NONE)
                        {
                            SevenToNine.transform.GetChild(j).GetComponent<TileAnimation>().TileAnimationStart();
                        }
                    }
                    else if (SevenToNine.transform.GetChild(j).GetComponent<User_TileType>() != null)
                    {
                        if ((SevenToNine.transform.GetChild(j).GetComponent<User_TileType>().tileType) != User_TileType.Type.NONE) { SevenToNine.transform.GetChild(j).GetComponent<TileAnimation>().TileAnimationStart(); }
                    }
                }
            
        }
        else if (panel_Size == 3)
        {
            for (int j = 0; j < EightToTen.transform.childCount; j++)
            {

                if (EightToTen.transform.GetChild(j).GetComponent<Main_TileType>() != null)
                {
                    if ((EightToTen.transform.GetChild(j).GetComponent<Main_TileType>().tileType) != Main_TileType.Type.NONE)
                    {
                        EightToTen.transform.GetChild(j).GetComponent<TileAnimation>().TileAnimationStart();
                    }
                }
                else if (EightToTen.transform.GetChild(j).GetComponent<User_TileType>() != null)
                {
                    if ((EightToTen.transform.GetChild(j).GetComponent<User_TileType>().tileType) != User_TileType.Type.NONE) { EightToTen.transform.GetChild(j).GetComponent<TileAnimation>().TileAnimationStart(); }
                }
            }
        }
        else if (panel_Size == 4)
        {
            for (int j = 0; j < TenToTwelve.transform.childCount; j++)
            {

                if (TenToTwelve.transform.GetChild(j).GetComponent<Main_TileType>() != null)
                {
                    if ((TenToTwelve.transform.GetChild(j).GetComponent<Main_TileType>().tileType) != Main_TileType.Type.NONE)
                    {
                        TenToTwelve.transform.GetChild(j).GetComponent<TileAnimation>().TileAnimationStart();
                    }
                }
                else if (TenToTwelve.transform.GetChild(j).GetComponent<User_TileType>() != null)
                {
                    if ((TenToTwelve.transform.GetChild(j).GetComponent<User_TileType>().tileType) != User_TileType.Type.NONE) { TenToTwelve.transform.GetChild(j).GetComponent<TileAnimation>().TileAnimationStart(); }
                }
            }
        }
        else if (panel_Size == 5)
        {
            for (int j = 0; j < TwelveToForteen.transform.childCount; j++)
            {

                if (TwelveToForteen.transform.GetChild(j).GetComponent<Main_TileType>() != null)
                {
                    if ((TwelveToForteen.transform.GetChild(j).GetComponent<Main_TileType>().tileType) != Main_TileType.Type.NONE)
                    {
                        TwelveToForteen.transform.GetChild(j).GetComponent<TileAnimation>().TileAnimationStart();
                    }
                }
                else if (TwelveToForteen.transform.GetChild(j).GetComponent<User_TileType>() != null)
                {
                    if ((TwelveToForteen.transform.GetChild(j).GetComponent<User_TileType>().tileType) != User_TileType.Type.NONE) { TwelveToForteen.transform.GetChild(j).GetComponent<TileAnimation>().TileAnimationStart(); }
                }
            }
        }

        if (AnimationEnd != null)
        {
            AnimationEnd();
        }
        // All the work runs as soon as the coroutine starts, and this single yield only lets it
        // end a frame later.
        yield return 0;
    }

}
