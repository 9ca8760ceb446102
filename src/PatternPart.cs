/*
 * Places diamonds on a level pattern. Awake spawns one diamond under each marker in
 * diamondRndPlaces. GeneratedRandomDiamonds then hides every marker and re-shows diamondsNum
 * distinct ones chosen at random, so spawning happens once and later calls only reshuffle
 * visibility.
 */
using UnityEngine;
using System.Collections.Generic;

public class PatternPart : MonoBehaviour {
    public GameObject diamondPrefab;
    private bool diamondsAdded;
    public List<Transform> diamondRndPlaces = new List<Transform>();
    [Tooltip("diamonds count to generating in this pattern")]
    public int diamondsNum = 2;
    public Quaternion diamondQuaternion = new Quaternion(-0.8f, -0.3f, 0, 0.5f);
    void Awake() {
        AddDiamondsToPlaces();
    }
    public void AddDiamondsToPlaces() {
        // Guards against spawning a second set when the method is called again.
        if (diamondsAdded) {
            return;
        }
        
        diamondsAdded = true;
        
        for (int i = 0; i < diamondRndPlaces.Count; i++) {
            if (diamondRndPlaces[i]) {
                Vector3 pos = new Vector3(diamondRndPlaces[i].position.x, diamondRndPlaces[i].position.y, diamondRndPlaces[i].position.z);
                GameObject diamond = Instantiate(diamondPrefab, pos, diamondQuaternion) as GameObject;
                if (diamond) {
                    diamond.transform.parent = diamondRndPlaces[i].gameObject.transform;
                }
            }
        }
    }

    public void GeneratedRandomDiamonds() {
        for (int i = 0; i < diamondRndPlaces.Count; i++) {
            if (diamondRndPlaces[i]) {
                diamondRndPlaces[i].gameObject.SetActive(false);
            }
        }
        
        List<int> indexUsed = new List<int>();
        
        // The count bound stops the distinct-index search from looping forever. For example, with
        // 3 markers and diamondsNum 5, only 3 are shown.
        for (int i = 0; i < diamondsNum && i < diamondRndPlaces.Count; i++) {
            int index = Random.Range(0, diamondRndPlaces.Count); 
            while (indexUsed.Contains(index)) {
                index = Random.Range(0, diamondRndPlaces.Count);
            }
            // Null markers are skipped but still count as used, so fewer diamonds than requested
            // can appear.
            if (diamondRndPlaces[index]) {
                diamondRndPlaces[index].gameObject.SetActive(true);
                // Each diamond child is re-activated explicitly along with its marker.
                foreach (Transform child in diamondRndPlaces[index].gameObject.transform) {
                    child.gameObject.SetActive(true);
                }
            }
            indexUsed.Add(index);
        }
    }
}
