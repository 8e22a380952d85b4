// Stand-in for Google Mobile Ads' event-argument types (GoogleMobileAds.Api).
using System;

namespace GoogleMobileAds.Api
{
    public class Reward : EventArgs
    {
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
    }

    public class AdErrorEventArgs : EventArgs
    {
        public string Message { get; set; }
    }
}
