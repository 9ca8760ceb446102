/*
 * Spawns the selected playable character together with its reflection twin, and keeps the unlock
 * state and current selection in PlayerPrefs. Start restores the selection and the unlock flags,
 * then calls CreateChars. Purchase flows through UnlockCharBtnPressed, TapToCharToBuying and
 * CreateChars, and then persists the new state. During a run, the cached PlayerBehaviour and
 * ReflectionCharacter are shared by the movement, invincibility and animation helpers. Because of
 * that, CreateChars must have run before those helpers are called.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class CharManager : MonoBehaviour {
    public static CharManager Instance;

    public GameObject[] charPrefabs;
    public GameObject[] reflCharPrefabs;
    public ScrollingObj[] scrollingObj;
    public int[] charPrices;
    public bool[] charOpened;
    public GameObject scrollingCharGO;
    public Sprite[] charAvatarsSpr;
    public Image avatarImg;
    public int currentChar;
    public bool showCurrCharOnStart;
    GameObject charGO;
    GameObject reflCharGO;
    /// <summary>
    /// Index of the item the purchase methods act on. It is set by UnlockCharBtnPressed, and it is
    /// also read by SetCharAvatar and ShowScrollingCharGO.
    /// </summary>
    int charToBuyingIndex;

    [HideInInspector]
    public int lastSelChar;

    /// <summary>
    /// Holds the inspector value of moveSpeed captured in Start, so ResetCharacterSpeed can undo
    /// any compounded multipliers.
    /// </summary>
    float initialMoveSpeed;

    public float m_respawnHeight;
    public float firstJumpHeight = 10;
    public float secondJumpHeight = 5;
    public float moveSpeed = 5;

    PlayerBehaviour currPlayerBehavoiur;
    ReflectionCharacter currReflCharacter;

    Animator currentDropAnim;
    Animator reflCurrDropAnim;

    /// <summary>
    /// Forces the first CreateChars call to spawn even when currentChar equals lastSelChar, which
    /// both start at zero by default.
    /// </summary>
    private bool gameJustCreatedFlag = true;

    public float tutStartPosXOffset = 5;

    void Awake()
    {
        Instance = this;
    }

    // Use this for initialization
    void Start() {
        initialMoveSpeed = moveSpeed;

        // Unless the inspector value should be shown, the last saved selection replaces
        // currentChar. A missing key yields 0.
        if (!showCurrCharOnStart) {
            currentChar = PlayerPrefs.GetInt("CurrentChar");
        }
        // Writes the inspector's unlock flags first, so the load below always finds a saved string
        // on a first launch.
        if (!PlayerPrefs.HasKey("SavedOpenedChars")) {
            SaveOpenedChars();
        }
        LoadOpenedChars();
        CreateChars(false, false);
    }

    /// <summary>
    /// Parses the pipe-separated string written by SaveOpenedChars. Entry 0 is skipped, so
    /// charOpened[0] keeps its inspector value. Entries other than "0" or "1" also leave the flag
    /// unchanged, and extra or missing entries are ignored.
    /// </summary>
    void LoadOpenedChars() {
        string savedString = PlayerPrefs.GetString("SavedOpenedChars");
        string[] words = savedString.Split(new char[] { '|' });
        for (int i = 1; i < charOpened.Length && i < words.Length; i++) {
            if (words[i] == "0") {
                charOpened[i] = false;
            } else if (words[i] == "1") {
                charOpened[i] = true;
            }
        }
    }

    public void SaveOpenedChars() {
        // Slot 0 is always written as "1". For example, flags [true, false, true] produce "1|0|1".
        string stringToSave = "1";
        for (int i = 1; i < charOpened.Length; i++) {
            if (!charOpened[i]) {
                stringToSave += "|0";
            } else if (charOpened[i]) {
                stringToSave += "|1";
            }
        } 
        PlayerPrefs.SetString("SavedOpenedChars", stringToSave);
    }

    public void CharWasBought(int index) {
        charOpened[index] = true;
    }

    /// <summary>
    /// Rebuilds the character pair only when the selection changed, or when a tutorial, a purchase
    /// or the first run forces it. Otherwise the existing objects are kept.
    /// </summary>
    public void CreateChars(bool fromTutor, bool charWasBought) {
        if (currentChar != lastSelChar || fromTutor || gameJustCreatedFlag || charWasBought) {
            if (gameJustCreatedFlag) {
                gameJustCreatedFlag = false;
                lastSelChar = currentChar;
            }
            if (charGO != null) {
                Destroy(charGO);
            }
            if (reflCharGO != null) {
                Destroy(reflCharGO);
            }
            // The player spawns at y 1.25 and its reflection at y -1.35. The inspector jump
            // heights are then pushed onto the new player.
            charGO = Instantiate(charPrefabs[currentChar], new Vector3(0, 1.25f, 0), Quaternion.identity) as GameObject;
            reflCharGO = Instantiate(reflCharPrefabs[currentChar], new Vector3(0, -1.35f, 0), Quaternion.identity) as GameObject;
            currPlayerBehavoiur = charGO.GetComponent<PlayerBehaviour>();
            currReflCharacter = reflCharGO.GetComponent<ReflectionCharacter>();
            currPlayerBehavoiur.firstJumpHeight = firstJumpHeight;
            currPlayerBehavoiur.secondJumpHeight = secondJumpHeight;

            PlayDropAnimations();
        }

    }

    /// <summary>
    /// Prefers the cached component and falls back to a lookup on the spawned object. It logs and
    /// returns null when no character exists yet.
    /// </summary>
    public PlayerBehaviour GetCurrentCharPB() {
        if (currPlayerBehavoiur == null) {
            if (charGO != null) {
                return charGO.GetComponent<PlayerBehaviour>();
            }
        } else {
            return currPlayerBehavoiur;
        }
        Debug.Log("character is null!!!");
        return null;
    }

    public ReflectionCharacter GetCurrentReflChar() {
        if (currReflCharacter == null) {
            if (reflCharGO != null) {
                return reflCharGO.GetComponent<ReflectionCharacter>();
            }
        } else {
            return currReflCharacter;
        }
        return null;
    }

    public Transform GetCurrentCharTr() {
        if (charGO != null) {
            return charGO.transform;
        }
        return null;
    }

    public Transform CameraTargetTr() {
        if (currPlayerBehavoiur != null) {
            return currPlayerBehavoiur.CameraTargetTr();
        }
        return null;
    }

    public float GetCurrentCharXPos() {
        return charGO.GetComponent<PlayerBehaviour>().GetCurrentXPos();
    }

    public void HideCharactersAfterDeath() {
        charGO.SetActive(false);
        reflCharGO.SetActive(false);
    }

    public void ShowScrollingCharGO() {
        scrollingCharGO.SetActive(true);
        scrollingObj[charToBuyingIndex].gameObject.SetActive(true);
        scrollingObj[charToBuyingIndex].childUIStuff.ShowCharSelectedStuff();
    }

    /// <summary>
    /// Deducts the price of charToBuyingIndex and saves the balance, then centres the shop list on
    /// the item. Passing charWasBought forces CreateChars to respawn even if the index matches
    /// lastSelChar. The new selection and unlock flag are persisted at the end.
    /// </summary>
    public void TapToCharToBuying() {
        DiamondsManager.Instance.numTotalDiamonds -= charPrices[charToBuyingIndex];
        DiamondsManager.Instance.SaveTotalDiamonds();
        UIManager.Instance.UpdateDiamondsLabel(DiamondsManager.Instance.numTotalDiamonds);
        ScrollRectEnsureVisible.Instance.itemToSelectCnt = charToBuyingIndex;
        ScrollRectEnsureVisible.Instance.CenterOnItem();
        currentChar = charToBuyingIndex;
        CreateChars(false, true);
        PlayerPrefs.SetInt("CurrentChar", currentChar);
        scrollingObj[charToBuyingIndex].childUIStuff.ShowCharSelectedStuff();
        charOpened[charToBuyingIndex] = true;
        SoundManager.Instance.PlaySound(SoundManager.Sounds.CharacterBought);
        UIManager.Instance.UpdateFirstScreenDiamonds();
        SaveOpenedChars();
    }

    /// <summary>
    /// When another item is selected, this restores the previous item's UI to either its available
    /// look or its price look. lastSelChar is only updated half a second later, by the coroutine.
    /// </summary>
    public void SetCharToBuying(int index) {                                                                 
        if (lastSelChar != index) {
            gameJustCreatedFlag = false;
            if (charOpened[lastSelChar]) {
                scrollingObj[lastSelChar].childUIStuff.ShowCharAvailableStuff();
            } else {
                scrollingObj[lastSelChar].childUIStuff.ShowHaveEnoughMoneyStuff(lastSelChar);
            }
            StartCoroutine(SetLastChar(index));
        }
    }

    IEnumerator SetLastChar(int index) {
        yield return new WaitForSeconds(0.5f);
        lastSelChar = index;
    }

    public void SetCharAvatar() {
        avatarImg.sprite = charAvatarsSpr[charToBuyingIndex];
    }

    void OnApplicationQuit() {
        SaveOpenedChars();
        PlayerPrefs.SetInt("CurrentChar", currentChar);
    }

    /// <summary>
    /// Timed invincibility stamps Time.unscaledTime, so the start time ignores Time.timeScale
    /// changes such as pausing.
    /// </summary>
    public void SetCurrentCharInvinciple(bool p_timed = false) {
        currPlayerBehavoiur.invinciple = true;
        currReflCharacter.invinciple = true;
		if (p_timed) {
			Debug.Log("setting timedInvinciple");
			currPlayerBehavoiur.timedInvinciple = true;
			currReflCharacter.timedInvinciple = true;
			currPlayerBehavoiur.invincipleStartTime = Time.unscaledTime;
			currReflCharacter.invincipleStartTime = Time.unscaledTime;
		}
    }

    /// <summary>
    /// On a first init, ground collision is flagged and Jump runs 0.2 s later. The floor collider
    /// is re-enabled after 0.2 s in every case. Both calls use Invoke by method name, so renaming
    /// Jump or EnableFloorColliderDelay breaks them silently.
    /// </summary>
    public void InitCharacterMovement(bool p_firstInit = true) {
        Debug.Log("___InitCharacterMovement");
        currPlayerBehavoiur.playerDied = false;
        if (p_firstInit) {
            currPlayerBehavoiur.firstGroundCollide = true;
        }
		
        if (p_firstInit) {
            Invoke("Jump", 0.2f);  
        } 
        currPlayerBehavoiur.ResetCharacterRespawningFlag();
        GameManager.Instance.Invoke("EnableFloorColliderDelay", 0.2f);
    }

    /// <summary>
    /// Turns the drop animators off and turns gravity on before the jump is applied.
    /// </summary>
    void Jump() {
        ShowDropAnimators(false);
        currPlayerBehavoiur.myRigidbody.useGravity = true;
        currPlayerBehavoiur.Jump();
    }

    public void PlayDropAnimations() {
        currentDropAnim = currPlayerBehavoiur.gameObject.GetComponent<Animator>();
        reflCurrDropAnim = currReflCharacter.gameObject.GetComponent<Animator>();
        currentDropAnim.enabled = true;
        reflCurrDropAnim.enabled = true;
        currentDropAnim.SetTrigger("start");
        reflCurrDropAnim.SetTrigger("start");
    }

    /// <summary>
    /// Lazily fetches the animators when PlayDropAnimations has not cached them yet, which requires
    /// a spawned character.
    /// </summary>
    public void ShowDropAnimators(bool show) {
        if (currentDropAnim == null) {
            currPlayerBehavoiur = GetCurrentCharPB();
            currentDropAnim = currPlayerBehavoiur.gameObject.GetComponent<Animator>();
        }
        if (reflCurrDropAnim == null){
            currReflCharacter = GetCurrentReflChar();
            reflCurrDropAnim = currReflCharacter.gameObject.GetComponent<Animator>();
        }
        currentDropAnim.enabled = show;
        reflCurrDropAnim.enabled = show;
    }

    public void UnlockCharBtnPressed(int cnt) {
        charToBuyingIndex = cnt;
        TapToCharToBuying();
    }

    public void EnableReflection(bool enable) {
        currReflCharacter.reflection = enable;
    }

    /// <summary>
    /// Shifts both the player and its reflection left by tutStartPosXOffset. With the default of 5,
    /// a player at local x 0 moves to -5.
    /// </summary>
    public void SetTutStartPosXOffset() {
        GetCurrentCharTr().localPosition = new Vector3(GetCurrentCharTr().localPosition.x - tutStartPosXOffset,  GetCurrentCharTr().localPosition.y,  GetCurrentCharTr().localPosition.z);
        currReflCharacter.transform.localPosition = new Vector3(currReflCharacter.transform.localPosition.x - tutStartPosXOffset,  currReflCharacter.transform.localPosition.y,  currReflCharacter.transform.localPosition.z);
    }

    public void ResetCharacterSpeed() {
        moveSpeed = initialMoveSpeed;
    }

    /// <summary>
    /// The multiplier compounds: with moveSpeed 5, two calls with 1.2 give 7.2.
    /// </summary>
    public void IncreaseCharacterSpeed(float p_modifier) {
        moveSpeed *= p_modifier;
    }
	
	/// <summary>
	/// Relocks every character except index 0 and saves the result immediately.
	/// </summary>
	public void NyllifyOpenedCharacters() {
        for (int i = 1; i < charOpened.Length; i++) {
            charOpened[i] = false;
        }
	    SaveOpenedChars();
	}
}
