/*
 * Handles taps and unlocks for one character cell, by index into CharManager's arrays. In Start,
 * the locked cover is removed if that character is already open. A tap makes the index the buying
 * target. If the character is open, it also becomes and is saved as the current character, the
 * list centers on it, and the characters are rebuilt.
 */
using UnityEngine;
using DG.Tweening;

public class ScrollHelper : MonoBehaviour {
	
	
	CharUIStuff charUIStuff;
	
	int charCnt;
	bool isRandomCharacter;
	public int charIndex;
	int charCnt_randomized;

	bool lockedCharactersAvailable;

	void Start ()
	{
		charUIStuff = GetComponentInChildren<CharUIStuff>();
		if(CharManager.Instance.charOpened[charIndex]){
			charUIStuff.RemoveLockedCover();
		}
	}
	
	public void TapToCharBtn (int cnt)
	{
		
		int _cnt = 0;
		bool execute = false;
		// After UnlockGivenCharacter has run, every tap uses its stored index and ignores cnt.
		if(isRandomCharacter){
			if(lockedCharactersAvailable){
				_cnt = charCnt_randomized;
				execute = true;
			}
		}else{
			_cnt = cnt;
			execute = true;
		}
		if(execute){
			// Clears the snap state only for indices other than 0 and outside the last five. With
			// 12 prices, that is 1 to 6.
			if(_cnt != 0 && _cnt < CharManager.Instance.charPrices.Length - 5){
				ScrollClumb.Instance.ResetScrollingClumber();
			}
			charCnt = _cnt;
			CharManager.Instance.SetCharToBuying(_cnt);
			// For a locked character the tap ends here, so only the buying target changes.
			if(CharManager.Instance.charOpened[_cnt]){
				CharManager.Instance.currentChar = _cnt;
				PlayerPrefs.SetInt("CurrentChar", CharManager.Instance.currentChar);
				ScrollRectEnsureVisible.Instance.itemToSelectCnt = _cnt;
				if(ScrollClumb.Instance.scrollingClumbed == false){
					ScrollRectEnsureVisible.Instance.CenterOnItem();
				}
				charUIStuff.ShowCharSelectedStuff();
				SoundManager.Instance.PlaySound(SoundManager.Sounds.Click);
				CharManager.Instance.CreateChars(false, false);
			}
		}

	}

	public void On_Click_Unlock ()
	{

	}

	public void UnlockGivenCharacter (int p_characterToUnlockIndex)
	{
		charCnt_randomized = p_characterToUnlockIndex;
		isRandomCharacter = true;
		lockedCharactersAvailable = true;

			// Unlocks only when the diamonds cover the price. TapToCharBtn still runs either way,
			// so a locked character becomes the buying target.
			if(DiamondsManager.Instance.numTotalDiamonds >= CharManager.Instance.charPrices[charCnt_randomized]){
				CharManager.Instance.UnlockCharBtnPressed(charCnt_randomized);
				charUIStuff.RemoveLockedCover();
			}

		TapToCharBtn(charCnt_randomized);
	}

}
