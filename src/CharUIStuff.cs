/*
 * Toggles a character cell's UI between available, affordable and selected. It also shows or hides
 * the unlock button and removes the locked cover. The optional objects are null-checked in some
 * methods only; ShowCharSelectedStuff and RemoveLockedCover assume every referenced object exists.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharUIStuff : MonoBehaviour {

	public GameObject charSelected;
	public GameObject charAvailable;
	public GameObject haveEnoughMoney;
	public GameObject unlockBtnGO;
	public GameObject lockedCoverGO;

	public void ShowCharAvailableStuff ()
	{
		if(charAvailable != null) charAvailable.SetActive(true);
		if(haveEnoughMoney != null) haveEnoughMoney.SetActive(false);
		charSelected.SetActive(false);
		ShowUnlockBtnGO(false);
	}

	public void ShowHaveEnoughMoneyStuff (int index)
	{
		if(charAvailable != null) charAvailable.SetActive(false);
		if(haveEnoughMoney != null) haveEnoughMoney.SetActive(true);
		charSelected.SetActive(false);
		// Shows the price at this index in CharManager.charPrices, in the first Text found under
		// this cell. The index must be within that array.
		GetComponentInChildren<Text>().text = CharManager.Instance.charPrices[index].ToString();
		ShowUnlockBtnGO(false);
	}

	public void ShowCharSelectedStuff ()
	{
		charSelected.SetActive(true);
		charAvailable.SetActive(false);
		haveEnoughMoney.SetActive(false);
	}

	public void ShowUnlockBtnGO (bool show)
	{
		if(unlockBtnGO != null){
			unlockBtnGO.SetActive(show);
			//Just in case to show it in center
			unlockBtnGO.transform.localScale = Vector3.one;
			// Its Animator is also switched off, leaving the button at the scale just set.
			unlockBtnGO.GetComponent<Animator>().enabled = false;
		}
	}

	public void RemoveLockedCover ()
	{
		lockedCoverGO.SetActive(false);
	}

}
