// Stand-in for the Android in-app billing plugin (IABAndroid, IABAndroidManager). No store is
// reached: every purchase fails unless a test's own call has marked that product paid.
using System;
using System.Collections;
using System.Collections.Generic;

public static class IABAndroid
{
    internal static List<string> paid = new List<string>();

    public static bool billingStarted;

    public static void init(string publicKey)
    {
        billingStarted = true;
        IABAndroidManager.BillingSupported(true);
    }

    public static void purchaseProduct(string productId)
    {
        IABAndroidManager.Purchase(productId, paid.Contains(productId));
    }

    // Each paid product is reported as a success, then the restore as done.
    public static void restoreTransactions() { IABAndroidManager.Restore(paid.ToArray()); }

    public static void stopBillingService()
    {
        billingStarted = false;
        UnityEngine.Debug.Log("Billing service stopped");
    }

    // For tests only: the store takes the player's payment for the product.
    public static void MarkPaid(string productId) { paid.Add(productId); }

    // For tests only: the store refunds a paid product.
    public static void Refund(string productId)
    {
        if (paid.Remove(productId)) IABAndroidManager.Refunded(productId);
    }

    internal static void Reset()
    {
        paid.Clear();
        billingStarted = false;
        IABAndroidManager.Clear();
    }
}

public static class IABAndroidManager
{
    public static event Action<bool> billingSupportedEvent;
    public static event Action<Hashtable> purchaseSignatureVerifiedEvent;
    public static event Action<string, string> purchaseSucceededEvent;
    public static event Action<string, string> purchaseCancelledEvent;
    public static event Action<string, string> purchaseRefundedEvent;
    public static event Action<string, string> purchaseFailedEvent;
    public static event Action transactionsRestoredEvent;
    public static event Action<string> transactionRestoreFailedEvent;

    internal static void BillingSupported(bool isSupported) { billingSupportedEvent?.Invoke(isSupported); }

    internal static void Purchase(string productId, bool isPaid)
    {
        if (isPaid) purchaseSucceededEvent?.Invoke(productId, string.Empty);
        else purchaseFailedEvent?.Invoke(productId, string.Empty);
    }

    internal static void Restore(string[] paidProducts)
    {
        foreach (string productId in paidProducts) purchaseSucceededEvent?.Invoke(productId, string.Empty);
        transactionsRestoredEvent?.Invoke();
    }

    internal static void Refunded(string productId) { purchaseRefundedEvent?.Invoke(productId, string.Empty); }

    internal static void Clear()
    {
        billingSupportedEvent = null;
        purchaseSignatureVerifiedEvent = null;
        purchaseSucceededEvent = null;
        purchaseCancelledEvent = null;
        purchaseRefundedEvent = null;
        purchaseFailedEvent = null;
        transactionsRestoredEvent = null;
        transactionRestoreFailedEvent = null;
    }
}
