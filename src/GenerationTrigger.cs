/*
 * When a Player-tagged collider enters, it generates the next pattern and reports level progress
 * to GenerationSystem.
 */
using UnityEngine;

public class GenerationTrigger : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            Generation.Instance.GeneratePattern();
            GenerationEngine.GenerationSystem.Instance.ReportLevelProgress();
        }
    }
}
