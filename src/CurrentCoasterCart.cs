/*
 * Shows only the cart for CoasterSlection.currentCoaster, treating 0 as 1, and deactivates every
 * other entry of allCoasters.
 */
using UnityEngine;

public class CurrentCoasterCart : MonoBehaviour {

    public GameObject[] allCoasters;
    // Use this for initialization
    void Start() {
        if (CoasterSlection.currentCoaster == 0) {
            CoasterSlection.currentCoaster = 1;
        }
        for (int i = 0; i < allCoasters.Length; i++) {
            allCoasters[i].SetActive(false);
        }
        allCoasters[CoasterSlection.currentCoaster - 1].SetActive(true);
    }
}
