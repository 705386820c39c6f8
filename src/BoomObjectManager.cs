/*
 * Spawns bursts of star objects under this transform, each tinted with one of three colors. Each
 * burst waits 0.3 seconds, then creates Max copies of the BoomObject prefab, parents and resets
 * each one, and hands it its index so that neighbors fly to opposite sides. A new burst is started
 * only when IsStartBoom is false, and the flag is set again right away.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BoomObjectManager : MonoBehaviour
{
    //★ 상품 화면 별 생성에 쓰이는 스크립트입니다.
    public GameObject BoomObject;
    Color col1, col2, col3;
    int RanColor;
    /// <summary>
    /// Number of stars created in each burst.
    /// </summary>
    public int Max = 30;
    /// <summary>
    /// Set to false from outside to start another burst on the next frame.
    /// </summary>
    public bool IsStartBoom = false;

    // Use this for initialization
    void Start()
    {
        col1 = new Color(1f, 1f, 0f);
        col2 = new Color(0.9f, 0.3f, 0.3f);
        col3 = new Color(1f, 1f, 1f);

        StartBoomObject();
        // The first burst is Start's; Update makes the next one once IsStartBoom is cleared.
        IsStartBoom = true;
    }
    void Update()
    {
        if(IsStartBoom==false)
        {
            StartBoomObject();
            IsStartBoom = true;
        }
    }
    public void StartBoomObject()
    {
        StartCoroutine(StartBoomObject1());
    }
    IEnumerator StartBoomObject1()
    {
        yield return new WaitForSeconds(0.3f);
        for (int i = 0; i < Max; i++)
        {
            GameObject go = GameObject.Instantiate(this.BoomObject);
            // The integer Range excludes 3, so each star gets 0, 1 or 2, one of col1, col2 or col3
            // with equal chance.
            RanColor = Random.Range(0, 3);
            if (RanColor == 0)
            {
                go.GetComponent<Image>().color = col1;
            }
            else if (RanColor == 1)
            {
                go.GetComponent<Image>().color = col2;
            }
            else if (RanColor == 2)
            {
                go.GetComponent<Image>().color = col3;
            }
            else
            {
                go.GetComponent<Image>().color = col2;
            }
            // After parenting, local position and scale are reset so that every star starts at the
            // manager's center at unit size.
            go.transform.SetParent(this.transform);
            go.transform.localPosition = new Vector3(0, 0, 0);
            go.transform.localScale = new Vector3(1, 1, 1);
            // The loop index alternates even and odd, so the stars split evenly between left and
            // right.
            go.GetComponent<BoomObject>().Setting(i);
        }
    }
}
