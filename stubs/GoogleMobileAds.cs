// Stand-in for the Google Mobile Ads plugin and its ad network, not the plugin itself: only the
// members that src/ calls, plus AdNetwork, whose static calls stand for the network answering and
// for the person closing the full-screen ad. Requests, shows and banners are written on standard output.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        internal readonly Dictionary<string, string> extras = new Dictionary<string, string>();

        public class Builder
        {
            readonly AdRequest request = new AdRequest();

            public Builder AddExtra(string key, string value)
            {
                request.extras[key] = value;
                return this;
            }

            public AdRequest Build() => request;
        }
    }

    public enum AdSize { Banner }

    public enum AdPosition { Bottom }

    public class Reward : EventArgs { }

    public static class AdNetwork
    {
        static readonly List<Action> requests = new List<Action>();
        static Action onScreen;

        internal static void Send(string kind, string adUnitId, AdRequest request, Action loaded)
        {
            Console.WriteLine($"request {kind} \"{adUnitId}\"" +
                string.Concat(request.extras.Select(extra => $" {extra.Key}={extra.Value}")));
            requests.Add(loaded);
        }

        /// <summary>Puts a loaded full-screen ad on screen and uses it up.</summary>
        internal static void Show(string kind, string adUnitId, ref bool loaded, Action closed)
        {
            if (!loaded)
                return;
            loaded = false;
            Console.WriteLine($"{kind} \"{adUnitId}\" shown");
            onScreen = closed;
        }

        /// <summary>Answers every request sent so far: each of their ads is loaded.</summary>
        public static void Answer()
        {
            var answered = requests.ToArray();
            requests.Clear();
            foreach (var loaded in answered)
                loaded();
        }

        /// <summary>The person closes the full-screen ad on screen, a rewarded video after watching it.</summary>
        public static void Close()
        {
            var closed = onScreen;
            onScreen = null;
            closed?.Invoke();
        }
    }

    public class InterstitialAd
    {
        readonly string adUnitId;
        bool loaded;

        public event EventHandler<EventArgs> OnAdClosed;

        public InterstitialAd(string adUnitId) => this.adUnitId = adUnitId;

        public void LoadAd(AdRequest request) =>
            AdNetwork.Send("interstitial", adUnitId, request, () => loaded = true);

        public bool IsLoaded() => loaded;

        public void Show() =>
            AdNetwork.Show("interstitial", adUnitId, ref loaded, () => OnAdClosed?.Invoke(this, EventArgs.Empty));
    }

    public class RewardBasedVideoAd
    {
        string adUnitId;
        bool loaded;

        public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();

        public event EventHandler<Reward> OnAdRewarded;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            this.adUnitId = adUnitId;
            AdNetwork.Send("rewarded video", adUnitId, request, () => loaded = true);
        }

        public bool IsLoaded() => loaded;

        public void Show() =>
            AdNetwork.Show("rewarded video", adUnitId, ref loaded, () => OnAdRewarded?.Invoke(this, new Reward()));
    }

    public class BannerView
    {
        readonly string adUnitId;
        readonly AdPosition position;

        public event EventHandler<EventArgs> OnAdLoaded;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.adUnitId = adUnitId;
            this.position = position;
        }

        public void LoadAd(AdRequest request) =>
            AdNetwork.Send("banner", adUnitId, request, () => OnAdLoaded?.Invoke(this, EventArgs.Empty));

        public void Show() => Console.WriteLine($"banner \"{adUnitId}\" shown at {position}");

        public void Destroy() => Console.WriteLine($"banner \"{adUnitId}\" destroyed");
    }
}
