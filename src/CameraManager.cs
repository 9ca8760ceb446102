/*
 * Records the camera's starting position and rotation in Start so BackPosToCache can put them
 * back, exposes the component through the static Instance set in Awake, and holds tunable shake
 * settings.
 */
using UnityEngine;
using DG.Tweening;

public class CameraManager : MonoBehaviour {
    public static CameraManager Instance;

    Vector3 cachedPos;
    Quaternion cachedRot;

    #region ShakeParams
    public float shakeDuration = 2f;
    public float shakeStrength = 1f;
    public int shakeVibrato = 10;
    public float shakeRandomeness = 90;
    #endregion

    void Awake() {
        Instance = this;
    }
    void Start() {
        cachedPos = transform.position;
        cachedRot = transform.rotation;
    }

    void BackPosToCache() {
        transform.position = cachedPos;
        transform.rotation = cachedRot;
    }
}
