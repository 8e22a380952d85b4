// Stand-in for the Google Mobile Ads Vungle mediation adapter: its client interface and the
// Android client's shared instance.
namespace GoogleMobileAds.Common.Mediation.Vungle
{
    public interface IVungleClient
    {
    }
}

namespace GoogleMobileAds.Android.Mediation.Vungle
{
    using GoogleMobileAds.Common.Mediation.Vungle;

    public class VungleClient : IVungleClient
    {
        public static VungleClient Instance { get; } = new VungleClient();
    }
}
