namespace GoogleMobileAds.iOS
{
    /// <summary>
    /// This struct specifies which types of native ad formats are enabled for an ad loader instance.
    /// </summary>
    public struct NativeAdTypes
    {
        /// <summary>
        /// If its true, then the ad loader supports CustomNativeTemplateAds.
        /// </summary>
        public bool CustomTemplateAd;

        /// <summary>
        /// If its true, then the ad loader supports app install ads.
        /// </summary>
        /// <note>
        /// This type of native ad is not yet supported in the Unity plugin.
        /// </note>
        public bool AppInstallAd;

        /// <summary>
        /// If its true, then the ad loader supports content ads.
        /// </summary>
        /// <note>
        /// This type of native ad is not yet supported in the Unity plugin.
        /// </note>
        public bool ContentAd;
    }
}
