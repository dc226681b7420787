// Stand-in for Google Mobile Ads: no ad service here. LoadAd makes an ad loaded; Show writes it to the
// device log and unloads it; the rewarded video's Show then rewards (the player watched to the end).
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void Initialize(string appId) => Engine.Device("ads initialized");
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class Reward : EventArgs
    {
    }

    public class InterstitialAd
    {
        bool loaded;

        public InterstitialAd(string adUnitId) { }
        public void LoadAd(AdRequest request) => loaded = true;
        public bool IsLoaded() => loaded;

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Engine.Device("ad shown: interstitial");
        }
    }

    public class RewardBasedVideoAd
    {
        internal static RewardBasedVideoAd instance;
        bool loaded;

        public static RewardBasedVideoAd Instance => instance ??= new RewardBasedVideoAd();
        public event EventHandler<Reward> OnAdRewarded;
        public void LoadAd(AdRequest request, string adUnitId) => loaded = true;
        public bool IsLoaded() => loaded;

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Engine.Device("ad shown: rewarded video");
            OnAdRewarded?.Invoke(this, new Reward());
        }
    }
}
