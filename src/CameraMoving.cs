/*
 * Follows the current character along x once SetTarget runs, keeping y and z at zero.
 * SetTargetToNull returns the camera to the origin and resets both characters to their start
 * positions.
 */
using UnityEngine;

public class CameraMoving : MonoBehaviour {
    private Transform targetTr;
    private bool moving  = false;
    Vector3 velocity = Vector3.zero;
    
    void LateUpdate () {
        if(moving) {
            transform.position = new Vector3(targetTr.position.x, 0, 0);
        }
    }
    
    public void SetTarget () {
        targetTr = CharManager.Instance.CameraTargetTr();
        moving = true;
    }

    public void SetTargetToNull ()
    {
        targetTr = null;
        transform.position = Vector3.zero;
        CharManager.Instance.GetCurrentCharPB().SetStartPos ( true, false );
        CharManager.Instance.GetCurrentReflChar().SetStartPos(true);
        moving = false;
    }
}
