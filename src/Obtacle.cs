/*
 * When a trigger tagged startObtacles enters, this object's Y position is tweened to endPos over
 * appearTime seconds.
 */
using DG.Tweening;
using UnityEngine;

public class Obtacle : MonoBehaviour
{
    public float endPos;
    public float appearTime = 0.5f;

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "startObtacles") { transform.DOMoveY(endPos, appearTime); }
    }
}
