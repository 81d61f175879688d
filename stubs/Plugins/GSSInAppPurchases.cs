// Stand-in for the billing plug-in (GSSInAppPurchases). Nothing is bought here: every purchase
// answers unpaid (PurchaseFailed) and a restore restores nothing. Only a test's own call reaches a
// listener's PurchaseSuccessful.
using System;
using UnityEngine;

public class GSSInAppPurchases : MonoBehaviour
{
    [Serializable]
    public class InAppItem
    {
        public string ID;
    }

    public static GSSInAppPurchases instance;
    public InAppItem[] SKUS;

    void Awake() { instance = this; }

    public static void PurchaseItem(string id, MonoBehaviour listener)
    {
        Console.WriteLine("Billing: purchase " + id + " failed");
        listener.SendMessage("PurchaseFailed", id);
    }

    public static void restorePurchases(MonoBehaviour listener)
    {
        Console.WriteLine("Billing: restore, nothing to restore");
    }
}
