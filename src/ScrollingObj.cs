/*
 * Scales a selectable character item and, one second after Start, sets its child UI to the
 * selected, available or not-yet-opened state.
 */
using UnityEngine;
using DG.Tweening;

public class ScrollingObj : MonoBehaviour
{
	Vector3 cachedScale;
	public float animTime = 0.5f;
	public float scaleMultiplier;

	public int charIndex;
	public CharUIStuff childUIStuff;

	void Start()
	{
		CachedScale();
		Invoke ("ShowStuff", 1f);
	}

	void ShowStuff()
	{
		if (childUIStuff != null || GetComponentInChildren<CharUIStuff> () != null) 
		{
			childUIStuff = GetComponentInChildren<CharUIStuff> ();

			if (CharManager.Instance != null)
			{
				// charIndex must be a valid index into charOpened; the current character shows as
				// selected, an opened one as available, and otherwise the money view for this
				// index is shown.
				if (charIndex != CharManager.Instance.currentChar) 
				{
					if (CharManager.Instance.charOpened[charIndex])
						childUIStuff.ShowCharAvailableStuff ();
					else
						childUIStuff.ShowHaveEnoughMoneyStuff (charIndex);
				} 
				else 
				{
					//We will show it selected
					childUIStuff.ShowCharSelectedStuff ();
				}
			}
		}
	}

	void CachedScale()
	{
		cachedScale = this.transform.localScale;
	}

	public void BackToCachedScale()
	{
		this.transform.localScale = cachedScale;
	}

	public void SetBigScale()
	{
		// Grows from the current scale, not the cached one: scale 1 with scaleMultiplier 0.2
		// tweens to 1.2 over animTime, and calling again after that finishes goes to 1.4.
		this.transform.DOScale(new Vector3(this.transform.localScale.x + scaleMultiplier, 
			this.transform.localScale.y + scaleMultiplier, this.transform.localScale.z + scaleMultiplier), animTime);
	}
}
