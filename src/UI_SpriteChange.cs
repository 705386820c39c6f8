/*
 * Swaps the sprite on a target Image between an on and an off sprite, either to a given state or
 * by toggling. The toggle state is a static field shared by every instance, so each toggle flips
 * the next result for all of them.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_SpriteChange : MonoBehaviour
{
    public GameObject targetImage;
    public Sprite on_Sprite;
    public Sprite off_Sprite;
    static bool isOn;

    Image _targetImage;
    // Use this for initialization
    void Start ()
    {
        // Start must run before either change method, because both write through _targetImage.
        _targetImage = targetImage.GetComponent<Image>();
    }
    
    public void TargetImageChange(bool isOn)
    {
        // If either sprite is missing, the call does nothing.
        if (on_Sprite==null || off_Sprite==null)
        {
            return;
        }

        if (isOn)
        {
            _targetImage.sprite = on_Sprite;
        }
        else
        {
            _targetImage.sprite = off_Sprite;
        }
    }

    /// <summary>
    /// Magic Brush Change Start
    /// </summary>
    public void TargetImageChange()
    {
        if (isOn)
        {
            _targetImage.sprite = off_Sprite;
            isOn = false;
        }
        else
        {
            _targetImage.sprite = on_Sprite;
            isOn = true;
        }
    }
}
