// Stand-in for Google Play billing. No store is here: a purchase is unpaid, and only a test's own
// call may set it to pay, which fires the success event.
using System;
using UnityEngine;

public static class GoogleIAB {
    internal static bool paysForTest;
    public static event Action<string> purchaseSucceededEvent;

    public static void purchaseProduct(string sku) {
        if (!paysForTest) {
            Debug.Log("purchase of " + sku + ": not paid");
            return;
        }
        Debug.Log("purchase of " + sku + ": paid");
        purchaseSucceededEvent?.Invoke(sku);
    }
}
