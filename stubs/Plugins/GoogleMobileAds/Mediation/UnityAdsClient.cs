// Stand-in for the Google Mobile Ads Unity Ads mediation adapter: its client interface and the
// Android client's shared instance.
namespace GoogleMobileAds.Common.Mediation.UnityAds
{
    public interface IUnityAdsClient
    {
    }
}

namespace GoogleMobileAds.Android.Mediation.UnityAds
{
    using GoogleMobileAds.Common.Mediation.UnityAds;

    public class UnityAdsClient : IUnityAdsClient
    {
        public static UnityAdsClient Instance { get; } = new UnityAdsClient();
    }
}
