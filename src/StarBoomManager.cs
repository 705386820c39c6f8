/*
 * Spawns a burst of Max StarBoomObject children at this object's local origin 0.3 seconds after a
 * trigger. It fires once in Start and again whenever IsStartBoom is set back to false.
 */
using UnityEngine;
using System.Collections;

public class StarBoomManager : MonoBehaviour {

    public GameObject StarBoomObject;

    public bool IsStartBoom;

    public int Max = 30;
    void Start()
    {
        StartBoomObject();
        IsStartBoom = true;
    }
    void Update()
    {
        // Clearing the public flag from outside requests another burst; setting it true again here
        // keeps each request to a single burst.
        if (IsStartBoom == false)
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
            GameObject Object = Instantiate(StarBoomObject);
            Object.transform.SetParent(transform);
            Object.transform.localPosition = new Vector3(0, 0, 0);
            Object.transform.localScale = new Vector3(1, 1, 1);

            Object.GetComponent<StarBoomObject>().Setting(i);

        }
    }
}
