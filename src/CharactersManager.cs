/*
 * Runs a linear unlock chain over character objects that are already placed in the scene.
 * maxAvailableChar is the highest unlocked index, and every index at or below it counts as
 * available. Price checks look at the next index, and OpenNewCharacter advances the chain by one,
 * charges for it and selects it. The accessors return components from the charactersGO and
 * reflCharactersGO arrays at currentChar, so both arrays must share their indexing.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharactersManager : MonoBehaviour
{
    public static CharactersManager Instance;

    public GameObject[] charactersGO;
    public GameObject[] reflCharactersGO;
    public GameObject[] charactersBtnGO;
    public Sprite[] unlockedCharSpr;
    public Image unlockedCharImg;
    public int[] charactersPrices;
    public Image[] buttonsImg;
    public ScrollRectEnsureVisible scrollRectEV;
    public ScrollingObj[] scrollingObjects;

    [HideInInspector]
    public int currentChar;
    /// <summary>
    /// Starts at 0 and is only increased by OpenNewCharacter, so initially only index 0 is
    /// available.
    /// </summary>
    private int maxAvailableChar;

    GameObject currCharGO;
    GameObject currReflCharGO;

    ScrollingObj[] scrollingObj;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Hides every button, then re-enables the buttons from index 0 to maxAvailableChar and makes
    /// their images fully transparent. Finally it centres the list on currentChar and resets that
    /// item's scale before enlarging it. The scene characters are hidden one second later by a
    /// name-based Invoke.
    /// </summary>
    public void ShowAvailableCharacters()
    {
        Invoke("HideCharactersAfterDeath", 1);
        foreach (GameObject charBtn in charactersBtnGO)
        {
            charBtn.SetActive(false);
        }
        for (int i = 0; i < buttonsImg.Length; i++)
        {
            if (i <= maxAvailableChar)
            {
                charactersBtnGO[i].SetActive(true);
                buttonsImg[i].color = new Color(0, 0, 0, 0);
            }
        }
        ScrollRectEnsureVisible.Instance.itemToSelectCnt = currentChar;
        scrollRectEV.CenterOnItem();
        scrollingObjects[currentChar].BackToCachedScale();
        scrollingObjects[currentChar].SetBigScale();
    }

    void HideCharactersAfterDeath()
    {
        foreach (GameObject charGO in charactersGO)
        {
            charGO.SetActive(false);
        }
        foreach (GameObject reflCharGO in reflCharactersGO)
        {
            reflCharGO.SetActive(false);
        }
    }

    /// <summary>
    /// Returns 0 once every character is unlocked. For example, with four characters and
    /// maxAvailableChar 3, there is no next price.
    /// </summary>
    public int NextCharPrice()
    {
        if (maxAvailableChar + 1 < charactersGO.Length)
        {
            return charactersPrices[maxAvailableChar + 1];
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// Shows the unlock button when the next character is affordable. Otherwise it shows the random
    /// follow-up button, except when called from the button manager. Once all characters are
    /// unlocked, the random button is always requested.
    /// </summary>
    public void CheckNewCharAvailable(bool fromBtnManager)
    {
        if (maxAvailableChar + 1 < charactersGO.Length)
        {
            if (DiamondsManager.Instance.numTotalDiamonds >= charactersPrices[maxAvailableChar + 1])
            {
                ChooseCharBtnManager.Instance.OpenNewCharacterShowBtn();
                unlockedCharImg.sprite = unlockedCharSpr[maxAvailableChar + 1];
            }
            else if (!fromBtnManager)
            {
                ChooseCharBtnManager.Instance.ShowAnyBtn();
            }
        }
        else
        {
            ChooseCharBtnManager.Instance.ShowAnyBtn();
        }
    }

    /// <summary>
    /// Advances the chain first, so the price charged and the button revealed both belong to the
    /// newly unlocked index.
    /// </summary>
    public void OpenNewCharacter()
    {
        if (maxAvailableChar <= buttonsImg.Length)
        {
            maxAvailableChar++;
        }
        DiamondsManager.Instance.numTotalDiamonds -= charactersPrices[maxAvailableChar];
        if (maxAvailableChar + 1 < buttonsImg.Length)
        {
            UIManager.Instance.DiamondsLabelUpdate(DiamondsManager.Instance.numTotalDiamonds);
        }
        else
        {
            UIManager.Instance.DiamondsLabelUpdate(DiamondsManager.Instance.numTotalDiamonds);
        }
        ScrollRectEnsureVisible.Instance.itemToSelectCnt = maxAvailableChar;
        ScrollRectEnsureVisible.Instance.CenterOnItem();
        buttonsImg[maxAvailableChar].gameObject.GetComponent<Animator>().SetTrigger("newChar");
        charactersBtnGO[maxAvailableChar].SetActive(true);
        // Moves the selection forward by one rather than to maxAvailableChar.
        currentChar++;
        SoundManager.Instance.PlaySound(SoundManager.Sounds.Click);
    }

    /// <summary>
    /// True only when a next character exists and the diamond total covers its price.
    /// </summary>
    public bool CanUnlockOneMoreChar()
    {
        if (maxAvailableChar + 1 < charactersGO.Length && DiamondsManager.Instance.numTotalDiamonds >= charactersPrices[maxAvailableChar + 1])
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public void ShowCurrentChar()
    {
        charactersGO[currentChar].SetActive(true);
        reflCharactersGO[currentChar].SetActive(true);
    }

    public Transform GetCurrentCharTr()
    {
        return charactersGO[currentChar].transform;
    }

    public PlayerBehaviour GetCurrentCharPB()
    {
        return charactersGO[currentChar].GetComponent<PlayerBehaviour>();
    }

    public ReflectionCharacter GetCurrentReflChar()
    {
        return reflCharactersGO[currentChar].GetComponent<ReflectionCharacter>();
    }

    public bool IsCharAvailable(int charNumber)
    {
        print("charNumber " + charNumber + "maxAvailableChar " + maxAvailableChar);
        if (charNumber <= maxAvailableChar)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public float GetCurrentCharXPos()
    {
        return charactersGO[currentChar].GetComponent<PlayerBehaviour>().GetCurrentXPos();
    }

    public void SetCurrentCharInvinciple()
    {
        charactersGO[currentChar].GetComponent<PlayerBehaviour>().invinciple = true;
        reflCharactersGO[currentChar].GetComponent<ReflectionCharacter>().invinciple = true;
    }
}
