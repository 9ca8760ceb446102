/*
 * Runs the tutorial through the CharManager and UIManager singletons. Entering sets the Tutour
 * state and fires the fade trigger. Two seconds later it spawns the tutorial obstacle prefab,
 * enables the floor collider and the reflection, and shows the buttons for a first-game run or for
 * a replayed tutorial. Leaving by close or start-intro fades again. Two seconds later it puts the
 * character back in its start state, destroys the spawned obstacles and restores level patterns.
 * If playingTutorialBeforeFirstGame is set, the real game starts 0.1 seconds after that.
 */
using UnityEngine;
using System.Collections;

public class Tutorial : MonoBehaviour {

	public static Tutorial Instance;

	public GameObject reflectionLabelGO;
	public BoxCollider floorCollider;

	public Animator fadeInOutAnim;

	public GameObject closeBtn;
	public GameObject tapToContinueButton;
	public GameObject tapSprGO;
	public GameObject startIntroGameButton;

	public Animator tapAnimator;
	
	public GameObject tutourObtaclesPrefab;
	public GameObject levelPatterns;

	GameObject currentTutObt;

	/// <summary>
	/// Chooses which buttons appear and whether leaving the tutorial starts a game. It is read only
	/// after the two-second waits, so a later assignment wins.
	/// </summary>
	bool playingTutorialBeforeFirstGame;

	bool tapFlag;

	void Awake ()
	{
		Instance = this;
	}

	public void OnClick_Tutor ()
	{
		playingTutorialBeforeFirstGame = false;
		GameManager.Instance.gameState = GameManager.GameState.Tutour;
		SoundManager.Instance.PlaySound(SoundManager.Sounds.Click);
		fadeInOutAnim.SetTrigger("start");
		StartCoroutine(ShowObjectsCoroutine());
	}

	public void OnClick_StartGame ()
	{
		OnClick_Tutor();
		// This assignment must come after OnClick_Tutor, which resets the flag to false. The
		// coroutine only reads the flag two seconds later, so true is what it sees.
		playingTutorialBeforeFirstGame = true;
	}

	IEnumerator ShowObjectsCoroutine ()
	{
		yield return new WaitForSeconds(2.0f);
		currentTutObt = Instantiate(tutourObtaclesPrefab) as GameObject;
		floorCollider.enabled = true;
		CharManager.Instance.GetCurrentCharPB().SetStartState(true, true);
		CharManager.Instance.ShowDropAnimators(false);
		CharManager.Instance.EnableReflection(true);
		reflectionLabelGO.SetActive(false);

		// A first-game run only offers tap-to-continue. A replayed tutorial offers close and
		// start-intro instead.
		if(playingTutorialBeforeFirstGame){
			tapToContinueButton.SetActive(true);
			closeBtn.SetActive(false);
			startIntroGameButton.SetActive(false);
		}else{
			tapToContinueButton.SetActive(false);
			closeBtn.SetActive(true);
			startIntroGameButton.SetActive(true);
		}
		tapSprGO.SetActive(true);
		CharManager.Instance.SetTutStartPosXOffset();
		CharManager.Instance.GetCurrentReflChar().trailPart.gameObject.SetActive(true);
		levelPatterns.SetActive(false);
	}

	public void OnClick_CloseTutour ()
	{
		// Ignores the click while another UI transition runs, so a second tap cannot start a
		// second fade and hide.
		if(UIManager.Instance.IsTransitionInProgress()){
			return;
		}
		UIManager.Instance.SetTransitionInProgress(true, true);
		fadeInOutAnim.SetTrigger("start");
		tapToContinueButton.SetActive(false);
		closeBtn.SetActive(false);
		startIntroGameButton.SetActive(false);
		StartCoroutine(HideObjectsCoroutine());
	}

	public void OnClick_StartIntroGame ()
	{
		Debug.Log("OnClick_StartIntroGame");
		if(UIManager.Instance.IsTransitionInProgress()){
			return;
		}
		UIManager.Instance.SetTransitionInProgress(true, true);
		// Delays the work by half a second after the transition is marked as running.
		Invoke("_StartIntroGame", 0.5f);
	}

	void _StartIntroGame ()
	{
		PlayerPrefs.SetInt("transitToHomeAfterGameOver", 0);
		// Forces the game to start after hiding, even when the tutorial was opened from the menu.
		playingTutorialBeforeFirstGame = true;
		fadeInOutAnim.SetTrigger("start");
		tapToContinueButton.SetActive(false);
		closeBtn.SetActive(false);
		startIntroGameButton.SetActive(false);
		StartCoroutine(HideObjectsCoroutine());
	}

	IEnumerator HideObjectsCoroutine ()
	{
		yield return new WaitForSeconds(2.0f);
		GameManager.Instance.gameState = GameManager.GameState.ReadyToStart;
		floorCollider.enabled = false;
		CharManager.Instance.GetCurrentCharPB().moving.enabled = false;
		CharManager.Instance.GetCurrentCharPB().myRigidbody.useGravity = false;
		CharManager.Instance.GetCurrentCharPB().SetStartPos(true, false);
		CharManager.Instance.ShowDropAnimators(true);
		CharManager.Instance.EnableReflection(false);
		CharManager.Instance.CreateChars(true, false);
		CharManager.Instance.PlayDropAnimations();
		reflectionLabelGO.SetActive(true);
		tapSprGO.SetActive(false);
		tapToContinueButton.SetActive(false);
		CharManager.Instance.GetCurrentReflChar().trailPart.gameObject.SetActive(false);
		DestroyImmediate(currentTutObt);
		// Cancels a ShowObjectsCoroutine that may still be pending, which would otherwise spawn
		// tutorial obstacles again after they were destroyed. The Invoke below is not a coroutine
		// and still runs.
		StopAllCoroutines();
		levelPatterns.SetActive(true);
		if(playingTutorialBeforeFirstGame){
			Invoke("StartGameAfterTutorial", 0.1f);
		}
	}

	public void PlayTapAnimation (bool singleTap)
	{
		// tapFlag lets only one animation start every two seconds; calls in between are dropped.
		if(tapFlag == false){
			tapFlag = true;
			if(singleTap){
				singleTap = false;
				tapAnimator.SetTrigger("singleTap");
			}else{
				singleTap = true;
				tapAnimator.SetTrigger("doubleTap");
				// A double tap gets a second click sound one second after the first.
				Invoke("DelaySecondTapSound", 1.0f);
			}
			SoundManager.Instance.PlaySound(SoundManager.Sounds.Click);
			Invoke("ResetTapFlag", 2.0f);
		}
	}

	void ResetTapFlag ()
	{
		tapFlag = false;
	}

	void DelaySecondTapSound ()
	{
		SoundManager.Instance.PlaySound(SoundManager.Sounds.Click);
	}

	void StartGameAfterTutorial ()
	{
		UIManager.Instance.StartGame(true, true, true);
	}



}
