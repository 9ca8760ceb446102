/*
 * Mirrors the player character below the floor line. Each LateUpdate, while reflection is set, it
 * sits at the character's x with negated y minus yOffsetPos, copies the child rotation with y and
 * z negated, and clamps its y to -1 or lower. It fetches the current character from CharManager on
 * enable and again whenever its reference is missing. Die(false) ends the game and kills the
 * player unless invinciple is set.
 */
using UnityEngine;
using DG.Tweening;

public class ReflectionCharacter : MonoBehaviour {

    public Transform characterTr;
    public Transform childRotateTr, childReflRotateTr;

    [HideInInspector]
    public bool reflection;

    public Moving playerMoving;

    public ParticleSystem trailPart, explosionPart, explosionPart2;
    public MeshRenderer charMeshRenderer;

    public PlayerBehaviour playerBehaviour;

    [HideInInspector]
    public bool invinciple;
    [HideInInspector]
    public bool timedInvinciple;
    [HideInInspector]
    public float invincipleStartTime;

    public Transform reflectionObjTr;
    /// <summary>
    /// Nullable so SetCachedTr does nothing until Start has captured the original local position.
    /// </summary>
    Vector3? cacheReflectionObjPos;
    Quaternion cacheReflectionObjRot;
    bool playerDied;
    public float startYPos = 1f;
    public float yOffsetPos = 0.5f;

    void Start () {
        cacheReflectionObjPos = reflectionObjTr.localPosition;
        cacheReflectionObjRot = reflectionObjTr.localRotation;
    }

    void OnEnable()
    {
        playerBehaviour = CharManager.Instance.GetCurrentCharPB();
        characterTr = CharManager.Instance.GetCurrentCharTr();
    }	

    void Update()
    {
        // Invincibility ends 2 unscaled seconds after invincipleStartTime. Unlike the player, the
        // renderers are not touched.
        if (timedInvinciple && (Time.unscaledTime - invincipleStartTime) >= 2f)
        {
            timedInvinciple = false;
            invinciple = false;
        }
    }
	
	void LateUpdate () {
        if (reflection){
            // For example, character y 3 with yOffsetPos 0.5 gives -3.5. Character y 0.2 gives
            // -0.7, which the check below clamps to -1.
            transform.position = new Vector3(characterTr.transform.position.x, -characterTr.transform.position.y - yOffsetPos, 0f);
            // Rotation mirroring is skipped until childRotateTr has been found by the block below.
            if (childRotateTr != null){
                childReflRotateTr.rotation = new Quaternion(childRotateTr.rotation.x, -childRotateTr.rotation.y, -childRotateTr.rotation.z, childRotateTr.rotation.w);
            }
            // Keeps the reflection at or below y -1 and uses the character's z there, unlike the 0
            // z set above.
            if (transform.position.y > -1f){
                transform.position = new Vector3(characterTr.position.x, -1f, characterTr.position.z);
            }
        }

        // Missing references are filled from the current character after the mirroring step, so a
        // newly found reference is first used on the next frame.
        if (playerBehaviour != null)
        {
            if (childRotateTr == null){
                childRotateTr = playerBehaviour.childRotatingGO;
            }
            if (playerMoving == null){
                playerMoving = playerBehaviour.gameObject.GetComponent<Moving>();
            }
        }
        else if (playerBehaviour == null && CharManager.Instance.GetCurrentCharPB() != null){
            playerBehaviour = CharManager.Instance.GetCurrentCharPB();
            childRotateTr = playerBehaviour.childRotatingGO;
            playerMoving = playerBehaviour.gameObject.GetComponent<Moving>();

        }


    }

    public void SetStartState(bool fromBeggining = true)
    {
        playerDied = false;
        SetStartPos(fromBeggining);
        reflection = true;
        trailPart.gameObject.SetActive(true);
        trailPart.Play();
    }

    public void SetStartPos(bool fromBeggining = true)
    {       
        if (fromBeggining)
        {
            transform.position = new Vector3(0f, startYPos, 0f);
            transform.rotation = Quaternion.identity;
            childReflRotateTr.rotation = Quaternion.identity;
            // The local position is zeroed first, so the object is centered even when the cache
            // has not been captured yet.
            reflectionObjTr.localPosition = Vector3.zero;
            SetCachedTr();
        }
        EnableRenderer();
    }

    public void ResetForRespawn()
    {

        // Respawn rescales from zero over 3 seconds and re-enables mirroring 2.5 seconds later,
        // matching PlayerBehaviour's timing.
        transform.position = new Vector3(transform.position.x, startYPos, transform.position.z);
        transform.rotation = Quaternion.identity;
        childReflRotateTr.rotation = Quaternion.identity;
        Vector3 scale = transform.localScale;
        transform.localScale = Vector3.zero;
        transform.DOScale(scale, 3f);
        EnableRenderer();
        Invoke("_ResetForRespawn", 2.5f);
    }

    void _ResetForRespawn()
    {
        playerDied = false;
        reflection = true;
    }

    void EnableRenderer()
    {
        charMeshRenderer.enabled = true;
        explosionPart.gameObject.SetActive(false);
        explosionPart2.gameObject.SetActive(false);
    }

    public void Die(bool fromPlayer)
    {
        // Die runs once per life. playerDied is set even when invincible, so an invincible hit
        // also blocks later deaths until the flag is cleared.
        if (!playerDied)
        {
            playerDied = true;            
            if (!invinciple)
            {
                // fromPlayer means PlayerBehaviour has already set End and started its own death.
                // Only a direct hit ends the game and relays to the player.
                if (!fromPlayer)
                {
                    GameManager.Instance.gameState = GameManager.GameState.End;
                    GameManager.Instance.DisableBoxCollider();
                }
                explosionPart.gameObject.SetActive(true);
                explosionPart2.gameObject.SetActive(true);

                if (!fromPlayer)
                {
                    playerBehaviour.Die(true);
                }
                ResetPlayerAfterDeath();
            }
        }
    }

    /// <summary>
    /// Hides the mesh, stops the trail and, if it is known, disables the player's Moving component.
    /// </summary>
    public void ResetPlayerAfterDeath()
    {
        charMeshRenderer.enabled = false;
        trailPart.Stop();

        if (playerMoving != null){
            playerMoving.enabled = false;
        }
    }

    public void SetCachedTr()
    {
        if (cacheReflectionObjPos != null)
        {
            reflectionObjTr.localPosition = cacheReflectionObjPos.Value;
            reflectionObjTr.localRotation = cacheReflectionObjRot;
        }      
    }

}
