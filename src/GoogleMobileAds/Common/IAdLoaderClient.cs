using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Ad loader client interface. This class should not be used directly. It is an internal
    /// class that is used to communicate with the underlying iOS and Android SDKs.
    /// </summary>
    internal interface IAdLoaderClient
    {
        /// <summary>
        /// Occurs when a custom native ad template has been loaded.
        /// Enable ads using the RequestBuilder's template id list.
        /// </summary>
        event System.EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        /// <summary>
        /// Occurs when an ad failed to load.
        /// </summary>
        event System.EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        /// <summary>
        /// Make a loadAd GADAdLoader request to the underlying iOS SDK.
        /// </summary>
        void LoadAd(AdRequest request);
    }
}
