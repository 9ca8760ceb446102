/*
 * Diamond that tweens toward whatever enters its trigger, counts itself and hides through Hide,
 * and reappears at its cached starting local position through Show.
 */
using UnityEngine;
using DG.Tweening;

public class Diamond : MonoBehaviour {

    Vector3 cachedLocalPos;
    MeshRenderer meshRenderer;

    void Awake()
    {
        // The position is cached only while it is still zero, so the first captured value is kept.
        if (cachedLocalPos == Vector3.zero)
        {
            cachedLocalPos = transform.localPosition;
        }

        if (meshRenderer == null)
        {
            meshRenderer = GetComponent<MeshRenderer>();
        }
        
    }

    void OnTriggerEnter(Collider other)
    {
        transform.DOMove(other.gameObject.transform.position, 0.5f);
    }

    public void Hide()
    {
        DiamondsManager.Instance.AddDiamond(1, true);
        meshRenderer.enabled = false;
    }

    public void Show()
    {
        transform.localPosition = cachedLocalPos;
        meshRenderer.enabled = true;
    }
}
