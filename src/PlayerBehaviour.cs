/*
 * Controls the player character: up to two jumps with a quarter-turn tween each, ground and enemy
 * collisions, death, a one-time continue offer and respawn. It works with a ReflectionCharacter: a
 * direct death ends the game through GameManager and calls the other side's Die, and each landing
 * restores both reflection transforms. While playerDied is set, Update pins the body with gravity
 * off. ResetForRespawn scales the character back in and releases it 2.5 seconds later at
 * characterRespawningStep 1. The next ground hit during End then moves to step 2 and resumes the
 * continue flow.
 */
using UnityEngine;
using DG.Tweening;

public class PlayerBehaviour : MonoBehaviour {

    public static PlayerBehaviour Instance;
    /// <summary>
    /// Jumps since the last ground contact. Jump only proceeds at 0 or 1, and each Ground collision
    /// resets it.
    /// </summary>
    [HideInInspector]
    public int numJumps;         
    [HideInInspector]
    public bool firstGroundCollide = true;
    [HideInInspector]
    public bool tapToScreen;
    [HideInInspector]
    public Rigidbody myRigidbody;
    [HideInInspector]
    public Moving moving;
    public Transform childRotatingGO;
    /// <summary>
    /// Accumulated z rotation target. It grows by 90 per jump and is not reset in this class, so
    /// each tween continues from the last target.
    /// </summary>
    float characterAngle;
    public ParticleSystem trailPart, explosionPart, explosionPart2;
    public MeshRenderer charMeshRenderer;

    public ReflectionCharacter reflectionCharacter;

    public float firstJumpHeight = 10f;
    public float secondJumpHeight = 5f;

    [HideInInspector]
    public bool playerDied;
    float pausedExplosionTime = 3f;
    /// <summary>
    /// Position Update holds the body at while dead. It is set at death and raised by
    /// ResetForRespawn.
    /// </summary>
    Vector3 fixedDiePosition;

    /// <summary>
    /// While set, enemy collisions turn the enemy's collider into a trigger instead of killing.
    /// With timedInvinciple, it clears 2 unscaled seconds after invincipleStartTime.
    /// </summary>
    [HideInInspector]
    public bool invinciple;
    [HideInInspector]
    public bool timedInvinciple;
    [HideInInspector]
    public float invincipleStartTime;

    public Transform reflectionObjTr;
    Vector3 cacheReflectionObjPos;
    Quaternion cacheReflectionObjRot;
    public Transform cameraTargetTr;
    Transform cachedCharTr;

    CameraMoving cameraMoving;

    /// <summary>
    /// Counts continue offers since the last start from the beginning, so only the first death in a
    /// run can show the continue canvas.
    /// </summary>
    int continueGameCounter;
    /// <summary>
    /// 0 normally, 1 once the respawned body is released, and 2 after its next ground hit during
    /// End.
    /// </summary>
    int characterRespawningStep;

    public float startYPos = 5f;
    public float timeToSetMovingPos = 8f;
    public float cameraTargetXPos = -6f;
    public float xTutRespawnPos = 21f;

    /// <summary>
    /// Chooses where Update pins a dead player: the start position when set, fixedDiePosition
    /// otherwise.
    /// </summary>
    bool startingPos;
    public float offsetReflPosX = 0.5f;

    void Awake()
    {
        Instance = this;
    }

    void Start () {
        cacheReflectionObjPos = reflectionObjTr.localPosition;
        cacheReflectionObjRot = reflectionObjTr.localRotation;
        characterRespawningStep = 0;
    }

    void OnEnable()
    {
        myRigidbody = GetComponent<Rigidbody>();
        moving = GetComponent<Moving>();
        if (invinciple){
            reflectionCharacter.invinciple = true;
        }
        cachedCharTr = reflectionObjTr;
        childRotatingGO.rotation = Quaternion.identity;
    }

    public void ResetCharacterRespawningFlag()
    {
        characterRespawningStep = 0;
    }

    public int GetCharacterRespawningStep()
    {
        return characterRespawningStep;
    }

    public void Jump()
    {
        // Jumps are ignored in the End and ContinueRestart states.
        if (GameManager.Instance.gameState != GameManager.GameState.End && GameManager.Instance.gameState != GameManager.GameState.ContinueRestart){
	        if (numJumps < 2) {
                if (numJumps == 0)
                {
                    // The first jump resets the root rotation and sets upward velocity directly,
                    // replacing any fall speed. The second jump uses secondJumpHeight.
                    transform.rotation = Quaternion.identity;
                    myRigidbody.velocity = new Vector3(0f, firstJumpHeight, 0f);
                }
                else
                if (numJumps == 1)
                {
                    myRigidbody.velocity = new Vector3(0f, secondJumpHeight, 0f);   
                }

                // The += runs inside the call, so each jump tweens the child to the next quarter
                // turn over 2 seconds, e.g. 90 then 180.
                childRotatingGO.DORotate(new Vector3(0, 0, characterAngle += 90), 2f);
                numJumps++;
            }
        }
    } 
	

