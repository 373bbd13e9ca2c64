// Stand-in for Prime31's Google in-app billing plug-in (GoogleIAB). No store can be reached here: every purchase
// answers unpaid, with purchaseFailedEvent. Only a test's own call of purchaseSucceeded makes a paid purchase.
using System;

public class GooglePurchase
{
    public string productId;
}

public static class GoogleIAB
{
    public static void init(string publicKey) { Console.WriteLine("[billing] Google Play billing started"); }

    public static void purchaseProduct(string sku)
    {
        Console.WriteLine("[billing] purchase " + sku);
        GoogleIABManager.purchaseFailed("Google Play can't be reached: " + sku + " was not paid.");
    }

    public static void consumeProduct(string sku) { Console.WriteLine("[billing] consumed " + sku); }
}

public static class GoogleIABManager
{
    public static event Action<string> billingNotSupportedEvent;
    public static event Action<GooglePurchase> purchaseSucceededEvent;
    public static event Action<string> purchaseFailedEvent;

    internal static void purchaseFailed(string reason)
    {
        if (purchaseFailedEvent != null) purchaseFailedEvent(reason);
    }

    /// <summary>For tests only: the store answers that the SKU was paid.</summary>
    public static void purchaseSucceeded(string sku)
    {
        if (purchaseSucceededEvent != null) purchaseSucceededEvent(new GooglePurchase { productId = sku });
    }
}
