/*
 * Scene singleton set in Awake. Each of its three press handlers opens one URL from its fields:
 * the like page and the two info-screen social links.
 */
using UnityEngine;

public class LikeManager : MonoBehaviour {

	public static LikeManager Instance;
	
	public string urlToOpen = string.Empty;
	public string fbInInfoUrlToOpen = string.Empty;
	public string twInInfoUrlToOpen = string.Empty;

	void Awake ()
	{
		Instance = this;
	}
	
	public void PressLike ()
	{
		Application.OpenURL(urlToOpen);
	}

	public void PressFbInInfo ()
	{
		Application.OpenURL(fbInInfoUrlToOpen);
	}

	public void PressTwInInfo ()
	{
		Application.OpenURL(twInInfoUrlToOpen);
	}
}
