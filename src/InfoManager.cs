/*
 * Scene singleton set in Awake. Its click handlers play the click sound or open the Facebook or
 * Twitter URL set in the Inspector.
 */
using UnityEngine;

public class InfoManager : MonoBehaviour {

	public static InfoManager Instance;

	public string facebookUrl = string.Empty;
	public string twitterUrl = string.Empty;

	void Awake ()
	{
		Instance = this;
	}

	public void OnClick_Info ()
	{
		SoundManager.Instance.PlaySound(SoundManager.Sounds.Click);
	}

	public void OnClick_CloseInfo ()
	{

	}

	public void OnClick_Facebook ()
	{
		Application.OpenURL(facebookUrl);
	}

	public void OnClick_Twitter ()
	{
		Application.OpenURL(twitterUrl);
	}

}
