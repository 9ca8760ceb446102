/*
 * Captures the game-over screen and shares it. CaptureGameOverScreenshot grabs the finished frame
 * into a texture shown on screenshotGUIImage. ShareButtonPressed puts the score from
 * SetGamePointsValue into the localized text, writes the texture as screenshot.png under
 * persistentDataPath, and passes the text and path to NativeShare.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.IO;

public class ShareManager : MonoBehaviour {

	public RawImage screenshotGUIImage;
	public RawImage screenshotGUIImageBackgroud;
	public static ShareManager Instance;

	Texture2D texture2D;
	int scoredPoints;

	void Awake ()
	{
		Instance = this;
	}

	public void SetGamePointsValue (int p_poins)
	{
		scoredPoints = p_poins;
	}

	IEnumerator CaptureGameOverScreenshotEnumerator ()
	{
		// Reading pixels before the end of the frame would not capture the fully rendered screen.
		yield return new WaitForEndOfFrame();
		
		if(texture2D != null){
			// Frees the previous capture so that repeated game overs do not keep piling up
			// textures.
			DestroyImmediate(texture2D);
		}
		texture2D = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
		texture2D.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
		texture2D.Apply();
		screenshotGUIImage.texture = texture2D;

	}

	public void CaptureGameOverScreenshot ()
	{
		StartCoroutine(CaptureGameOverScreenshotEnumerator());
	}

	public void ShareButtonPressed ()
	{
		string shareText = LocalizationScript.Instance.GetLocalizedText("I scored XXX points in #reflection");
		shareText = shareText.Replace("XXX", scoredPoints.ToString());
		// Encodes texture2D, so CaptureGameOverScreenshot must have run and finished before a
		// share.
		saveScreenshotAsFile();
		GetComponent<NativeShare>().Share(shareText, getPath(), string.Empty, string.Empty);
	}

	string getPath ()
	{
		string imagePath = Application.persistentDataPath + "/screenshot.png";
		return imagePath;
	}

	void saveScreenshotAsFile()
	{
		byte[] bytes = texture2D.EncodeToPNG();
		File.WriteAllBytes(getPath(), bytes);
	}

	bool hasSavedScreenshot(){
		Texture2D texture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
		bool success = texture.LoadImage(File.ReadAllBytes(getPath()));
		Destroy(texture);
		return success;
	}

}
