// Stand-in for Google Mobile Ads' BannerView (GoogleMobileAds.Api): load, show and hide are printed.
using System;

namespace GoogleMobileAds.Api
{
    public class BannerView
    {
        private string adUnitId;

        /// <summary>
        /// Unlike the SDK, this stub ignores the banner's size and position.
        /// </summary>
        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            Console.WriteLine("[AdMob] banner load " + adUnitId);
        }

        public void Show()
        {
            Console.WriteLine("[AdMob] banner show " + adUnitId);
        }

        public void Hide()
        {
            Console.WriteLine("[AdMob] banner hide " + adUnitId);
        }
    }
}
