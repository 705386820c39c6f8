/*
 * Scrolls UI background panels downward every frame by Y_Speed local units and wraps each one from
 * the bottom back to the top, so a few panels tile an endless vertical scroll.
 */
using UnityEngine;

public class BackGround_Scroll : MonoBehaviour {
    /// <summary>
    /// Test_Scroll_스크립트입니다.
    /// </summary>
    public GameObject[] BG;
    /// <summary>
    /// Gets each panel's y after the move and needs at least as many entries as BG.
    /// </summary>
    public float[] Y_Pos;
    public float Y_Speed = 0.2f;
    // Update is called once per frame
    void Update () {
        //Background
        for (int i = 0; i < BG.Length; i++)
        {
            BG[i].GetComponent<RectTransform>().localPosition = new Vector3(0, BG[i].GetComponent<RectTransform>().localPosition.y - Y_Speed, 0);
            Y_Pos[i] = BG[i].GetComponent<RectTransform>().localPosition.y;
            // A panel at y -1294.9 with speed 0.2 reaches -1295.1 and jumps to 1295, with x forced
            // to 0.
            if (Y_Pos[i] <= -1295)
            {
                BG[i].GetComponent<RectTransform>().localPosition = new Vector3(0, 1295, 0);
            }
        }
        //Background
    }
}
