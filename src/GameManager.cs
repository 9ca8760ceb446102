/*
 * Runs the game as a state machine checked every frame. Start removes the previous characters,
 * takes the current ones from CharManager, resets speed and score, and moves to InGame.
 * ContinueRestart resumes with the same characters. End turns the floor collider off once the
 * player's respawn step is 0. InGame keeps raising character speed while the increase flag is set.
 * Other scripts set gameState and call TapToScreen or the collider helpers.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using System.Collections.Generic;

public class GameManager : MonoBehaviour 
{	
	public static GameManager Instance;

	[HideInInspector]
	public PlayerBehaviour playerBehaviour;
	[HideInInspector]
	public ReflectionCharacter reflectionChracter;
	public CameraMoving cameraMoving;
    public BoxCollider floorCollider;
	[HideInInspector]
	public GameState gameState;
	public int targetFrameRate = 60;
    public Transform directionalLightTr;
    public Vector3 endRotationLight;
    public float gameSpeed = 4f;
    public float timeToRotateLight = 4f;
    private bool gameSpeedIncreaseEnabled;
    private float gameSpeedIncreaseModifier = 1f;

    private bool fisrtStart = true;

    void Awake()
	{
		Instance = this;
	}

	// Use this for initialization
	void Start () {
		Application.targetFrameRate = targetFrameRate;
		// The whole game runs gameSpeed times faster. MusicManager divides deltaTime by timeScale
		// to get real seconds back.
		Time.timeScale = gameSpeed;
        Shader.WarmupAllShaders();
        StartCoroutine("waitUntilUnityAnimationFinished");
    }

    /// <summary>
    /// Waits one second, then checks every frame until the store inventory query reports finished,
    /// and only then starts the light rotation tween.
    /// </summary>
    IEnumerator waitUntilUnityAnimationFinished ()
    {
        yield return new WaitForSeconds(1f);

        while (!ReflectionStoreBilling.Instance.IsQueryInventoryFinished())
        {
            yield return null;
        }

        directionalLightTr.DORotate(endRotationLight, timeToRotateLight);
    }

    public void TapToScreen()
	{
		if (gameState != GameState.Tutour)
		{
			playerBehaviour.Jump();	
		}
	}

	public void EnableFloorCollider()
	{
		// Invoke counts scaled time, so with gameSpeed 4 the collider returns after a quarter of a
		// real second.
		Invoke("EnableFloorColliderDelay",1);
	}

	public void EnableFloorColliderDelay()
	{
        floorCollider.enabled = true;
	}

	public void DisableBoxCollider()
	{
        floorCollider.enabled = false;
	}

	// Update is called once per frame
	void Update ()
	{
		switch (gameState)
		{
			case GameState.Start:
				if (playerBehaviour != null)
				{
					Destroy(playerBehaviour.gameObject);
				}
				if (reflectionChracter != null)
				{
					Destroy(reflectionChracter.gameObject);
				}
                // The first pass skips CreateChars and uses whatever characters CharManager
                // already holds; later restarts rebuild them.
                if(!fisrtStart)
                {
                    CharManager.Instance.CreateChars(false,true);
                }
                else
                {
                    fisrtStart = false;
                }
                SetGameSpeedIncreaseEnabled(false);
                CharManager.Instance.ResetCharacterSpeed();
                playerBehaviour = CharManager.Instance.GetCurrentCharPB ();
                reflectionChracter = CharManager.Instance.GetCurrentReflChar();
                playerBehaviour.gameObject.SetActive (true);
				reflectionChracter.gameObject.SetActive (true);
				cameraMoving.SetTarget ();
				if (UIManager.Instance != null)
				{
					UIManager.Instance.NyllifyCurrentScoreLabel ();
				}
				playerBehaviour.SetStartState (true);
				reflectionChracter.SetStartState (true);
				ChooseCharBtnManager.Instance.ResetAnyBtnFlag ();

				// When the test flag is on, SetCurrentCharInvinciple is applied to the character
				// just fetched.
				if (TestManager.Instance.characterInvinciple)
				{
					CharManager.Instance.SetCurrentCharInvinciple(false);
				}
				// Moving to InGame here makes this setup run only once per Start request.
				gameState = GameState.InGame;
				break;

			case GameState.ContinueRestart:
				playerBehaviour.SetStartState (false);
				reflectionChracter.SetStartState (false);
				ChooseCharBtnManager.Instance.ResetAnyBtnFlag ();
				gameState = GameState.InGame;
				break;

			case GameState.End:
				if (playerBehaviour.GetCharacterRespawningStep () == 0)
				{
					DisableBoxCollider ();
				}
				break;

            // IncreaseCharacterSpeed is called every frame while enabled, so the total increase
            // depends on the frame rate.
            case GameState.InGame:
                if(gameSpeedIncreaseEnabled)
                {
                    CharManager.Instance.IncreaseCharacterSpeed(gameSpeedIncreaseModifier);
                }
                break;
			default:
				break;
		}
	}

    public void SetGameSpeedIncreaseEnabled (bool p_enabled)
    {
        gameSpeedIncreaseEnabled = p_enabled;
    }

	public enum GameState
	{
		ReadyToStart,
		Start,
		Tutour,
		InGame,
		ContinueRestart,
		End
	}
}
