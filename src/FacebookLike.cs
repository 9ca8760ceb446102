/*
 * Opens the link in linkToFBPage when the click handler is called.
 */
using UnityEngine;

public class FacebookLike : MonoBehaviour {

	public string linkToFBPage = string.Empty;

	public void Like_OnClick ()
	{
		Application.OpenURL(linkToFBPage);
	}
}
