using UnityEngine;

public class CameraShake : MonoBehaviour
{
    /// <summary>
    /// ★카메라 흔들림 스크립트입니다.
    /// </summary>
    // transform of the camera to shake. Grabs the gameObject's transform
    // if null.
    public Transform camTransform;

    // Amplitude of the shake. A larger value shakes the camera harder.
    public float shakeAmount = 0.7f;
    /// <summary>
    /// shake counts down at decreaseFactor per second. For example, shake 0.5 with factor 2 lasts
    /// 0.25 s.
    /// </summary>
    public float decreaseFactor = 1.0f;

    Vector3 originalPos;

    void Awake()
    {
        if (camTransform == null)
        {
            camTransform = GetComponent(typeof(Transform)) as Transform;
        }
    }

    void OnEnable()
    {
        // The rest position is taken on each enable, and every idle frame snaps the camera back to
        // it.
        originalPos = camTransform.localPosition;
    }
    public float shake = 0;

    void Update()
    {
        if (shake > 0) {
            camTransform.localPosition = originalPos + Random.insideUnitSphere * shakeAmount;
 
            shake -= Time.deltaTime * decreaseFactor;
        } else {
            shake = 0f;
            camTransform.localPosition = originalPos;
        }
    }
}
