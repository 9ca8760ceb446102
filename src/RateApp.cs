using UnityEngine;

public class RateApp : MonoBehaviour 
{
	public static RateApp Instance;

	public GameObject selCharRateBtnGO;

	public string appID_ios = string.Empty;
	public string appID_android = string.Empty;

	void Awake ()
	{
		Instance = this;
	}

	public void PressRateApp ()
	{
		Application.OpenURL("market://details?id=" + appID_android);
		PlayerPrefs.SetInt("RateButtonPressedBefore", 1);
	}

	public string AppLinkToMarket ()
	{
		return "market://details?id=" + appID_android;
	}

	
}
