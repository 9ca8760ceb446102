using UnityEngine;
using DG.Tweening;

public class CameraManager : MonoBehaviour {
    public static CameraManager Instance;

    Transform cachedTr;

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
        cachedTr = transform;
    }

    void BackPosToCache() {
        transform.position = cachedTr.position;
        transform.rotation = cachedTr.rotation;
    }
}
