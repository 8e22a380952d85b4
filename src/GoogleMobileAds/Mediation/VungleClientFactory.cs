using GoogleMobileAds.Common.Mediation.Vungle;
using GoogleMobileAds.Android.Mediation.Vungle;

namespace GoogleMobileAds.Mediation
{
    /// <summary>
    /// Hands AdMob mediation the Android Vungle client, always the same shared instance.
    /// </summary>
    public class VungleClientFactory
    {
        /// <summary>
        /// Returns the Admob Vungle client instance.
        /// </summary>
        public static IVungleClient VungleInstance()
        {

            return VungleClient.Instance;

        }
    }
}
