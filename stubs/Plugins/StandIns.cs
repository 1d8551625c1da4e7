// Not a stand-in itself: forgets the static state of the stand-ins outside UnityEngine (listeners, plug-in answers),
// so EngineHost.Reset can start each run clean.
public static class StandIns
{
    public static void Reset()
    {
        Messenger.Cleanup();
        UIToggle.current = null;
        Chartboost.CBManager.didCacheInterstitialEvent = Chartboost.CBManager.didShowInterstitialEvent = null;
        Chartboost.CBBinding.cached.Clear();
        GPGManager.authenticationSucceededEvent = null;
        PlayGameServices.signedIn = false;
        PlayGameServices.scores.Clear();
        PlayGameServices.achievements.Clear();
        GoogleIABManager.billingSupportedEvent = null;
        GoogleIABManager.queryInventorySucceededEvent = null;
        GoogleIABManager.purchaseSucceededEvent = null;
        GoogleIABManager.purchaseFailedEvent = null;
        EtceteraAndroidManager.alertButtonClickedEvent = null;
        EtceteraAndroid.pendingButtons = null;
    }
}
