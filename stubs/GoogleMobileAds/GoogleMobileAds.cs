// Stands in for the Google Mobile Ads (AdMob) Unity plugin, legacy API (GoogleMobileAds.Api).
// A plain stand-in, not the real SDK: no network, ads "load" on the next frame and "show" as a log line.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        /// <summary>
        /// This stub only logs; the real SDK initialises itself with this app id.
        /// </summary>
        public static void Initialize(string appId)
        {
            Debug.Log("AdMob: initialised with app id " + appId);
        }
    }

    public class AdRequest
    {
        AdRequest() { }

        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class Reward : EventArgs { }

    public class AdSize
    {
        public static AdSize Banner { get; } = new AdSize(320, 50);
        readonly int width, height;

        AdSize(int width, int height) { this.width = width; this.height = height; }

        public override string ToString() => width + "x" + height;
    }

    public enum AdPosition { Bottom }

    // Load/show state shared by the ad kinds: a load answers on the next frame, a shown ad is used up.
    class AdSlot
    {
        readonly string kind;
        public string adUnitId;
        public bool loaded;

        public AdSlot(string kind, string adUnitId) { this.kind = kind; this.adUnitId = adUnitId; }

        /// <summary>
        /// In this stub a load fails only for a null request or an empty ad unit id, and otherwise
        /// succeeds one frame later. The real SDK loads over the network and can fail for other
        /// reasons.
        /// </summary>
        public void Load(AdRequest request, Action onLoaded, Action<AdFailedToLoadEventArgs> onFailed)
        {
            string error = request == null ? "Invalid request: null"
                : string.IsNullOrEmpty(adUnitId) ? "Invalid request: no ad unit id" : null;
            EngineHost.Post(() =>
            {
                if (error != null)
                {
                    Debug.Log("AdMob: " + kind + " failed to load - " + error);
                    onFailed(new AdFailedToLoadEventArgs { Message = error });
                    return;
                }
                loaded = true;
                onLoaded();
            });
        }

        public bool Show(Action afterShow)
        {
            if (!loaded)
            {
                Debug.Log("AdMob: " + kind + " " + adUnitId + " is not loaded, nothing shown");
                return false;
            }
            loaded = false;
            Debug.Log("AdMob: showed " + kind + " " + adUnitId);
            EngineHost.Post(afterShow);
            return true;
        }
    }

    public class InterstitialAd
    {
        readonly AdSlot slot;
        public event EventHandler<EventArgs> OnAdLoaded, OnAdClosed;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        public InterstitialAd(string adUnitId) { slot = new AdSlot("interstitial", adUnitId); }


        public void LoadAd(AdRequest request) => slot.Load(request,
            () => OnAdLoaded?.Invoke(this, EventArgs.Empty), e => OnAdFailedToLoad?.Invoke(this, e));

        public bool IsLoaded() => slot.loaded;

        public void Show() => slot.Show(() => OnAdClosed?.Invoke(this, EventArgs.Empty));
    }

    public class RewardBasedVideoAd
    {
        readonly AdSlot slot = new AdSlot("rewarded video", null);
        public event EventHandler<EventArgs> OnAdLoaded, OnAdClosed;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<Reward> OnAdRewarded;

        RewardBasedVideoAd() { }

        public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();


        public void LoadAd(AdRequest request, string adUnitId)
        {
            slot.adUnitId = adUnitId;
            slot.Load(request, () => OnAdLoaded?.Invoke(this, EventArgs.Empty), e => OnAdFailedToLoad?.Invoke(this, e));
        }

        public bool IsLoaded() => slot.loaded;

        // The video is always watched to the end: the reward comes first, then the close.
        public void Show() => slot.Show(() =>
        {
            OnAdRewarded?.Invoke(this, new Reward());
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        });
    }

    public class BannerView
    {
        readonly AdSlot slot;
        readonly AdSize size;
        readonly AdPosition position;
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        public BannerView(string adUnitId, AdSize size, AdPosition position)
        {
            slot = new AdSlot("banner", adUnitId);
            this.size = size;
            this.position = position;
        }

        public void LoadAd(AdRequest request) => slot.Load(request,
            () => OnAdLoaded?.Invoke(this, EventArgs.Empty), e => OnAdFailedToLoad?.Invoke(this, e));

        /// <summary>
        /// This stub only logs, as Hide does; the real banner is drawn on screen.
        /// </summary>
        public void Show()
        {
            Debug.Log("AdMob: banner " + slot.adUnitId + " (" + size + ") shown at " + position);
        }

        public void Hide()
        {
            Debug.Log("AdMob: banner " + slot.adUnitId + " hidden");
        }
    }
}
