/*
 * Shows at most one interstitial ad every twenty minutes through the Chartboost bindings. Handlers
 * are attached and the SDK is initialized on enable, and a "Default" ad is cached on start. A show
 * request is refused during the tutorial or once the player has bought anything. A request made
 * when nothing is cached starts a new cache instead, so a later request can show it.
 */
using UnityEngine;
using System.Collections;

public class ChartboostManager : MonoSingleton<ChartboostManager>
{
    bool isCached;
    bool hasShown;
    bool canShow=true;

    void OnEnable()
    {
        Chartboost.CBManager.didCacheInterstitialEvent += didCacheInterstitialEvent;
        Chartboost.CBManager.didShowInterstitialEvent += didShowInterstitialEvent;
        Chartboost.CBBinding.init("CHARTBOOST_APP_ID", "CHARTBOOST_APP_SIGNATURE");
    }

    void OnDisable()
    {
        Chartboost.CBManager.didCacheInterstitialEvent -= didCacheInterstitialEvent;
        Chartboost.CBManager.didShowInterstitialEvent -= didShowInterstitialEvent;
    }

    void Start()
    {
        CacheInterstitial();
    }


    void CacheInterstitial()
    {
        Chartboost.CBBinding.cacheInterstitial("Default");
    }

    public void ShowInterstitial()
    {
        if (TutorialManager.inst.IsInTurorial || PlayerInfo.inst.player.BoughtIap == 1)
        {
            canShow = false;
        }
        else
        {
            canShow = true;
        }

        if (!canShow)
        {
            Debug.Log("cannot show chartboost");
            return;
        }
        if (hasShown)
        {
            Debug.Log("has shown chartboost");
            return;

        }
        if (Chartboost.CBBinding.hasCachedInterstitial("Default"))
        {
            Chartboost.CBBinding.showInterstitial("Default");
            hasShown = true;
            // The coroutine is started by name, so renaming ResteHasShown breaks the reset without
            // any error. After 1200 seconds hasShown clears and the next request may show again.
            StartCoroutine("ResteHasShown");
        }
        else
        {
            CacheInterstitial();
        }

    }

    IEnumerator ResteHasShown()
    {
        yield return new WaitForSeconds(1200f);
        hasShown = false;
    }

    public override void Release()
    {
    }

    #region intersitial events

    void didCacheInterstitialEvent(string location)
    {
        isCached = true;
    }

    void didShowInterstitialEvent(string location)
    {
    }
    #endregion

}
