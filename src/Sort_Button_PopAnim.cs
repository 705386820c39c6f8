using UnityEngine;

/// <summary>
/// 정렬 버튼 팝업 : the sort button opens and closes its list of sort choices with a scale tween.
/// </summary>
public class Sort_Button_PopAnim : MonoBehaviour {

    public bool isOn;
    public RectTransform[] sortButtons;
    public float time = 0.2f;

    public void Click()
    {
        isOn = !isOn;
        for (int i = 0; i < sortButtons.Length; i++)
        {
            LeanTween.scale(sortButtons[i], isOn ? new Vector3(1f, 1f, 1f) : new Vector3(0f, 0f, 0f), time).setEase(LeanTweenType.easeOutBack);
        }
    }

    public void CloseNoneAnimation()
    {
        isOn = false;
        for (int i = 0; i < sortButtons.Length; i++)
        {
            sortButtons[i].localScale = new Vector3(0f, 0f, 0f);
        }
    }
}
