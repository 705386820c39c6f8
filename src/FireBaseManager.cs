/*
 * Keeps one persistent instance for push topic subscription and analytics events. Awake stores the
 * scene object in the static field and keeps it across scene loads, so Instance returns it once
 * Awake has run. Subscribe and unsubscribe pick "iColorPop" on iPhone and "ColorPop" elsewhere.
 */
using UnityEngine;
using UnityEngine.Analytics;
using System.Collections.Generic;

public class FireBaseManager : MonoBehaviour
{
    private static FireBaseManager fireBaseMgr;
    private string topic = "ColorPop";
    private string iosTotpic = "iColorPop";

    #region singleton
    public static FireBaseManager Instance
    {
        get
        {
            if (fireBaseMgr == null)
            {
                fireBaseMgr = new FireBaseManager();
            }
            return fireBaseMgr;
        }
    }
    #endregion

    private void Awake()
    {
        fireBaseMgr = this;
        DontDestroyOnLoad(this);
    }

    void Start()
    {
        
    }

    public void FireBaseInit()
    {

    }

    void InitializeFirebase()
    {

    }

    public void FireBaseMessagingSubscribe()
    {
        Firebase.Messaging.FirebaseMessaging.Subscribe(Application.platform == RuntimePlatform.IPhonePlayer ? iosTotpic : topic);
    }

    public void FireBaseMessagingUnSubscribe()
    {
        Firebase.Messaging.FirebaseMessaging.Unsubscribe(Application.platform == RuntimePlatform.IPhonePlayer ? iosTotpic : topic);
    }

    public void FireBaseLogEvent(string log)
    {
    }

    public void StageClearRate(int stage)
    {
        string eventName = "Test_01";
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        // For stage 3 the only parameter is "Stage3" set to true, sent under the event name above.
        parameters.Add("Stage" + stage.ToString(), true);
        UnityEngine.Analytics.Analytics.CustomEvent(eventName, parameters);
    }
}
