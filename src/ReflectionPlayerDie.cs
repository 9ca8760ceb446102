/*
 * Collision relay on the reflection's body. An Enemy hit kills the linked ReflectionCharacter and
 * disables the enemy's score point. If the reflection is invincible, the enemy's box or mesh
 * collider becomes a trigger instead, so the body passes through.
 */
using UnityEngine;

public class ReflectionPlayerDie : MonoBehaviour {

    public ReflectionCharacter reflectionCharacter;

    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Enemy") {
            if (!reflectionCharacter.invinciple)
            {
                reflectionCharacter.Die(false);
                ContinueGameHelper.Instance.DisableCollidingObjectScorePoint(collision.gameObject);                
            }
            else
            {
                if (collision.gameObject.GetComponent<BoxCollider>() != null)
                {
                    collision.gameObject.GetComponent<BoxCollider>().isTrigger = true;
                }
                else if (collision.gameObject.GetComponent<MeshCollider>() != null)
                {
                    collision.gameObject.GetComponent<MeshCollider>().isTrigger = true;
                }
            }
        }
    }

}
