/*
 * Deactivates its own game object in Awake when disableOnAndroid is ticked, except in an iOS build.
 */
using UnityEngine;

public class DisableBasedOnPlatform : MonoBehaviour {

	public bool disableOnAndroid;

	// Use this for initialization
	void Awake () 
	{
#if !UNITY_IPHONE
		if(disableOnAndroid){
			gameObject.SetActive(false);
		}
#endif
	}

}
