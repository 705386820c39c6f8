/*
 * Animates one particle of a star burst: Setting gives it a random sideways and upward push, a
 * spin rate and a fade, and destroys the object after 1.5 seconds.
 */
using UnityEngine;
using System.Collections;

public class StarBoomObject : MonoBehaviour {

    private float RotateZ;

    private RectTransform MyTrans;
    private Rigidbody2D Mybody;
    private UnityEngine.UI.Image MyColor;
    void Update()
    {
        MyTrans.Rotate(new Vector3(0, 0, RotateZ));
    }

    public void Setting(int i)
    {

        MyTrans = GetComponent<RectTransform>();
        Mybody = GetComponent<Rigidbody2D>();
        MyColor = GetComponent<UnityEngine.UI.Image>();

        // Parity picks the side: even indexes push left by 20 to 40, odd ones push right by 20 to
        // 40, so a burst splits evenly.
        i = i % 2;

        float x;
        if (i == 0)
        {
            x = Random.Range(-40.0f, -20.0f);
            RotateZ = Random.Range(-5.0f, 5.0f);
        }
        else
        {
            x = Random.Range(20.0f, 40.0f);
            RotateZ = Random.Range(-5.0f, 5.0f);
        }

        float y = Random.Range(30.0f, 60.0f);

        // The force is scaled by frame time, so at 60 frames per second an x of -30 becomes about
        // -0.5.
        Mybody.AddForce(new Vector2(x, y) * Time.deltaTime);

        StartCoroutine(FadeInOut());
        Destroy(gameObject, 1.5f);
    }
    IEnumerator FadeInOut()
    {
        yield return new WaitForSeconds(0.15f);
        float DownColor = Random.Range(0.005f, 0.009f);
        float Color = MyColor.color.a;

        // Alpha drops by 0.005 to 0.009 each frame, because waiting zero seconds resumes on the
        // next frame.
        for (float i = Color; i > 0; i -= DownColor)
        {
            MyColor.color = new UnityEngine.Color(MyColor.color.r, MyColor.color.g, MyColor.color.b, i);
            yield return new WaitForSeconds(0.0f);
        }
        MyColor.color = new UnityEngine.Color(MyColor.color.r, MyColor.color.g, MyColor.color.b, 0);
        if (gameObject != null)
        {
            Destroy(gameObject);
        }
    }


}
