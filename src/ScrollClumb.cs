/*
 * Keeps the character scroll content within two stored positions. Each frame, while no snap is
 * pending, a left offset above startClumb[0] or below finalClumb[0] snaps the content to that
 * bound's offsets. The snap also turns off ScrollRect inertia and blocks checks for
 * resetClumberFlagTime seconds. scrollingClumbed stays true until ResetScrollingClumber clears it,
 * and ScrollHelper reads it.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ScrollClumb : MonoBehaviour {

	public static ScrollClumb Instance;

	public RectTransform childScrollingObj;
	public float[] startClumb;
	public float[] finalClumb;

	public ScrollRect charScrollRect;

	bool __clumbedFlag;
	public bool scrollingClumbed;

	public float resetClumberFlagTime = 1.0f;
	
	void Awake ()
	{
		Instance = this;
	}
	
	void Update ()
	{
		if(__clumbedFlag == false){
			// Each bound array holds offsetMin.x at index 0, offsetMax.y at 1, offsetMax.x at 2
			// and offsetMin.y at 3, as the two assignments below show.
			if(childScrollingObj.offsetMin.x > startClumb[0]){
				scrollingClumbed = true;
				charScrollRect.inertia = false;
				childScrollingObj.offsetMin = new Vector2(startClumb[0], startClumb[3]);
				childScrollingObj.offsetMax = new Vector2(startClumb[2], startClumb[1]);
				__clumbedFlag = true;
				Invoke("ResetClumbedFlag", resetClumberFlagTime);
			}
			if(childScrollingObj.offsetMin.x < finalClumb[0]){
				scrollingClumbed = true;
				charScrollRect.inertia = false;
				childScrollingObj.offsetMin = new Vector2(finalClumb[0], finalClumb[3]);
				childScrollingObj.offsetMax = new Vector2(finalClumb[2], finalClumb[1]);
				__clumbedFlag = true;
				Invoke("ResetClumbedFlag", resetClumberFlagTime);
			}
		}
	}

	void ResetClumbedFlag ()
	{
		__clumbedFlag = false;
		// Inertia returns only here, after the delay, so a fling cannot carry the content past the
		// bound again at once.
		charScrollRect.inertia = true;
	}

	public void ResetScrollingClumber ()
	{
		scrollingClumbed = false;
	}

}
