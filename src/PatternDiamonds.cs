/*
 * Refreshes a pattern's diamonds. In the old mode it re-shows the preset Diamond objects.
 * Otherwise it destroys the two previous copies and spawns two prefab instances, one at a random
 * anchor from the first half of diamondsTr and one from the second half.
 */
using UnityEngine;

public class PatternDiamonds : MonoBehaviour {

    public bool oldDiamondSystem;
    public Diamond[] diamonds;

    public Transform[] diamondsTr;
    public GameObject diamondPrefab;
    GameObject diamond1, diamond2;

    public void ShowDiamonds()
    {
        if (oldDiamondSystem){
            foreach (Diamond d in diamonds){
                d.Show();
            }
        }
        else{
            if (diamond1 != null)
            {
                Destroy(diamond1);
            }
            if (diamond2 != null)
            {
                Destroy(diamond2);
            }

            // With 5 anchors middleIndex is 2, so the first diamond uses index 0 or 1 and the
            // second uses 2, 3 or 4.
            int middleIndex = diamondsTr.Length / 2;
            
            int randomIndex1 = Random.Range(0, middleIndex);
            int randomIndex2= Random.Range(middleIndex, diamondsTr.Length);
            diamond1 = Instantiate(diamondPrefab);
            diamond1.transform.SetParent(transform);
            diamond1.transform.localPosition = diamondsTr[randomIndex1].localPosition;
            diamond2 = Instantiate(diamondPrefab);
            diamond2.transform.SetParent(transform);
            diamond2.transform.localPosition = diamondsTr[randomIndex2].localPosition;
        }

    }
}
