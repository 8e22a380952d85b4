// Stand-in for Google Mobile Ads' RewardedAd (GoogleMobileAds.Api): a load completes about 0.1 s later
// on a thread-pool thread; Show plays the ad at once (opening, reward, closed) and uses it up.
using System;
using System.Threading.Tasks;

namespace GoogleMobileAds.Api
{
    public class RewardedAd
    {
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdErrorEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<Reward> OnUserEarnedReward;
        public event EventHandler<EventArgs> OnAdClosed;

        private string adUnitId;
        private volatile bool loaded;

        public RewardedAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            Console.WriteLine("[AdMob] rewarded load " + adUnitId);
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
                Console.WriteLine("[AdMob] rewarded not ready " + adUnitId);
                return;
            }
            loaded = false;
            Console.WriteLine("[AdMob] rewarded show " + adUnitId);
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            OnUserEarnedReward?.Invoke(this, new Reward());
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }
}
