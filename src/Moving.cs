/*
 * Each frame, moves the object left by CharManager's moveSpeed times the frame time.
 */
using UnityEngine;

public class Moving : MonoBehaviour
{
    void Update()
    {
        transform.position = new Vector3(transform.position.x - CharManager.Instance.moveSpeed * Time.deltaTime, transform.position.y, transform.position.z);
    }
}
