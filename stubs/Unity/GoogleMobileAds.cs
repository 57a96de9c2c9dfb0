// Stand-in of Google Mobile Ads (GoogleMobileAds.Api): not the ad service; ads load at once and say on the console when they show.
namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void Initialize(string appId) { }
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class Reward : EventArgs { }

    public enum AdSize { IABBanner }

    public enum AdPosition { Bottom }

    public class RewardBasedVideoAd
    {
        public static RewardBasedVideoAd Instance { get; internal set; } = new RewardBasedVideoAd();
        private bool Loaded;
        public event EventHandler<Reward> OnAdRewarded;

        public void LoadAd(AdRequest request, string adUnitId) => Loaded = true;
        public bool IsLoaded() => Loaded;

        public void Show()
        {
            if (!Loaded)
                return;
            Loaded = false;
            // The reward fires at once inside Show, with no video played; the real SDK raises it
            // only after the viewer watches the ad.
            OnAdRewarded?.Invoke(this, new Reward());
        }
    }

    public class InterstitialAd
    {
        private bool Loaded;
        public event EventHandler<EventArgs> OnAdClosed;

        public InterstitialAd(string adUnitId) { }

        public void LoadAd(AdRequest request) => Loaded = true;
        public void Destroy() { }

        public void Show()
        {
            if (!Loaded)
                return;
            Loaded = false;
            Console.WriteLine("[ad] interstitial shown, then closed");
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }

    public class BannerView
    {
        public event EventHandler<EventArgs> OnAdClosed;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }

        public void LoadAd(AdRequest request) => Console.WriteLine("[ad] banner shown");
        public void Destroy() => Console.WriteLine("[ad] banner destroyed");
    }
}
