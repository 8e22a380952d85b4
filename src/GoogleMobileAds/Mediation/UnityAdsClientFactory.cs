using GoogleMobileAds.Common.Mediation.UnityAds;
using GoogleMobileAds.Android.Mediation.UnityAds;


namespace GoogleMobileAds.Mediation
{
    /// <summary>
    /// Hands AdMob mediation the Android Unity Ads client, always the same shared instance.
    /// </summary>
    public class UnityAdsClientFactory
    {
        /// <summary>
        /// Returns the Admob Unity Ads client instance.
        /// </summary>
        public static IUnityAdsClient UnityAdsInstance()
        {

            return UnityAdsClient.Instance;

        }

    }

}