    void Update()
    {
        // Unscaled time keeps the 2-second window running when Time.timeScale changes.
        if (timedInvinciple && (Time.unscaledTime - invincipleStartTime) >= 2f)
        {
            timedInvinciple = false;
            invinciple = false;
            charMeshRenderer.enabled = true;
            reflectionCharacter.charMeshRenderer.enabled = true;

        }
        // Dead bodies are pinned every frame with gravity off. With startingPos set they sit at
        // (0, startYPos, 0) with rotations reset.
        if (playerDied){
            if (!startingPos){
                transform.position = fixedDiePosition;
            }
            else{
                transform.position = new Vector3(0, startYPos, 0);
                transform.rotation = Quaternion.identity;
                childRotatingGO.rotation = Quaternion.identity;
            }
            myRigidbody.useGravity = false;
        }

        // Picks up the reflection from CharManager when none is assigned.
        if (reflectionCharacter == null && CharManager.Instance.GetCurrentReflChar() != null)
        {
            reflectionCharacter = CharManager.Instance.GetCurrentReflChar();
        }

    }

    void OnTriggerEnter(Collider other)
    {
        // Tutorial obstacles force jumps: numJumps is zeroed so the jump count never blocks Jump.
        // A doubleTap trigger adds a second jump one second later.
        if (other.gameObject.tag == "tutorObtacle"){
            numJumps = 0;
            Jump();
            if (other.gameObject.name == "singleTap")
            {
                Tutorial.Instance.PlayTapAnimation(true);
            }
            else if (other.gameObject.name == "doubleTap")
            {
                Invoke("Jump", 1);
                Tutorial.Instance.PlayTapAnimation(false);
            }
        }
        else if (other.gameObject.tag == "respawnTrigger")
        {
            // Respawn triggers put the player back at xTutRespawnPos with a fixed height of 1.25.
            transform.localPosition = new Vector3(xTutRespawnPos, 1.25f, 0f);
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        // During End, ground contact matters only for respawn. Step 1 means the respawned body has
        // landed, so step 2 starts and the continue flow resumes. The step check prevents repeat
        // calls on later bounces.
        if (GameManager.Instance.gameState == GameManager.GameState.End)
        {
            if (collision.gameObject.tag == "Ground")
            {
                numJumps = 0;

                if (characterRespawningStep == 1)
                {
                    characterRespawningStep = 2;
                    PlayGroundHitSound();
                    UIManager.Instance.ContinueGame_Step2();
                }


            }
        }
        if (GameManager.Instance.gameState == GameManager.GameState.InGame)
        {          
            if (collision.gameObject.tag == "Ground"){
                numJumps = 0;
                // Each landing in play restores both characters' reflection object transforms to
                // their cached local values.
                SetCachedTr();
                if (reflectionCharacter != null)
                {
                    reflectionCharacter.SetCachedTr();
                }
                // Only the first landing while firstGroundCollide is set starts the next music
                // track.
                if (firstGroundCollide){

                    firstGroundCollide = false;
                    MusicManager.Instance.PlayNextMusic(true);
                }
            }
            else if (collision.gameObject.tag == "Enemy") {
                if (!invinciple)
                {
                    
                    ContinueGameHelper.Instance.DisableCollidingObjectScorePoint(collision.gameObject);

                    Die(false);
                }
                else
                {                  
                    // Invincible hits make the enemy's box or mesh collider a trigger so the body
                    // passes through. A box collider is chosen when both exist.
                    if (collision.gameObject.GetComponent<BoxCollider>() != null){
                        collision.gameObject.GetComponent<BoxCollider>().isTrigger = true;
                    }
                    else if (collision.gameObject.GetComponent<MeshCollider>() != null){
                        collision.gameObject.GetComponent<MeshCollider>().isTrigger = true;
                    }
                }
            }
        }
    }
    
    public void SetStartState(bool fromBeggining = true, bool startingTutorial = false)
    {
        // Only a start from the beginning resets the respawn step and the continue counter. A
        // continue keeps them, so the continue offer is not shown again in the same run.
        if (fromBeggining)
        {
            characterRespawningStep = 0;
        }

        myRigidbody.useGravity = true;
        playerDied = false;
        SetStartPos(fromBeggining, startingTutorial);
        moving.enabled = true;
        trailPart.gameObject.SetActive(true);
        trailPart.Play();
        // The camera target slides to cameraTargetXPos over timeToSetMovingPos seconds.
        cameraTargetTr.DOLocalMoveX(cameraTargetXPos, timeToSetMovingPos);
        if (fromBeggining)
        {
            continueGameCounter = 0;
        }        
    }
    
    public void SetStartPos(bool fromBeggining = true, bool startingTutorial = false)
    {
        // Makes Update hold a dead player at the start position rather than at the death spot.
        startingPos = true;
        if (fromBeggining){
            if (startingTutorial){
                // The tutorial start is 20 units back and one unit higher.
                transform.position = new Vector3(-20, startYPos + 1, 0f);
            }
            else{
                transform.position = new Vector3(0, startYPos, 0);
            }
            transform.rotation = Quaternion.identity;
            cameraTargetTr.position = new Vector3(0, 0, 0);
        }

        EnableRenderer();

    }

    public void ResetForRespawn()
    {
        // Height resets to startYPos, but fixedDiePosition.y is raised by CharManager's respawn
        // height. While playerDied is still set and startingPos is clear, Update holds the body at
        // that raised point until _ResetForRespawn.
        transform.position = new Vector3(transform.position.x, startYPos, transform.position.z);
        transform.rotation = Quaternion.identity;
        fixedDiePosition.y = startYPos + CharManager.Instance.m_respawnHeight;

        Vector3 scale = transform.localScale;
        // Scales from zero back to the original scale over 3 seconds. The sound is timed to the
        // end of the tween; the release at 2.5 seconds comes slightly earlier.
        transform.localScale = Vector3.zero;
        transform.DOScale(scale, 3f);
        Invoke("PlayScaledUpSound", 3f);

        EnableRenderer();

        Invoke("_ResetForRespawn", 2.5f);
    }

    void _ResetForRespawn()
    {
        characterRespawningStep = 1;
        myRigidbody.useGravity = true;
        startingPos = false;
        playerDied = false;
        GameManager.Instance.EnableFloorColliderDelay();
    }

    void PlayScaledUpSound()
    {
        SoundManager.Instance.PlaySound(SoundManager.Sounds.CharacterBought);
    }

    void PlayGroundHitSound()
    {
        SoundManager.Instance.PlaySound(SoundManager.Sounds.Ground);
    }

    void EnableRenderer()
    {
        charMeshRenderer.enabled = true;
        explosionPart.gameObject.SetActive(false);
        explosionPart2.gameObject.SetActive(false);        
    }

    public Transform CameraTargetTr()
    {        
        return cameraTargetTr;
    }

    public void Die(bool fromReflectionPlayer)
    {                   
        bool firstGameOver = false;
        // The PlayerPrefs key is 0 only until this first call and is written to 1 before the
        // playerDied check. The first-game-over branch is therefore taken at most once across
        // sessions.
        if (PlayerPrefs.GetInt("transitToHomeAfterGameOver") == 0)
        {
            firstGameOver = true;
            PlayerPrefs.SetInt("transitToHomeAfterGameOver", 1);
        }      
        if (!playerDied){
            if (firstGameOver)
            {
                // A death relayed from the reflection has already set End there. Only a direct
                // death sets End, disables GameManager's box collider and kills the reflection.
                if (fromReflectionPlayer)
                {
                }
                else
                {
                    GameManager.Instance.gameState = GameManager.GameState.End;
                    GameManager.Instance.DisableBoxCollider();
                    reflectionCharacter.Die(true);
                }
                ResetPlayerAfterDeath(false, false, true);
                DiamondsManager.Instance.NyllifyCurrentDiamonds(false);
                SoundManager.Instance.PlaySound(SoundManager.Sounds.Die);
                explosionPart.gameObject.SetActive(true);
                explosionPart2.gameObject.SetActive(true);
                UIManager.Instance.TransitFromGameplayToHome();
            }
            else
            {
                if (fromReflectionPlayer)
                {
                }
                else
                {
                    GameManager.Instance.gameState = GameManager.GameState.End;
                    GameManager.Instance.DisableBoxCollider();
                    reflectionCharacter.Die(true);
                }

                ResetPlayerAfterDeath(false, false, true);
                SoundManager.Instance.PlaySound(SoundManager.Sounds.Die);
                explosionPart.gameObject.SetActive(true);
                explosionPart2.gameObject.SetActive(true);


                // The continue canvas appears only for the first death of a run and only when a
                // rewarded video is available. Otherwise diamonds are cleared with true and
                // character selection opens.
                if (continueGameCounter == 0 && AdsManager.Instance.IsRewardedVideoAvailable())
                {
                    UIManager.Instance.ShowContinueCanvas();
                    continueGameCounter++;
                }
                else
                {
                    DiamondsManager.Instance.NyllifyCurrentDiamonds(true);
                    UIManager.Instance.ShowChooseCharacterCanvas(false);
                }
            }           

           
        }

    }

    public void ResetPlayerAfterDeath(bool resetReflectionPlayerToo, bool stopMusic, bool pauseMusic)
    {
        // Freezes the body where it died; Update then keeps it at fixedDiePosition with gravity
        // off. stopMusic takes precedence over pauseMusic.
        playerDied = true;
        fixedDiePosition = transform.position;
        myRigidbody.useGravity = false;
        charMeshRenderer.enabled = false;
        trailPart.Stop();
        moving.enabled = false;
        if (stopMusic)
        {
            MusicManager.Instance.StopMusic();
        }
        else if (pauseMusic)
        {
            MusicManager.Instance.Pause();
        }
        startingPos = false;

        if (resetReflectionPlayerToo)
        {
            reflectionCharacter.ResetPlayerAfterDeath();
        }
    }

    public float GetCurrentXPos()
    {
        return transform.position.x;
    }

    /// <summary>
    /// Restores the reflection object's local position and rotation captured in Start.
    /// </summary>
    public void SetCachedTr()
    {
        reflectionObjTr.localPosition = cacheReflectionObjPos;
        reflectionObjTr.localRotation = cacheReflectionObjRot;
    }

}
