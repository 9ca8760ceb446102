/*
 * Adds a score point when a Player-tagged collider enters it.
 */
using UnityEngine;

public class ScorePoint : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            DiamondsManager.Instance.AddScore();
        }
    }
}
