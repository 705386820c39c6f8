/*
 * Scrolls a ticker to the left. Each frame Tail's local x drops by speed, and once it reaches
 * EndPoint's x it jumps back to StartPoint's position.
 */
using UnityEngine;

public class Notice_Text : MonoBehaviour {

    public GameObject Tail;
    public GameObject StartPoint;
    public GameObject EndPoint;
    public float speed = 3f;

    // Update is called once per frame
    void Update () {

        RectTransform Leadhead = Tail.GetComponent<RectTransform>();

        // Speed is applied per frame rather than per second, so the rate follows the frame rate;
        // at 60 fps with speed 3 the ticker moves 180 units a second.
        Leadhead.localPosition -= new Vector3(speed, 0, 0);
        Vector3 Element_tail = Tail.GetComponent<RectTransform>().localPosition;
        if (Element_tail.x <=EndPoint.GetComponent<RectTransform>().localPosition.x)
        {
            Tail.GetComponent<RectTransform>().localPosition =new Vector3(StartPoint.GetComponent<RectTransform>().localPosition.x, StartPoint.GetComponent<RectTransform>().localPosition.y, StartPoint.GetComponent<RectTransform>().localPosition.z);
        }
    }
}
