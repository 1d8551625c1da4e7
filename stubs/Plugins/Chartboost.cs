// Stand-in for the Chartboost ad plug-in (CBBinding, CBManager): caches an interstitial and "shows" it on the console,
// caching the next one after each show.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Chartboost
{
    public static class CBManager
    {
        public static Action<string> didCacheInterstitialEvent;
        public static Action<string> didShowInterstitialEvent;
    }

    public static class CBBinding
    {
        public static HashSet<string> cached = new HashSet<string>();

        public static void init(string appId, string appSignature)
        {
        }

        public static void cacheInterstitial(string location)
        {
            cached.Add(location);
            CBManager.didCacheInterstitialEvent?.Invoke(location);
        }

        public static bool hasCachedInterstitial(string location)
        {
            return cached.Contains(location);
        }

        public static void showInterstitial(string location)
        {
            EngineHost.Print("Interstitial ad shown (" + location + ")");
            CBManager.didShowInterstitialEvent?.Invoke(location);
            cacheInterstitial(location); // the ad network caches the next one by itself
        }
    }
}
