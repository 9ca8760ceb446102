/*
 * Deactivates its own game object in Awake whenever disableOnAndroid is ticked.
 */
using UnityEngine;

public class DisableBasedOnPlatform : MonoBehaviour {

	public bool disableOnAndroid;

	// Use this for initialization
	void Awake () 
	{
		if(disableOnAndroid){
			gameObject.SetActive(false);
		}
	}

}
