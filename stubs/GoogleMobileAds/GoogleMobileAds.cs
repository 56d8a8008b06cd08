// Stand-in for Google Mobile Ads (GoogleMobileAds.Api): loads succeed, a shown ad opens and closes at once, a rewarded video reports its reward; events come on the next frame (Engine.AfterUpdate) as the real SDK's come later; every show is logged.
using System;
using System.Collections.Generic;
using StandInServices;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            readonly AdRequest request = new AdRequest();
            public AdRequest Build() { return request; }
        }
    }

    public class AdSize
    {
        public int Width { get; }
        public int Height { get; }
        public AdSize(int width, int height) { Width = width; Height = height; }
        public static readonly AdSize Banner = new AdSize(320, 50);
    }

    public enum AdPosition { Top, Bottom, TopLeft, TopRight, BottomLeft, BottomRight, Center }

    public class AdFailedToLoadEventArgs : EventArgs { public string Message { get; set; } }

    public class Reward : EventArgs
    {
        public string Type { get; set; }
        public double Amount { get; set; }
    }

    /// <summary>Shared by the three ad kinds: a load that succeeds on the next frame, a show that closes.</summary>
    public abstract class StandInAd
    {
        protected bool loaded, destroyed;
        protected string unitId;
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        protected abstract string Kind { get; }

        protected void Load(string unit)
        {
            unitId = unit;
            ServiceHub.Log("AdMob", Kind + " load " + unit);
            ServiceHub.Defer(() =>
            {
                if (destroyed) return;
                if (string.IsNullOrEmpty(unitId)) { OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "Invalid ad unit id" }); return; }
                loaded = true;
                OnAdLoaded?.Invoke(this, EventArgs.Empty);
            });
        }

        protected void Opening() { OnAdOpening?.Invoke(this, EventArgs.Empty); }
        protected void Closed() { OnAdClosed?.Invoke(this, EventArgs.Empty); }

        public void Destroy() { destroyed = true; loaded = false; }
    }

    public class BannerView : StandInAd
    {
        public AdSize Size { get; }
        public AdPosition Position { get; private set; }
        public bool StandInVisible { get; private set; } = true;
        protected override string Kind => "banner";

        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { unitId = adUnitId; Size = adSize; Position = position; }

        public void LoadAd(AdRequest request) { Load(unitId); }
        public void Show() { StandInVisible = true; ServiceHub.Log("AdMob", "banner shown " + unitId + " at " + Position); }
        public void Hide() { StandInVisible = false; ServiceHub.Log("AdMob", "banner hidden " + unitId); }
        public void SetPosition(AdPosition position) { Position = position; }
    }

    public class InterstitialAd : StandInAd
    {
        protected override string Kind => "interstitial";
        public InterstitialAd(string adUnitId) { unitId = adUnitId; }
        public void LoadAd(AdRequest request) { Load(unitId); }
        public bool IsLoaded() { return loaded && !destroyed; }

        /// <summary>Shows a loaded ad: it opens and closes on the next frame; an interstitial is spent once shown.</summary>
        public void Show()
        {
            if (!IsLoaded()) { ServiceHub.Log("AdMob", "interstitial show ignored (not loaded) " + unitId); return; }
            loaded = false;
            ServiceHub.Log("AdMob", "interstitial shown " + unitId);
            ServiceHub.Defer(() => { Opening(); Closed(); });
        }
    }

    public class RewardBasedVideoAd : StandInAd
    {
        static RewardBasedVideoAd instance;
        static RewardBasedVideoAd() { ServiceHub.OnReset(() => instance = null); }
        public static RewardBasedVideoAd Instance => instance ?? (instance = new RewardBasedVideoAd());

        /// <summary>The reward a finished video reports (as configured for the ad unit in a real console).</summary>
        public static Reward StandInReward = new Reward { Type = "Reward", Amount = 1 };

        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<EventArgs> OnAdCompleted;
        public event EventHandler<Reward> OnAdRewarded;
        protected override string Kind => "rewarded video";

        RewardBasedVideoAd() { }

        public void LoadAd(AdRequest request, string adUnitId) { Load(adUnitId); }
        public bool IsLoaded() { return loaded; }

        /// <summary>Plays the loaded video to its end on the next frame: opening, started, rewarded, completed, closed.</summary>
        public void Show()
        {
            if (!loaded) { ServiceHub.Log("AdMob", "rewarded video show ignored (not loaded)"); return; }
            loaded = false;
            var reward = new Reward { Type = StandInReward.Type, Amount = StandInReward.Amount };
            ServiceHub.Log("AdMob", "rewarded video shown " + unitId + " reward " + reward.Amount + " " + reward.Type);
            ServiceHub.Defer(() =>
            {
                Opening();
                OnAdStarted?.Invoke(this, EventArgs.Empty);
                OnAdRewarded?.Invoke(this, reward);
                OnAdCompleted?.Invoke(this, EventArgs.Empty);
                Closed();
            });
        }
    }
}
