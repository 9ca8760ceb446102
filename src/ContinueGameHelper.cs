/*
 * Hides the enemies around the player for a while and restores them later.
 * FindAndDisableObstaclesAround stores sphere-cast hits in the shared hits field, then starts a
 * coroutine that hides each Enemy-tagged hit, switches off its collider and its ScorePoint child
 * colliders, and records it. ReenableDisabledObjectsAfterDelay later starts one ten-second
 * coroutine per recorded enemy to turn its renderer, its collider and its ScorePoint colliders back on.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ContinueGameHelper : MonoBehaviour {

	public static ContinueGameHelper Instance;

	List<GameObject> disabledObjectsToReenable;
	GameObject disabledObjectToReenable2;
	Dictionary<GameObject, Vector3> objectScales;

	RaycastHit[] hits;

	void Awake(){
		Instance = this;
	}

	public void DisableCollidingObjectScorePoint(GameObject p_object){
		foreach (Transform child in p_object.gameObject.transform) {
			if(child.gameObject.tag == "ScorePoint"){
				child.gameObject.SetActive(false);
				// Only one object is held, so if several ScorePoint children match, only the last
				// one is reactivated later.
				disabledObjectToReenable2 = child.gameObject;
			}
		}
	}

	public void FindAndDisableObstaclesAround(){
		Vector3 playerPos = GameManager.Instance.playerBehaviour.gameObject.transform.position;
		// Sweeps a sphere of radius 20 upward from the player's position, with no distance limit.
		// The coroutine reads this array, so it must be filled first.
		hits = Physics.SphereCastAll(playerPos, 20.0f, Vector3.up);
		if(objectScales == null){
			objectScales = new Dictionary<GameObject, Vector3>();
		}else{
			objectScales.Clear();
		}
		StartCoroutine("_FindAndDisableObstaclesAround");

	}

	IEnumerator _FindAndDisableObstaclesAround(){

		int enemiesCount = 0;
		float scallingTime = 1.0f;

		foreach (RaycastHit hit in hits)
		{
			if(hit.collider.gameObject.tag == "Enemy"){
				enemiesCount++;
			}
		}

		foreach (RaycastHit hit in hits)
		{
			if(hit.collider.gameObject.tag == "Enemy"){
				// The list is created on first use and collects enemies across calls until
				// ReenableDisabledObjectsAfterDelay empties it.
				if(disabledObjectsToReenable == null){
					disabledObjectsToReenable = new List<GameObject>();
				}
				disabledObjectsToReenable.Add(hit.collider.gameObject);
				if(hit.collider.gameObject.GetComponent<MeshRenderer>()){
					hit.collider.gameObject.GetComponent<MeshRenderer>().enabled = false;
				}
				
				if(hit.collider.gameObject.GetComponent<Collider>()){
					hit.collider.gameObject.GetComponent<Collider>().enabled = false;
				}
				foreach (Transform child in hit.collider.gameObject.transform) {
					if(child.gameObject.tag == "ScorePoint"){
						child.gameObject.GetComponent<Collider>().enabled = false;
					}
				}
			}
		}
		yield return null;
	}

	public void ReenableDisabledObjectsAfterDelay(){
		if(disabledObjectsToReenable == null){
			return;
		}
		foreach (GameObject go in disabledObjectsToReenable)
		{
			StartCoroutine(ReenableDisabledObject(go));
		}
		// The list can be cleared at once because each started coroutine already holds its own
		// object reference.
		disabledObjectsToReenable.Clear();
	}


	IEnumerator ReenableDisabledObject(GameObject p_go){
		yield return new WaitForSeconds(10.0f);
		if(p_go.GetComponent<MeshRenderer>()){
			p_go.GetComponent<MeshRenderer>().enabled = true;
		}
		
		if(p_go.GetComponent<Collider>()){
			p_go.GetComponent<Collider>().enabled = true;
		}
		foreach (Transform child in p_go.transform) {
			if(child.gameObject.tag == "ScorePoint"){
				child.gameObject.GetComponent<Collider>().enabled = true;
			}
		}
		// Every restore coroutine runs this, so the single remembered score point is reactivated
		// after the first ten-second delay ends.
		if(disabledObjectToReenable2 != null){
			disabledObjectToReenable2.SetActive(true);
		}
	}



}
