/*
 * Forwards a PlayerDiamond-tagged trigger contact to the linked Diamond's Hide, which counts and
 * hides it.
 */
using UnityEngine;

public class DiamondHelper : MonoBehaviour {

    public Diamond diamond;

	void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "PlayerDiamond")
        {
            diamond.Hide();
        }
    }
}
