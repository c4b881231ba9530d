// Stands in for the mobile ads SDK's banner and interstitial ads. Loading succeeds at once, except
// for an empty ad unit id, which fails as an invalid request; showing and destroying write a log
// line naming the ad unit id. An interstitial that is shown raises OnAdOpening and then OnAdClosed,
// as if the player closed it right away.
using System;
using UnityEngine;

#pragma warning disable 0067 // events the stand-in never raises (clicks)

namespace GoogleMobileAds.Api
{
    public abstract class AdView
    {
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        protected AdView(string kind, string adUnitId)
        {
            Kind = kind;
            AdUnitId = adUnitId;
        }

        public string Kind { get; private set; }
        public string AdUnitId { get; private set; }
        protected bool Loaded { get; set; }

        public void LoadAd(AdRequest request)
        {
            if (string.IsNullOrEmpty(AdUnitId))
            {
                Debug.Log("[Ads] " + Kind + " failed to load: invalid request");
                if (OnAdFailedToLoad != null) OnAdFailedToLoad(this, new AdFailedToLoadEventArgs { Message = "Invalid request" });
                return;
            }
            Loaded = true;
            Debug.Log("[Ads] " + Kind + " " + AdUnitId + " loaded");
            if (OnAdLoaded != null) OnAdLoaded(this, EventArgs.Empty);
        }

        public void Destroy()
        {
            Loaded = false;
            Debug.Log("[Ads] " + Kind + " " + AdUnitId + " destroyed");
        }

        protected void RaiseOpeningAndClosed()
        {
            if (OnAdOpening != null) OnAdOpening(this, EventArgs.Empty);
            if (OnAdClosed != null) OnAdClosed(this, EventArgs.Empty);
        }

        public override string ToString() { return Kind + "(" + AdUnitId + ")"; }
    }

    public class BannerView : AdView
    {
        private readonly AdPosition position;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position) : base("banner", adUnitId)
        {
            this.position = position;
        }

        public void Show()
        {
            Debug.Log("[Ads] banner " + AdUnitId + " shown at " + position);
        }
    }

    public class InterstitialAd : AdView
    {
        public InterstitialAd(string adUnitId) : base("interstitial", adUnitId) { }

        public bool IsLoaded() { return Loaded; }

        /// <summary>
        /// An interstitial is shown once; a new one must be loaded after it.
        /// </summary>
        public void Show()
        {
            if (!Loaded) return;
            Loaded = false;
            Debug.Log("[Ads] interstitial " + AdUnitId + " shown");
            RaiseOpeningAndClosed();
        }
    }
}
