/*
 * Holds a reference to the credit panel and has no behavior of its own.
 */
using UnityEngine;

public class CreditButton : MonoBehaviour {

    public GameObject Credit_Panel;
   
}
