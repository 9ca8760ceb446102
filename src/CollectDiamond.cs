/*
 * Pickup that reacts only to the first contact from a Player-tagged collider. It plays a coin
 * sound, hides its mesh, adds one diamond and plays a particle burst. After timeToDestroy seconds
 * it restores its mesh and flag and deactivates, so the object can be enabled again.
 */
using UnityEngine;

public class CollectDiamond : MonoBehaviour
{


    public ParticleSystem particle;
    public float timeToDestroy = 6f;
    public float partGravityModifier = 0.5f;
    bool collected;
    public bool isDebugRotation;

    void OnEnable()
    {
        // At or below y 0 the modifier is negated, e.g. 0.5 becomes -0.5, reversing the burst's
        // gravity pull.
        if (transform.position.y > 0f)
        {
            particle.gravityModifier = partGravityModifier;
        }
        else
        {
            particle.gravityModifier = -partGravityModifier;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (!collected && other.gameObject.tag == "Player")
        {
            collected = true;
            SoundManager.Instance.PlaySound(SoundManager.Sounds.Coin);
            GetComponent<MeshRenderer>().enabled = false;
            DiamondsManager.Instance.AddDiamond(1, true);
            particle.Play();
            Invoke("DeactivatedDelay", timeToDestroy);
        }

    }

    void DeactivatedDelay()
    {
        GetComponent<MeshRenderer>().enabled = true;
        collected = false;
        gameObject.SetActive(false);
    }
}
