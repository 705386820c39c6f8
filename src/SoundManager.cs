/*
 * Central audio service reached through the static Instance, which the scene object sets in Awake
 * and which survives scene loads. It switches BGM and SFX on and off through mixer parameters and
 * saves each state to PlayerPrefs. It also moves between mixer snapshots for pause and plays clips
 * on three separate AudioSources for music, UI and gameplay.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;


public class SoundManager : MonoBehaviour {

    static SoundManager soundMgr;

    public AudioMixerSnapshot paused, unPaused;
    public AudioMixer MainMixer;
    public bool isBGM, isSFX;
    public AudioSource bgmAudioSourcs;
    public AudioSource uiAudioSourcs;
    public AudioSource gamePlayAudioSourcs;

    public static SoundManager Instance
    {
        get
        {
            if (soundMgr == null)
            {
                // Only used when no SoundManager has run Awake yet.
                soundMgr = new SoundManager();
            }

            return soundMgr;
        }
    }

    private void Awake()
    {
        // The last instance to wake replaces the static reference, so a copy in a later scene
        // takes over.
        soundMgr = this;
        DontDestroyOnLoad(this);
    }

    // Use this for initialization
    void Start()
    {
    }

    public void SetBGMOnOff(Image target = null,Sprite imageOn = null, Sprite imageOff = null)
    {

        // Toggles on the current isBGM: turning on sets the BGM mixer parameter to 8 and saves 1
        // under BGM_OnOff, while turning off sets -60 and saves 0.
        if (!isBGM)
        {
            MainMixer.SetFloat("BGM", 8f);
            isBGM = true;
            
            // target is only used when a matching sprite is passed, so a call without images only
            // toggles the sound.
            if (imageOn != null)
            {
                target.sprite = imageOn;    
            }
            PlayerPrefs.SetInt("BGM_OnOff", 1);
            PlayerPrefs.Save();
        }

        else
        {
            MainMixer.SetFloat("BGM", -60f);
            isBGM = false;
            if (imageOff != null)
            {
                target.sprite = imageOff;
            }
            PlayerPrefs.SetInt("BGM_OnOff", 0);
            PlayerPrefs.Save();
        }
        
    }

    public void SetSFXOnOff(Image target = null, Sprite imageOn = null, Sprite imageOff = null)
    {

        // Same toggle as SetBGMOnOff, except that on sets the SFX parameter to 0 rather than 8.
        if (!isSFX)
        {
            MainMixer.SetFloat("SFX", 0f);
            isSFX = true;
           
            if (imageOn != null)
            {
                target.sprite = imageOn;
              
            }
            PlayerPrefs.SetInt("SFX_OnOff", 1);
            PlayerPrefs.Save();
        }

        else
        {
            MainMixer.SetFloat("SFX", -60f);
            isSFX = false;
            if (imageOff != null)
            {
                target.sprite = imageOff;
            }
            PlayerPrefs.SetInt("SFX_OnOff", 0);
            PlayerPrefs.Save();
        }
    }

    public void PauseController(bool isPause)
    {
        // Pausing moves to the paused snapshot and resuming moves back to unPaused, each over 0.01
        // seconds.
        if (isPause)
        {
            Lowpass(true);
        }
        else
        {
            Lowpass(false);
        }
    }

    void Lowpass(bool isActive)
    {
        if (isActive)
        {
            paused.TransitionTo(0.01f);
        }
        else
        {
            unPaused.TransitionTo(0.01f);
        }
    }
    public void BGMPlay(AudioClip clip)
    {
        // Assigning a new clip and calling Play replaces whatever this source was playing, but the
        // other two sources keep going.
        bgmAudioSourcs.clip = clip;
        bgmAudioSourcs.Play();
    }

    public void UIPlay(AudioClip clip)
    {
        uiAudioSourcs.clip = clip;
        uiAudioSourcs.Play();
    }

    public void GamePlay(AudioClip clip)
    {
        gamePlayAudioSourcs.clip = clip;
        gamePlayAudioSourcs.Play();
    }

    public void GamePlayStop()
    {
        gamePlayAudioSourcs.Stop();
    }

}
