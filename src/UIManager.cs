/*
 * Coordinates the game's canvases and the flow between home, tutorial, info, play, pause, continue
 * and game over; other scripts reach it through a static Instance. Most button handlers first
 * check and set a transition lock that clears itself after two seconds, so taps during an
 * animation are ignored. Screen changes happen in stages through Invoke by method name and
 * WaitForSeconds coroutines. Pause sets Time.timeScale to zero and resuming restores
 * GameManager.gameSpeed. ButtonsAnimations, CharManager, GameManager and DiamondsManager state is
 * updated at each stage.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;
using System;

public class UIManager : MonoBehaviour
{

    /// <summary>
    /// Assigned in Awake; other scripts call into the UI only through this reference.
    /// </summary>
    public static UIManager Instance;
    public Text                 numCurrDiamondsLabel;
    public GameObject           firstScreenCanvasGO;
    public GameObject           tutorialCanvasGO2;
    public GameObject           infoCanvasGO;
    public float                showCharScrollDelayTime = 2;
    public RectTransform        charactersListPanelTr;
    public Animator             charactersAnimator;
    public Animator             firstScreenAnim;
    //Unlock Characters Button
    public GameObject           unlockCharacterButton;
	/// <summary>
	/// Set true by ButtonsAnimations whenever the first screen is shown or hidden, and cleared by
	/// StartGame.
	/// </summary>
	[HideInInspector]
	public bool canStartGame;
    /// <summary>
    /// The input lock tested by most handlers; it is cleared only by _UnSetTransitionInProgress,
    /// which runs two seconds after SetTransitionInProgress or 5.5 seconds after SetCanStartGame.
    /// </summary>
    private bool m_transtionInProgress = false;

    //Choose Character UI references
    public GameObject           chooseCharacterCanvasGO;
    public GameObject 			continueCanvasGO;
    public Image                backgroundImg;
    public Text                 scorelabel;
    public Text                 bestlabel;
    public Text                 diamondsLabel;
    public GameObject[]         chooseCharBtns;
    public GameObject           floorGO;
    public MusicManager         musicManager;
    public Animator             diamondsGiftAnimator;
    public Text                 currDiamondsLabel;

	[HideInInspector]
    public bool canClickHome;

    public CameraMoving         cameraMoving;
	public GameObject           inGameCanvasGO;

	public Text 	            currentDiamondsLabel;
	public Text 	            currentScoreLabel;
    public GameObject           pausedGO;
    public GameObject           pausedAfterContinueGO;
    public Animator             pausedAfterContinueTapAnimator;
    public Animator 			pauseFadeInOutAnim;

    //characters list
    private bool charShowing;
    public ScrollHelper[] ScrollHelpers;

    void Awake()
    {
        Instance = this;
    }

	void Start()
    {
        // Locks input on launch; the lock lifts 5.5 seconds after ButtonsAnimations opens the
        // first screen and calls SetCanStartGame.
        m_transtionInProgress = true;
        numCurrDiamondsLabel.text = DiamondsManager.Instance.numTotalDiamonds + "";
        // The first level pattern is generated two seconds after start, by name through Invoke.
        Invoke("GenerateFirstPattern", 2.0f);
	}

    public bool IsTransitionInProgress()
    {
        return m_transtionInProgress;
    }
    /// <summary>
    /// With both defaults, input is locked and unlocked automatically two seconds later; passing
    /// false as the second argument keeps the lock until another clear runs.
    /// </summary>
    public void SetTransitionInProgress(bool p_inProgress = true, bool p_disableAutomatically = true)
    {
        m_transtionInProgress = p_inProgress;

		/*This measure is taken for protecting the controller from never enabling itself when clicking back
		  and then again going on to the same scene. The Invoke handler is destroyed at scene destruction*/
		if ( p_disableAutomatically ) {
			Invoke("_UnSetTransitionInProgress", 2.0f);
		}
    }
    private void _UnSetTransitionInProgress()
    {
        m_transtionInProgress = false;
    }
    
    //Used to prevent player from starting the game while animations not done.
    public void SetCanStartGame(bool p_canStart) {
        canStartGame = p_canStart;
        // Each call schedules its own clear and pending clears are not cancelled, so whichever
        // fires first unlocks input.
        Invoke("_UnSetTransitionInProgress", 5.5f);//Time for animating the canvas.
    }

	public void PlayBtnPressed()
	{
        if (IsTransitionInProgress()) return;
        SetTransitionInProgress(true, true);

        // GetInt returns 0 for a key never written, so the first play goes through the tutorial.
        // After OnClick_PauseRestart or OnClick_PauseGoHome writes 1, Play starts directly with
        // animations and without the intro part.
        int transitToHomeAfterGameOver = PlayerPrefs.GetInt("transitToHomeAfterGameOver");
		if(transitToHomeAfterGameOver==0) {
            _TutorialBtnPressed();
            Tutorial.Instance.OnClick_StartGame();
		}
		else {
            StartGame(true, false, true);
		}
	}
    public void CloseBtnPressed1()
    {
        // If the characters panel is open, the first press only closes it; a later press starts
        // movement with animations from the beginning.
        if (charShowing)
        {
            charactersAnimator.SetTrigger("close");
            charShowing = false;
        }
        else
        {
            StartMoving(true, true);
        }
    }

    public void StartGame(bool withAnimations, bool withIntroLevelPart, bool fromBeggining = true)
    {
        System.GC.Collect();

        if (canStartGame)
        {
            canStartGame = false;
        }
        // Chooses the close trigger that matches the ads variant used to open the first screen.
        if (withAnimations)
        {
            if (AdsManager.Instance.showAds)
            {
                firstScreenAnim.SetTrigger("close");
            }
            else
            {
                firstScreenAnim.SetTrigger("close_noAdsBtn");
            }
        }

        if (fromBeggining)
        {
            // Levels are regenerated only for a fresh start; a continue keeps the current levels
            // and only restarts movement.
            GenerationEngine.GenerationSystem.Instance.GenerateLevels1234(withIntroLevelPart);
        }

        StartMoving(withAnimations, fromBeggining);

    }

    private void StartMoving(bool withAnimations, bool fromBeggining = true)
    {
        // Cancels this component's pending coroutines, such as the game-over and choose-character
        // sequences, before play begins; Invoke calls are not affected.
        StopAllCoroutines();
        ButtonsAnimations.Instance.ShowScreenBtns(ButtonsAnimations.Screen.First, false);
        ButtonsAnimations.Instance.ShowScreenBtns(ButtonsAnimations.Screen.InGame, true);

        ChooseCharBtnManager.Instance.HideAllButtons();

        inGameCanvasGO.SetActive(true);

        if (fromBeggining)
        {
            GameManager.Instance.gameState = GameManager.GameState.Start;

            CharManager.Instance.InitCharacterMovement(true);
        }
        else
        {
            GameManager.Instance.gameState = GameManager.GameState.ContinueRestart;

            CharManager.Instance.InitCharacterMovement(false);
        }
    }

	public void TutorialBtnPressed(){
        if (IsTransitionInProgress()) return;
        SetTransitionInProgress(true, true);

        _TutorialBtnPressed();
        Tutorial.Instance.OnClick_Tutor();
    }
	/// <summary>
	/// Shared by Play and Tutorial: swaps to the tutorial canvas immediately, with no close
	/// animation.
	/// </summary>
	private void _TutorialBtnPressed(){
		firstScreenCanvasGO.SetActive(false);
		infoCanvasGO          .SetActive(false);
        tutorialCanvasGO2     .SetActive(true );
	}
    
	public void InfoBtnPressed(){
        if (IsTransitionInProgress()) return;
        SetTransitionInProgress(true, true);

        if (AdsManager.Instance.showAds) {
			firstScreenAnim.SetTrigger ("close");
		} else {
            firstScreenAnim.SetTrigger("close_noAdsBtn");
		}

        // InfoManager is told at once, but the canvases swap two seconds later, after the close
        // trigger has played.
        Invoke("SwitchToInfoScreen", 2.0f);

        InfoManager.Instance.OnClick_Info();
    }

    public void CloseBtnPressed2()
    {
        // Delays the close by four seconds; CloseBtnPressedNoDelay runs the same step at once.
        Invoke("CloseBtnPressed2Delay", 4.0f);
    }

    //Used for closing the info and settings screen.
    public void CloseBtnPressed3() {
        infoCanvasGO      .SetActive(false);
    }

	//Used for closing the tutorial screen.
	public void CloseBtnPressedNoDelay() {
		CloseBtnPressed2Delay ();
	}

	private void CloseBtnPressed2Delay()
    {
        tutorialCanvasGO2 .SetActive(false);
        infoCanvasGO      .SetActive(false);

        // The first screen reopens only when no run is starting or running, so closing the
        // tutorial after it launched the game leaves play visible.
        if (GameManager.Instance.gameState != GameManager.GameState.Start
             && GameManager.Instance.gameState != GameManager.GameState.InGame)
        {
            firstScreenCanvasGO.SetActive(true);
            Debug.Log("UIManager::CloseBtnPressed2Delay:firstScreenAnim.SetTrigger (open)");
            if ( AdsManager.Instance.showAds )
            {
                firstScreenAnim.SetTrigger ("open");
            }
            else 
            {
                firstScreenAnim.SetTrigger("open_noAdsBtn");
            }
        }
    }

	public void SelectCharacterBtnPressed(){
        firstScreenCanvasGO.SetActive(false);
		SoundManager.Instance.PlaySound(SoundManager.Sounds.Click);

        // Zero waiting times skip the one- and two-second pauses, but the sequence still waits
        // half a second before the canvas appears.
        StartCoroutine(ShowChooseCharacterCanvasCoroutine(0, 0));
    }

	public void OnClick_Characters(){
		// charShowing must mirror the animator state, which is why CloseBtnPressed1 also resets it
		// when closing the panel.
		if (!charShowing) {
			charShowing = true;
			charactersAnimator.SetTrigger ("open");
		} else {
			charShowing = false;
			charactersAnimator.SetTrigger("close");
		}
	}
    
	public void RespawnBtnPressed()
    {
        if (IsTransitionInProgress()) return;
        SetTransitionInProgress(true, true);

        //With the current implementation we have to hide the button because we might
        //continue using the game.
        HideContinueCanvas();

        //Show an ad and then continue after that.
        AdsManager.Instance.ShowRewardedVideo( true );
    }
    
    public void DontRespawnBtnPressed()
    {
        if (IsTransitionInProgress()) return;
        SetTransitionInProgress(true, true);

        // Declining the continue clears the run's diamonds, then goes to the choose-character
        // screen with p_withForcedNoAd set, so no interstitial is shown.
        DiamondsManager.Instance.NyllifyCurrentDiamonds(true);

        HideContinueCanvas();
        ShowChooseCharacterCanvas(true);
    }
    
    private void CenterOnItem(){
        // The scroll target is set to the current character's index before centering on it.
        ScrollRectEnsureVisible.Instance.itemToSelectCnt = CharManager.Instance.currentChar;
        ScrollRectEnsureVisible.Instance.CenterOnItem();
    }


    private void SwitchToInfoScreen(){
        firstScreenCanvasGO.SetActive(false);
		infoCanvasGO.SetActive(true);
	}

	public void UpdateFirstScreenDiamonds(){
        numCurrDiamondsLabel.text = DiamondsManager.Instance.numTotalDiamonds.ToString ();
	}

	//ShowContinueCanvas is called in PlayerBehaviour
    public void ShowContinueCanvas()
    {
		// Invoke counts scaled time, so multiplying by timeScale keeps the delay at two real
		// seconds: at a scale of 1.5 it waits 3 scaled seconds, which is 2 real ones.
		Invoke("_ShowContinueCanvas", 2.0f * Time.timeScale );
    }
	private void _ShowContinueCanvas(){
		// In-game buttons fade out, and the continue canvas is activated before its open trigger
		// is fired.
		ButtonsAnimations.Instance.ShowScreenBtns(ButtonsAnimations.Screen.InGame, false); //fade out the buttons.
		continueCanvasGO   .SetActive(true);
		ButtonsAnimations.Instance.ShowScreenBtns(ButtonsAnimations.Screen.Continue, true); //animate the ContinueCanvas
	}

    public void HideContinueCanvas()
    {
		ButtonsAnimations.Instance.ShowScreenBtns(ButtonsAnimations.Screen.Continue, false);
        continueCanvasGO.SetActive(false);
    }
    private void _HideContinueCanvas()
    {
        continueCanvasGO.SetActive(false);
    }

    //Gameover
    public void TransitFromGameplayToHome()
    {
		ButtonsAnimations.Instance.ShowScreenBtns(ButtonsAnimations.Screen.InGame, false );
        MusicManager.Instance.playing = false;
        // In stages: the diamond labels update at once; after one second the in-game canvas hides
        // and the fade starts; after two more the camera resets and the first screen reopens.
        StartCoroutine(TransitFromGameplayToHomeCoroutine(1, 2));
    }

    private IEnumerator TransitFromGameplayToHomeCoroutine(int waitingTime1, int waitingTime2)
    {
        UpdateFirstScreenDiamonds();

        yield return new WaitForSeconds(waitingTime1);

        inGameCanvasGO.SetActive(false);
    
        pauseFadeInOutAnim.gameObject.SetActive(true);
        pauseFadeInOutAnim.SetTrigger("start");
        // Stops OnClick_Home from starting a second fade; showing the select screen sets it true
        // again.
        canClickHome = false;
        SoundManager.Instance.PlaySound(SoundManager.Sounds.Click);
        yield return new WaitForSeconds(waitingTime2);

        cameraMoving.SetTargetToNull();
        ChooseCharBtnManager.Instance.HideAllButtons();
        // Pattern generation is deferred two more seconds while the first screen begins its
        // delayed open.
        Invoke("GenerateFirstPattern", 2.0f);
		ButtonsAnimations.Instance.ShowScreenBtns(ButtonsAnimations.Screen.First, true);
        MusicManager.Instance.SetDefaultBgColor();
        CharManager.Instance.GetCurrentReflChar().reflection = false;
        
    }

    public void ShowChooseCharacterCanvas( bool p_withForcedNoAd = false )
    {
        ButtonsAnimations.Instance.ShowScreenBtns(ButtonsAnimations.Screen.InGame, false); //hide those buttons and other gameobjs.
        MusicManager.Instance.playing = false;
        StartCoroutine( ShowChooseCharacterCanvasCoroutine( 1, 2, p_withForcedNoAd ) );
    }

    private IEnumerator ShowChooseCharacterCanvasCoroutine(int waitingTime1, int waitingTime2, bool p_withForcedNoAd = false)
    {
        yield return new WaitForSeconds(waitingTime1);

        // The persisted counter is tested before incrementing: at counts 0, 3 and 6 an ad shows,
        // so the first, fourth and seventh game overs get one. The counter advances even when the
        // ad is forced off.
        int gameOverIntestitialCounter = PlayerPrefs.GetInt("gameOverIntestitialCounter");
        if (!p_withForcedNoAd && gameOverIntestitialCounter % 3 == 0)
        {
            AdsManager.Instance.ShowInterstitial();
        }
        gameOverIntestitialCounter++;
        PlayerPrefs.SetInt("gameOverIntestitialCounter", gameOverIntestitialCounter);

        ChooseCharBtnManager.Instance.ShowAnyBtn();
        UpdateFirstScreenDiamonds();

        yield return new WaitForSeconds(waitingTime2);
        // The screenshot is taken while the in-game canvas is still active; it is hidden half a
        // second later.
        ShareManager.Instance.CaptureGameOverScreenshot();

        yield return new WaitForSeconds(0.5f);
        inGameCanvasGO.SetActive(false);
        
        ReflectionStoreBilling.Instance.CheckNoAdsActivated ();
        DiamondsLabelUpdate ( DiamondsManager.Instance.numTotalDiamonds );
        // The background fades to 75% opacity over four seconds; HideChooseCharacterCanvas fades
        // it back to zero over one second.
        backgroundImg       .DOFade(0.75f, 4);
        scorelabel          .text = DiamondsManager.Instance.lastScore.ToString  (); //labelul din fata
        bestlabel           .text = DiamondsManager.Instance.bestScore.ToString  (); //labelul din fata
        MusicManager.Instance.SetMusicSpritesBtnImg();
        chooseCharacterCanvasGO.SetActive(true);

		ButtonsAnimations.Instance.ShowScreenBtns(ButtonsAnimations.Screen.SelectChar, true );
    }

    public void HideChooseCharacterCanvas()
    {
        backgroundImg       .DOFade (0.0f,               1);
        ChooseCharBtnManager.Instance.HideButtons();

        chooseCharacterCanvasGO.SetActive(false);

        inGameCanvasGO.SetActive(true);
        floorGO.SetActive(true);
    }


    public void ContinueGame()
    {
        Debug.Log("UIManager::ContinueGame");
        // Resets both characters for respawn and has ContinueGameHelper disable obstacles; play
        // resumes through PauseAfterContinueBtnPressed.
        GameManager.Instance.playerBehaviour.ResetForRespawn();
        GameManager.Instance.reflectionChracter.ResetForRespawn();
        ContinueGameHelper.Instance.FindAndDisableObstaclesAround();
    }

    public void ContinueGame_Step2()
    {
        pausedAfterContinueGO.SetActive(true);
        pausedAfterContinueTapAnimator.SetTrigger("pauseAfterContinueTap");
    }

    public void PauseAfterContinueBtnPressed()
    {
        // With all flags false: no close animation and no level generation, and the state becomes
        // ContinueRestart.
        StartGame(false, false, false);
        pausedAfterContinueGO.SetActive(false);
        _PauseAfterContinueBtnPressed();
    }
    private void _PauseAfterContinueBtnPressed()
    {
        MusicManager.Instance.Unpause( true );
        //看完廣告後可繼續遊戲
        if (TestManager.Instance.characterInvinciple)
        {
            CharManager.Instance.SetCurrentCharInvinciple(false);
        }
        else
        {
            CharManager.Instance.SetCurrentCharInvinciple(true);
        }
        

        ContinueGameHelper.Instance.ReenableDisabledObjectsAfterDelay();
    }


	public void ReplayBtnPressed(){
		// Acts only outside the tutorial state, then reuses OnClick_Home, which also requires
		// canClickHome.
		if (GameManager.Instance.gameState != GameManager.GameState.Tutour) { //After we click replay in-game (when paused).
            if (IsTransitionInProgress()) return;
            SetTransitionInProgress(true, true);

			OnClick_Home ();
		}
    }

    public void DiamondsLabelUpdate(int currNumDiamonds)
	{
        diamondsLabel.text = currNumDiamonds.ToString ();
    }
	public void CurrSessionDiamondsUpdate(int count){
		// Prefixes the count with a plus sign, so 12 is shown as "+12".
		currDiamondsLabel.text = "+" + count;
	}


    public void OnClick_Home()
    {
        if (canClickHome)
        {
            pauseFadeInOutAnim.gameObject.SetActive(true);
            pauseFadeInOutAnim.SetTrigger("start");
            canClickHome = false;
			SoundManager.Instance.PlaySound(SoundManager.Sounds.Click);
			// Home_Step2 runs two seconds after the fade starts, when the camera and first screen
			// are reset.
			Invoke("Home_Step2", 2.0f);
        }
    }
    private void Home_Step2(){
        cameraMoving.SetTargetToNull();
		ChooseCharBtnManager.Instance.HideAllButtons();
        Invoke("GenerateFirstPattern", 2.0f);
		ButtonsAnimations.Instance.ShowScreenBtns(ButtonsAnimations.Screen.First, true);
        MusicManager.Instance.SetDefaultBgColor();
        CharManager.Instance.GetCurrentReflChar().reflection = false;

        chooseCharacterCanvasGO.SetActive(false);
    }

    void GenerateFirstPattern()
    {
        //Prevent crash with transitioning between scenes
        if (Generation.Instance != null)
        {
            Generation.Instance.GenerateFirstPattern();
        }
    }


	public void PlayGiftLabelAnimation(){
        if (diamondsGiftAnimator != null)
        {
            diamondsGiftAnimator.SetTrigger("start");
        }
	}

    #region PauseMenu

    /// Public methods that update UI based on current diamonds/score	
    public void UpdateDiamondsLabel(int numDiamonds)
    {
        currentDiamondsLabel.text = numDiamonds.ToString();
	    // Also sets the game-over diamonds label, keeping both labels on the same value.
	    Instance.DiamondsLabelUpdate(numDiamonds);
    }
    public void UpdateScoreLabel(int currScore)
    {
        currentScoreLabel   .text = currScore.ToString();
    }
    public void NyllifyCurrentScoreLabel()
    {
		currentScoreLabel.text = "0";
    }
    /// <summary>
    /// //All the code for pausemenu
    /// </summary>
	public void OnClick_PauseOn(){
        OnClick_PauseOn(true);
    }
    public void OnClick_PauseOn(bool p_showAd)
    {
        //! Cannot do anytring if game over or start of game.Controller will be disabled under these circumstances.
        if ( Time.timeScale == 0.0f ) { return; } 

        // Pauses only in the InGame state: music stops, time scale drops to zero, and an
        // interstitial shows only when p_showAd is true.
        if (GameManager.Instance.gameState == GameManager.GameState.InGame)
        {
            pausedGO.SetActive(true);
            MusicManager.Instance.Pause();
            // A zero time scale is the pause marker tested here, in AndroidKeysManager and in
            // OnClick_PauseOff callers.
            Time.timeScale = 0;
            if (p_showAd) {
                AdsManager.Instance.ShowInterstitial();
            }
           
        }
    }

    public void OnClick_PauseOff(){
        pausedGO.SetActive(false);
        MusicManager.Instance.Unpause( false );
        // Resumes at GameManager.gameSpeed rather than 1, keeping the run's speed.
        Time.timeScale = GameManager.Instance.gameSpeed;
    }

    public void OnClick_PauseRestart()
    {
        if (IsTransitionInProgress()) return;
        SetTransitionInProgress(true, true);

        // Writing 1 makes later Play presses skip the tutorial route.
        PlayerPrefs.SetInt ("transitToHomeAfterGameOver", 1);
        pausedGO.SetActive(false);
        MusicManager.Instance.Unpause( false );
        // Time must run again before the restart, because Invoke and WaitForSeconds delays do not
        // advance at a zero time scale.
        Time.timeScale = GameManager.Instance.gameSpeed;
        DiamondsManager.Instance.NyllifyCurrentDiamonds(false);

        if (GameManager.Instance.gameState != GameManager.GameState.Tutour) {
            RestartFromPause();
        }
    }

    public void OnClick_PauseGoHome()
    {
        if (IsTransitionInProgress()) return;
        SetTransitionInProgress(true, true);

        PlayerPrefs.SetInt ("transitToHomeAfterGameOver", 1);
		// Restoring the time scale first lets the two-second Invoke of PauseGoHome_Step2 elapse.
		Time.timeScale = GameManager.Instance.gameSpeed;
        pauseFadeInOutAnim.gameObject.SetActive(true);
        pauseFadeInOutAnim.SetTrigger("start");
        DiamondsManager.Instance.NyllifyCurrentDiamonds(false);
        if (GameManager.Instance.gameState != GameManager.GameState.Tutour)
        {
            // In the tutorial state only the prefs, time scale, fade and diamonds change; the lock
            // clears two seconds later.
            PlayerBehaviour.Instance.ResetPlayerAfterDeath ( true, true, false );
            Invoke("PauseGoHome_Step2", 2.0f);
        }
    }
    private void PauseGoHome_Step2(){ //Here we are resetting the generatino context for the game.
        // Returns to ReadyToStart and generates the first pattern directly here, with no extra
        // delay.
        GameManager.Instance.gameState = GameManager.GameState.ReadyToStart;
        SoundManager.Instance.PlaySound(SoundManager.Sounds.Click);
        cameraMoving.SetTargetToNull();
        UpdateFirstScreenDiamonds();
        GenerateFirstPattern();

        ButtonsAnimations.Instance.ShowScreenBtns(ButtonsAnimations.Screen.First, true);

        MusicManager.Instance.SetDefaultBgColor();
        CharManager.Instance.GetCurrentReflChar().reflection = false;
		// The in-game buttons fade and the pause and in-game canvases hide after the first screen
		// has begun its delayed open.
		ButtonsAnimations.Instance.ShowScreenBtns(ButtonsAnimations.Screen.InGame, false);
        pausedGO.SetActive(false);
        inGameCanvasGO.SetActive(false);
    }

    public void SetUnlockCharacterVisible()
    {
        //Check if we can display the Unlock Character Button
        //The condition is: - if we have enough diamonds to buy one of the locked characters
        bool canDisplayButton = false;
        // The total is read from PlayerPrefs, not from DiamondsManager.
        int numDiamonds = PlayerPrefs.GetInt("numTotalDiamonds");
        // Both loops start at 1, so index 0 is never considered. For example, locked prices 200
        // and 500 with 300 diamonds give a minimum of 200 and the button shows; with 150 diamonds,
        // or with no locked characters, it stays hidden.
        int minPrice = 99999;
        bool hasLockedCharacters = false;
        int numberOfCharacters = CharManager.Instance.charOpened.Length;
        for(int i = 1; i < numberOfCharacters; i++)
        {
            if(!CharManager.Instance.charOpened[i])
            {
                hasLockedCharacters = true;
            }
        }
        if (hasLockedCharacters)
        {
            for(int i = 1; i < numberOfCharacters; i++)
            {
                if(!CharManager.Instance.charOpened[i])
                {
                    int characterPrice = CharManager.Instance.charPrices[i];
                    if (characterPrice < minPrice)
                    {
                        minPrice = characterPrice;
                    }
                }
            }
            if (numDiamonds >= minPrice)
            {
                canDisplayButton = true;
            }
        }
        unlockCharacterButton.SetActive(canDisplayButton);
    }

	//This method is called from UI-->Debug-->Unlock Button -->On Click
    public void UnlockRandomCharacterButtonPressed()
    {
        int numberOfCharacters = CharManager.Instance.charOpened.Length;
        int numDiamonds = PlayerPrefs.GetInt("numTotalDiamonds");
        // Integer Random.Range excludes the upper bound, so it picks 1 to Length-1. It re-rolls
        // until it finds a locked character priced within the stored diamonds, so at least one
        // must exist, which SetUnlockCharacterVisible checks before showing the button.
        int randomChar = UnityEngine.Random.Range(1, numberOfCharacters);
        while(CharManager.Instance.charOpened[randomChar] || CharManager.Instance.charPrices[randomChar] > numDiamonds)
        {
            randomChar = UnityEngine.Random.Range(1, numberOfCharacters);
        }
        // ScrollHelpers is indexed by character index, so it needs an entry for each character.
        ScrollHelpers[randomChar].UnlockGivenCharacter(randomChar);
        // Button visibility is recomputed because the locked set has changed.
        SetUnlockCharacterVisible();
        SoundManager.Instance.PlaySound(SoundManager.Sounds.Coin);
    }

    /// <summary>
    /// Resets player, camera, colors, reflection and first pattern, then calls StartGame without
    /// animations; fromBeggining defaults to true, so levels are regenerated and the state becomes
    /// Start.
    /// </summary>
    private void RestartFromPause()
    {
        //Restart all the things
        PlayerBehaviour.Instance.ResetPlayerAfterDeath( true, false, false );

        cameraMoving.SetTargetToNull();
        MusicManager.Instance.SetDefaultBgColor();
        CharManager.Instance.GetCurrentReflChar().reflection = false;
        GenerateFirstPattern();

        StartGame(false, false);
    }

    #endregion
}
