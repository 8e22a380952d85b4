// Stand-in for Google Mobile Ads' AdSize and AdPosition (GoogleMobileAds.Api).
namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public enum AdPosition
    {
        Bottom
    }
}
