/*
 * Drives the show and hide animations for the first, in-game, continue and character-select
 * screens, and other scripts reach it through the static Instance. ShowScreenBtns is the entry
 * point: for the chosen screen it fades labels and images with DOTween, toggles GameObjects, or
 * fires Animator triggers. Start waits one second, then polls the billing inventory query each
 * frame before opening the first screen. Delayed steps run through Invoke and coroutines started
 * by name, so those method names must match the strings.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;
using System.Collections.Generic;

public class ButtonsAnimations : MonoBehaviour {

    #region Properties

    //Singleton instance
    public static ButtonsAnimations Instance;
    
	//Game objects
	public enum Screen{
		First,
		InGame,
		Continue,
		SelectChar
	};
	
	public GameObject firstScreenCanvasGO;
    public GameObject gameOverCanvasGO;
    public Animator firstScreenAnim;

    //Buttons/Images referneces (First Screen)
    public Image[] firstScreenButtons;

    // In-Game Screen
    public Image[] inGameScreenButtons;

    //Choose Character Screen refererences
    public Image[] selectCharScreenButtons;

    //First screen labels
    public Text[] firstScreenLabels;

    // In-Game Screen txt references
    public Text[] inGameScreenLabels;

    //Select Char screen refererences
    public Text[] selectCharScreenLabels;

    public GameObject[] inGameScreenGO;
    public GameObject[] selectCharScreenGO;
    
    //Screen1, we need this array for scaling the btns to 0 with delay, called on start.
    public Animator[] firstScrBtnsAnimators;

    public float timeBetweenBtnDissapear = 1.0f;
    //First screen on/off	
    private bool showBtns;

    //GameOverScreen
    public Animator gameOverCurrDiamondsAnim;

    public RectTransform replayScreenBtn;
    public Animator totalDiamondsAnim;

    //AnimControllers
    public GameObject tutorialBtnGO;
	public Animator gameOverAnim; 
	public Animator continueAnim;
    #endregion

    #region Start And Awake

    void Awake()
    {
        // Assigned in Awake so other scripts can call ShowScreenBtns from their Start; a later
        // instance replaces the earlier one.
        Instance = this;
	}
	void Start () {
        StartCoroutine("waitUntilUnityAnimationFinished");
    }

    public float timeBeforeInGameStuffAppear = 8.0f;

    IEnumerator waitUntilUnityAnimationFinished()
    {
        yield return new WaitForSeconds(1.0f);
        // Yields one frame per loop until the billing inventory query reports completion, and only
        // then opens the first screen.
        while (!ReflectionStoreBilling.Instance.IsQueryInventoryFinished())
        {
            yield return null;
        }
        ShowScreenBtns(Screen.First, true);

    }
	public float showFCBtnsTime = 2f;
	public void ShowScreenBtns(Screen screen, bool show){
		switch(screen){
            case Screen.First: {
			    // On both the show and hide paths, showBtns records the flag (read by
			    // HideTutBtnGO), and SetCanStartGame(true) is called, which also schedules the
			    // 5.5-second unlock in UIManager.
			    showBtns = show;
			    if (show){
			        replayScreenBtn.localScale = new Vector3(0.0f, 0.0f, 0.0f); //This is for closing the replay button from 2nd screen.
                    // The coroutine is started by name with 3 as its argument, so the first screen
                    // opens three seconds later.
                    StartCoroutine("ShowFirstScrImagesAndLabels", 3);
					UIManager.Instance.SetUnlockCharacterVisible ();
			    }
			    else {
					// Deactivation waits four seconds so the close trigger that StartGame fires
					// before StartMoving has time to play.
					Invoke("HideFirstScreenCanvas", 4f);
			    }
                //Prevent player from starting the game while animations not done.
				UIManager.Instance.SetCanStartGame (true);
				System.GC.Collect ();
			    break;
		    }
		    case Screen.InGame: {
			    if (show){
			        foreach(Text tobj in inGameScreenLabels){ 
					    // A zero duration makes the labels transparent at once, so ShowInGameStuff
					    // can fade them in after timeBeforeInGameStuffAppear seconds (8 by
					    // default).
					    tobj.DOFade(0.0f, 0.0f);
			        }
                    foreach (GameObject obj in inGameScreenGO)
                    {
                        obj.SetActive(true);
                    }

                    Invoke("ShowInGameStuff", timeBeforeInGameStuffAppear); 
			    }
			    else{
			        foreach(Image obj in inGameScreenButtons){
					    // On hide, the images fade over showFCBtnsTime while the inGameScreenGO
					    // objects are deactivated on the same frame.
					    obj.DOFade(0.0f, showFCBtnsTime);
			        }
                    foreach (GameObject obj in inGameScreenGO)
                    {
                        obj.SetActive(false);
                    }
			    }
			    break;
            }
            case Screen.SelectChar: {
                foreach (Text tobj in selectCharScreenLabels) {
                    if (show)
                    {
                        tobj.DOFade(1.0f, showFCBtnsTime);
                    }
                    else {
                        tobj.DOFade(0.0f, showFCBtnsTime);
                    }
                }
                // Home clicks are allowed exactly while this screen is shown;
                // UIManager.OnClick_Home checks the flag and clears it when used.
                UIManager.Instance.canClickHome = show;		
				if (show) {
					gameOverAnim.SetTrigger("open");
				} else {
					gameOverAnim.SetTrigger("close");
				}
				// Restores the replay button to full size, undoing the zero scale set when the
				// first screen opens.
				replayScreenBtn   .localScale = new Vector3 (1, 1, 1);
                break;
            }
			case Screen.Continue: {
				if (show){
					continueAnim.SetTrigger("open");
				}else{
					continueAnim.SetTrigger("close");
				}
				break;
			}
		}
	}
    /// <summary>
    /// Waits two seconds, then fades the given text to transparent over showFCBtnsTime.
    /// </summary>
    private IEnumerator FadeTextAfterDelay(Text p_text)
    {
        yield return new WaitForSeconds(2);
		p_text.DOFade (0.0f, showFCBtnsTime);
    }
    #endregion

    #region Utility

    #region First Screen specific
    private void HideFirstScreenCanvas()
    {
        firstScreenCanvasGO.SetActive(false);
    }

    private IEnumerator ShowFirstScrImagesAndLabels(float delay)
    {
        yield return new WaitForSeconds(delay);
        firstScreenCanvasGO.SetActive(true);
        // The trigger name depends on whether ads are shown; UIManager fires the matching close
        // and open variants, so the Animator needs both pairs.
        if ( AdsManager.Instance.showAds )
        {
            firstScreenAnim.SetTrigger("open");
        }
        else
        {
            firstScreenAnim.SetTrigger("open_noAdsBtn");
        }
    }
    #endregion

    #region In-Game screen
    private void HideTutBtnGO()
    {
        // Shows the tutorial button only if the first screen was last set to shown.
        tutorialBtnGO.SetActive(showBtns);
    }
    
	private void ShowInGameStuff()
	{
	    foreach(Image obj in inGameScreenButtons){
			obj.DOFade(1.0f, showFCBtnsTime);
	    }

        foreach (Text tobj in inGameScreenLabels)
        {
            tobj.DOFade(1.0f, showFCBtnsTime);
        }
    }
    #endregion

    #region Editor Method
    //Game Over Animations
    public void OnClick_GameOverAnimationsForward()
    {
        // Does nothing outside play mode.
        if (Application.isPlaying)
        {
            ShowScreenBtns(Screen.SelectChar, true);
        }
    }
    
    //Game Over Animations
    public void OnClick_GameOverAnimationsBackward()
    {
        if (Application.isPlaying)
        {
            ShowScreenBtns(Screen.SelectChar, false);
            // Closes the select screen first, then starts the first screen's three-second delayed
            // open.
            ShowScreenBtns(Screen.First, true);
        }
    }

    #endregion

    #endregion

    #region Animator Anims

    public void PlayTotalDiamondsChangedAnim(){
		// Unity treats an unassigned or destroyed Animator as false here, so a missing reference
		// skips the trigger instead of throwing.
		if (totalDiamondsAnim) {
			totalDiamondsAnim.SetTrigger("diamondsAdded");
		}
    }

    #endregion
}
