using UnityEngine;

/// <summary>
/// The products on sale and what a paid purchase unlocks: allSkus[4] all carts, allSkus[5] all
/// levels.
/// </summary>
public class InAppPurchaseManager : MonoBehaviour {

    public static string[] allSkus = { "product_1", "product_2", "product_3", "product_4", "unlock_all_carts", "unlock_all_levels" };

    void Start() {
        GoogleIAB.purchaseSucceededEvent += PurchaseSucceeded;
    }

    void OnDestroy() {
        GoogleIAB.purchaseSucceededEvent -= PurchaseSucceeded;
    }

    void PurchaseSucceeded(string sku) {
        if (sku == allSkus[4]) {
            CoasterSlection._instance.UnlockAllCoastersOnPurchase();
        }
        if (sku == allSkus[5]) {
            PlayerPrefs.SetInt("unlockLevels", LevelSelection._instance.levels.Length);
            LevelSelection._instance.CheckLocks();
        }
    }
}
