/*
 * Talks to Google Play billing. Init starts billing with the key, and the billing-supported event
 * triggers an inventory query of the listed product ids, whose results are only logged. A
 * successful purchase consumes the product so it can be bought again, credits the item's amount to
 * diamonds or gold, marks the player as a buyer, saves, and plays the coin sound. A failed
 * purchase shows the error in an alert.
 */
using UnityEngine;
using System.Collections.Generic;

public class IAPMangerGooglePlay : MonoBehaviour
{
    string iabKey = "GOOGLE_PLAY_LICENSE_KEY";

    public string[] iapIds = new string[] { 
        "com.renraro.driller.gold1", 
        "com.renraro.driller.gold2", 
        "com.renraro.driller.gold3", 
        "com.renraro.driller.diamond1", 
        "com.renraro.driller.diamond2", 
        "com.renraro.driller.diamond3" };

    /// <summary>
    /// Handlers attach in Awake, before Init can run, and detach in OnDestroy so the static events
    /// never call into a destroyed component.
    /// </summary>
    void Awake()
    {
        GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
        GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
        GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
        GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
    }
    void OnDestroy()
    {
        GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
        GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
        GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
        GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
    }

    void billingSupportedEvent()
    {
        QueryInventory();
    }

    void queryInventorySucceededEvent(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
    {
        MyDebug.Debug.Log(string.Format("queryInventorySucceededEvent. total purchases: {0}, total skus: {1}", purchases.Count, skus.Count));
        Prime31.Utils.logObject(purchases);
        Prime31.Utils.logObject(skus);
    }

    void purchaseSucceededEvent(GooglePurchase purchase)
    {
        MyDebug.Debug.Log("purchaseSucceededEvent: " + purchase);

        GoogleIAB.consumeProduct(purchase.productId);
        // The product id must map to an IAPItem in LoadData, and that item's fields decide the
        // currency and amount.
        IAPItem tempItem = LoadData.inst.GetIAPItem(purchase.productId);
        if (tempItem.priceType == PriceType.diamond)
        {
            PlayerInfo.inst.player.Diamond += tempItem.amount;
        }
        else
        {
            PlayerInfo.inst.player.Gold += tempItem.amount;
        }
        // Setting BoughtIap to 1 also stops ChartboostManager from showing interstitials.
        PlayerInfo.inst.player.BoughtIap = 1;
        PlayerInfo.inst.SaveData();
        AudioManager.inst.PlayCoin();
    }

    void purchaseFailedEvent(string error)
    {
        MyDebug.Debug.Log("purchaseFailedEvent: " + error);
        EtceteraAndroid.showAlert("Purchase Failed", error, "OK");
    }

    void QueryInventory()
    {

        GoogleIAB.queryInventory(iapIds);
    }
    public void Init()
    {
        GoogleIAB.init(iabKey);
    }

    public void Purchase(string productIdentifier)
    {
        GoogleIAB.purchaseProduct(productIdentifier);
    }
}
