/*
 * Drives one star particle that is flung sideways, spins and fades out. Setting caches its
 * components, picks a side, pushes the body once and starts the fade, so it must run before the
 * first Update rotates MyTrans. The object is destroyed after 2 seconds or when the fade ends,
 * whichever comes first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BoomObject : MonoBehaviour
{
    /// <summary>
    /// ★ 축패키지 별행성에 쓰이는 스크립트입니다.
    /// </summary>
    RectTransform MyTrans;
    Rigidbody2D Mybody;
    Image MyColor;
    /// <summary>
    /// Degrees added about z each frame, from -5 to 5.
    /// </summary>
    float RotateZ;

    // Update is called once per frame
    void Update()
    {
        MyTrans.Rotate(new Vector3(0, 0, RotateZ));
    }
    public void Setting(int i)
    {
        MyTrans = GetComponent<RectTransform>();
        Mybody = GetComponent<Rigidbody2D>();
        MyColor = GetComponent<Image>();

        // Parity picks the side: i = 4 gives 0 and a left push with X in [-160, -60], and i = 7
        // gives 1 and a right push with X in [60, 160].
        i %= 2;
        float X;
        if (i == 0)
        {
            X = Random.Range(-160f, -60f);
            RotateZ = Random.Range(-5f, 5f);
        }
        else
        {
            X = Random.Range(60f, 160f);
            RotateZ = Random.Range(-5f, 5f);
        }
        float Y = Random.Range(-120f, 120f);

        // A single push scaled by this frame's deltaTime, so the launch speed depends on the frame
        // length at spawn.
        Mybody.AddForce(new Vector2(X, Y) * Time.deltaTime);
        StartCoroutine(FadeInOut());
        Destroy(this.gameObject, 2f);
    }
    IEnumerator FadeInOut()
    {
        yield return new WaitForSeconds(0.25f);

        float DownColor = Random.Range(0.005f, 0.009f);
        // Alpha drops by DownColor once per frame: from 1 at a step of 0.005, that is about 200
        // frames.
        for (float Color = MyColor.color.a; Color > 0; Color -= DownColor)
        {
            MyColor.color = new Color(MyColor.color.r,
                                                MyColor.color.g,
                                                MyColor.color.b, Color);

            yield return new WaitForSeconds(0);
        }
        // The loop stops while alpha is still just above zero, so this forces it fully
        // transparent.
        MyColor.color = new Color(MyColor.color.r,
                                            MyColor.color.g,
                                            MyColor.color.b, 0);
        if (this.gameObject != null)
            Destroy(this.gameObject);
    }
}
