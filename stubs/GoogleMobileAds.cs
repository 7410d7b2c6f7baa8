// Stand-in for the Google Mobile Ads plug-in (namespace GoogleMobileAds.Api): there is no ad
// network; every load succeeds at once, a rewarded video completes as soon as it is shown, and
// the banner only logs its state.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public enum AdPosition { Bottom }

    public class AdSize
    {
        public const int FullWidth = -1;

        public static AdSize Banner { get { return new AdSize(320, 50); } }

        public AdSize(int width, int height) { }
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs { }

    public class CustomNativeEventArgs : EventArgs { }

    public class BannerView
    {
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdLeavingApplication;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }

        /// <summary>
        /// The real SDK loads over the network later and may raise OnAdFailedToLoad. This stub
        /// raises OnAdLoaded at once and never fails.
        /// </summary>
        public void LoadAd(AdRequest request)
        {
            Debug.Log("Banner loaded");
            if (OnAdLoaded != null) OnAdLoaded(this, EventArgs.Empty);
        }

        public void Show() { Debug.Log("Banner shown"); }
        public void Hide() { Debug.Log("Banner hidden"); }
        public void Destroy() { Debug.Log("Banner destroyed"); }
    }

    public class RewardBasedVideoAd
    {
        static RewardBasedVideoAd instance;

        public static RewardBasedVideoAd Instance { get { return instance ??= new RewardBasedVideoAd(); } }

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdLeavingApplication;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdCompleted;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            if (OnAdLoaded != null) OnAdLoaded(this, EventArgs.Empty);
        }

        public void Show()
        {
            Debug.Log("Rewarded video shown");
            if (OnAdOpening != null) OnAdOpening(this, EventArgs.Empty);
            // The real rewarded ad raises its events as the user watches; here OnAdCompleted
            // follows OnAdOpening immediately.
            if (OnAdCompleted != null) OnAdCompleted(this, EventArgs.Empty);
        }
    }
}
