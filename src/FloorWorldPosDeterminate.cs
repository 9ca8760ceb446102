/*
 * Logs the object's world position once at Start.
 */
using UnityEngine;

public class FloorWorldPosDeterminate : MonoBehaviour {

	void Start () {
        print(transform.position);
	}
}
