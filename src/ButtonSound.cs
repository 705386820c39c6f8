/*
 * Plays the clip in _sound through the shared SoundManager whenever the Button on this object is
 * clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonSound : MonoBehaviour {

    //사운드 클릭 알림 함수

    public AudioClip _sound;
    Button button;
    // Use this for initialization
    void Awake () {
        button = GetComponent<Button>();
        // The listener is added in Awake, so this object must carry a Button.
        button.onClick.AddListener(() => ButtonClickSound());
    }
	
    void Start()
    {
        
    }
    
    public  void ButtonClickSound()
    {
        SoundManager.Instance.UIPlay(_sound);
    }
}
