using System;

using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    // Client to communicate with the underlying iOS and Android SDK.
    internal interface IBannerClient
    {
        // Occurs when the ad is loaded and ready to display.
        event EventHandler<EventArgs> OnAdLoaded;

        // Occurs when Google provides a creative in response to an ad request but there was an
        // error while trying to load it.  This event provides you with an error message that can
        // help you understand what went wrong.  This can be for a number of reasons, such as
        // when there is no fill.  See AdFailedToLoadEventArgs for more information.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Occurs when an ad opens an overlay that covers the screen.
        event EventHandler<EventArgs> OnAdOpening;

        // Occurs when the user is about to return to the application after clicking on an ad.
        event EventHandler<EventArgs> OnAdClosed;

        // Occurs when the user has clicked on an ad and is about to be taken out of the application.
        event EventHandler<EventArgs> OnAdLeavingApplication;

        // Creates a view for a banner ad.
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        // Make a basic request for ad.
        void LoadAd(AdRequest request);

        // Displays an ad loaded into a banner view.
        void ShowBannerView();

        // Hides an banner view.
        void HideBannerView();

        // Destroys a banner view, freeing all of its resources. Note that this is a native 
        // resource and will not be garbage collected by Unity.
        void DestroyBannerView();
    }

}
