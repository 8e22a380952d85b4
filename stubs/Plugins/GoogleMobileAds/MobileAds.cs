// Stand-in for Google Mobile Ads' MobileAds (GoogleMobileAds.Api): each call is printed.
using System;

namespace GoogleMobileAds.Api
{
    public class MobileAds
    {
        public static void Initialize(string appId)
        {
            Console.WriteLine("[AdMob] Initialize " + appId);
        }

        public static void SetiOSAppPauseOnBackground(bool pause)
        {
            Console.WriteLine("[AdMob] SetiOSAppPauseOnBackground " + pause);
        }
    }
}
