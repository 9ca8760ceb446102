// Stand-in for the Google Mobile Ads SDK types that the SDK's interfaces in src/GoogleMobileAds name; no ad SDK here.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest { }
    public class AdSize { }
    public class AdFailedToLoadEventArgs : EventArgs { }
    public class CustomNativeEventArgs : EventArgs { }
}
