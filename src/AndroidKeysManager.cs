/*
 * Maps the Android back key to whichever screen is open and asks for confirmation before quitting
 * from the home screen. Update checks in a fixed order: info, tutorial, continue, in-game pause
 * toggling, then home; only the first match acts on each press. From home, a native alert is shown
 * through the Prime31 Etcetera plugin. The handler subscribed in OnEnable quits when the clicked
 * button text equals the localized "Yes " string.
 */
using UnityEngine;
using Prime31;

public class AndroidKeysManager : MonoBehaviour {
    public GameObject infoCanvasGO;
    public GameObject tutorialCanvasGO2;
    public GameObject homeCanvasGO;
    public GameObject continueCanvasGO;

    /// <summary>
    /// Subscribing here and unsubscribing in OnDisable keeps a disabled or destroyed instance from
    /// receiving clicks from the static alert event.
    /// </summary>
    void OnEnable(){
        EtceteraAndroidManager.alertButtonClickedEvent += alertButtonClickedEvent;
    }
    void OnDisable(){
        EtceteraAndroidManager.alertButtonClickedEvent -= alertButtonClickedEvent;
    }

    void alertButtonClickedEvent( string positiveButton )
    {
        // The text is compared with the same localized key passed to showAlert, so both keys must
        // stay identical, trailing space included.
        if(positiveButton.CompareTo(LocalizationScript.Instance.GetLocalizedText("Yes ")) == 0)
        {
            Application.Quit();
        }
    }

    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            Debug.Log("key back pressed");

            if (infoCanvasGO.activeInHierarchy)
            {
				UIManager.Instance.CloseBtnPressedNoDelay();
                InfoManager.Instance.OnClick_CloseInfo();
            }
            else if (tutorialCanvasGO2.activeInHierarchy)
            {
                UIManager.Instance.CloseBtnPressed2();
                Tutorial.Instance.OnClick_CloseTutour();
            }
            else if(continueCanvasGO.activeInHierarchy)
            {
                UIManager.Instance.DontRespawnBtnPressed();
            }
            else if (GameManager.Instance.gameState == GameManager.GameState.InGame)
            {
                // A time scale of zero means the pause menu is already up, so the key resumes;
                // otherwise the parameterless overload pauses and also shows an interstitial.
                if(Time.timeScale == 0.0f)
                {
                    UIManager.Instance.OnClick_PauseOff();
                }
                else
                {
                    UIManager.Instance.OnClick_PauseOn();
                }
            }
            else if (homeCanvasGO.activeInHierarchy)
            {
                Prime31.EtceteraAndroid.showAlert("", LocalizationScript.Instance.GetLocalizedText("Are you sure you want to exit?"),
                    LocalizationScript.Instance.GetLocalizedText("Yes "), LocalizationScript.Instance.GetLocalizedText("No ") );
            }
        }
    }

    private void OnApplicationFocus(bool pauseStatus)
    {
        // Unity passes true when the application gains focus, so play is paused on return, without
        // an ad.
        if (pauseStatus)
        {
            if (GameManager.Instance.gameState == GameManager.GameState.InGame
                 && Time.timeScale != 0.0f ) //And we are not in Pause menu or gameover
            {
                //If the game was paused remove the pause menu and pause the game
                UIManager.Instance.OnClick_PauseOn( false );
            }
        }
    }

}
