// Stand-in for Google Mobile Ads' InterstitialAd (GoogleMobileAds.Api): a load completes about 0.1 s
// later on a thread-pool thread; Show plays the ad at once (printed, then closed) and uses it up.
using System;
using System.Threading.Tasks;

namespace GoogleMobileAds.Api
{
    public class InterstitialAd
    {
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdClosed;

        private string adUnitId;
        private volatile bool loaded;

        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            Console.WriteLine("[AdMob] interstitial load " + adUnitId);
            Task.Delay(100).ContinueWith(t =>
            {
                loaded = true;
                OnAdLoaded?.Invoke(this, EventArgs.Empty);
            }, TaskScheduler.Default);
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            // As in the SDK, an ad that is not loaded does not show.
            if (!loaded)
            {
                Console.WriteLine("[AdMob] interstitial not ready " + adUnitId);
                return;
            }
            loaded = false;
            Console.WriteLine("[AdMob] interstitial show " + adUnitId);
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }

        public void Destroy()
        {
            loaded = false;
            Console.WriteLine("[AdMob] interstitial destroy " + adUnitId);
        }
    }
}
