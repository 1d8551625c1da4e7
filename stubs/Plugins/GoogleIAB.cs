// Stand-in for the Google in-app billing plug-in (GoogleIAB, GoogleIABManager, GooglePurchase, GoogleSkuInfo):
// every purchase is answered unpaid; only a test's own call of GoogleIABManager.PurchaseSucceeded reports a payment.
using System;
using System.Collections.Generic;

public class GooglePurchase
{
    public string productId;

    public override string ToString()
    {
        return "GooglePurchase " + productId;
    }
}

public class GoogleSkuInfo
{
}

public static class GoogleIABManager
{
    public static Action billingSupportedEvent;
    public static Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
    public static Action<GooglePurchase> purchaseSucceededEvent;
    public static Action<string> purchaseFailedEvent;

    // For tests only: reports a paid purchase of productId.
    public static void PurchaseSucceeded(string productId)
    {
        purchaseSucceededEvent?.Invoke(new GooglePurchase { productId = productId });
    }
}

public static class GoogleIAB
{
    public static void init(string publicKey)
    {
        GoogleIABManager.billingSupportedEvent?.Invoke();
    }

    public static void queryInventory(string[] skus)
    {
        GoogleIABManager.queryInventorySucceededEvent?.Invoke(new List<GooglePurchase>(), new List<GoogleSkuInfo>());
    }

    public static void purchaseProduct(string sku)
    {
        GoogleIABManager.purchaseFailedEvent?.Invoke("Payment for " + sku + " was not made");
    }

    public static void consumeProduct(string sku)
    {
    }
}
