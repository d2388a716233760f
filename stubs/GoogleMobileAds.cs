// Stand-in for Google Mobile Ads (GoogleMobileAds.Api), an ad service: ads load by the next
// frame, and showing one raises its events as a watched ad would.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void Initialize(string appId) => Debug.Log("MobileAds initialized: " + appId);
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message;
    }

    public class Reward : EventArgs
    {
        public string Type = "Reward";
        public double Amount = 1;
    }

    public class InterstitialAd
    {
        protected bool loaded;
        public readonly string adUnitId;

        public InterstitialAd(string adUnitId) => this.adUnitId = adUnitId;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;

        public void LoadAd(AdRequest request)
        {
            Engine.nextFrame.Add(() =>
            {
                loaded = true;
                OnAdLoaded?.Invoke(this, EventArgs.Empty);
            });
        }

        public bool IsLoaded() => loaded;

        /// <summary>
        /// Plays the ad to its end: opening, then closed.
        /// </summary>
        public void Show()
        {
            if (!loaded)
                return;
            loaded = false;
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            Watched();
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void Watched() { }

        public void Destroy() => loaded = false;
    }

    /// <summary>
    /// A rewarded ad: the same, with the reward earned before it closes.
    /// </summary>
    public class RewardedAd : InterstitialAd
    {
        public RewardedAd(string adUnitId) : base(adUnitId) { }

        public event EventHandler<Reward> OnUserEarnedReward;

        protected override void Watched() => OnUserEarnedReward?.Invoke(this, new Reward());
    }
}
